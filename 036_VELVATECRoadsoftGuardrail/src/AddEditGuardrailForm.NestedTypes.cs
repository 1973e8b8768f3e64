/*
 * Value types nested in the add/edit guardrail form. FWSeg holds a numbered span from Bmp to Emp
 * with its Bpt/Ept labels and PRNo. IntInfo pairs an ID and a name with a PtType code. Two enums
 * choose between adding and editing, and between miles and feet. Both structs have public mutable
 * fields, so changing a copy taken from a list or array leaves the stored element as it was.
 */
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Guardrail
{
    internal partial class AddEditGuardrailForm : RSLDCBaseForm
    {
        private struct FWSeg
        {
            public int ID;
            public decimal Bmp;
            public decimal Emp;
            public string Bpt;
            public string Ept;
            public int PRNo;

            public FWSeg(int id, decimal bmp, decimal emp, string bpt, string ept, int prNo)
            {
                ID = id;
                Bmp = bmp;
                Emp = emp;
                Bpt = bpt;
                Ept = ept;
                PRNo = prNo;
            }

            /// <summary>
            /// Computed on each read, and nothing orders the ends: Bmp 2.000 and Emp 1.250 give
            /// -0.750.
            /// </summary>
            public decimal Length
            {
                get
                {
                    return Emp - Bmp;
                }
            }

            /// <summary>
            /// Example: ID 7, Bmp 1.25 and Emp 2 give "ID: 7 1.250 to 2.000", with the current
            /// culture's decimal separator.
            /// </summary>
            public override string ToString()
            {
                return string.Format("ID: {0} {1} to {2}", ID, Bmp.ToString("0.000"), Emp.ToString("0.000"));
            }
        }

        public struct IntInfo
        {
            public string ID;
            public string Name;
            public byte PtType;

            public IntInfo(string id, string name, byte ptType)
            {
                ID = id;
                Name = name;
                PtType = ptType;
            }

            /// <summary>
            /// True only for PtType 1 or 9.
            /// </summary>
            public bool IsMigratablePoint
            {
                get
                {
                    return PtType == 1 || PtType == 9;
                }
            }

            public override string ToString()
            {
                return string.Format("{0}: {1}", ID, Name);
            }
        }

        private enum FormMode
        {
            AddNew,
            EditExisting
        }

        private enum Units
        {
            Miles,
            Feet
        }
    }
}
