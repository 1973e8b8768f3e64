using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Forms.EntityMirroring
{
    public partial class ModelListContentBase
    {
        private ModulePermissions _Permissions;

        /// <summary>
        /// The user's access to the module, set after construction (as the sidewalk activity lists do): only
        /// read/write access enables adding, editing and deleting.
        /// </summary>
        public ModulePermissions Permissions
        {
            get { return _Permissions; }
            set
            {
                _Permissions = value;
                _AddButton.Enabled = _EditButton.Enabled = _DeleteButton.Enabled = value == ModulePermissions.ReadWrite;
            }
        }
    }
}
