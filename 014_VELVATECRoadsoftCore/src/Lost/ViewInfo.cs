using System;
using System.Data;
using DALRINOR.Entity.Storage.TSQL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The record of a saved view: its key, name and description. A view that is not (or no
    /// longer) stored has the ID EMPTY_VIEW_ID.
    /// </summary>
    public class ViewInfo
    {
        public const int EMPTY_VIEW_ID = -1;

        public ViewInfo()
        {
            ID = EMPTY_VIEW_ID;
        }

        public int ID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// The view itself, as a list's value member (the map layers form binds its views list by it).
        /// </summary>
        public ViewInfo Self => this;

        /// <summary>
        /// Reads the view's record (dbo.VIEW_SelectView, whose columns match the parameters of
        /// dbo.VIEW_Update); a view that is not found gives a ViewInfo with the ID EMPTY_VIEW_ID.
        /// </summary>
        public static ViewInfo Create(int viewID, SqlDBConnectionInfo connectionInfo)
        {
            var viewInfo = new ViewInfo();
            var row = DALRINOR.Common.DB.PCL.DALUtils.Procs.GetDataRow(connectionInfo, "dbo.VIEW_SelectView", "@ViewID", viewID);
            if (row != null)
            {
                viewInfo.ID = viewID;
                viewInfo.Name = row["Name"] as string;
                viewInfo.Description = row["Description"] as string;
            }
            return viewInfo;
        }

        public override string ToString()
        {
            return Name ?? string.Empty;
        }
    }
}
