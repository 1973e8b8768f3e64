/*
 * Reads and writes per-dataset layer statistics in two XML formats: a ".ttkstats" file rooted at a
 * LorlaRel node, and a PAM-style ".aux.xml" file for pixel layers. Each public read method builds
 * a fresh statistics object and walks the XML through nested read helpers that fill one result per
 * dataset. The new object replaces the layer's Statistics only if at least one dataset was read;
 * otherwise it is freed. Context structs passed by ref carry the shared state, including the
 * file_err flag that stops the ttkstats walk at a malformed node. Save methods write the document
 * only when the node-saving call succeeds, and otherwise delete any existing file.
 */
using LorlaRel.RTL;
using System;
using LorlaRel.XML;


namespace LorlaRel.RENNORIX
{
	internal partial class T_StatisticsIO
	{
		// ---------------------------------- FIELD TYPES STRINGS -----------------------------
		internal const String FIELD_TYPE_NUMBER = "Number";
		internal const String FIELD_TYPE_FLOAT = "Float";
		internal const String FIELD_TYPE_DATE = "Date";
		internal const String FIELD_TYPE_STRING = "String";
		internal const String FIELD_TYPE_BOOLEAN = "Boolean";

		// ------------------------------------ TTKSTATS  TAGS --------------------------------
		internal const String NODE_LORLAREL = "LorlaRel";
		internal const String NODE_STATISTICS = "Statistics";
		internal const String NODE_STATISTICS_RESULT = "StatisticsResult";
		internal const String NODE_STI = "STI";

		/// <summary>
		/// Attributes in a ttkstats file; key names the statistic on an STI node, and name names
		/// the dataset on a StatisticsResult node.
		/// </summary>
		internal const String ATTRIBUTE_KEY = "key";
		internal const String ATTRIBUTE_NAME = "name";
		internal const String ATTRIBUTE_DATE = "date";
		internal const String ATTRIBUTE_PARAMS = "params";
		internal const String ATTRIBUTE_DATASET_TYPE = "dataset_type";
		internal const String ATTRIBUTE_IGNORE_VALUE = "ignore_value";
		internal const String ATTRIBUTE_USE_BESSEL_CORRECTION = "use_bessel_correction";
		internal const String ATTRIBUTE_FAST_STATISTICS = "fast_statistics";

		// ------------------------------------ AUX.XML TAGS ----------------------------------
		internal const String PAM_NODE_DATASET = "PAMDataset";
		internal const String PAM_NODE_RASTER_BAND = "PAMRasterBand";
		internal const String PAM_NODE_METADATA = "Metadata";
		internal const String PAM_NODE_MDI = "MDI";

		internal const String PAM_ATTRIBUTE_BAND = "band";
		internal const String PAM_ATTRIBUTE_DOMAIN = "domain";

		/// <summary>
		/// MDI key values; the aux.xml reader maps only MAXIMUM, MEAN, MINIMUM and STDDEV to
		/// results, and statsKey2MetaKey maps the same four back.
		/// </summary>
		internal const String PAM_STATISTICS_APPROXIMATE = "STATISTICS_APPROXIMATE";
		internal const String PAM_STATISTICS_MAXIMUM = "STATISTICS_MAXIMUM";
		internal const String PAM_STATISTICS_MEAN = "STATISTICS_MEAN";
		internal const String PAM_STATISTICS_MINIMUM = "STATISTICS_MINIMUM";
		internal const String PAM_STATISTICS_STDDEV = "STATISTICS_STDDEV"; ///< standard deviation
		internal const String PAM_STATISTICS_VALID_PERCENT = "STATISTICS_VALID_PERCENT";

		/// <summary>
		/// Read state for a ttkstats file: file_err marks a malformed structure, stats is the
		/// layer's current statistics (the fallback for the Bessel setting), new_stats is being
		/// filled, and _path supplies the file age.
		/// </summary>
		internal struct TtkStatsReadContext
		{
			public bool file_err;
			public DRAROVEL_StatisticsAbstract new_stats;
			public string _path;
			public DRAROVEL_StatisticsAbstract stats;
		}

