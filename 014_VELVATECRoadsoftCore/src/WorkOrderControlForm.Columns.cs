/*
 * Declares two private enums for the partial WorkOrderControlForm, one for the work order list
 * columns and one for the detail columns, each valued implicitly from zero.
 */
using VELVATEC.Roadsoft.Shared;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using VELVATEC.Roadsoft;
using C1.Win.C1FlexGrid;

namespace VELVATEC.Roadsoft.Core 
{
    /// <summary>
    /// Work Order List
    /// </summary>
    public partial class WorkOrderControlForm : RSLDCBaseForm
    {
        #region Constants
        /// <summary>
        /// Columns for Work Order list
        /// </summary>
        private enum WorkOrderColumns
        {
            /// <summary>
            /// Values are implicit positions, 0 to 12, so inserting or reordering a member shifts
            /// every later value.
            /// </summary>
            UserWorkOrderID, //0
            Status,//1
            woPriority,//2
            EnteredDate,//3
            ComplDate,//4
            Description,//5
            WorkAuthBy,//6
            AssignedTo,//7
            selectedColumn, //8
            WorkOrderID,//9
            AssetType, //10
            ShortDesc, //11
            WorkerComments //12
        }

        /// <summary>
        /// Columns for Work Order Details
        /// </summary>
        private enum WorkOrderDetailColumns
        {
            /// <summary>
            /// Numbered apart from WorkOrderColumns: WorkOrderID is 8 here but 9 there, and
            /// selectedColumn is 9 here but 8 there.
            /// </summary>
            UserWorkOrderID,//0
            AssetType,//1
            Type,//2           
            Activity,//3
            Description,//4
            RoadName,//5
            SubAssetID,//6
            PRNo,//7
            WorkOrderID,//8
            selectedColumn,//9
            AssetID,//10
            IsParentSelected,//11
            SubItem,//12
            Long,//13
            Lat,//14
            /// <summary>
            /// The trailing comma adds no member; RefInt, at 15, is last.
            /// </summary>
            RefInt,//15
        }
        #endregion
    }
}
