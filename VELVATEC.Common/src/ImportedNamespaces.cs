namespace VELVATEC.Common.Controls
{
    /// <summary>
    /// The namespace of the common controls that the core's WorkOrderControlForm (014) and the map program's MapViewerForm (027) import; none of its members is called yet.
    /// </summary>
    public static class CommonControls
    {
    }
}

namespace VELVATEC.Common.CPLRF
{
    /// <summary>
    /// The namespace of the CPLRF helpers that the sidewalk module's settings and defaults (035) import; none of its members is called yet.
    /// </summary>
    public static class CPLRFHelpers
    {
    }
}

namespace VELVATEC.Common.DB.PCL
{
    /// <summary>
    /// The namespace of the portable database code that the sidewalk module's settings and defaults (035) import; none of its members is called yet.
    /// </summary>
    public static class CommonDBPCL
    {
    }
}

namespace VELVATEC.Common.DB.DALSchemaManager
{
    /// <summary>
    /// The namespace of the DAL schema manager that the traffic count module's SegmentSelectionMapForm (015) imports; none of its members is called yet.
    /// </summary>
    public static class DALSchemaManagerHelpers
    {
    }
}

namespace VELVATEC.Common.DB.TSQL
{
    /// <summary>
    /// The namespace of the T-SQL helpers that the traffic count module's StationADT (015) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBTSQL
    {
    }
}

namespace VELVATEC.Common.DB.OM
{
    /// <summary>
    /// The namespace of the database object model that the traffic count module's StationForm (015) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBOM
    {
    }
}

namespace VELVATEC.Common.DB.SharedUtils
{
    /// <summary>
    /// The namespace of the shared database utilities that the road module's MultiEditForm (017) imports; none of its members is called yet.
    /// </summary>
    public static class DBSharedUtils
    {
    }
}

namespace VELVATEC.Common.DB.CommonEntities.GenericDALManagers
{
    /// <summary>
    /// The namespace of the generic DAL managers that the road module's MultiEditForm (017) imports; none of its members is called yet.
    /// </summary>
    public static class GenericDALManagerHelpers
    {
    }
}

namespace VELVATEC.Common.DB.Filter
{
    /// <summary>
    /// The namespace of the database filter helpers that the bridge module's filter builder (020) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBFilter
    {
    }
}

namespace VELVATEC.Common.DB.UserAndSchema
{
    /// <summary>
    /// The namespace of the user and schema helpers that the sidewalk module's manager (035) imports; none of its members is called yet.
    /// </summary>
    public static class UserAndSchemaHelpers
    {
    }
}

namespace VELVATEC.Common.DB.PropertyControls
{
    /// <summary>
    /// The namespace of the database property controls that the sign module's BlanketGroupManagerForm (041) imports; none of its members is called yet.
    /// </summary>
    public static class DBPropertyControls
    {
    }
}

namespace VELVATEC.Common.DB.DALExtensions
{
    /// <summary>
    /// The namespace of the DAL extensions that the sign module's SignModuleForm (041) imports; none of its members is called yet.
    /// </summary>
    public static class DALExtensionsNamespace
    {
    }
}

namespace VELVATEC.Common.DB.CommonDBControls
{
    /// <summary>
    /// The namespace of the common database controls that the data migration (042, Migration.Interchanges) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBControlsHelpers
    {
    }
}

namespace VELVATEC.Common.DB.DALUtils.SQLStatementComponents
{
    /// <summary>
    /// The namespace of the SQL statement components that the data migration (042, Migration.NetworkReference) imports; none of its members is called yet.
    /// </summary>
    public static class SQLStatementComponentHelpers
    {
    }
}

namespace VELVATEC.Common.DB.DataModificationObjects
{
    /// <summary>
    /// The namespace of the data modification objects that the data migration (042, Migration.CrashEditsAndDriveways) imports; none of its members is called yet.
    /// </summary>
    public static class DataModificationObjectHelpers
    {
    }
}

