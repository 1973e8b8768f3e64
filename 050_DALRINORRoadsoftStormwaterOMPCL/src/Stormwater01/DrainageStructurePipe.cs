/*
 * Represents a pipe entrance stored in a drainage structure's table, linked by an edge ID to a
 * drainage pipe in the network graph. An edge ID of -1 means no pipe, and the EdgeID setter keeps
 * the filterable IsDrainagePipeDefined flag in step with it. When the entity's database state is
 * initialized, the linked pipe ID is read from the row's DrainagePipeID column and pushed through
 * EdgeID before the base initialization runs.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALUtils = DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity;
using DALRINOR.Entity.Storage;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater;
using System.Runtime.CompilerServices;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL.Stormwater01
{
	#region Pipe asset


	/// <summary>
	/// Represents pipe information stored directly in a table for
	/// <see cref="DrainageStructure"/> instances.
	/// </summary>
	[DisplayName("Pipe Information")]
	[Table("DrainageStructurePipe", StormwaterSchemaVersion.ONE, IsDataCollectEditable = true)]
	public class DrainageStructurePipe : PointSegmentPipeEntranceBase<DrainageStructurePipe>
	{
		/// <summary>
		/// Stored through the structure context's entrance set, with the DrainageStructure module
		/// settings.
		/// </summary>
		public DrainageStructurePipe()
			: base(App.DrainageStructure.DBContext.DrainageStructureEntrance, App.DrainageStructure.DBContext.DrainageStructure.ModuleSettings)
		{
		}

		/// <summary>
		/// CallerMemberName fills in the calling member's name when no property name is passed; the
		/// override itself only forwards to the base.
		/// </summary>
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);
		}

		#region EdgeID

		/// <summary>
		/// -1 is the "no linked pipe" value and matches the DefaultValue attribute below.
		/// </summary>
		private Int32 _EdgeID = -1;

        /// <summary>
        /// Marks this ID as the Edge end of a graph link to DrainagePipe; the property is hidden
        /// from grids.
        /// </summary>
        [Browsable(false)]
		[GraphEdgeNodeLink(typeof(DrainagePipe), GraphEdgeNodeLinkAttribute.EdgeNodeType.Edge)]
		[DefaultValue("-1")]
        public override int EdgeID
        {
            get { return _EdgeID; }
            // The setter also updates the flag: setting 42 makes IsDrainagePipeDefined true, and
            // setting -1 makes it false. Only the flag raises a change notification.
            set
            {
                _EdgeID = value;
                IsDrainagePipeDefined = _EdgeID != -1;
            }
        }
		#endregion

        #region IsDrainagePipeDefined

        /// <summary>
        /// Stored as a bit column and read-only in forms. FilterField makes it available for
        /// filtering structures by whether a pipe is linked.
        /// </summary>
        private bool _IsDrainagePipeDefined;
        [DisplayName("Is Drainage Pipe Defined")]
        [Column("IsDrainagePipeDefined", SqlDbType.Bit)]
        [ReadOnly(true)]
        [Browsable(false)]
        [FilterField(true)]
        public bool IsDrainagePipeDefined
        {
            get { return _IsDrainagePipeDefined; }
            set
            {
                _IsDrainagePipeDefined = value;
                OnPropertyChanged("IsDrainagePipeDefined");
            }
        }
        #endregion

        /// <summary>
        /// Loads the linked pipe before base initialization. When DBSet is null, the query is
        /// skipped and only the base step runs.
        /// </summary>
        public override void DatabaseStateInitialized()
        {
            if (DBSet != null)
            {
                // The table name comes from the entity initializer's key, and the row is matched
                // by a parameterized @ID.
                var relatedPipeID = DALUtils.Inline.GetScalar(DBSet.ConnectionProvider,
                                                           "SELECT DrainagePipeID FROM " + DBSet.EntityInitializer.TableKey +
                                                           " WHERE ID=@ID",
                                                           "@ID", ID);
                // A missing row or a NULL column leaves EdgeID as it was, -1 for a new object, so
                // the flag stays false.
                if (relatedPipeID != null && relatedPipeID != DBNull.Value)
                {
                    try
                    {
                        // Convert handles numeric provider types directly. If it throws, the
                        // value's text form is parsed instead, so a value whose text is "17" still
                        // yields 17.
                        EdgeID = Convert.ToInt32(relatedPipeID);
                    }
                    catch
                    {
                        EdgeID = Int32.Parse(relatedPipeID.ToString());
                    }
                }
            }
            // Runs whether or not a pipe ID was found.
            base.DatabaseStateInitialized();
        }
	}
	#endregion Pipe asset
}
