/*
 * Point project record whose set is a new DBSet on the point context's connection, paired with the
 * point module settings.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [TableAttribute("PointProject", "CustomModule")]
    [System.ComponentModel.DisplayName("Project")]
    public partial class CustomPointProject : UtilityProjectBase<CustomPointProject>
    {
        /// <summary>
        /// Each construction builds another DBSet through PlaceHolder and opens the point context
        /// if it is not yet cached.
        /// </summary>
        public CustomPointProject() : base(PlaceHolder(), App.CustomPoint.DBContext.CustomPoint.ModuleSettings) { }

        /// <summary>
        /// The project's own set, on the point context's connection.
        /// </summary>
        private static DBSet<CustomPointProject> PlaceHolder()
        {
            return new DBSet<CustomPointProject>(App.CustomPoint.DBContext.ConnectionProvider);
        }
    }
}
