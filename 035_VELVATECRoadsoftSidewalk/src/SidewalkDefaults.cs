/*
 * Gives static access to the sidewalk module's settings and its object-model context. Setting
 * builds a new SidewalkSettings from the global user's connection info, the current schema, a
 * portable copy of the user's name, password, ID and session, and the "dbo" schema name. DBContext
 * makes sure an application object exists before returning App.OM.
 */
using System.Xml.Serialization;
using DALRINOR.Common;
using DALRINOR.Common.Utils;
using VELVATEC.Common.CPLRF;
using DALRINOR.Common.PCL;
using C1.Report;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Geometry.PCL;
using DALRINOR.Roadsoft.Sidewalk.OM.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Core.GlobalUtils;
using DALRINOR.Winforms.Controls;
using C1.Win.FlexReport;
using C1.Win.FlexReport.Design;
using C1.Win.FlexReport.DS;
using VELVATEC.Roadsoft.Core.Reports;
using System.Drawing.Design;
using VELVATEC.Common.DB.PCL;
using VELVATEC.Roadsoft.Core;
using System.Data.SqlClient;
using System.Windows.Forms;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Core.EntityMirroring;

namespace VELVATEC.Roadsoft.Sidewalk
{
    public static class SidewalkDefaults
    {
        /// <summary>
        /// Nothing is cached, so two reads give two separate settings objects, each with its own
        /// DAL.
        /// </summary>
        public static SidewalkSettings Setting
        {
            get
            {
                var globalUserInfo = CoreUtils.GlobalUserInfo;
                var globalPortableUserInfo = new PortableUserInfo(globalUserInfo.UserName, globalUserInfo.Password, globalUserInfo.ID, globalUserInfo.SessionID);
                return new SidewalkSettings(new DBSettingsDAL(CoreUtils.GlobalUserInfo.ConnectionInfo, SchemaDAL.Current, globalPortableUserInfo, "dbo"));
            }
        }      
        public static DBContext DBContext
        {
            get
            {    
                // The first read installs a SidewalkApp, and later reads reuse whatever
                // App.Application already holds.
                if (DALRINOR.Roadsoft.Sidewalk.OM.PCL.App.Application == null)
                    DALRINOR.Roadsoft.Sidewalk.OM.PCL.App.Application = new VELVATEC.Roadsoft.Sidewalk .SidewalkApp();
                return DALRINOR.Roadsoft.Sidewalk.OM.PCL.App.OM;
            }
        }
    }
}
