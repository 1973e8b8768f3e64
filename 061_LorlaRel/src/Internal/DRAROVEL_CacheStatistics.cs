/*
 * Loads and saves per-layer statistics in two XML sidecar formats. One is a .ttkstats cache whose
 * LorlaRel root holds a Statistics node with per-field StatisticsResult entries made of STI items.
 * The other is an .aux.xml PAM file whose PAMDataset root holds PAMRasterBand nodes with MDI
 * metadata items. Each read builds a fresh statistics object and passes it, with shared state in a
 * parameter struct held by ref, down a chain of read helpers; the object is installed on the layer
 * only when at least one result was read, and is released otherwise. Each write builds a new
 * document and saves it, or deletes the existing sidecar when nothing was written.
 */
using System;

using System.IO;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
	#region CacheStatistics
	internal partial class DRAROVEL_CacheStatistics
	{
		/// <summary>
		/// Text names for field types; fieldTypeName maps each DRAROVEL_FieldType to one of these
		/// and returns an empty string for any other value.
		/// </summary>
		public const string TYPE_NUMBER = "Number";
		public const string TYPE_FLOAT = "Float";
		public const string TYPE_DATE = "Date";
		public const string TYPE_STRING = "String";
		public const string TYPE_BOOLEAN = "Boolean";
		/// <summary>
		/// Element and attribute names of the .ttkstats layout: a LorlaRel root, a first child
		/// Statistics node, StatisticsResult children keyed by the name attribute, and STI items
		/// keyed by the key attribute.
		/// </summary>
		public const string NODE_ROOT = "LorlaRel";
		public const string NODE_STATISTICS = "Statistics";
		public const string NODE_STATISTICS_RESULT = "StatisticsResult";
		public const string NODE_STI = "STI";
		public const string ATTR_KEY = "key";
		public const string ATTR_NAME = "name";
		public const string ATTR_DATE = "date";
		public const string ATTR_PARAMS = "params";
		public const string ATTR_DATASET_TYPE = "dataset_type";
		public const string ATTR_IGNORE_VALUE = "ignore_value";
		public const string ATTR_USE_BESSEL_CORRECTION = "use_bessel_correction";
		public const string ATTR_FAST_STATISTICS = "fast_statistics";
		/// <summary>
		/// Element and attribute names of the PAM layout: PAMDataset root, PAMRasterBand per band,
		/// Metadata blocks without a domain attribute, and MDI items.
		/// </summary>
		public const string NODE_PAM_DATASET = "PAMDataset";
		public const string NODE_PAM_RASTER_BAND = "PAMRasterBand";
		public const string NODE_METADATA = "Metadata";
		public const string NODE_MDI = "MDI";
		public const string ATTR_BAND = "band";
		public const string ATTR_DOMAIN = "domain";
		/// <summary>
		/// MDI keys of the PAM metadata; readRasterMDI reads maximum, mean, minimum and standard
		/// deviation, and rasterMDIKey maps statistic names to those same four keys.
		/// </summary>
		public const string MDI_APPROXIMATE = "STATISTICS_APPROXIMATE";
		public const string MDI_MAXIMUM = "STATISTICS_MAXIMUM";
		public const string MDI_MEAN = "STATISTICS_MEAN";
		public const string MDI_MINIMUM = "STATISTICS_MINIMUM";
		public const string MDI_STDDEV = "STATISTICS_STDDEV";
		public const string MDI_VALID_PERCENT = "STATISTICS_VALID_PERCENT";

		/// <summary>
		/// State shared by the .ttkstats read helpers, which take it by ref so that a flag set deep
		/// in the chain is seen by every caller.
		/// </summary>
		internal struct T_CacheStatParam
		{
			/// <summary>
			/// Set when the document structure is wrong, such as a non-STI child or a missing key
			/// or name attribute; callers stop reading at once when they see it.
			/// </summary>
			public bool file_err;
			/// <summary>
			/// Statistics object being filled; cacheStatRead either assigns it to the layer or
			/// frees it.
			/// </summary>
			public LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract new_stats;
			/// <summary>
			/// Source file path, used as the timestamp source when the Statistics node has no date
			/// attribute.
			/// </summary>
			public String _path;
			/// <summary>
			/// Layer's current statistics, used for the Bessel correction setting when the file
			/// does not specify one.
			/// </summary>
			public LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract stats;
		}

		/// <summary>
		/// State handed to writeStatistics, holding the layer statistics to serialise.
		/// </summary>
		internal struct T_CacheStatWriteParam
		{
			public LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract stats;
		}

		/// <summary>
		/// Check if the number stored as text can be converted.
		/// </summary>
		/// <param name="_value">
		/// String.
		/// </param>
		/// <returns>
		/// The number stored as a string or Nan if number is not a valid floating point number.
		/// </returns>
		internal static double readNumber(Object _value)
		{
			// Emptiness is checked before the NaN test, so both an empty string and any casing of
			// "NaN" give Double.NaN; for example, "nan" gives NaN and "3.5" gives 3.5.
			string value = LorlaRel.RTL.__Global.VarToString(_value);
			double r;
			if (LorlaRel.RTL.__Global.IsStringEmpty(value) || LorlaRel.RTL.__Global.UpperCase(value) == "NAN")
				r = Double.NaN;
			else
			{
				// DotStrToFloat expects a dot as the decimal separator, which keeps the files
				// readable under any locale setting.
				r = LorlaRel.RTL.__Global.DotStrToFloat(value);
			}
			return r;
		}

		/// <summary>
		/// Check if file has a specier extension and optionaly exists on disk.
		/// It also checks if file is not a stream.
		/// </summary>
		/// <param name="pathextension">
		/// File to check. In case of streams file name is Stream name.
		/// </param>
		/// <param name="extension">
		/// File extension.
		/// </param>
		/// <param name="fileexists">
		/// True if file must also exists on disk.
		/// </param>
		/// <returns>
		/// True if a valid extension is found. In case of Stream False is always returned.
		/// </returns>
		internal static bool checkExt(String pathextension, String extension, bool fileexists)
		{
			// String.EndsWith(string) is case-sensitive, so "a.TTKSTATS" fails the ".ttkstats"
			// test; server paths are always rejected, whatever their extension.
			bool r = pathextension.EndsWith(extension) && !LorlaRel.RENNORIX.__Global.IsServerPath(pathextension);
			// Readers pass true because they need an existing file; writers pass false because
			// they may create the file.
			if (fileexists) r = r && LorlaRel.RENNORIX.__Global.SafeFileExists(pathextension);
			return r;
		}

		/// <summary>
		/// Returns true only when the file had the expected extension, existed, parsed with a
		/// LorlaRel root, and readStatistics reported at least one result.
		/// </summary>
		public static bool cacheStatRead(String _path, LorlaRel.RENNORIX.DRAROVEL_Layer _layer)
		{
			T_CacheStatParam param = new T_CacheStatParam();
			param._path = _path;
			bool r = false;
			try
			{
				param.file_err = false;
				// This return comes before new_stats is created, so the inner finally never runs
				// with an unset object.
				if (!checkExt(param._path, ".ttkstats", true)) return r;
				param.stats = _layer.Statistics;
				// The factory picks the statistics class that suits the layer, so the parsed
				// results match the layer's kind.
				param.new_stats = LorlaRel.RENNORIX.DRAROVEL_StatisticsFactory.CreateStatistics(_layer);
				try
				{
					var statDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
					try
					{
						statDoc.LoadFromFile(param._path);
						var rootNode = statDoc.DocumentElement;
						// Returning here still runs both finally blocks: the document is released
						// and, since r is false, new_stats is freed.
						if (rootNode == null) return r;
						if (rootNode.NodeName == NODE_ROOT)
							r = readStatistics( ref param, rootNode );
					}
					finally
					{
						// Releases the document on every path, whether parsing succeeded, returned
						// early or threw.
						var __o_statDoc = (Object)statDoc;
						LorlaRel.RTL.__Global.FreeObject( ref __o_statDoc );
						statDoc = (LorlaRel.XML.DRAROVEL_XMLDocument)__o_statDoc;
					}
				}
				finally
				{
					// On success the freshly read statistics replace the layer's; on failure,
					// including an exception, the partly filled object is freed and the layer
					// keeps its old statistics.
					if (r) _layer.Statistics = param.new_stats;
					else
					{
						var __o_param_new_stats = (Object)param.new_stats;
						LorlaRel.RTL.__Global.FreeObject( ref __o_param_new_stats );
						param.new_stats = (LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract)__o_param_new_stats;
					}
				}
			}
			catch (Exception) { r = false; }
			// Exceptions are caught after both finally blocks have run, so a failed read leaves no
			// half-installed statistics.
			return r;
		}

		/// <summary>
		/// Writes the layer statistics to a .ttkstats file; the file need not exist beforehand.
		/// </summary>
		public static void cacheStatWrite(String _path, LorlaRel.RENNORIX.DRAROVEL_Layer _layer)
		{
			T_CacheStatWriteParam param = new T_CacheStatWriteParam();
			if (!checkExt(_path, ".ttkstats", false)) return;
			param.stats = _layer.Statistics;
			LorlaRel.XML.DRAROVEL_XMLDocument statDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
			try
			{
				statDoc.Active = true;
				LorlaRel.XML.IXMLNode rootNode = statDoc.AddChild(NODE_ROOT);
				// When writeStatistics reports nothing to write, any existing file is deleted, so
				// a later cacheStatRead cannot load stale results.
				if (writeStatistics( ref param, rootNode ))
					statDoc.SaveToFile(_path);
				else
				{
					if (LorlaRel.RENNORIX.__Global.SafeFileExists(_path))
						LorlaRel.RTL.__Global.DeleteFile(_path);
				}
			}
			finally
			{
				// Releases the XML document whether saving succeeded or threw.
				var __o_statDoc = (Object)statDoc;
				LorlaRel.RTL.__Global.FreeObject( ref __o_statDoc );
				statDoc = (LorlaRel.XML.DRAROVEL_XMLDocument)__o_statDoc;
			}
		}
		#endregion CacheStatistics

		#region ImagePamConverter
		/// <summary>
		/// State for the PAM read helpers; only the statistics object under construction is needed,
		/// since PAM files carry no Bessel or ignore-value settings.
		/// </summary>
		internal struct T_ImgStatParam
		{
			public LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract new_stats;
		}

		internal struct T_ImgStatWriteParam
		{
			public LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract stats;
		}

		/// <summary>
		/// Mirrors cacheStatRead for .aux.xml files: it requires an existing file and a PAMDataset
		/// root, and it installs new statistics only when at least one band was read.
		/// </summary>
		public static bool imgStatRead(String _path, LorlaRel.RENNORIX.DRAROVEL_LayerPixel _layer)
		{
			T_ImgStatParam param = new T_ImgStatParam();
			bool r = false;
			try
			{
				if (!checkExt(_path, ".aux.xml", true)) return r;
				LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract stats = _layer.Statistics;
				// A pixel statistics object is created directly rather than through the factory,
				// because the layer is always a pixel layer here.
				param.new_stats = new LorlaRel.RENNORIX.DRAROVEL_StatisticsPixel(_layer);
				try
				{
					// The timestamp is always the sidecar's file age, since PAM files carry no
					// date.
					param.new_stats.Timestamp = LorlaRel.RENNORIX.__Global.GisFileAge(_path);
					var statDoc = new LorlaRel.XML.DRAROVEL_XMLDocument();
					try
					{
						statDoc.LoadFromFile(_path);
						var rootNode = statDoc.DocumentElement;
						// Both finally blocks still run on this return, so the document and the
						// unused new_stats are released.
						if (rootNode == null) return r;
						if (rootNode.NodeName == NODE_PAM_DATASET)
						{
							r = readRasterBands( ref param, rootNode );
						}
					}
					finally
					{
						var __o_statDoc = (Object)statDoc;
						LorlaRel.RTL.__Global.FreeObject( ref __o_statDoc );
						statDoc = (LorlaRel.XML.DRAROVEL_XMLDocument)__o_statDoc;
					}
				}
				finally
				{
					// Same install-or-free rule as the cache reader, so a failed parse leaves the
					// layer's statistics unchanged.
					if (r) _layer.Statistics = param.new_stats;
					else
					{
						var __o_param_new_stats = (Object)param.new_stats;
						LorlaRel.RTL.__Global.FreeObject( ref __o_param_new_stats );
						param.new_stats = (LorlaRel.RENNORIX.DRAROVEL_StatisticsAbstract)__o_param_new_stats;
					}
				}
			}
			catch (Exception) { r = false; }
			return r;
		}

		public static void imgStatWrite(String _path, LorlaRel.RENNORIX.DRAROVEL_LayerPixel _layer)
		{
			T_ImgStatWriteParam param = new T_ImgStatWriteParam();

			// Writes go to the .aux.xml sidecar that imgStatRead reads.
			if (!checkExt(_path, ".aux.xml", false)) return;

			// Statistics are taken from the layer and passed to writeRasterBands, which decides
			// whether anything is written.
			param.stats = _layer.Statistics;
			LorlaRel.XML.DRAROVEL_XMLDocument doc = new LorlaRel.XML.DRAROVEL_XMLDocument();
			try
			{
				doc.Active = true;
				LorlaRel.XML.IXMLNode rootNode = doc.AddChild(NODE_PAM_DATASET);
				// As with the cache writer, a write that reports nothing deletes any existing
				// sidecar instead of leaving old values behind.
				if (writeRasterBands( ref param, rootNode ))
					doc.SaveToFile(_path);
				else
				{
					if (LorlaRel.RENNORIX.__Global.SafeFileExists(_path))
						LorlaRel.RTL.__Global.DeleteFile(_path);
				}
			}
			finally
			{
				var __o_doc = (Object)doc;
				LorlaRel.RTL.__Global.FreeObject(ref __o_doc);
				doc = (LorlaRel.XML.DRAROVEL_XMLDocument)__o_doc;
			}
		}
		#endregion ImagePamConverter

		/// <summary>
		/// Splits the node's params attribute on '|' and converts the tokens by statistical
		/// function; it returns null when the attribute is missing.
		/// </summary>
		internal static Object[] readParams(ref T_CacheStatParam _param, LorlaRel.XML.IXMLNode node, LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction functionname)
				{
					Object[] p = default;
					int i;
					LorlaRel.RENNORIX.DRAROVEL_Tokenizer sub_tok;
					string str;
					if (node.HasAttribute(ATTR_PARAMS))
						str = LorlaRel.RTL.__Global.VarToString(node[ATTR_PARAMS]);
					else
						return p;
					sub_tok = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
					try
					{
						sub_tok.ExecuteEx(str, '|');
						int i_ = sub_tok.Result.Count;
						if (i_ > 0)
						{
							// The array is sized to the token count, so a Sample entry with only
							// "100" yields a one-element array.
							System.Array.Resize<Object>(ref p, i_);
							switch (functionname)
							{
								case LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction.Sample:
									// Sample: the first token is an integer and an optional second
									// is a boolean; for example, "100|True" gives [100, true], and
									// any further tokens stay null.
									p[0] = LorlaRel.RTL.__Global.StrToInt(sub_tok.Result[0]);
									if (i_ > 1)
										p[1] = LorlaRel.RTL.__Global.StrToBool(sub_tok.Result[1]);
									break;
								case LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction.Percentile:
									// Percentile: every token is read as a dot-decimal float, so
									// "25|50|75" gives [25.0, 50.0, 75.0].
									i_ = i_ - 1; i = 0; if (i <= i_)
									{
										i_ += 1; do
										{
											p[i] = LorlaRel.RTL.__Global.DotStrToFloat(sub_tok.Result[i]);
											i = i + 1;
										} while (i != i_);
									}
									break;
							}
						}
					}
					finally
					{
						var __o_sub_tok = (Object)sub_tok;
						LorlaRel.RTL.__Global.FreeObject(ref __o_sub_tok);
						sub_tok = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)__o_sub_tok;
					}
					return p;
				}

		/// <summary>
		/// Converts an ignore value to the field's type: String and Boolean are converted directly,
		/// and every other type, including Date, goes through readNumber, so an empty value becomes
		/// NaN.
		/// </summary>
		internal static Object fieldValueAsType(ref T_CacheStatParam _param, Object _value, LorlaRel.RENNORIX.DRAROVEL_FieldType _fieldType)
				{
					Object r;
					switch (_fieldType)
					{
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.String:
							r = LorlaRel.RTL.__Global.VarToString(_value);
							break;
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.Boolean:
							r = LorlaRel.RTL.__Global.VarToBoolean(_value);
							break;
						default:
							r = readNumber(_value);
							break;
					}
					return r;
				}

		/// <summary>
		/// Fills _list with the '|'-separated values from the node, converted per dataset type; the
		/// list is cleared first, so it ends empty when the whole value is "NaN".
		/// </summary>
		internal static void readValues(ref T_CacheStatParam _param, Object _value, LorlaRel.RTL.TList<Object> _list, LorlaRel.RENNORIX.DRAROVEL_FieldType _fieldType)
				{
					int i;
					string strval, value1;
					Object value = null;
					_list.Clear();
					value1 = LorlaRel.RTL.__Global.VarToString(_value);
					if (LorlaRel.RTL.__Global.UpperCase(value1) == "NAN")
						return;
					LorlaRel.RENNORIX.DRAROVEL_Tokenizer sub_tok = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
					try
					{
						sub_tok.ExecuteEx(value1, '|');
						int i_ = sub_tok.Result.Count - 1; i = 0; if (i <= i_)
						{
							i_ += 1; do
							{
								strval = sub_tok.Result[i];
								// A single empty or NaN token discards the whole list, so
								// "1|NaN|3" leaves _list empty rather than holding two items.
								if (LorlaRel.RTL.__Global.IsStringEmpty(strval) || LorlaRel.RTL.__Global.UpperCase(strval) == "NAN")
								{
									_list.Clear();
									return;
								}
								switch (_fieldType)
								{
									case LorlaRel.RENNORIX.DRAROVEL_FieldType.Number: value = LorlaRel.RTL.__Global.DotStrToFloat(strval); break;
									case LorlaRel.RENNORIX.DRAROVEL_FieldType.String: value = strval; break;
									case LorlaRel.RENNORIX.DRAROVEL_FieldType.Boolean: value = LorlaRel.RTL.__Global.StrToBool(strval); break;
									case LorlaRel.RENNORIX.DRAROVEL_FieldType.Float: value = LorlaRel.RTL.__Global.DotStrToFloat(strval); break;
									// Date values are stored as their numeric float form, the same
									// as Number and Float.
									case LorlaRel.RENNORIX.DRAROVEL_FieldType.Date: value = LorlaRel.RTL.__Global.DotStrToFloat(strval); break;
								}
								_list.Add(value);
								i = i + 1;
							} while (i != i_);
						}
					}
					finally
					{
						var __o_sub_tok = (Object)sub_tok;
						LorlaRel.RTL.__Global.FreeObject(ref __o_sub_tok);
						sub_tok = (LorlaRel.RENNORIX.DRAROVEL_Tokenizer)__o_sub_tok;
					}
				}

		/// <summary>
		/// Used for Majority and Minority, whose type varies: an empty value becomes a null
		/// variant, "NaN" becomes Double.NaN, and anything else is returned unconverted.
		/// </summary>
		internal static Object readValue(ref T_CacheStatParam _param, Object _value)
				{
					String s = LorlaRel.RTL.__Global.VarToString(_value);
					Object r;
					if (LorlaRel.RTL.__Global.IsStringEmpty(s))
						r = LorlaRel.RTL.__Global.NullVar();
					else if (LorlaRel.RTL.__Global.UpperCase(s) == "NAN")
						r = Double.NaN;
					else
						r = _value;
					return r;
				}

		/// <summary>
		/// Dispatches one STI item on its key and marks the matching statistic as Supported and
		/// Valid; an unknown key returns false without setting file_err, so the caller skips it and
		/// carries on.
		/// </summary>
		internal static bool addValue(ref T_CacheStatParam _param, LorlaRel.XML.IXMLNode _node, String _name, LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult _attr)
				{
					bool r = true;
					if (_name == "Average")
					{
						_attr.Average.Value = readNumber(_node.NodeValue);
						_attr.Average.Supported = true;
						_attr.Average.Valid = true;
					}
					else if (_name == "Count")
					{
						// Count, CountMissings and Variety are integers, so VarToInt32 is used
						// instead of readNumber; they have no NaN handling.
						_attr.Count.Value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
						_attr.Count.Supported = true;
						_attr.Count.Valid = true;
					}
					else if (_name == "CountMissings")
					{
						_attr.CountMissings.Value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
						_attr.CountMissings.Supported = true;
						_attr.CountMissings.Valid = true;
					}
					else if (_name == "Majority")
					{
						_attr.Majority.Value = readValue(ref _param, _node.NodeValue);
						_attr.Majority.Supported = true;
						_attr.Majority.Valid = true;
					}
					else if (_name == "Max")
					{
						_attr.Max.Value = readNumber(_node.NodeValue);
						_attr.Max.Supported = true;
						_attr.Max.Valid = true;
					}
					else if (_name == "Median")
					{
						_attr.Median.Value = readNumber(_node.NodeValue);
						_attr.Median.Supported = true;
						_attr.Median.Valid = true;
					}
					else if (_name == "Min")
					{
						_attr.Min.Value = readNumber(_node.NodeValue);
						_attr.Min.Supported = true;
						_attr.Min.Valid = true;
					}
					else if (_name == "Minority")
					{
						_attr.Minority.Value = readValue(ref _param, _node.NodeValue);
						_attr.Minority.Supported = true;
						_attr.Minority.Valid = true;
					}
					else if (_name == "Range")
					{
						_attr.Range.Value = readNumber(_node.NodeValue);
						_attr.Range.Supported = true;
						_attr.Range.Valid = true;
					}
					else if (_name == "StandardDeviation")
					{
						_attr.StandardDeviation.Value = readNumber(_node.NodeValue);
						_attr.StandardDeviation.Supported = true;
						_attr.StandardDeviation.Valid = true;
					}
					else if (_name == "Sum")
					{
						_attr.Sum.Value = readNumber(_node.NodeValue);
						_attr.Sum.Supported = true;
						_attr.Sum.Valid = true;
					}
					else if (_name == "Variance")
					{
						_attr.Variance.Value = readNumber(_node.NodeValue);
						_attr.Variance.Supported = true;
						_attr.Variance.Valid = true;
					}
					else if (_name == "Variety")
					{
						_attr.Variety.Value = LorlaRel.RTL.__Global.VarToInt32(_node.NodeValue);
						_attr.Variety.Supported = true;
						_attr.Variety.Valid = true;
					}
					else if (_name == "Unique")
					{
						// List statistics are parsed according to the attribute's DatasetType,
						// which must already be set on _attr.
						readValues(ref _param, _node.NodeValue, _attr.Unique.TruncList, _attr.DatasetType);
						_attr.Unique.Supported = true;
						_attr.Unique.Valid = true;
					}
					else if (_name == "Percentile")
					{
						readValues(ref _param, _node.NodeValue, _attr.Percentile.TruncList, _attr.DatasetType);
						// Percentile and Sample also restore their parameters from the params
						// attribute, so consumers know which percentiles or sample size the list
						// belongs to.
						_attr.Percentile.Params = readParams(ref _param, _node, LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction.Percentile);
						_attr.Percentile.Supported = true;
						_attr.Percentile.Valid = true;
					}
					else if (_name == "Sample")
					{
						readValues(ref _param, _node.NodeValue, _attr.Sample.TruncList, _attr.DatasetType);
						_attr.Sample.Params = readParams(ref _param, _node, LorlaRel.RENNORIX.DRAROVEL_StatisticalFunction.Sample);
						_attr.Sample.Supported = true;
						_attr.Sample.Valid = true;
					}
					else
						r = false;
					return r;
				}

		/// <summary>
		/// Reads every STI child of a StatisticsResult into _attr and returns true if at least one
		/// key was recognised; Finished is called only when the loop runs to its end.
		/// </summary>
		internal static bool readStatisticsItems(ref T_CacheStatParam _param, LorlaRel.XML.IXMLNode _node, LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult _attr)
				{
					int i;
					String name;
					LorlaRel.XML.IXMLNode node;
					LorlaRel.XML.IXMLNodeList child_nodes;
					bool attrvalb;
					bool r = false;
					child_nodes = _node.ChildNodes;
					// The loop runs i from 0 to Count-1 and is skipped entirely when there are no
					// children; the same form is used by the other loops below.
					int i_ = child_nodes.Count - 1; i = 0; if (i <= i_)
					{
						i_ += 1; do
						{
							node = child_nodes[i];
							if (node.NodeName != NODE_STI)
							{
								// Any non-STI child is a structural error, which aborts the whole
								// file read through file_err.
								_param.file_err = true;
								return r;
							}
							if (node.HasAttribute(ATTR_KEY))
								name = LorlaRel.RTL.__Global.VarToString(node[ATTR_KEY]);
							else
							{
								_param.file_err = true;
								return r;
							}
							attrvalb = addValue(ref _param, node, name, _attr);
							r = r || attrvalb;
							// An unrecognised key is simply skipped; only a set file_err stops the
							// loop.
							if (!attrvalb)
								if (_param.file_err)
									return r;
							i = i + 1;
						} while (i != i_);
					}
					_attr.Finished();
					return r;
				}

		/// <summary>
		/// Reads each StatisticsResult child into new_stats and returns true if any field produced
		/// at least one result.
		/// </summary>
		internal static bool readStatisticsResults(ref T_CacheStatParam _param, LorlaRel.XML.IXMLNode _node)
				{
					LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult resultsstat;
					LorlaRel.XML.IXMLNode node;
					LorlaRel.XML.IXMLNodeList attribstatnodelist;
					LorlaRel.RENNORIX.DRAROVEL_FieldType fldType;
					String attributename;
					Object val;
					int i;
					bool valb;
					LorlaRel.RENNORIX.DRAROVEL_FieldType fldType_ = default;
					fldType = fldType_;
					bool r = false;
					attribstatnodelist = _node.ChildNodes;
					int i_ = attribstatnodelist.Count - 1; i = 0; if (i <= i_)
					{
						i_ += 1; do
						{
							node = attribstatnodelist[i];
							// A child that is not StatisticsResult ends the scan at once,
							// returning what was read so far without calling ResultsComplete.
							if (node.NodeName != NODE_STATISTICS_RESULT)
								return r;
							if (node.HasAttribute(ATTR_NAME))
								attributename = LorlaRel.RTL.__Global.VarToString(node[ATTR_NAME]);
							else
							{
								_param.file_err = true;
								return r;
							}
							// Fields the layer does not have are skipped silently; ExistsField
							// also supplies fldType, which the ignore value is converted to.
							if (_param.new_stats.ExistsField( attributename, ref fldType ))
							{
								if (node.HasAttribute(ATTR_IGNORE_VALUE))
									val = fieldValueAsType(ref _param, node[ATTR_IGNORE_VALUE], fldType);
								else
									val = _param.new_stats.DefaultIgnoreValue();
								// The field gets an empty result first, so readStatisticsItems
								// fills the object that Get returns.
								_param.new_stats.Add(attributename, LorlaRel.RENNORIX.DRAROVEL_StatisticalFunctions.EmptyStatistics(), val);
								resultsstat = _param.new_stats.Get(attributename);
								valb = readStatisticsItems(ref _param, node, resultsstat);
								r = r || valb;
								if (!valb)
								{
									// A field with no recognised items is removed, so new_stats
									// never holds empty results; a structural error also stops the
									// remaining fields.
									_param.new_stats.Delete(attributename);
									if (_param.file_err)
										return r;
								}
							}
							i = i + 1;
						} while (i != i_);
					}
					_param.new_stats.ResultsComplete();
					return r;
				}

		/// <summary>
		/// Only the first child of the root is examined, and it must be Statistics; the timestamp
		/// and Bessel setting are applied before the results are read.
		/// </summary>
		internal static bool readStatistics(ref T_CacheStatParam _param, LorlaRel.XML.IXMLNode _node)
				{
					LorlaRel.XML.IXMLNodeList attribnodes;
					LorlaRel.XML.IXMLNode layerNode;
					bool r = false;
					attribnodes = _node.ChildNodes;
					if (attribnodes.Count > 0)
					{
						layerNode = attribnodes[0];
						if (layerNode.NodeName == NODE_STATISTICS)
						{
							// When there is no date attribute, the timestamp falls back to the
							// file's age on disk.
							if (layerNode.HasAttribute(ATTR_DATE))
								_param.new_stats.Timestamp = LorlaRel.RENNORIX.__Global.XMLStringToDateTime(LorlaRel.RTL.__Global.VarToString(layerNode.get_ChildValues(ATTR_DATE)));
							else
								_param.new_stats.Timestamp = LorlaRel.RENNORIX.__Global.GisFileAge(_param._path);
							// When the file omits the Bessel flag, the layer's current setting is
							// kept, so a reload does not change how variance is computed.
							if (layerNode.HasAttribute(ATTR_USE_BESSEL_CORRECTION))
								_param.new_stats.UseBesselCorrection = LorlaRel.RTL.__Global.VarToBoolean(layerNode[ATTR_USE_BESSEL_CORRECTION]);
							else
								_param.new_stats.UseBesselCorrection = _param.stats.UseBesselCorrection;
							r = readStatisticsResults(ref _param, layerNode);
						}
					}
					return r;
				}

		/// <summary>
		/// Turns a field type into its text name from the TYPE_ constants.
		/// </summary>
		internal static String fieldTypeName(ref T_CacheStatWriteParam _param, LorlaRel.RENNORIX.DRAROVEL_FieldType _fieldType)
				{
					String r;
					switch (_fieldType)
					{
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.Number: r = TYPE_NUMBER; break;
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.Float: r = TYPE_FLOAT; break;
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.Date: r = TYPE_DATE; break;
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.String: r = TYPE_STRING; break;
						case LorlaRel.RENNORIX.DRAROVEL_FieldType.Boolean: r = TYPE_BOOLEAN; break;
						default: r = ""; break;
					}
					return r;
				}

		/// <summary>
		/// Maps one PAM MDI key to the matching statistic; only maximum, mean, minimum and standard
		/// deviation are recognised, and any other key returns false.
		/// </summary>
		internal static bool readRasterMDI(ref T_ImgStatParam _param, LorlaRel.XML.IXMLNode _node, String _key, LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult _attr)
				{
					bool r = true;
					if (_key == MDI_MAXIMUM)
					{
						_attr.Max.Value = readNumber(_node.NodeValue);
						_attr.Max.Supported = true;
						_attr.Max.Valid = true;
					}
					else if (_key == MDI_MEAN)
					{
						_attr.Average.Value = readNumber(_node.NodeValue);
						_attr.Average.Supported = true;
						_attr.Average.Valid = true;
					}
					else if (_key == MDI_MINIMUM)
					{
						_attr.Min.Value = readNumber(_node.NodeValue);
						_attr.Min.Supported = true;
						_attr.Min.Valid = true;
					}
					else if (_key == MDI_STDDEV)
					{
						_attr.StandardDeviation.Value = readNumber(_node.NodeValue);
						_attr.StandardDeviation.Supported = true;
						_attr.StandardDeviation.Valid = true;
					}
					else
						r = false;
					return r;
				}

		/// <summary>
		/// Returns true when at least one MDI item in the Metadata block had a recognised key;
		/// non-MDI children and MDI items without a key are ignored.
		/// </summary>
		internal static bool readRasterMetadataItems(ref T_ImgStatParam _param, LorlaRel.XML.IXMLNode _node, LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult _attr)
				{
					int i;
					String name;
					LorlaRel.XML.IXMLNode node;
					LorlaRel.XML.IXMLNodeList child_nodes;
					int confirmed;
					bool r = false;
					confirmed = 0;
					child_nodes = _node.ChildNodes;
					int i_ = child_nodes.Count - 1; i = 0; if (i <= i_)
					{
						i_ += 1; do
						{
							node = child_nodes[i];
							if (node.NodeName == NODE_MDI && node.HasAttribute(ATTR_KEY))
							{
								name = LorlaRel.RTL.__Global.VarToString(node[ATTR_KEY]);
								if (readRasterMDI(ref _param, node, name, _attr))
									confirmed = confirmed + 1;
							}
							i = i + 1;
						} while (i != i_);
					}
					if (confirmed > 0)
						r = true;
					return r;
				}

		/// <summary>
		/// Considers only Metadata blocks without a domain attribute; each such block must yield a
		/// recognised key, otherwise the band is rejected at once.
		/// </summary>
		internal static bool readRasterMetadata(ref T_ImgStatParam _param, LorlaRel.XML.IXMLNode _node, LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult _attr)
				{
					int i;
					bool pass;
					LorlaRel.XML.IXMLNode node;
					LorlaRel.XML.IXMLNodeList child_nodes;
					bool r = false;
					pass = false;
					child_nodes = _node.ChildNodes;
					int i_ = child_nodes.Count - 1; i = 0; if (i <= i_)
					{
						i_ += 1; do
						{
							node = child_nodes[i];
							if (node.NodeName == NODE_METADATA && !node.HasAttribute(ATTR_DOMAIN))
							{
								pass = true;
								r = readRasterMetadataItems(ref _param, node, _attr);
								if (!r)
									return r;
							}
							i = i + 1;
						} while (i != i_);
					}
					// A band with no qualifying Metadata block counts as failed even though no
					// item was rejected.
					if (!pass)
						r = false;
					return r;
				}

		/// <summary>
		/// Adds one result per PAMRasterBand, keyed by its band value; bands without statistics are
		/// deleted and bands that have them are finished, and the result is true if any band was
		/// kept.
		/// </summary>
		internal static bool readRasterBands(ref T_ImgStatParam _param, LorlaRel.XML.IXMLNode _node)
				{
					int i;
					String name;
					LorlaRel.RENNORIX.DRAROVEL_StatisticsLayerResult resultsstat;
					LorlaRel.XML.IXMLNodeList child_nodes;
					LorlaRel.XML.IXMLNode node;
					bool valb;
					bool r = false;
					child_nodes = _node.ChildNodes;
					int i_ = child_nodes.Count - 1; i = 0; if (i <= i_)
					{
						i_ += 1; do
						{
							node = child_nodes[i];
							if (node.NodeName == NODE_PAM_RASTER_BAND && node.HasAttribute(ATTR_BAND))
							{
								name = LorlaRel.RTL.__Global.VarToString(node.get_ChildValues(ATTR_BAND));
								_param.new_stats.Add(name, LorlaRel.RENNORIX.DRAROVEL_StatisticalFunctions.EmptyStatistics());
								resultsstat = _param.new_stats.Get(name);
								valb = readRasterMetadata(ref _param, node, resultsstat);
								r = r || valb;
								if (!valb)
									_param.new_stats.Delete(name);
								else
									resultsstat.Finished();
							}
							i = i + 1;
						} while (i != i_);
					}
					// ResultsComplete is always called, even when no band was kept.
					_param.new_stats.ResultsComplete();
					return r;
				}

		/// <summary>
		/// Reverse of readRasterMDI for the four statistics PAM supports; any other name maps to an
		/// empty string.
		/// </summary>
		internal static String rasterMDIKey(ref T_ImgStatWriteParam _param, String _name)
				{
					String r;
					if (_name == "Max")
						r = MDI_MAXIMUM;
					else if (_name == "Average")
						r = MDI_MEAN;
					else if (_name == "Min")
						r = MDI_MINIMUM;
					else if (_name == "StandardDeviation")
						r = MDI_STDDEV;
					else
						r = "";
					return r;
				}
	}
}