		internal struct TtkStatsSaveContext
		{
			public DRAROVEL_StatisticsAbstract stats;
		}

		internal struct AuxXmlReadContext
		{
			public DRAROVEL_StatisticsAbstract new_stats;
		}

		internal struct AuxXmlSaveContext
		{
			public DRAROVEL_StatisticsAbstract stats;
		}

		/// <summary>
		/// FreeObject takes an object by ref, so the reference is boxed to object, freed and cast
		/// back with "as T"; the caller's variable ends up holding whatever FreeObject leaves, or
		/// null if that is not a T.
		/// </summary>
		static void freeObject<T>(
			ref T _obj
		) where T : class
		{
			object obj = _obj;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			_obj = obj as T;
		}

		/// <summary>
		/// An empty string or "NaN" in any letter case gives double.NaN, and anything else is
		/// parsed with a dot as the decimal separator; for example "3.5" gives 3.5 and "nan" gives
		/// NaN.
		/// </summary>
		internal static double parseDouble(
			object _value
		)
		{
			string str = LorlaRel.RTL.__Global.VarToString(_value);

			double result = ((LorlaRel.RTL.__Global.IsStringEmpty(str)) || (LorlaRel.RTL.__Global.UpperCase(str) == "NAN")) ?
			double.NaN : LorlaRel.RTL.__Global.DotStrToFloat(str);

			return result;
		}

		// Checks the extension, that the path is not a server path and, optionally, that the file exists.
		internal static bool validatePath(
			string _path,
			string _ext,
			bool _include_file_exists
		)
		{
			// string.EndsWith with no comparison argument is case- and culture-sensitive, so
			// "a.TTKSTATS" fails a check for ".ttkstats".
			bool exist_and_ext = _path.EndsWith(_ext);
			bool result = exist_and_ext && !__Global.IsServerPath(_path);

			if (_include_file_exists)
				result = result && __Global.SafeFileExists(_path);

			return result;
		}

		/// <summary>
		/// Returns false and leaves the layer untouched when the path fails validation or the file
		/// does not exist.
		/// </summary>
		public static bool ReadTtkStats(
			string _path,
			DRAROVEL_Layer _layer
		)
		{
			TtkStatsReadContext ctx;
			ctx = new TtkStatsReadContext();

			DRAROVEL_XMLDocument doc = null;
			IXMLNode root = null;

			ctx._path = _path;
			bool result = false;
			ctx.file_err = false;

			if (!validatePath(ctx._path, ".ttkstats", true))
				return result;

			ctx.stats = _layer.Statistics;
			// A new statistics object is filled instead of the layer's own, so a failed or partial
			// read cannot change the statistics the layer already holds.
			ctx.new_stats = DRAROVEL_StatisticsFactory.CreateStatistics(_layer);
			try
			{
				doc = new DRAROVEL_XMLDocument();
				try
				{
					doc.LoadFromFile(ctx._path);
					root = doc.DocumentElement;

					// This return still runs both finally blocks: the document is freed and, since
					// result is still false, so is new_stats.
					if (root == null)
						return result;

					// A root with any other name leaves result false.
					if (root.NodeName == NODE_LORLAREL)
						result = readTatukStatsNode(ref ctx, root);
				}
				finally
				{
					freeObject(ref doc);
				}
			}
			finally
			{
				// This also runs when LoadFromFile or parsing throws; result is then false, so
				// new_stats is freed and the exception propagates.
				if (result)
				{
					_layer.Statistics = ctx.new_stats;
				}
				else
				{
					freeObject(ref ctx.new_stats);
				}
			}

			return result;
		}

