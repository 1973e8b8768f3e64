/*
 * Loads, lists, deletes and saves the span records of one stream-crossing survey through stored
 * procedures run by DALUtils.Procs. Read results come back as a DataTable, are unboxed into
 * StreamCrossingSpan objects and are then disposed. Each span is addressed by its survey ID and
 * span ID.
 */
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
	public class StreamCrossingSpanDAL : DALBase, IStreamCrossingSpanDAL
	{
		public StreamCrossingSpanDAL(IDBConnectionProvider connectionProvider)
			: base(connectionProvider)
		{
		}

		public void Delete(StreamCrossingSpan streamCrossingSpan)
		{
			// The survey ID is sent with the span ID, so only a span under that survey is matched.
			DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertStreamCrossing_SpanDelete",
				"@ID", streamCrossingSpan.ID,
				"@SurveyID", streamCrossingSpan.SurveyID);
		}

		public ObservableCollection<StreamCrossingSpan> GetStreamCrossingSpanItems(
			int surveyID)
		{
			DataTable dt = DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_SpanList",
											   "@SurveyID", surveyID);

			var items = new ObservableCollection<StreamCrossingSpan>();
			// No rows gives an empty collection.
			foreach (DataRow row in dt.Rows)
			{
				int id = (int)row["ID"];
				// SpanNumber is unboxed as short, so the column value must be exactly that type.
				short spanNumber = (short)row["SpanNumber"];
				decimal length = (decimal)row["Length"];
				decimal width = (decimal)row["Width"];
				decimal height = (decimal)row["Height"];
				// The short is cast to CulvertMaterial without a range check, so a number that
				// matches no member is kept as it is.
				CulvertMaterial material = (CulvertMaterial)((short)row["Material"]);
				// Constructor values after the IDs are in alphabetical order of name: height,
				// length, material, spanNumber, width.
				var item = new StreamCrossingSpan(id, surveyID, height, length, material, spanNumber, width);
				items.Add(item);
			}
			dt.Dispose();
			return items;
		}

		public StreamCrossingSpan GetStreamCrossingSpanItem(int surveyID, int id)
		{
			DataTable dt = DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_SpanSelect",
											   "@SurveyID", surveyID, "@ID", id);
			// Any count but one throws, whether the span is missing or duplicated.
			if (dt.Rows.Count != 1)
			{
				throw new CulvertOMException(dt.Rows.Count + " rows returns when 1 was expected.");
			}

			var row = dt.Rows[0];
			short spanNumber = (short)row["SpanNumber"];
			decimal length = (decimal)row["Length"];
			decimal width = (decimal)row["Width"];
			decimal height = (decimal)row["Height"];
			CulvertMaterial material = (CulvertMaterial)((short)row["Material"]);

			var item = new StreamCrossingSpan(
				id,
				surveyID,
				height,
				length,
				material,
				spanNumber,
				width
				);
			dt.Dispose();
			return item;
		}

		/// <summary>
		/// Height, length, width, span number and material are all sent together with both IDs in
		/// one call.
		/// </summary>
		public void Save(StreamCrossingSpan StreamCrossingSpan)
		{
			DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true,
								"CulvertStreamCrossing_SpanUpdate",
								"@SurveyID", StreamCrossingSpan.SurveyID,
								"@ID", StreamCrossingSpan.ID,
								"@Height", StreamCrossingSpan.Height,
								"@SpanNumber", StreamCrossingSpan.SpanNumber,
								"@Length", StreamCrossingSpan.Length,
								"@Material", StreamCrossingSpan.Material,
								"@Width", StreamCrossingSpan.Width);
		}
	}
}
