using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;

using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using LorlaRel.RENNORIX;

using static VELVATEC.Roadsoft.Core.DistributionInfo;

namespace VELVATEC.Roadsoft.Core
{
	/// <summary>
	/// Class used to build a new Roadsoft package from framework data.
	/// </summary>
	public partial class DistributionBuilder: DistributionInfo
	{
		#region Constructors

        /// <summary>
        /// Constructs a new DistributionBuilder with the files in the distribution folder.
        /// </summary>
        /// <param name="fromLocalProgramDataFolder">Use the local FW data from the program data folder.</param>
		public DistributionBuilder(bool fromLocalProgramDataFolder): base(fromLocalProgramDataFolder) {}

        /// <summary>
        /// Constructs a new DistributionBuilder with the files in the specified folder.
        /// </summary>
        /// <param name="folder">The full directory path where framework files exist.</param>
		public DistributionBuilder(string folder) : base(folder) { }

        /// <summary>
        /// Constructs a new DistributionBuilder with no files.
        /// </summary>
		public DistributionBuilder() { }

		#endregion

		#region Methods

		/// <summary>
		/// Builds a new Roadsoft database from the framework data in the FW data folder
		/// </summary>
		public void BuildNew()
		{
			// Nothing here rolls back a failed step; if the transaction is disposed without
			// Commit, every database step in this block is discarded together, so a failure leaves
			// no partial data.
			using (ProgressHelper progress = new ProgressHelper("Building new database from framework..."))
			{
                // This path is only used for the cleanup at the end; files inside it are deleted,
                // but subfolders and the folder itself are left in place.
                string fileName = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "RSFWData");
				using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
				{
					connection.Open();
					using (SqlTransaction trans = connection.BeginTransaction())
					{
						try
						{
							// The order of these steps matters: later procedures read the tables
							// that earlier steps fill, such as jurisdiction and ownership before
							// the road segments, and segments before intersections and MIRE data.
							progress.SetMainStatus("Building New:  Saving FW Version Info");
							FrameworkVersionInfo.Save(trans);

							progress.SetMainStatus("Building New:  Populating RSM Defaults");
							DALUtils.Procs.ExecuteNonQuery(trans, "dbo.ROAD_PopulateRSMDefaults", null);

							progress.SetMainStatus("Building New:  Importing Base FW Data");
							ImportBaseFrameworkDataFiles(trans);
							
							progress.SetMainStatus("Building New:  Populating Jurisdiction");
							DALUtils.Procs.ExecuteNonQuery(trans, "dbo.FW_PopulateJurisdiction", 3600, null);

							progress.SetMainStatus("Building New:  Populating Road Ownership Lookup");
							PopulateZlkRoadOwnership(trans);
		

							progress.SetMainStatus("Building New:  Populating ROAD_GenericFields");  
                            DALUtils.Procs.ExecuteNonQuery(trans, "dbo.ROAD_PopulateRoadGenericFields", 3600, null);

		    				PopulateRoadSegment(trans);

							progress.SetMainStatus("Building New:  Populating Intersections");
							PopulateIntersectionFromFramework(trans);

							progress.SetMainStatus("Building New:  Updating FWSeg MIRE data");
							DALUtils.Procs.ExecuteNonQuery(trans, "dbo.FW_PopulateFWSegMIREData", 3600, null);

                            //This should be the final spot in the transaction
							trans.Commit();
						}
						catch (Exception e)
						{
							// The wrapped exception stops the build before shapes are imported and
							// before the database is marked valid.
							throw new CoreException("Error building new.", e);
						}
					}
				}

                //Import the framework shapes
                using (ScratchMap scratchMap = new ScratchMap())
                {
                    // Projection may hold an EPSG code (for example "26990") or a full WKT string;
                    // any value that parses as an integer is treated as EPSG.
                    int projectionAsInt = 0;
                    if (int.TryParse(FrameworkVersionInfo.Projection, out projectionAsInt))
                    {
                        scratchMap.Viewer.SetCSByEPSG(projectionAsInt);
                    }
                    else
                    {
                        scratchMap.Viewer.SetCSByWKT(FrameworkVersionInfo.Projection);

                    }
                    // Shapes are imported after the commit and outside the transaction, on the
                    // global connection, so a failure from here on leaves the committed table data
                    // in place while the database is not yet marked valid.
                    ImportBaseFrameworkShapeFiles(scratchMap.Viewer);
                    ImportJurisdictionFrameworkShapeFiles(scratchMap.Viewer);
                }


                progress.SetMainStatus("Building New: Creating Road Shapes");

                RoadShapeCreator shapeCreator = new RoadShapeCreator();
                shapeCreator.ShapeCreatorStatusUpdated += (object sender, ShapeCreatorEventArgs e) =>
                {
                    // A positive percentage updates the bar, a negative one hides it, and exactly
                    // zero changes nothing.
                    if (e.PctDone > 0)
                    {
                        progress.SetSubStatus("Creating Road Shapes", e.PctDone);
                    }
                    else if (e.PctDone < 0)
                    {
                        progress.HideSubProgress();
                    }
                };
                shapeCreator.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo);