		/// <summary>
		/// The file does not have to exist yet, so only the extension and the non-server check
		/// apply.
		/// </summary>
		public static void SaveTtkStats(
			string _path,
			DRAROVEL_Layer _layer
		)
		{
			TtkStatsSaveContext ctx;
			ctx = new TtkStatsSaveContext();

			DRAROVEL_XMLDocument doc = null;
			IXMLNode root;

			if (!validatePath(_path, ".ttkstats", false))
				return;

			ctx.stats = _layer.Statistics;
			doc = new DRAROVEL_XMLDocument();
			try
			{
				doc.Active = true;
				root = doc.AddChild(NODE_LORLAREL);

				if (saveTatukStatsNode(ref ctx, root))
				{
					doc.SaveToFile(_path);
				}
				else
				{
					// On a failed save, any existing file is deleted so that it does not keep
					// older statistics.
					if (__Global.SafeFileExists(_path))
						LorlaRel.RTL.__Global.DeleteFile(_path);
				}
			}
			finally
			{
				freeObject(ref doc);
			}
		}

		/// <summary>
		/// Same flow as ReadTtkStats, but the root must be PAMDataset and the file age is taken
		/// before parsing.
		/// </summary>
		public static bool ReadAuxXml(
			string _path,
			DRAROVEL_LayerPixel _layer
		)
		{
			AuxXmlReadContext ctx;
			ctx = new AuxXmlReadContext();

			DRAROVEL_XMLDocument doc = null;
			IXMLNode root = null;

			bool result = false;
			if (!validatePath(_path, ".aux.xml",true))
				return result;

			DRAROVEL_StatisticsAbstract stats = _layer.Statistics;
			ctx.new_stats = new DRAROVEL_StatisticsPixel(_layer);
			try
			{
				// lAge is the file's age because an aux.xml file carries no date attribute.
				ctx.new_stats.lAge = __Global.GisFileAge(_path);
				doc = new DRAROVEL_XMLDocument();
				try
				{
					doc.LoadFromFile(_path);
					root = doc.DocumentElement;

					if (root == null)
						return result;

					if (root.NodeName == PAM_NODE_DATASET)
						result = readNodeStatistics(ref ctx, root);
				}
				finally
				{
					freeObject(ref doc);
				}
			}
			finally
			{
				if (result)
				{
					_layer.Statistics = ctx.new_stats;
				}
				else
				{
					freeObject(ref ctx.new_stats);
				}
			}
			return result;
		}


		public static void SaveAuxXml(
			string _path,
			DRAROVEL_LayerPixel _layer
		)
		{
			AuxXmlSaveContext ctx;
			ctx = new AuxXmlSaveContext();

			DRAROVEL_XMLDocument doc = null;
			IXMLNode root;

			// Skips saving silently when the extension or server check fails.
			if (!validatePath(_path, ".aux.xml", false))
				return;

			ctx.stats = _layer.Statistics;
			doc = new DRAROVEL_XMLDocument();
			try
			{
				doc.Active = true;
				root = doc.AddChild(PAM_NODE_DATASET);

				if (saveAuxXmlNode(ref ctx, root))
				{
					doc.SaveToFile(_path);
				}
				else
				{
					if (__Global.SafeFileExists(_path))
						LorlaRel.RTL.__Global.DeleteFile(_path);
				}
			}
			finally
			{
				freeObject(ref doc);
			}
		}

		/// <summary>
		/// Returns null when the node has no params attribute. Otherwise the value is split on '|':
		/// for Sample the first token is an int and an optional second token a bool, so "10|true"
		/// gives [10, true]; for Percentile every token is a float, so "25|50|75" gives [25.0,
		/// 50.0, 75.0]. For any other function the array keeps its length but holds nulls.
		/// </summary>
		static object[] readParams(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  IXMLNode _node,
				  DRAROVEL_StatisticalFunction _fun
		)
		{
			object[] result = default;
			string str_params;

			if (_node.HasAttribute(ATTRIBUTE_PARAMS))
			{
				str_params = LorlaRel.RTL.__Global.VarToString(_node[ATTRIBUTE_PARAMS]);
			}
			else
				return result;

			var tokenizer = new DRAROVEL_Tokenizer();
			try
			{
				tokenizer.ExecuteEx(str_params, '|');

				int param_count = tokenizer.Result.Count;
				if (param_count > 0)
				{
					// Resizing a null array allocates a new one of param_count elements.
					System.Array.Resize(ref result, param_count);
					switch (_fun)
					{
						case DRAROVEL_StatisticalFunction.Sample:
							result[0] = LorlaRel.RTL.__Global.StrToInt(tokenizer.Result[0]);
							if (param_count > 1)
								result[1] = LorlaRel.RTL.__Global.StrToBool(tokenizer.Result[1]);
							break;
						case DRAROVEL_StatisticalFunction.Percentile:
							for (int i = 0, ii = param_count - 1; i <= ii; i++)
							{
								result[i] = LorlaRel.RTL.__Global.DotStrToFloat(tokenizer.Result[i]);
							}
							break;
						default: break;
					}
				}
			}
			finally
			{
				freeObject(ref tokenizer);
			}
			return result;
		}