namespace VELVATEC.Common.DB.IdentityModificationObjects
{
    /// <summary>
    /// The namespace of the identity modification objects that the data migration (042, Migration.CrashEditsAndDriveways) imports; none of its members is called yet.
    /// </summary>
    public static class IdentityModificationObjectHelpers
    {
    }
}

namespace VELVATEC.Common.DB.MySQL
{
    /// <summary>
    /// The namespace of the MySQL helpers that the data migration (042, Migration.CrashEditsAndDriveways) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBMySQL
    {
    }
}

namespace VELVATEC.Common.Interfaces
{
    /// <summary>
    /// The namespace of the common interfaces that the data migration (042, Migration.CrashEditsAndDriveways) imports; none of its members is called yet.
    /// </summary>
    public static class CommonInterfaces
    {
    }
}

namespace VELVATEC.Common.WinForms.ToolBar
{
    /// <summary>
    /// The namespace of the toolbar helpers that the data migration (042, Migration.Interchanges) imports; none of its members is called yet.
    /// </summary>
    public static class CommonToolBar
    {
    }
}

namespace VELVATEC.Common.Linq
{
    /// <summary>
    /// The namespace of the LINQ helpers that the traffic count module's SegmentSelectionMapForm (015) imports; none of its members is called yet.
    /// </summary>
    public static class CommonLinq
    {
    }
}

namespace VELVATEC.Common.MessageFilters
{
    /// <summary>
    /// The namespace of the message filters that the road module's UserDefinedForm (017) imports; none of its members is called yet.
    /// </summary>
    public static class CommonMessageFilters
    {
    }
}

namespace VELVATEC.Common.Misc
{
    /// <summary>
    /// The namespace of the miscellaneous helpers that the driveway module's report engine (019) imports; none of its members is called yet.
    /// </summary>
    public static class CommonMisc
    {
    }
}

namespace VELVATEC.Common.ExceptionHandling
{
    /// <summary>
    /// The namespace of the exception handling that the core plug-ins' PhotologModuleManager (024) imports; none of its members is called yet.
    /// </summary>
    public static class CommonExceptionHandling
    {
    }
}

namespace VELVATEC.Common.DBUtils
{
    /// <summary>
    /// The namespace of the database utilities that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDBUtilsNamespace
    {
    }
}

namespace VELVATEC.Common.ControlsUtils
{
    /// <summary>
    /// The namespace of the control utilities that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonControlsUtils
    {
    }
}

namespace VELVATEC.Common.MapUtils
{
    /// <summary>
    /// The namespace of the map utilities that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonMapUtils
    {
    }
}

namespace VELVATEC.Common.ModuleUtils
{
    /// <summary>
    /// The namespace of the module utilities that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonModuleUtils
    {
    }
}

namespace VELVATEC.Common.Extensions
{
    /// <summary>
    /// The namespace of the common extensions that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonExtensionsNamespace
    {
    }
}

namespace VELVATEC.Common.Settings
{
    /// <summary>
    /// The namespace of the common settings that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonSettings
    {
    }
}

namespace VELVATEC.Common.Utils
{
    /// <summary>
    /// The namespace of the common utilities that the map program's MapViewerForm (027) imports; none of its members is called yet.
    /// </summary>
    public static class CommonUtilsNamespace
    {
    }
}

namespace VELVATEC.Common.DatabaseHelpers
{
    /// <summary>
    /// The namespace of the database helpers that the sidewalk module's activity form (035) imports; none of its members is called yet.
    /// </summary>
    public static class CommonDatabaseHelpers
    {
    }
}

namespace VELVATEC.Constants
{
    /// <summary>
    /// The namespace of the constants that the road module's RoutineMaintenanceKindForm (017) imports; none of its members is called yet.
    /// </summary>
    public static class ConstantsNamespace
    {
    }
}
