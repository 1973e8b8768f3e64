/*
 * Line project record whose set is a new DBSet on the line context's connection, paired with the
 * line module settings.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Stormwater.OM.PCL;

namespace DALRINOR.Roadsoft.Custom.OM.PCL
{
    [TableAttribute("LineProject", "CustomModule")]
    [System.ComponentModel.DisplayName("Project")]
    public partial class CustomLineProject : UtilityProjectBase<CustomLineProject>
    {
        /// <summary>
        /// Each construction builds another DBSet through PlaceHolder and opens the line context if
        /// it is not yet cached.
        /// </summary>
        public CustomLineProject() : base(PlaceHolder(), App.CustomLine.DBContext.CustomLine.ModuleSettings) { }

        /// <summary>
        /// The project's own set, on the line context's connection.
        /// </summary>
        private static DBSet<CustomLineProject> PlaceHolder()
        {
            return new DBSet<CustomLineProject>(App.CustomLine.DBContext.ConnectionProvider);
        }
    }
}