		/// <summary>
		/// String and Boolean ignore values are converted to those types; every other dataset type
		/// goes through parseDouble, so an empty value becomes NaN.
		/// </summary>
		static object readIngoreValue(
				ref T_StatisticsIO.TtkStatsReadContext ctx,
				object _ignore_value,
				DRAROVEL_FieldType _dataset_type
		)
		{
			object result;
			switch (_dataset_type)
			{
				case DRAROVEL_FieldType.String:
					result = LorlaRel.RTL.__Global.VarToString(_ignore_value); break;
				case DRAROVEL_FieldType.Boolean:
					result = LorlaRel.RTL.__Global.VarToBoolean(_ignore_value); break;
				default:
					result = parseDouble(_ignore_value); break;
			}
			return result;
		}

		/// <summary>
		/// Fills _values from a '|'-separated list, converting each token by dataset type; Number,
		/// Float and Date tokens all become floats.
		/// </summary>
		static void readNodeValues(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  object _node_value,
				  TList<object> _values,
				  DRAROVEL_FieldType _dataset_type
		)
		{
			_values.Clear();

			var tmp_str = LorlaRel.RTL.__Global.VarToString(_node_value);
			// A whole value of "NaN" means no values, so the list is left empty.
			if (LorlaRel.RTL.__Global.UpperCase(tmp_str) == "NAN") return;

			var tokenizer = new DRAROVEL_Tokenizer();
			try
			{
				String str_val;
				object val = null;

				tokenizer.ExecuteEx(tmp_str, '|');
				for (int i = 0, ii = tokenizer.Result.Count - 1; i <= ii; i++)
				{
					str_val = tokenizer.Result[i];
					// One empty or NaN token discards the whole list, so "1.5|NaN|2" gives an
					// empty list rather than a partial one.
					if ((LorlaRel.RTL.__Global.IsStringEmpty(str_val)) || (LorlaRel.RTL.__Global.UpperCase(str_val) == "NAN"))
					{
						_values.Clear();
						return;
					}
					switch (_dataset_type)
					{
						case DRAROVEL_FieldType.Number:
						case DRAROVEL_FieldType.Float:
						case DRAROVEL_FieldType.Date:
							val = LorlaRel.RTL.__Global.DotStrToFloat(str_val);
							break;
						case DRAROVEL_FieldType.String:
							val = str_val;
							break;
						case DRAROVEL_FieldType.Boolean:
							val = LorlaRel.RTL.__Global.StrToBool(str_val);
							break;
						default: break;
					}

					_values.Add(val);
				}
			}
			finally
			{
				freeObject(ref tokenizer);
			}
		}

		/// <summary>
		/// An empty value becomes a null variant and "NaN" becomes double.NaN; any other value is
		/// returned as given, without conversion.
		/// </summary>
		static object readVariable(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  object _value
		)
		{
			var val = LorlaRel.RTL.__Global.VarToString(_value);
			object result;
			if (LorlaRel.RTL.__Global.IsStringEmpty(val))
				result = LorlaRel.RTL.__Global.NullVar();
			else if (LorlaRel.RTL.__Global.UpperCase(val) == "NAN")
				result = double.NaN;
			else
				result = _value;

			return result;
		}