                //Update the database status
                DBVersionInfo.Load(CoreUtils.GlobalUserInfo.ConnectionInfo).UpdateRoadsoftDBStatus(RoadsoftDBStatus.Valid);
                //Try to cleanup the RSFWData folder
                if (Directory.Exists(fileName))
                {
                    // Each file is deleted on its own, so one locked file does not stop the rest
                    // or fail a build that has already succeeded.
                    foreach (var file in Directory.GetFiles(fileName))
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception e)
                        {
                            System.Diagnostics.Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) deleting file ({file}): {e.ToHumanReadableString()}",nameof(DistributionBuilder));
                        }
                    }
                }
			}
		}

        /// <summary>
        /// Imports base framework data files in into the current database.
        /// </summary>
        /// <param name="transaction">The transaction to use when executing the queries.</param>
		private void ImportBaseFrameworkDataFiles(SqlTransaction transaction)
		{
			//Import the files one-by-one
			using (ProgressHelper progress = new ProgressHelper("Buiding New: Importing Base FW Data Files"))
			{
				foreach (DistributionFileInfo frameworkFile in BaseFrameworkDataFilesList)
				{
                    // This file is in the base list but is never imported as text during a new
                    // build; ImportMissingBaseLookupData does not skip it.
                    if (!frameworkFile.FileName.EqualsIgnoreCase("zlkmap_shapefields.txt"))
                    {
                        progress.SetMainStatus($"Building New: Importing { frameworkFile.FileName }");
                        frameworkFile.ImportTextToDatabase(transaction);
                    }
				}
			}
		}

		/// <summary>
		/// Imports base framework shape files into the shape file tables.
		/// </summary>
		/// <param name="viewer">The DRAROVEL_Viewer to use when populating the shape tables.</param>
		private void ImportBaseFrameworkShapeFiles(DRAROVEL_Viewer viewer)
		{
			//Import the files one-by-one
            using (ProgressHelper progress = new ProgressHelper("Building New: Importing Base FW Shapes"))
			{
				foreach (DistributionFileInfo shapeFile in RequiredFrameworkShapeFilesList)
				{
					progress.SetMainStatus($"Building New: Importing { shapeFile.FileName }");

					shapeFile.ImportShapeFileToDatabase(viewer);
				}

				// This forces the stored shape type of the framework segment layer after all
				// required shapes are imported; the meaning of 4 depends on the LorlaRel shape
				// type numbering.
				string sql = "UPDATE RSUser.ttkGISLayerSQL SET ShapeType=4 WHERE Name='TTK_FWSeg';";
				DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,sql, null);
			}
		}

		/// <summary>
		/// Imports jurisdiction framework shape files into the shape file tables.
		/// </summary>
		/// <param name="viewer">The DRAROVEL_Viewer to use when populating the shape tables.</param>
		private void ImportJurisdictionFrameworkShapeFiles(DRAROVEL_Viewer viewer)
		{
			//Import the files one-by-one
            foreach (DistributionFileInfo frameworkFile in this.OptionalJurisdictionShapeFilesList)
            {
                // Shape files missing from the framework zip are skipped without error, since
                // these jurisdiction layers are optional.
                using (ProgressHelper progress = new ProgressHelper("Building New: Importing Jurisdiction Shapes"))
                {
                    //Import the file if it's in the zip
                    if (VELVATEC.Roadsoft.Shared.SharedUtils.ZipArchiveContainsFile(Path.Combine(VELVATEC.Roadsoft.Shared.SharedUtils.FrameworkDataLocalFolder, FWDATA_ZIPFILENAME), frameworkFile.FileName))
                    {
                        progress.SetMainStatus($"Building New: Importing { frameworkFile.FileName }");

                        frameworkFile.ImportShapeFileToDatabase(viewer);

                        if (frameworkFile.RelatedLayer == RoadsoftLayerType.County)
                        {
                            // This appends the suffix only where it is missing, so running it
                            // again does not double it (for example "Ingham" becomes "Ingham
                            // County", and "Ingham County" stays as it is).
                            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE RSUser.TTK_County_FEA SET Name=Name + ' County' WHERE Name NOT LIKE '% County'", null);
                        }
                        else if (frameworkFile.RelatedLayer == RoadsoftLayerType.TSC)
                        {
                            DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE RSUser.TTK_TSC_FEA SET Name=Name + ' TSC' WHERE Name NOT LIKE '% TSC'", null);
                        }
                    }
                }
            }
		}

        /// <summary>
        /// Imports a single framework shape file into the shape file table.
        /// </summary>
        /// <param name="layer">The layer whose framework shape file is imported.</param>
        public bool ImportJurisdictionFrameworkShapeFile(RoadsoftLayerType layer)
        {
            // Only the first list entry for the layer that is in the zip is imported. Returns
            // false when no entry matches the layer or the zip lacks its file.
            foreach (DistributionFileInfo frameworkFile in this.OptionalJurisdictionShapeFilesList)
            {
                if (frameworkFile.RelatedLayer == layer)
                {
                    using (ProgressHelper progress = new ProgressHelper("Importing Jurisdiction Shapes"))
                    {
                        //Import the file if it's in the zip
                        if (VELVATEC.Roadsoft.Shared.SharedUtils.ZipArchiveContainsFile(Path.Combine(VELVATEC.Roadsoft.Shared.SharedUtils.FrameworkDataLocalFolder, FWDATA_ZIPFILENAME), frameworkFile.FileName))
                        {

                            progress.SetMainStatus($"Importing { frameworkFile.FileName }");

                            using (ScratchMap scratchMap = new ScratchMap())
                            {
                                frameworkFile.ImportShapeFileToDatabase(scratchMap.Viewer);
                            }

                            if (layer == RoadsoftLayerType.County)
                            {
                                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE RSUser.TTK_County_FEA SET Name=Name + ' County' WHERE Name NOT LIKE '% County'", null);
                            }
                            else if (layer == RoadsoftLayerType.TSC)
                            {
                                DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE RSUser.TTK_TSC_FEA SET Name=Name + ' TSC' WHERE Name NOT LIKE '% TSC'", null);
                            }

                            return true;
                        }
                    }
                }
            }
            return false;
        }


		/// <summary>
		/// Re-imports only the base files whose RoadsoftTableName is in missingTables;
		/// intersections are always repopulated, even when no table matched. Any failure rolls back
		/// all of it.
		/// </summary>
		public void ImportMissingBaseLookupData(List<string> missingTables)
		{
			using (SqlConnection connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
			{
				connection.Open();
				using (SqlTransaction trans = connection.BeginTransaction())
				{
					try
					{
						var importFiles = BaseFrameworkDataFilesList;

						foreach (DistributionFileInfo frameworkFile in importFiles)
						{
							if (missingTables.Contains(frameworkFile.RoadsoftTableName))
							{
								frameworkFile.ImportTextToDatabase(trans);
							}
						}
						this.PopulateIntersectionFromFramework(trans);
						trans.Commit();
					}
					catch (Exception e)
					{
						trans.Rollback();
						throw new CoreException("Error Importing missing base lookup data.", e);
					}
				}
			}
		}

		/// <summary>
		/// Populate the Intersection table from the framework data.
		/// </summary>
		/// <param name="transaction">The transaction to use when executing the queries.</param>
		private void PopulateIntersectionFromFramework(SqlTransaction transaction)
		{
			Trace.WriteLine("PopulateIntersectionFromFramework", nameof(DistributionBuilder));

			DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.Intersection_PopulateTableFromFW", 3600, null)	;	
		}

		/// <summary>
		/// Populates the RoadSegment and the associated RoadSegmentData directly from the FWSegMst and FWSegAlias tables.
		/// </summary>
		/// <param name="transaction">The transaction to use when executing the queries.</param>
		private void PopulateRoadSegment(SqlTransaction transaction)
		{
			using (ProgressHelper progress = new ProgressHelper("Populating Road Segment Table"))
			{
				progress.SetMainStatus("Building New:  Populating ROAD_Segment from Framework");
                DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.FW_PopulateRoadSegmentFromFWSegMst", 3600, null);

                progress.SetMainStatus("Populating Road:  Populating Road Aliases");
                DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.FW_PopulateRoadAlias", 3600, null);

                progress.SetMainStatus("Populating Road:  Updating Segment Ownership");
                DALUtils.Procs.ExecuteNonQuery(transaction, "dbo.FW_UpdateRoadSegmentOwnership", 3600, null);

				//Update the RoadSegment FirstSegment column
				progress.SetMainStatus("Populating Road: Marking first Segments");

				// A road can have several segments that share its lowest BMP, and all of them get
				// FirstSegment=1. Segments that are not first are left unchanged, so this step
				// relies on the column already holding a value for them.
				string sqlStatement =
					"CREATE TABLE #minmp (PRNo int NOT NULL, mp decimal(6,3) NOT NULL, PRIMARY KEY (PRNo, mp));" +
					"INSERT INTO #minmp SELECT PRNo, MIN(BMP) FROM dbo.ROAD_Segment GROUP BY PRNo;" +
					"UPDATE rptseg SET rptseg.FirstSegment=1" +
					" FROM dbo.ROAD_Segment AS rptseg INNER JOIN #minmp as minmp ON rptseg.PRNo=minmp.PRNo" +
					" AND rptseg.Bmp=minmp.mp;";

				DALUtils.Inline.ExecuteNonQuery(transaction, sqlStatement, 3600, null);
			}
		}

        /// <summary>
        /// Import the zlkRoad_Ownership lookup data into the table.  Does not use transaction.
        /// </summary>
        public void PopulateZlkRoadOwnership()
        {
            // The no-argument overload opens its own connection and commits at once, so it cannot
            // be combined with another caller's transaction. Unlike the build, it uses the plain
            // connection string rather than the DTC-safe one.
            using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
            {
                connection.Open();
                using (var trans = connection.BeginTransaction())
                {
                    this.PopulateZlkRoadOwnership(trans);
                    trans.Commit();
                }
                connection.Close();
            }
        }

		public void PopulateZlkRoadOwnership(SqlTransaction trans)
		{
            DALUtils.Procs.ExecuteNonQuery(trans, "dbo.FW_PopulatezlkROAD_Ownership", null);
		}
		#endregion

		#region Overrides

		public override bool Equals(object obj)
		{
			return Equals(obj as DistributionBuilder);
		}

		public override bool Equals(DistributionInfo other)
		{
			return Equals(other as DistributionBuilder);
		}

		/// <summary>
		/// Equality and hash codes come entirely from DistributionInfo; this class adds no state
		/// that is compared.
		/// </summary>
		public virtual bool Equals(DistributionBuilder other)
		{
			return base.Equals(other);
		}

		[DebuggerStepThrough]
		public static bool operator ==(DistributionBuilder lhs, DistributionBuilder rhs)
		{
			// A null left side is equal only to a null right side; this check avoids calling
			// Equals on null.
			if (object.ReferenceEquals(lhs, null))
			{
				return object.ReferenceEquals(rhs, null);
			}
			else
			{
				return lhs.Equals(rhs);
			}
		}

		[DebuggerStepThrough]
		public static bool operator !=(DistributionBuilder lhs, DistributionBuilder rhs)
		{
			return !(lhs == rhs);
		}


		[DebuggerStepThrough]
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			return base.ToString();
		}

		#endregion
	}
}
