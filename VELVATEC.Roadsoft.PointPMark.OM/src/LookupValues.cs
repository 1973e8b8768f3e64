using System;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;

namespace VELVATEC.Roadsoft.PointPMark.OM
{
    /// <summary>One point marking type code of zlkPMARK_PointType (PMARK_Point.MarkType).</summary>
    public class MarkTypeLookupValue : LookupValue
    {
        public MarkTypeLookupValue() { }
        public MarkTypeLookupValue(int id, string desc) : base(id, desc) { }
    }

    /// <summary>The values of zlkPMARK_PointType, read through DAL.OMDAL, sorted by description.</summary>
    public class MarkTypeLookup : Lookup<MarkTypeLookupValue>
    {
        /// <summary>
        /// The query is fixed here, unlike the other lookups, which are built from a table name and
        /// the default ordering. Sorting by description sets the order ToArray gives.
        /// </summary>
        public MarkTypeLookup() :
            base("SELECT Code, Description FROM zlkPMARK_PointType ORDER BY Description",
            DAL.OMDAL.ConnectionProvider)
        {
        }
    }

    /// <summary>One work order activity code of zlkPMARK_Activity.</summary>
    public class ActivityLookupValue : DefaultLookupValue
    {
        /// <summary>
        /// ActivityLookup is built from this constant, so renaming the table here changes both.
        /// </summary>
        public const string TABLE = "zlkPMARK_Activity";

        public ActivityLookupValue() { }
        public ActivityLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.ActivityLookup; } }

        public override String Table { get { return TABLE; } }
    }

    /// <summary>A marking colour code (PMARK_Point.ColorID).</summary>
    public class ColorLookupValue : DefaultLookupValue
    {
        public ColorLookupValue() { }
        public ColorLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.ColorLookup; } }

        /// <summary>
        /// The name comes from Lookups.ColorTable, so the value and its lookup always name the same
        /// table.
        /// </summary>
        public override String Table { get { return Lookups.ColorTable; } }
    }

    /// <summary>A marking material code (PMARK_Point.Material).</summary>
    public class MaterialLookupValue : DefaultLookupValue
    {
        public MaterialLookupValue() { }
        public MaterialLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.MaterialLookup; } }

        public override String Table { get { return Lookups.MaterialTable; } }
    }

    /// <summary>A maintenance work type code (PMARK_Maintenance.WorkType).</summary>
    public class WorkTypeLookupValue : DefaultLookupValue
    {
        public WorkTypeLookupValue() { }
        public WorkTypeLookupValue(int id, string desc) : base(id, desc) { }

        public override IEnhancedLookup Lookup { get { return Lookups.WorkTypeLookup; } }

        public override String Table { get { return Lookups.WorkTypeTable; } }
    }

    /// <summary>
    /// Shared point marking lookups, each read on first access and kept until refreshed, from the
    /// module's zlkPMARK_ tables.
    /// </summary>
    public class Lookups : ILookupManager
    {
        /// <summary>
        /// The fields are static, so every Lookups instance shares one set of loaded lookups.
        /// </summary>
        private static ILookupManager _Instance;
        private static MarkTypeLookup _MarkTypeLookup;
        private static DefaultLookup<ActivityLookupValue> _ActivityLookup;
        private static DefaultLookup<ColorLookupValue> _ColorLookup;
        private static DefaultLookup<MaterialLookupValue> _MaterialLookup;
        private static DefaultLookup<WorkTypeLookupValue> _WorkTypeLookup;

        /// <summary>The table of the marking colours.</summary>
        public static string ColorTable { get { return "zlkPMARK_Color"; } } // name chosen: as zlkPMARK_Activity and zlkPMARK_PointType

        /// <summary>The table of the marking materials.</summary>
        public static string MaterialTable { get { return "zlkPMARK_Material"; } } // name chosen: as zlkPMARK_Activity and zlkPMARK_PointType

        /// <summary>The table of the maintenance work types.</summary>
        public static string WorkTypeTable { get { return "zlkPMARK_WorkType"; } } // name chosen: as zlkPMARK_Activity (and zlkSIGN_WorkType, zlkGRAIL_WorkType)

        public static MarkTypeLookup MarkTypeLookup
        {
            // Built on first access and then kept. RefreshLookups reloads this same object rather
            // than replacing it.
            get { return _MarkTypeLookup ?? (_MarkTypeLookup = new MarkTypeLookup()); }
        }

        public static DefaultLookup<ActivityLookupValue> ActivityLookup
        {
            // Each default lookup is built from its table name and the shared default ordering.
            get { return _ActivityLookup ?? (_ActivityLookup = new DefaultLookup<ActivityLookupValue>(ActivityLookupValue.TABLE, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<ColorLookupValue> ColorLookup
        {
            get { return _ColorLookup ?? (_ColorLookup = new DefaultLookup<ColorLookupValue>(ColorTable, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<MaterialLookupValue> MaterialLookup
        {
            get { return _MaterialLookup ?? (_MaterialLookup = new DefaultLookup<MaterialLookupValue>(MaterialTable, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        public static DefaultLookup<WorkTypeLookupValue> WorkTypeLookup
        {
            get { return _WorkTypeLookup ?? (_WorkTypeLookup = new DefaultLookup<WorkTypeLookupValue>(WorkTypeTable, DefaultLookupValue.DEFAULT_ORDERING)); }
        }

        /// <summary>
        /// Returns one shared manager. Its instance members read the same static lookups.
        /// </summary>
        public static ILookupManager Instance()
        {
            return _Instance ?? (_Instance = new Lookups());
        }

        public RoadsoftModuleType ModuleType { get { return RoadsoftModuleType.PointPavementMarking; } }

        public String Name { get { return "Point Pavement Marking"; } }

        /// <summary>
        /// Compares exact types, so a subclass of a value type is not matched. Like any other type,
        /// it ends in NotImplementedException.
        /// </summary>
        public Object[] FindValuesByType(Type type)
        {
            if (type == typeof(MarkTypeLookupValue))
                return MarkTypeLookup.ToArray();
            else if (type == typeof(ActivityLookupValue))
                return ActivityLookup.ToArray();
            else if (type == typeof(ColorLookupValue))
                return ColorLookup.ToArray();
            else if (type == typeof(MaterialLookupValue))
                return MaterialLookup.ToArray();
            else if (type == typeof(WorkTypeLookupValue))
                return WorkTypeLookup.ToArray();
            else throw new NotImplementedException();
        }

        /// <summary>
        /// Refreshes only the lookups already loaded.
        /// </summary>
        public static void RefreshLookups()
        {
            // Lookups never read are skipped, so a refresh does not load them. They are read on
            // their first access instead.
            if (_MarkTypeLookup != null)
                _MarkTypeLookup.Refresh();
            if (_ActivityLookup != null)
                _ActivityLookup.Refresh();
            if (_ColorLookup != null)
                _ColorLookup.Refresh();
            if (_MaterialLookup != null)
                _MaterialLookup.Refresh();
            if (_WorkTypeLookup != null)
                _WorkTypeLookup.Refresh();
        }
    }
}
