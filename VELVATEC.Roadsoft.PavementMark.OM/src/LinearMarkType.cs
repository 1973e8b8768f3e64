using System;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.WinForms.BindingLists;
using ImageFile = System.Drawing.Image;

namespace VELVATEC.Roadsoft.PavementMark.OM.Linear
{
    /// <summary>
    /// The columns of LMARK_LinearType: name, flags, display and safety priority, the left and
    /// right partials (LMARK_LinearPartial) and the image the type is drawn with.
    /// </summary>
    public partial class LinearMarkType
    {
        public LinearMarkType(int id, string name, string abbreviation, string description, bool userDefined, LinearMarkTypePartial left, LinearMarkTypePartial right,
            bool isDouble, int displayPriority, SafetyPriorityLookupValue safetyPriority, ImageFile image)
            : base(id, description, abbreviation)
        {
            Name = name;
            UserDefined = userDefined;
            LeftPartial = left;
            RightPartial = right;
            IsDouble = isDouble;
            DisplayPriority = displayPriority;
            SafetyPriority = safetyPriority;
            Image = image;
        }

        public string Name { get; set; }
        public bool UserDefined { get; set; }
        public LinearMarkTypePartial LeftPartial { get; set; }
        public LinearMarkTypePartial RightPartial { get; set; }
        public bool IsDouble { get; set; }
        public int DisplayPriority { get; set; }
        public SafetyPriorityLookupValue SafetyPriority { get; set; }
        public ImageFile Image { get; set; }
    }

    /// <summary>A safety priority code (LMARK_LinearType.SafetyPriority).</summary>
    public class SafetyPriorityLookupValue : LookupValue
    {
        public SafetyPriorityLookupValue() { }
        public SafetyPriorityLookupValue(int id, string desc) : base(id, desc) { }
    }

    public interface ILinearMarkTypeDAL : IDAL
    {
        LinearMarkType Create(string name, string abbreviation, string description, bool userDefined, int priority, SafetyPriorityLookupValue safetyPriority,
            LinearMarkTypePartial left, LinearMarkTypePartial right, bool isDouble, ImageFile image);
        LinearMarkType Retrieve(int typeID);
        SortableBindingList<LinearMarkType> Retrieve(ColorLookupValue color);
        SortableBindingList<LinearMarkType> Retrieve();
        void Save(LinearMarkType type);
        void Delete(LinearMarkType type);
        LinearMarkType Default();
    }

    public partial class Lookups
    {
        private static Lookup<LinearMarkTypePartial> _PartialLookup;
        private static Lookup<SafetyPriorityLookupValue> _SafetyPriorityLookup;
        private static Lookup<LinearMarkType> _LinearMarkTypeLookup;

        /// <summary>The partials of LMARK_LinearPartial, read through DAL.OMDAL on first access.</summary>
        public static Lookup<LinearMarkTypePartial> PartialLookup
        {
            get { return _PartialLookup ?? (_PartialLookup = new LinearMarkTypePartialLookup(DAL.OMDAL.LinearMarkTypePartial.ConnectionProvider)); }
        }

        /// <summary>The safety priority codes, read through DAL.OMDAL on first access.</summary>
        public static Lookup<SafetyPriorityLookupValue> SafetyPriorityLookup
        {
            // name chosen: LMARK_zlk_SafetyPriority, as LMARK_zlk_Color
            get { return _SafetyPriorityLookup ?? (_SafetyPriorityLookup = new Lookup<SafetyPriorityLookupValue>("SELECT ID, Description, Abbreviation FROM LMARK_zlk_SafetyPriority ORDER BY ID", DAL.OMDAL.LinearMarkType.ConnectionProvider)); }
        }

        /// <summary>The mark types of LMARK_LinearType, read through the mark type DAL on first access.</summary>
        public static Lookup<LinearMarkType> LinearMarkTypeLookup
        {
            get { return _LinearMarkTypeLookup ?? (_LinearMarkTypeLookup = new LinearMarkTypeLookup(DAL.OMDAL.LinearMarkType.ConnectionProvider)); }
        }
    }
}
