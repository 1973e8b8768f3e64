using System.Reflection;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// The edit cycle of a guardrail activity record (work order, inspection, maintenance) bound to
    /// the activity grid: BeginEdit keeps a copy of the values, CancelEdit puts them back, EndEdit
    /// saves the record through the module's data access layer.
    /// </summary>
    public abstract class GuardrailActivity
    {
        private GuardrailActivity _Backup;

        public void BeginEdit()
        {
            _Backup = (GuardrailActivity)MemberwiseClone();
        }

        public void CancelEdit()
        {
            if (_Backup == null)
            {
                return;
            }

            foreach (PropertyInfo property in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(this, property.GetValue(_Backup));
                }
            }

            _Backup = null;
        }

        public void EndEdit()
        {
            Save();
            _Backup = null;
        }

        protected abstract void Save();
    }
}
