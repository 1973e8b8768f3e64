using System;
using System.ComponentModel;

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    // The codes below are the keys of the module's zlkSIGN_ lookup tables. The tree holds only the
    // names its callers use, not the tables' rows, so only those names stand here.

    /// <summary>Condition of a support or sign (zlkSIGN_Condition); NotSet is "not rated".</summary>
    public enum Condition : short
    {
        [Description("Not Set")]
        NotSet = 0,
        [Description("Good")]
        Good = 1,
    }

    /// <summary>Obstruction of a support (zlkSIGN_Obstruction).</summary>
    public enum Obstruction : short
    {
        [Description("Blocked")]
        Blocked = 1,
    }

    /// <summary>Type of a sign (zlkSIGN_SignType), stored as a byte.</summary>
    public enum SignType : byte
    {
        Undefined = 0,
        Sheet,
        CHEVRON,
        RedSquare,
        UserDefined,
        /// <summary>No longer a type of its own: stored as null in the defaults.</summary>
        [Obsolete("TYPE_99 stands for no sign type; the defaults store it as null.")]
        TYPE_99 = 99,
    }

    /// <summary>Level at which sign defaults are kept (global, by sign type, by MUTCD code).</summary>
    public enum SignDefaultHierarchy : byte
    {
        // The levels the default forms keep values at; no file shows their codes: chosen (free) ones.
        Global = 0,
        SignType = 1,
        Code = 2,
    }

    /// <summary>Pay code of a sign.</summary>
    public enum SignPayCode : short
    {
        UNDEFINED = 0,
    }

    /// <summary>Functional category of a library sign (FuncCat).</summary>
    public enum FunctionalClass : short
    {
        Unknown = 0,
    }

    /// <summary>Background color of a sign face.</summary>
    public enum BackgroundColor : byte
    {
        Undefined = 0,
        None,
        NotApplicable,
        Unknown,
    }

    /// <summary>Legend or auxiliary color of a sign face.</summary>
    public enum LegendColor : byte
    {
        Undefined = 0,
        None,
        NotApplicable,
        Unknown,
    }

    /// <summary>Sheet shape of a library sign.</summary>
    public enum SheetShape : byte
    {
        Undefined = 0,
    }
}

namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>Retroreflectivity condition of a sign or a control group, stored as a tinyint.</summary>
    public enum RetroCondition : byte
    {
        Unknown = 0,
    }

    /// <summary>Procedure of a visual retroreflectivity assessment, stored as a tinyint.</summary>
    public enum RetroVisualProcedureType : byte
    {
        NotSet = 0,
    }

    /// <summary>
    /// The kind of retro group that signs are assigned to. Not stored; the values are chosen here. The
    /// group managers name the kinds Blanket and Sign (a control group is a group of signs), the
    /// assignment form BlanketGroup and ControlGroup: each pair is one kind.
    /// </summary>
    public enum RetroGroupType
    {
        BlanketGroup = 0,
        ControlGroup = 1,
        Blanket = BlanketGroup,
        Sign = ControlGroup,
    }
}
