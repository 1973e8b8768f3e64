using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.PCL;
using System.Runtime.InteropServices;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Exposed to COM, so keep the numeric values stable.
    /// </summary>
    [ComVisible(true)]
    [TypeConverter(typeof(EnumDescriptionTypeConverter<ModulePermissions>))]
    public enum ModulePermissions
    {
        /// <summary>
        /// Levels rise from 0 to 2, so a higher value grants more access.
        /// </summary>
        [Description("No access")]
        None = 0,
        Edit = ReadWrite,
        /// <summary>The names the traffic count module gives the write and read levels.</summary>
        Update = ReadWrite,
        View = Read,
        TrafficCountWrite = ReadWrite,
        Editor = ReadWrite,
        [Description("Read-only access")]
        Read = 1,
        [Description("Read/Write access")]
        ReadWrite = 2,
        [Description("Read/Write access")]
        Write = ReadWrite,
        /// <summary>The names the user screens give the levels; same descriptions, so either name shows alike.</summary>
        [Description("Read-only access")]
        ReadOnly = Read,
        [Description("Read/Write access")]
        Full = ReadWrite,
        /// <summary>The names the traffic signal, guardrail and sign screens give the write level.</summary>
        EditModule = ReadWrite, UpdateDelete = ReadWrite, FullControl = ReadWrite, Editable = ReadWrite, Enabled = ReadWrite, PermReadWrite = ReadWrite,
        FullAccess = ReadWrite,
        Modify = ReadWrite,
        /// <summary>The culvert rating form's name for the write level.</summary>
        [Description("Read/Write access")] RW = ReadWrite,
        /// <summary>More names the module screens give the levels.</summary>
        NoAccess = None,
        ModuleRead = Read,
        Admin = ReadWrite,
        writable = ReadWrite,
        AllPermissions = ReadWrite, // the name the linear marking custom fields give the highest level
        EditForm = ReadWrite, WriteLock = ReadWrite // the names the road module form and its custom fields form give the write level
    }
}
