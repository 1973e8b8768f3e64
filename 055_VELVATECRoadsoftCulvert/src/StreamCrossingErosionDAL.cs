/*
 * Loads, lists, deletes and saves the erosion records of one stream-crossing survey, each through
 * a stored procedure that DALUtils.Procs runs over the inherited ConnectionProvider. Reads return
 * a DataTable whose rows are unboxed column by column into StreamCrossingErosion objects, and the
 * table is disposed once they are built. Writes send the object's properties as named parameters.
 * Each record is addressed by its survey ID and record ID together.
 */
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
	public class StreamCrossingErosionDAL : DALBase, IStreamCrossingErosionDAL
	{
		public StreamCrossingErosionDAL(IDBConnectionProvider connectionProvider)
			: base(connectionProvider)
		{
		}

		/// <summary>
		/// Both ID and SurveyID are sent, so a record is matched only under the survey it belongs
		/// to.
		/// </summary>
		public void Delete(StreamCrossingErosion streamCrossingErosion)
		{
			DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertStreamCrossing_ErosionDelete",
				"@ID", streamCrossingErosion.ID,
				"@SurveyID", streamCrossingErosion.SurveyID);
		}

		public	ObservableCollection<StreamCrossingErosion> GetStreamCrossingErosionItems(int surveyID)
		{
			var dt = DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_ErosionList",
											   "@SurveyID", surveyID);

			var items = new ObservableCollection<StreamCrossingErosion>();
			// A survey with no erosion rows gives an empty collection, not null.
			foreach (DataRow row in dt.Rows)
			{
				int id = (int)row["ID"];
				bool isReachingStream = (bool)row["IsReachingStream"];
				decimal length = (decimal)row["Length"];
				decimal width = (decimal)row["Width"];
				decimal depth = (decimal)row["Depth"];
				// The column is unboxed to short before the enum conversion; a DBNull or a
				// differently typed value throws InvalidCastException here.
				ErosionMaterial materialEroded = (ErosionMaterial)((short)row["MaterialEroded"]);
				ErosionLocation location = (ErosionLocation)((short)row["Location"]);
				// After the two IDs, the constructor takes its values in alphabetical order of
				// name, not in the order the columns are read.
				var item = new StreamCrossingErosion(id, surveyID, depth, isReachingStream, length, location, materialEroded, width);
				items.Add(item);
			}
			dt.Dispose();
			return items;
		}

		public StreamCrossingErosion GetStreamCrossingErosionItem(int surveyID, int id)
		{
			DataTable dt = DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_ErosionSelect",
											   "@SurveyID", surveyID, "@ID", id);
			// Zero rows, as for an unknown ID, and more than one row both throw, and the message
			// starts with the row count.
			if (dt.Rows.Count != 1)
			{
				throw new CulvertOMException(dt.Rows.Count + " rows returns when 1 was expected.");
			}

			var row = dt.Rows[0];
			bool isReachingStream = (bool)row["IsReachingStream"];
			decimal length = (decimal)row["Length"];
			decimal width = (decimal)row["Width"];
			decimal height = (decimal)row["Height"];
			ErosionMaterial materialEroded = (ErosionMaterial)((short)row["MaterialEroded"]);
			ErosionLocation location = (ErosionLocation)((short)row["Location"]);

			var item = new StreamCrossingErosion(
				id,
				surveyID,
				height,
				isReachingStream,
				length,
				location,
				materialEroded,
				width
				);
			// The table is disposed only after every value has been copied into the new object.
			dt.Dispose();
			return item;
		}

		public void Save(StreamCrossingErosion StreamCrossingErosion)
		{
			// The enum properties Location and MaterialEroded are passed as they are, not
			// converted to short first.
			DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true,
								"CulvertStreamCrossing_ErosionUpdate",
								"@SurveyID", StreamCrossingErosion.SurveyID,
								"@ID", StreamCrossingErosion.ID,
								"@Depth", StreamCrossingErosion.Depth,
								"@IsReachingStream", StreamCrossingErosion.IsReachingStream,
								"@Length", StreamCrossingErosion.Length,
								"@Location", StreamCrossingErosion.Location,
								"@MaterialEroded", StreamCrossingErosion.MaterialEroded,
								"@Width", StreamCrossingErosion.Width);
		}
	}
}