		/// <summary>
		/// Stores one STI node's value in the matching field of _stats_result and marks it
		/// calculated and requested. Count, CountMissings and Variety are read as Int32; Majority
		/// and Minority go through readVariable; Unique, Percentile and Sample become typed lists,
		/// with parameters for the last two. An unknown key returns false without setting file_err.
		/// </summary>
		static bool readNodeAttribute(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  IXMLNode _node,
				  String _key,
				  DRAROVEL_StatisticsLayerResult _stats_result
		)
		{
			bool result = true;

			if (_key == "Average")
			{
				_stats_result.Average.value = parseDouble(_node.NodeValue);
				_stats_result.Average.calculated = true;
				_stats_result.Average.requested = true;
			}
			else if (_key == "Count")
			{
				_stats_result.Count.value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
				_stats_result.Count.calculated = true;
				_stats_result.Count.requested = true;
			}
			else if (_key == "CountMissings")
			{
				_stats_result.CountMissings.value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
				_stats_result.CountMissings.calculated = true;
				_stats_result.CountMissings.requested = true;
			}
			else if (_key == "Majority")
			{
				_stats_result.Majority.value = readVariable(ref ctx, _node.NodeValue);
				_stats_result.Majority.calculated = true;
				_stats_result.Majority.requested = true;
			}
			else if (_key == "Max")
			{
				_stats_result.Max.value = parseDouble(_node.NodeValue);
				_stats_result.Max.calculated = true;
				_stats_result.Max.requested = true;
			}
			else if (_key == "Median")
			{
				_stats_result.Median.value = parseDouble(_node.NodeValue);
				_stats_result.Median.calculated = true;
				_stats_result.Median.requested = true;
			}
			else if (_key == "Min")
			{
				_stats_result.Min.value = parseDouble(_node.NodeValue);
				_stats_result.Min.calculated = true;
				_stats_result.Min.requested = true;
			}
			else if (_key == "Minority")
			{
				_stats_result.Minority.value = readVariable(ref ctx, _node.NodeValue);
				_stats_result.Minority.calculated = true;
				_stats_result.Minority.requested = true;
			}
			else if (_key == "Range")
			{
				_stats_result.Range.value = parseDouble(_node.NodeValue);
				_stats_result.Range.calculated = true;
				_stats_result.Range.requested = true;
			}
			else if (_key == "StandardDeviation")
			{
				_stats_result.StandardDeviation.value = parseDouble(_node.NodeValue);
				_stats_result.StandardDeviation.calculated = true;
				_stats_result.StandardDeviation.requested = true;
			}
			else if (_key == "Sum")
			{
				_stats_result.Sum.value = parseDouble(_node.NodeValue);
				_stats_result.Sum.calculated = true;
				_stats_result.Sum.requested = true;
			}
			else if (_key == "Variance")
			{
				_stats_result.Variance.value = parseDouble(_node.NodeValue);
				_stats_result.Variance.calculated = true;
				_stats_result.Variance.requested = true;
			}
			else if (_key == "Variety")
			{
				_stats_result.Variety.value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
				_stats_result.Variety.calculated = true;
				_stats_result.Variety.requested = true;
			}
			else if (_key == "Unique")
			{
				readNodeValues(ref ctx, _node.NodeValue, _stats_result.Unique.lst, _stats_result.DatasetType);
				_stats_result.Unique.calculated = true;
				_stats_result.Unique.requested = true;
			}
			else if (_key == "Percentile")
			{
				readNodeValues(ref ctx, _node.NodeValue, _stats_result.Percentile.lst,
										_stats_result.DatasetType);
				_stats_result.Percentile.Params = readParams(ref ctx, _node, DRAROVEL_StatisticalFunction.Percentile);
				_stats_result.Percentile.calculated = true;
				_stats_result.Percentile.requested = true;
			}
			else if (_key == "Sample")
			{
				readNodeValues(ref ctx, _node.NodeValue, _stats_result.Sample.lst, _stats_result.DatasetType);
				_stats_result.Sample.Params = readParams(ref ctx, _node, DRAROVEL_StatisticalFunction.Sample);
				_stats_result.Sample.calculated = true;
				_stats_result.Sample.requested = true;
			}
			else
			{
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Every child must be an STI node with a key attribute; otherwise file_err is set and the
		/// current result is returned, which is already true if an earlier key was recognized.
		/// </summary>
		static bool readNodeStatisticsResult(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  IXMLNode _node,
				  DRAROVEL_StatisticsLayerResult _stats_result
		)
		{
			bool result = false;
			var stats_nodes = _node.ChildNodes;

			for (int i = 0, ii = stats_nodes.Count - 1; i <= ii; i++)
			{
				String key;

				var node = stats_nodes[i];
				if (node.NodeName != NODE_STI)
				{
					ctx.file_err = true;
					return result;
				}
				if (node.HasAttribute(ATTRIBUTE_KEY))
				{
					key = LorlaRel.RTL.__Global.VarToString(node[ATTRIBUTE_KEY]);
				}
				else
				{
					ctx.file_err = true;
					return result;
				}

				var tmp_result = readNodeAttribute(ref ctx, node, key, _stats_result);
				// This is a running OR, so one recognized key makes the dataset count as read; for
				// keys "Foo" then "Min" the result goes from false to true.
				result = (!result) ? tmp_result : true;
				if (!tmp_result)
				{
					// An unknown key on its own leaves file_err false, so the loop simply moves on
					// to the next node.
					if (ctx.file_err)
						return result;
				}
			}
			// Reached only when every child has been read; the early returns above skip
			// prepareFlags.
			_stats_result.prepareFlags();

			return result;
		}

		/// <summary>
		/// Reads each StatisticsResult child into its own dataset entry and returns true if any
		/// dataset kept at least one statistic.
		/// </summary>
		static bool readNodeStatistics(
				  ref T_StatisticsIO.TtkStatsReadContext ctx,
				  IXMLNode _node
		)
		{
			bool result = false;
			var child_nodes = _node.ChildNodes;

			for (int i = 0, ii = child_nodes.Count - 1; i <= ii; i++)
			{
				String dataset_name;
				DRAROVEL_FieldType dataset_type = default;

				var node = child_nodes[i];
				// A child with another name ends the read without setting file_err and without
				// ResetAvailableStatisticsList.
				if (node.NodeName != NODE_STATISTICS_RESULT)
					return result;

				if (node.HasAttribute(ATTRIBUTE_NAME))
				{
					dataset_name = LorlaRel.RTL.__Global.VarToString(node[ATTRIBUTE_NAME]);
				}
				else
				{
					ctx.file_err = true;
					return result;
				}

				// Datasets for which CheckField returns false are skipped; CheckField also sets
				// dataset_type, which is used to parse the ignore value and the value lists.
				if (!ctx.new_stats.CheckField(dataset_name, ref dataset_type))
					continue;

				object ignore_value;
				if (node.HasAttribute(ATTRIBUTE_IGNORE_VALUE))
				{
					ignore_value = readIngoreValue(ref ctx, node[ATTRIBUTE_IGNORE_VALUE], dataset_type);
				}
				else
				{
					// Without an ignore_value attribute the default from the new statistics object
					// is used.
					ignore_value = ctx.new_stats.GetIgnoreValue();
				}
				ctx.new_stats.Add(dataset_name, DRAROVEL_StatisticalFunctions.EmptyStatistics(), 
															ignore_value);
				var stats_result = ctx.new_stats.Get(dataset_name);

				var tmp_result = readNodeStatisticsResult(ref ctx, node, stats_result);

				result = (!result) ? tmp_result : true;
				if (!tmp_result)
				{
					// A dataset with no recognized key is removed, so no empty entries remain; a
					// structural error then stops the whole read.
					ctx.new_stats.remove(dataset_name);
					if (ctx.file_err)
						return result;
				}
			}

			// Reached only when the loop finishes without an early return.
			ctx.new_stats.ResetAvailableStatisticsList();

			return result;
		}

		/// <summary>
		/// Only the first child of the root is examined, and it must be a Statistics node;
		/// otherwise the read fails.
		/// </summary>
		static bool readTatukStatsNode(
			  ref T_StatisticsIO.TtkStatsReadContext ctx,
			  IXMLNode _node
		)
		{
			var child_nodes = _node.ChildNodes;

			if (child_nodes.Count > 0)
			{
				var node = child_nodes[0];
				if (node.NodeName == NODE_STATISTICS)
				{
					// Without a date attribute, the statistics age falls back to the file's age on
					// disk.
					if (node.HasAttribute(ATTRIBUTE_DATE))
						ctx.new_stats.lAge = __Global.XMLStringToDateTime(LorlaRel.RTL.__Global.VarToString(node.get_ChildValues(ATTRIBUTE_DATE)));
					else
						ctx.new_stats.lAge = __Global.GisFileAge(ctx._path);

					// Without the attribute, the Bessel setting is taken from the layer's current
					// statistics, so reading a file does not change it.
					if (node.HasAttribute(ATTRIBUTE_USE_BESSEL_CORRECTION))
						ctx.new_stats.UseBesselCorrection = LorlaRel.RTL.__Global.VarToBoolean(node[ATTRIBUTE_USE_BESSEL_CORRECTION]);
					else
						ctx.new_stats.UseBesselCorrection = ctx.stats.UseBesselCorrection;

					return readNodeStatistics(ref ctx, node);
				}
			}
			return false;
		}

		/// <summary>
		/// Maps a field type to its ttkstats name; any type not listed gives an empty string.
		/// </summary>
		static String determineTypeStr(
			  ref T_StatisticsIO.TtkStatsSaveContext ctx,
			  DRAROVEL_FieldType _dataset_type
		)
		{
			String result;
			switch (_dataset_type)
			{
				case DRAROVEL_FieldType.Number: result = FIELD_TYPE_NUMBER; break;
				case DRAROVEL_FieldType.Float: result = FIELD_TYPE_FLOAT; break;
				case DRAROVEL_FieldType.Date: result = FIELD_TYPE_DATE; break;
				case DRAROVEL_FieldType.String: result = FIELD_TYPE_STRING; break;
				case DRAROVEL_FieldType.Boolean: result = FIELD_TYPE_BOOLEAN; break;
				default: result = ""; break;
			}
			return result;
		}

		// --------------------------------------- AUX.XML PARSER --------------------------------

		static bool readNodeAttribute(
				  ref T_StatisticsIO.AuxXmlReadContext ctx,
				  IXMLNode _node,
				  String _key,
				  DRAROVEL_StatisticsLayerResult _stats_result
		)
		{
			bool result = true;
			if (_key == PAM_STATISTICS_MAXIMUM)
			{
				_stats_result.Max.value = parseDouble(_node.NodeValue);
				_stats_result.Max.calculated = true;
				_stats_result.Max.requested = true;
			}
			else if (_key == PAM_STATISTICS_MEAN)
			{
				_stats_result.Average.value = parseDouble(_node.NodeValue);
				_stats_result.Average.calculated = true;
				_stats_result.Average.requested = true;
			}
			else if (_key == PAM_STATISTICS_MINIMUM)
			{
				_stats_result.Min.value = parseDouble(_node.NodeValue);
				_stats_result.Min.calculated = true;
				_stats_result.Min.requested = true;
			}
			else if (_key == PAM_STATISTICS_STDDEV)
			{
				_stats_result.StandardDeviation.value = parseDouble(_node.NodeValue);
				_stats_result.StandardDeviation.calculated = true;
				_stats_result.StandardDeviation.requested = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Unlike the ttkstats reader, non-MDI and keyless children are skipped instead of failing
		/// the read; the result is true if at least one key was recognized. For example, MDI keys
		/// MEAN and STATISTICS_APPROXIMATE give one read attribute and return true.
		/// </summary>
		static bool readNodeStatisticsMetadata(
				  ref T_StatisticsIO.AuxXmlReadContext ctx,
				  IXMLNode _node,
				  DRAROVEL_StatisticsLayerResult _stats_result
		)
		{
			bool result = false;
			int readed_attrs = 0;
			var stats_nodes = _node.ChildNodes;
			for (int i = 0, ii = stats_nodes.Count - 1; i <= ii; i++)
			{
				String key;

				var node = stats_nodes[i];

				if (node.NodeName != PAM_NODE_MDI)
					continue;

				if (node.HasAttribute(ATTRIBUTE_KEY))
				{
					key = LorlaRel.RTL.__Global.VarToString(node[ATTRIBUTE_KEY]);
				}
				else
					continue;

				if (readNodeAttribute(ref ctx, node, key, _stats_result))
					readed_attrs++;
			}

			if (readed_attrs > 0)
				result = true;

			return result;
		}

		/// <summary>
		/// Only Metadata nodes without a domain attribute, the default domain, are read. Each of
		/// them must yield at least one statistic, or the band fails at once.
		/// </summary>
		static bool readRasterBandMetadata(
				  ref T_StatisticsIO.AuxXmlReadContext ctx,
				  IXMLNode _node,
				  DRAROVEL_StatisticsLayerResult _stats_result
		)
		{
			bool result = false;
			bool default_domain_not_exist = false;
			var stats_nodes = _node.ChildNodes;
			for (int i = 0, ii = stats_nodes.Count - 1; i <= ii; i++)
			{
				var node = stats_nodes[i];
				if (node.NodeName != PAM_NODE_METADATA)
					continue;

				if (node.HasAttribute(PAM_ATTRIBUTE_DOMAIN))
					continue;

				default_domain_not_exist = true;
				result = readNodeStatisticsMetadata(ref ctx, node, _stats_result);
				if (!result)
					return result;
			}

			// The flag records that at least one default-domain Metadata node was seen; a band
			// with none fails.
			if (!default_domain_not_exist)
				result = false;

			return result;
		}

		/// <summary>
		/// Reads each PAMRasterBand child that has a band attribute into a dataset named by that
		/// value, with no ignore value. Failed bands are removed and the rest are finished with
		/// prepareFlags; the loop never stops early, and the result is true if any band was read.
		/// </summary>
		static bool readNodeStatistics(
				  ref T_StatisticsIO.AuxXmlReadContext ctx,
				  IXMLNode _node
		)
		{
			bool result = false;
			var child_nodes = _node.ChildNodes;

			for (int i = 0, ii = child_nodes.Count - 1; i <= ii; i++)
			{
				String dataset_name;
				var node = child_nodes[i];
				if (node.NodeName != PAM_NODE_RASTER_BAND)
					continue;

				if (node.HasAttribute(PAM_ATTRIBUTE_BAND))
				{
					dataset_name = LorlaRel.RTL.__Global.VarToString(node.get_ChildValues(PAM_ATTRIBUTE_BAND));
				}
				else
					continue;

				ctx.new_stats.Add(dataset_name, DRAROVEL_StatisticalFunctions.EmptyStatistics());
				var stats_result = ctx.new_stats.Get(dataset_name);

				var tmp_result = readRasterBandMetadata(ref ctx, node, stats_result);
				result = (!result) ? tmp_result : true;
				if (!tmp_result)
				{
					ctx.new_stats.remove(dataset_name);
				}
				else
					stats_result.prepareFlags();
			}

			ctx.new_stats.ResetAvailableStatisticsList();

			return result;
		}

		/// <summary>
		/// Inverse of the aux.xml readNodeAttribute mapping: Max, Average, Min and
		/// StandardDeviation map to PAM keys, and any other name maps to an empty string.
		/// </summary>
		static String statsKey2MetaKey(
			  ref T_StatisticsIO.AuxXmlSaveContext ctx,
			  String _stats_name
		)
		{
			String result;
			if (_stats_name == "Max")
			{
				result = PAM_STATISTICS_MAXIMUM;
			}
			else if (_stats_name == "Average")
			{
				result = PAM_STATISTICS_MEAN;
			}
			else if (_stats_name == "Min")
			{
				result = PAM_STATISTICS_MINIMUM;
			}
			else if (_stats_name == "StandardDeviation")
			{
				result = PAM_STATISTICS_STDDEV;
			}
			else
				result = "";

			return result;
		}
	}
}
