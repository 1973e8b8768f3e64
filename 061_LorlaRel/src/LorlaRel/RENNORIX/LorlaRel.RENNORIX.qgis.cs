/*
 * Builds in-memory style descriptions for map layers from XML nodes. Each class has a readXML
 * method that walks the children of the node it is given, copies attributes into internal fields
 * and exposes them through read-only properties. T_QStyle collects symbols, categories, ranges and
 * rules for vector renderers, and T_labelattrs collects font, colour, placement and scale settings
 * for labels. T_raster reads raster band, opacity and contrast settings and hands any shader child
 * to T_shader, which builds a list of T_colorramp entries. An element that throws while being read
 * is freed and skipped, so one bad child does not stop the rest from loading.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Holds one vector layer style. The style type is fixed at construction and decides which
	/// children readXML looks for under a renderer-v2 node.
	/// </summary>
	internal class T_QStyle
	{
		/// <summary>
		/// ftype is the constructor argument. fattr is the attribute name used to classify
		/// features, and it stays null for styles that never set it.
		/// </summary>
		internal string ftype, fattr;
		/// <summary>
		/// Symbols are keyed by their Name, so two symbols with the same name cannot both be
		/// stored.
		/// </summary>
		internal TDictionary<string, T_symbol> fsymbols;
		internal TObjectList<T_category> fcategories;
		internal TObjectList<T_range> franges;
		internal TObjectList<T_rule> frules;

		/// <summary>
		/// All four collections are created here and never replaced, so the properties never return
		/// null, even when readXML finds nothing.
		/// </summary>
		public T_QStyle(string _type)
		{
			ftype = _type;
			fsymbols = new TDictionary<string, T_symbol>();
			fcategories = new TObjectList<T_category>(true);
			franges = new TObjectList<T_range>(true);
			frules = new TObjectList<T_rule>(true);
		}

		/// <summary>
		/// Results are appended to the existing collections, so calling this twice on the same
		/// instance accumulates entries. Node names and ftype values are compared case-sensitively;
		/// an unmatched node name, or a renderer-v2 node whose ftype matches no branch, leaves
		/// everything unchanged.
		/// </summary>
		public void readXML(LorlaRel.XML.IXMLNode _node)
		{
			LorlaRel.XML.IXMLNode node;
			T_symbol symbol = null;
			int i;
			
			T_category category = null;
			T_range range = null;
			T_rule rule = null;
			if (_node.NodeName == "renderer-v2")
			{
				// For renderer-v2 the child lists are located with FindNode, so only the first
				// symbols, categories, ranges or rules child is used.
				if (ftype == "singleSymbol")
				{
					node = _node.ChildNodes.FindNode("symbols");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "symbol")
							{
								// A new symbol is created for every symbol child; only those that
								// read and add without an exception are kept.
								symbol = new T_symbol();
								try
								{
									symbol.readXML(node2);
									fsymbols.Add(symbol.Name, symbol);
								}
								catch (Exception)
								{
									// An exception from readXML or from Add lands here: the
									// half-built object is released and the loop continues with
									// the next child, so the failure is silent.
									object obj = symbol;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									symbol = (T_symbol)obj;
								}
							}
						}
				}
				else if (ftype == "categorizedSymbol")
				{
					// The classification attribute comes from the renderer-v2 node itself, not
					// from a child, and is read before the categories.
					fattr = LorlaRel.RTL.__Global.VarToString(_node["attr"]);
					node = _node.ChildNodes.FindNode("categories");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "category")
							{
								category = new T_category();
								try
								{
									category.readXML(node2);
									fcategories.Add(category);
								}
								catch (Exception)
								{
									object obj = category;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									category = (T_category)obj;
								}
							}

						}
					// Categories and their symbols are read from separate sibling lists; how
					// categories refer to symbols is left to the T_category and T_symbol code.
					node = _node.ChildNodes.FindNode("symbols");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "symbol")
							{
								symbol = new T_symbol();
								try
								{
									symbol.readXML(node2);
									fsymbols.Add(symbol.Name, symbol);
								}
								catch (Exception)
								{
									object obj = symbol;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									symbol = (T_symbol)obj;
								}
							}
						}
				}
				else if (ftype == "graduatedSymbol")
				{
					// Same layout as the categorized case, with ranges in place of categories.
					fattr = LorlaRel.RTL.__Global.VarToString(_node["attr"]);
					node = _node.ChildNodes.FindNode("ranges");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "range")
							{
								range = new T_range();
								try
								{
									range.readXML(node2);
									franges.Add(range);
								}
								catch (Exception)
								{
									object obj = range;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									range = (T_range)obj;
								}
							}

						}
					node = _node.ChildNodes.FindNode("symbols");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "symbol")
							{
								symbol = new T_symbol();
								try
								{
									symbol.readXML(node2);
									fsymbols.Add(symbol.Name, symbol);
								}
								catch (Exception)
								{
									object obj = symbol;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									symbol = (T_symbol)obj;
								}
							}
						}
				}
				else if (ftype == "RuleRenderer")
				{
					// Rule renderers keep no attribute name, so fattr stays as it was.
					node = _node.ChildNodes.FindNode("rules");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "rule")
							{
								rule = new T_rule();
								try
								{
									rule.readXML(node2);
									frules.Add(rule);
								}
								catch (Exception)
								{
									object obj = rule;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									rule = (T_rule)obj;
								}
							}

						}
					node = _node.ChildNodes.FindNode("symbols");
					if (node != null)
						for (i = 0; i < node.ChildNodes.Count; i++)
						{
							LorlaRel.XML.IXMLNode node2 = node.ChildNodes[i];
							if (node2.NodeName == "symbol")
							{
								symbol = new T_symbol();
								try
								{
									symbol.readXML(node2);
									fsymbols.Add(symbol.Name, symbol);
								}
								catch (Exception)
								{
									object obj = symbol;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									symbol = (T_symbol)obj;
								}
							}
						}
				}
			}
			else if (_node.NodeName == "singlesymbol")
			{
				// Here the symbol elements are direct children of the node, with no symbols
				// wrapper and no check of ftype.
				for (i = 0; i < _node.ChildNodes.Count; i++)
				{
					LorlaRel.XML.IXMLNode node2 = _node.ChildNodes[i];
					if (node2.NodeName == "symbol")
					{
						symbol = new T_symbol();
						try
						{
							symbol.readXML(node2);
							fsymbols.Add(symbol.Name, symbol);
						}
						catch (Exception)
						{
							object obj = symbol;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							symbol = (T_symbol)obj;
						}
					}
				}
			}
			else if (_node.NodeName == "uniquevalue")
			{
				// Symbols are read as direct children as well, and a classificationfield child
				// sets fattr from its text. If several appear, the last one wins.
				for (i = 0; i < _node.ChildNodes.Count; i++)
				{
					node = _node.ChildNodes[i];
					if (node.NodeName == "symbol")
					{
						symbol = new T_symbol();
						try
						{
							symbol.readXML(node);
							fsymbols.Add(symbol.Name, symbol);
						}
						catch (Exception)
						{
							object obj = symbol;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							symbol = (T_symbol)obj;
						}
					}
					else if (node.NodeName == "classificationfield")
						fattr = node.Text;
				}
			}
		}

		/// <summary>
		/// The properties return the live internal collections, so callers can change their
		/// contents.
		/// </summary>
		public string StyleType { get { return ftype; } }

		public string Attribute { get { return fattr; } }

		public TDictionary<string, T_symbol> Symbols { get { return fsymbols; } }

		public TObjectList<T_category> Categories { get { return fcategories; } }

		public TObjectList<T_range> Ranges { get { return franges; } }

		public TObjectList<T_rule> Rules { get { return frules; } }
	}

	public partial class T_labelattrs
	{

		/// <summary>
		/// Fields are filled only by readXML and keep their default values (null, 0, false or
		/// default colour) for any setting the XML does not mention.
		/// </summary>
		internal string ffieldname;
		internal string ffamily;
		internal double fsize;
		internal bool fbold;
		internal bool fitalic;
		internal bool funderline;
		internal bool fstrikeout;
		internal DRAROVEL_Color fcolor;
		internal double fangle;
		internal string falignment;

		internal bool fenabled;
		internal bool fdisplayall;

		/// <summary>
		/// The three placement values are stored as raw integers; nothing here interprets their
		/// meaning.
		/// </summary>
		internal int fplacement;
		internal int fplacementf;
		internal int fplacementq;

		internal bool fdrawback;
		internal DRAROVEL_Color fbackcolor;
		internal DRAROVEL_Color fbackocolor;
		internal double fbackborder;

		internal bool fdrawshadow;
		internal DRAROVEL_Color fshadowcolor;

		/// <summary>
		/// Scale limits are whole numbers taken from the XML as they are.
		/// </summary>
		internal int fscalemin;
		internal int fscalemax;
		internal bool fscalevis;

		/// <summary>
		/// Two layouts are accepted in the same loop: property elements carrying key/value pairs,
		/// and named elements such as text-style, placement, label, family or color with
		/// attributes. Children are processed in document order, and a later child overwrites a
		/// setting from an earlier one.
		/// </summary>
		public void readXML(LorlaRel.XML.IXMLNode _node)
		{
			LorlaRel.XML.IXMLNode node;
			int i;
			string key;
			// The r, g and b locals are shared by all four colour groups, text, buffer, shape fill
			// and shape border. A colour is built only when its R key arrives, from whatever B and
			// G were last read. For example, textColorB=10, textColorG=20, textColorR=30 in that
			// order gives FromRGB(30, 20, 10). If R comes first, or a group lacks B or G, values
			// left over from an earlier key or zero are used.
			byte r = 0, g = 0, b = 0;

			for (i = 0; i < _node.ChildNodes.Count; i++)
			{
				node = _node.ChildNodes[i];
				if (node.NodeName == "property")
				{
					key = LorlaRel.RTL.__Global.VarToString(node["key"]);
					// Each recognised key sets exactly one field or colour component; unknown keys
					// are ignored.
					if (key == "labeling/fieldName")
						ffieldname = LorlaRel.RTL.__Global.VarToString(node["value"]);
					else if (key == "labeling/fontFamily")
						ffamily = LorlaRel.RTL.__Global.VarToString(node["value"]);
					else if (key == "labeling/enabled")
						fenabled = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/fontBold")
						fbold = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/fontItalic")
						fitalic = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/fontSize")
						fsize = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["value"]));
					else if (key == "labeling/fontStrikeout")
						fstrikeout = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/fontUnderline")
						funderline = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/textColorB")
						b = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/textColorG")
						g = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/textColorR")
					{
						// Reading R completes the text colour from the current r, g, b.
						r = LorlaRel.RTL.__Global.VarToByte(node["value"]);
						fcolor = DRAROVEL_Color.FromRGB(r, g, b);
					}
					else if (key == "labeling/displayAll")
						fdisplayall = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/placement")
						fplacement = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
					else if (key == "labeling/placementFlags")
						fplacementf = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
					else if (key == "labeling/quadOffset")
						fplacementq = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
					else if (key == "labeling/bufferDraw")
						fdrawshadow = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/scaleVisibility")
						fscalevis = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/scaleMax")
						fscalemax = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
					else if (key == "labeling/scaleMin")
						fscalemin = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
					else if (key == "labeling/bufferColorB")
						b = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/bufferColorG")
						g = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/bufferColorR")
					{
						// The buffer colour is stored in fshadowcolor, matching bufferDraw, which
						// sets fdrawshadow.
						r = LorlaRel.RTL.__Global.VarToByte(node["value"]);
						fshadowcolor = DRAROVEL_Color.FromRGB(r, g, b);
					}
					else if (key == "labeling/shapeDraw")
						fdrawback = LorlaRel.RTL.__Global.VarToBoolean(node["value"]);
					else if (key == "labeling/shapeFillColorB")
						b = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/shapeFillColorG")
						g = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/shapeFillColorR")
					{
						// The shape settings fill the background fields: shapeDraw sets fdrawback,
						// and the fill colour goes to fbackcolor.
						r = LorlaRel.RTL.__Global.VarToByte(node["value"]);
						fbackcolor = DRAROVEL_Color.FromRGB(r, g, b);
					}
					else if (key == "labeling/shapeBorderColorB")
						b = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/shapeBorderColorG")
						g = LorlaRel.RTL.__Global.VarToByte(node["value"]);
					else if (key == "labeling/shapeBorderColorR")
					{
						// The shape border colour goes to fbackocolor, and its width goes to
						// fbackborder.
						r = LorlaRel.RTL.__Global.VarToByte(node["value"]);
						fbackocolor = DRAROVEL_Color.FromRGB(r, g, b);
					}
					else if (key == "labeling/shapeBorderWidth")
						fbackborder = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["value"])); 
				}
				else if (node.NodeName == "text-style")
				{
					// Labels turn on whenever a non-empty field name is given. This branch and the
					// label branch only ever set fenabled to true and never clear it.
					ffieldname = LorlaRel.RTL.__Global.VarToString(node["fieldName"]);
					if (!LorlaRel.RTL.__Global.IsStringEmpty(ffieldname))
						fenabled = true;
					ffamily = LorlaRel.RTL.__Global.VarToString(node["fontFamily"]);
					fitalic = LorlaRel.RTL.__Global.VarToBoolean(node["fontItalic"]);
					fsize = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["fontSize"]));
					fplacementf = LorlaRel.RTL.__Global.VarToInt32(node["placementFlags"]);
				}
				else if (node.NodeName == "placement")
				{
					// Placement and quad offset come from attributes of the placement element
					// rather than from property keys.
					fplacement = LorlaRel.RTL.__Global.VarToInt32(node["placement"]);
					fplacementq = LorlaRel.RTL.__Global.VarToInt32(node["quadOffset"]);
				}
				else if (node.NodeName == "label")
				{
					// The attribute is fieldname here, in lower case, while text-style uses
					// fieldName.
					ffieldname = LorlaRel.RTL.__Global.VarToString(node["fieldname"]);
					if (!LorlaRel.RTL.__Global.IsStringEmpty(ffieldname))
						fenabled = true;
				}
				else if (node.NodeName == "family")
					ffamily = LorlaRel.RTL.__Global.VarToString(node["name"]);
				else if (node.NodeName == "size")
					fsize = LorlaRel.RTL.__Global.VarToInt32(node["value"]);
				else if (node.NodeName == "bold")
					fbold = LorlaRel.RTL.__Global.VarToBoolean(node["on"]);
				else if (node.NodeName == "italic")
					fitalic = LorlaRel.RTL.__Global.VarToBoolean(node["on"]);
				else if (node.NodeName == "underline")
					funderline = LorlaRel.RTL.__Global.VarToBoolean(node["on"]);
				else if (node.NodeName == "strikeout")
					fstrikeout = LorlaRel.RTL.__Global.VarToBoolean(node["on"]);
				else if (node.NodeName == "color")
					fcolor = DRAROVEL_Color.FromRGB(LorlaRel.RTL.__Global.VarToByte(node["red"]),
						LorlaRel.RTL.__Global.VarToByte(node["green"]),
						LorlaRel.RTL.__Global.VarToByte(node["blue"]));
				else if (node.NodeName == "angle")
					fangle = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["value"]));
				else if (node.NodeName == "alignment")
					falignment = LorlaRel.RTL.__Global.VarToString(node["value"]);
			}
		}

		/// <summary>
		/// Read-only views of the parsed fields with no extra processing.
		/// </summary>
		public string FieldName { get { return ffieldname; } }
		public string Family { get { return ffamily; } }
		public double Size { get { return fsize; } }
		public bool Bold { get { return fbold; } }
		public bool Italic { get { return fitalic; } }
		public bool Underline { get { return funderline; } }
		public bool Strikeout { get { return fstrikeout; } }
		public DRAROVEL_Color Color { get { return fcolor; } }
		public double Angle { get { return fangle; } }
		public string Alignment { get { return falignment; } }
		public bool Enabled { get { return fenabled; } }
		public bool DisplayAll { get { return fdisplayall; } }
		public int Placement { get { return fplacement; } }
		public int PlacementFlags { get { return fplacementf; } }
		public int PlacementQuad { get { return fplacementq; } }
		public bool DrawBackground { get { return fdrawback; } }
		public DRAROVEL_Color BackgroundColor { get { return fbackcolor; } }
		public double BackgroundBorder { get { return fbackborder; } }
		public DRAROVEL_Color BackgroundOutlineColor { get { return fbackocolor; } }
		public bool DrawShadow { get { return fdrawshadow; } }
		public DRAROVEL_Color ShadowColor { get { return fshadowcolor; } }
		public int ScaleMin { get { return fscalemin; } }
		public int ScaleMax { get { return fscalemax; } }
		public bool ScaleVisibility { get { return fscalevis; } }

	}

	/// <summary>
	/// One entry of a colour ramp: a numeric value, a label and a colour parsed from a text
	/// attribute.
	/// </summary>
	internal class T_colorramp
	{
		internal double fvalue;
		internal string flabel;
		internal DRAROVEL_Color fcolor;

		public void readXML(LorlaRel.XML.IXMLNode _node)
		{
			// value and label are read unconditionally; only the colour depends on the form of the
			// text.
			fvalue = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(_node["value"]));
			flabel = LorlaRel.RTL.__Global.VarToString(_node["label"]);
			string clr = LorlaRel.RTL.__Global.VarToString(_node["color"]);
			// The colour is decoded only when Pos returns 0 for '#'. Otherwise fcolor keeps its
			// default.
			if (LorlaRel.RTL.__Global.Pos("#", clr) == 0)
			{
				// Two-character pieces are copied at positions 1, 3 and 5 to form the red, green
				// and blue parts.
				string r = LorlaRel.RTL.__Global.Copy(clr, 1, 2);
				string g = LorlaRel.RTL.__Global.Copy(clr, 3, 2);
				string b = LorlaRel.RTL.__Global.Copy(clr, 5, 2);
				byte rv, gv, bv;
				try
				{
					// Each piece gets a '$' prefix before StrToInt, and the result is cast to
					// byte. A piece that fails to convert becomes 0 without affecting the other
					// two. For example, pieces "12", "zz" and "34" give red from "$12", green 0
					// and blue from "$34".
					rv = (byte)LorlaRel.RTL.__Global.StrToInt("$" + r);
				}
				catch (System.Exception) { rv = 0; }
				try
				{
					gv = (byte)LorlaRel.RTL.__Global.StrToInt("$" + g);
				}
				catch (Exception) { gv = 0; }
				try
				{
					bv = (byte)LorlaRel.RTL.__Global.StrToInt("$" + b);
				}
				catch (Exception) { bv = 0; }
				// The colour is set only inside this branch, so it is never partly updated.
				fcolor = DRAROVEL_Color.FromRGB(rv, gv, bv);
			}
		}

		public double Value { get { return fvalue; } }
		public string Label { get { return flabel; } }
		public DRAROVEL_Color Color { get { return fcolor; } }
	}


	/// <summary>
	/// Reads the colour ramp of a raster shader; used by T_raster when a rastershader element is
	/// present.
	/// </summary>
	internal class T_shader
	{
		internal string fcolorRampType;
		internal TObjectList<T_colorramp> fcolorramps;

		public void readXML(LorlaRel.XML.IXMLNode _node)
		{
			// Only the first colorrampshader child is used. When it is absent the method returns
			// without creating the list, so ColorRamps stays null.
			LorlaRel.XML.IXMLNode node = _node.ChildNodes.FindNode("colorrampshader");
			if (node != null)
			{
				// The list is created on every successful call, replacing any list from an earlier
				// call instead of appending to it.
				fcolorramps = new TObjectList<T_colorramp>(true);
				fcolorRampType = LorlaRel.RTL.__Global.VarToString(node["colorRampType"]);
				LorlaRel.XML.IXMLNode node2;
				int i;
				T_colorramp colorramp;
				for (i = 0; i < node.ChildNodes.Count; i++)
				{
					node2 = node.ChildNodes[i];
					if (node2.NodeName == "item")
					{
						// Each item child becomes one ramp entry; an entry that throws while
						// reading is freed and skipped, as in T_QStyle.
						colorramp = new T_colorramp();
						try
						{
							colorramp.readXML(node2);
							fcolorramps.Add(colorramp);
						}
						catch (System.Exception)
						{
							object obj = colorramp;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							colorramp = (T_colorramp)obj;
						}
					}
				}
			}
		}

		public string ColorRampType { get { return fcolorRampType; } }
		public TObjectList<T_colorramp> ColorRamps { get { return fcolorramps; } }
	}

	/// <summary>
	/// Holds raster rendering settings gathered from several sibling elements of the node passed to
	/// readXML.
	/// </summary>
	internal class T_raster
	{
		internal string ftype;
		internal double fopacity;
		internal int falphaband;
		internal int fblueband;
		internal int fgreenband;
		internal int fredband;
		internal int fbrightness, fcontrast;
		internal bool fgrayscale;
		internal bool fhistogram;

		internal T_shader fshader;
		internal double fclassmin;
		internal double fclassmax;

		public void readXML(LorlaRel.XML.IXMLNode _node)
		{
			LorlaRel.XML.IXMLNode node, node2;
			int i;
			// Children are handled in document order. A repeated element overwrites the values
			// from an earlier one, except fhistogram, which, once set to true, is never cleared.
			for (i = 0; i < _node.ChildNodes.Count; i++)
			{
				node = _node.ChildNodes[i];
				if (node.NodeName == "rasterrenderer")
				{
					// Opacity is parsed from text with DotStrToFloat; band numbers and the
					// renderer type come from attributes of the rasterrenderer element.
					fopacity = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["opacity"]));
					falphaband = LorlaRel.RTL.__Global.VarToInt32(node["alphaBand"]);
					fblueband = LorlaRel.RTL.__Global.VarToInt32(node["blueBand"]);
					fgreenband = LorlaRel.RTL.__Global.VarToInt32(node["greenBand"]);
					fredband = LorlaRel.RTL.__Global.VarToInt32(node["redBand"]);
					ftype = LorlaRel.RTL.__Global.VarToString(node["type"]);

					//contrast + histogram stretch
					if ((node.ChildNodes.FindNode("redContrastEnhancement") != null)
						&& (node.ChildNodes.FindNode("greenContrastEnhancement") != null)
						&& (node.ChildNodes.FindNode("blueContrastEnhancement") != null))
						fhistogram = true;

					//shader
					node2 = node.ChildNodes.FindNode("rastershader");
					// fshader, fclassmin and fclassmax are set only when a rastershader child
					// exists; otherwise Shader stays null and both limits stay 0.
					if (node2 != null)
					{
						// The classification limits are read from attributes of the rasterrenderer
						// element, not of the rastershader child.
						fclassmin = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["classificationMin"]));
						fclassmax = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["classificationMax"]));
						fshader = new T_shader();
						fshader.readXML(node2);
					}
				}
				else if (node.NodeName == "brightnesscontrast")
				{
					// Brightness and contrast are whole numbers. Grayscale mode, read from
					// huesaturation just below, counts as on for any value greater than 0.
					fbrightness = LorlaRel.RTL.__Global.VarToInt32(node["brightness"]);
					fcontrast = LorlaRel.RTL.__Global.VarToInt32(node["contrast"]);
				}
				else if (node.NodeName == "huesaturation")
					fgrayscale = (LorlaRel.RTL.__Global.VarToInt32(node["grayscaleMode"]) > 0);
			}
		}

		/// <summary>
		/// Read-only access to the parsed raster settings. Check Shader for null before use.
		/// </summary>
		public string RasterType { get { return ftype; } }
		public double Opacity { get { return fopacity; } }
		public int AlphaBand { get { return falphaband; } }
		public int BlueBand { get { return fblueband; } }
		public int GreenBand { get { return fgreenband; } }
		public int RedBand { get { return fredband; } }
		public int Brightness { get { return fbrightness; } }
		public int Contrast { get { return fcontrast; } }
		public bool GrayScale { get { return fgrayscale; } }
		public bool Histogram { get { return fhistogram; } }
		public T_shader Shader { get { return fshader; } }
		public double ClassMin { get { return fclassmin; } }
		public double ClassMax { get { return fclassmax; } }
	}
}
