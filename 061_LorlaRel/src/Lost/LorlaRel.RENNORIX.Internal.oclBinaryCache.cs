using System.Collections.Generic;

namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    /// Program binaries kept by kernel name (LorlaRel.RENNORIX.OpenCL.__Global.oclBinaries), so a
    /// program built once is not compiled again while the active device stays the same.
    /// </summary>
    internal class oclBinaryCache
    {
        private readonly Dictionary<string, oclProgramBinary> binaries = new Dictionary<string, oclProgramBinary>();

        internal oclProgramBinary get(string _name)
        {
            oclProgramBinary res;
            return binaries.TryGetValue(_name ?? "", out res) ? res : null;
        }

        internal void add(oclProgram _program, string _name)
        {
            binaries[_name ?? ""] = new oclProgramBinary(_program);
        }

        internal void remove(string _name)
        {
            binaries.Remove(_name ?? "");
        }

        /// <summary>
        /// Drops every binary; called when the active device changes.
        /// </summary>
        internal void resetProgramCache()
        {
            binaries.Clear();
        }
    }
}
