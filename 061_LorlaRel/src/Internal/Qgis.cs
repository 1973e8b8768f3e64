/*
 * Reads layer styling out of an XML tree into plain objects that expose what they read through
 * read-only properties. QgisRenderer.Parse picks a branch from the node name and, for
 * "renderer-v2" nodes, from the renderer type given to its constructor. It then builds QgisSymbol,
 * QgisCategory, QgisRange or QgisRule objects from the matching child lists. Each child object is
 * parsed inside a try block; if parsing or adding throws, it is passed to FreeObject and skipped,
 * so one bad element does not stop the rest. QgisSymbol accepts two element layouts, and QgisRule
 * keeps a nested rule tree that Flatten turns into a flat list of leaf rules with combined
 * filters.
 */
using System;

namespace Internal {
    /// <summary>
    /// One legend entry: its drawing order, open and checked flags, display name, and the id of the
    /// layer file it points to.
    /// </summary>
    internal class QgisLegendLayer {
        private int drawingOrder;
        private bool open;
        private bool isChecked;
        private string name;
        private string layerId;

        /// <summary>
        /// Reads the four scalar attributes first and then follows the path filegroup, then
        /// legendlayerfile, to get the layer id. If either element is missing, the method returns
        /// early, the scalar fields are already set, and layerId keeps its previous value, which is
        /// null on a fresh object.
        /// </summary>
        public void Parse(LorlaRel.XML.IXMLNode node) {
            drawingOrder = LorlaRel.RTL.__Global.VarToInt32(node["drawingOrder"]);
            open = LorlaRel.RTL.__Global.VarToBoolean(node["open"]);
            // Checked is true only when the attribute equals the exact literal "Qt::Checked". Any
            // other text, including an empty or missing attribute, gives false.
            isChecked = LorlaRel.RTL.__Global.VarToString(node["checked"]) == "Qt::Checked";
            name = LorlaRel.RTL.__Global.VarToString(node["name"]);
            LorlaRel.XML.IXMLNode child = node.ChildNodes.FindNode("filegroup");
            if (child == null) return;
            // Only the first matching element is used at each level, so only the first layer file
            // in the first file group is read.
            child = child.ChildNodes.FindNode("legendlayerfile");
            if (child == null) return;
            layerId = LorlaRel.RTL.__Global.VarToString(child["layerid"]);
        }

        public int DrawingOrder { get { return drawingOrder; } }

        public bool Open { get { return open; } }

        public bool Checked { get { return isChecked; } }

        public string Name { get { return name; } }

        public string LayerId { get { return layerId; } }
    }

    /// <summary>
    /// Style of one symbol: fill and outline colours, pen and brush styles, widths, sizes and their
    /// unit strings, and an angle. Parse fills these from the XML, and the Parse* helpers turn text
    /// values into drawing enums and colours. Fields that no element sets keep their default
    /// values.
    /// </summary>
    internal class QgisSymbol {
        private string symbolType;
        private string name;
        private LorlaRel.RENNORIX.DRAROVEL_Color color;
        private LorlaRel.RENNORIX.DRAROVEL_BrushStyle brushStyle;
        private LorlaRel.RENNORIX.DRAROVEL_Color outlineColor;
        private LorlaRel.RENNORIX.DRAROVEL_PenStyle penStyle;
        private LorlaRel.RENNORIX.DRAROVEL_PenStyle outlineStyle;
        private double outlineWidth;
        private string outlineWidthUnit;
        private string symbolName;
        private double size;
        private string sizeUnit;
        private double angle;
        private double width;
        private string widthUnit;
        /// <summary>
        /// Opacity multiplier read from the symbol's "alpha" attribute. ParseColor multiplies it
        /// into every colour parsed from a comma list, so Parse must set it before any colour is
        /// read.
        /// </summary>
        private double alpha;

        /// <summary>
        /// Accepts two spellings for each style: a CamelCase name such as "DashLine" and a
        /// lower-case word form such as "dash". The mapping works the same for pen and outline
        /// styles.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_PenStyle ParsePenStyle(string value) {
            LorlaRel.RENNORIX.DRAROVEL_PenStyle result;
            if (value == "NoPen" || value == "no") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear;
            } else if (value == "SolidLine" || value == "solid") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            } else if (value == "DashLine" || value == "dash") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dash;
            } else if (value == "DotLine" || value == "dot") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Dot;
            } else if (value == "DashDotLine" || value == "dash dot") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDot;
            } else if (value == "DashDotDotLine" || value == "dash dot dot") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.DashDotDot;
            } else if (value == "MPenStyle") {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Clear;
            } else {
                result = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            }
            return result;
        }

        /// <summary>
        /// Same two-spelling scheme as ParsePenStyle, for example "FDiagPattern" or "f_diagonal"
        /// both give FDiagonal.
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_BrushStyle ParseBrushStyle(string value) {
            LorlaRel.RENNORIX.DRAROVEL_BrushStyle result;
            if (value == "NoBrush" || value == "no") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear;
            } else if (value == "SolidPattern" || value == "solid") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
            } else if (value == "HorPattern" || value == "horizontal") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Horizontal;
            } else if (value == "VerPattern" || value == "vertical") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Vertical;
            } else if (value == "FDiagPattern" || value == "f_diagonal") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.FDiagonal;
            } else if (value == "BDiagPattern" || value == "b_diagonal") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.BDiagonal;
            } else if (value == "CrossPattern" || value == "cross") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Cross;
            } else if (value == "DiagCrossPattern" || value == "diagonal_x") {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.DiagCross;
            } else {
                result = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
            }
            return result;
        }

        /// <summary>
        /// Parses a colour written as comma-separated integers "r,g,b" or "r,g,b,a". The resulting
        /// alpha is the symbol's alpha field times the colour's own alpha, truncated. Example:
        /// "255,0,0,128" with alpha 0.5 gives colorAlpha 128, and 0.5 × 128 = 64, so the result is
        /// ARGB(64,255,0,0).
        /// </summary>
        internal LorlaRel.RENNORIX.DRAROVEL_Color ParseColor(string value) {
            LorlaRel.RENNORIX.DRAROVEL_Tokenizer tokenizer = new LorlaRel.RENNORIX.DRAROVEL_Tokenizer();
            try {
                tokenizer.ExecuteEx(value, ',');
                int colorAlpha;
                // A fourth value is used only when there are exactly four tokens. With three, or
                // with five or more, colorAlpha is 255, so "0,0,255" with alpha 1.0 is fully
                // opaque.
                if (tokenizer.Result.Count == 4) {
                    colorAlpha = LorlaRel.RTL.__Global.StrToInt(tokenizer.Result[3]);
                } else {
                    colorAlpha = 255;
                }
                // The first three tokens are always read as red, green and blue, and any tokens
                // after the fourth are ignored.
                if (tokenizer.Result.Count >= 3) {
                    return LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB(
                        (byte)LorlaRel.RTL.__Global.TruncS(alpha * colorAlpha),
                        (byte)LorlaRel.RTL.__Global.StrToInt(tokenizer.Result[0]),
                        (byte)LorlaRel.RTL.__Global.StrToInt(tokenizer.Result[1]),
                        (byte)LorlaRel.RTL.__Global.StrToInt(tokenizer.Result[2]));
                } else {
                    // Fewer than three tokens, such as an empty value, give Black instead of
                    // throwing.
                    return LorlaRel.RENNORIX.DRAROVEL_Color.Black;
                }
            } finally {
                // Runs on both return paths and when StrToInt throws, so the tokenizer is released
                // in every case.
                object obj = tokenizer;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Reads name, type and alpha from attributes, then walks the children. "layer" children
        /// hold key/value property lists. The other recognised element names (fillcolor,
        /// fillpattern, outlinecolor, outlinestyle, outlinewidth, pointsize, pointsymbol) carry
        /// single values in their attributes or text. Values are assigned in document order, so a
        /// later element or key overwrites an earlier one that writes the same field.
        /// </summary>
        public void Parse(LorlaRel.XML.IXMLNode node) {
            name = LorlaRel.RTL.__Global.VarToString(node["name"]);
            symbolType = LorlaRel.RTL.__Global.VarToString(node["type"]);
            // Set before the child loop because ParseColor reads alpha. Colours parsed before this
            // line would not be scaled.
            alpha = LorlaRel.RTL.__Global.DotStrToFloat(LorlaRel.RTL.__Global.VarToString(node["alpha"]));
            for (int i = 0; i < node.ChildNodes.Count; i++) {
                LorlaRel.XML.IXMLNode child = node.ChildNodes[i];
                // Every child of a layer is treated as a property: its "k" attribute names the key
                // and its "v" attribute holds the text value. Keys that are not listed below are
                // ignored. When several layer elements exist, the last one to set a key wins.
                if (child.NodeName == "layer") {
                    for (int j = 0; j < child.ChildNodes.Count; j++) {
                        string key = LorlaRel.RTL.__Global.VarToString(child.ChildNodes[j]["k"]);
                        string value = LorlaRel.RTL.__Global.VarToString(child.ChildNodes[j]["v"]);
                        if (key == "angle") {
                            angle = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "color") {
                            // "color" and "line_color" both write color, so whichever comes later
                            // among the properties decides the fill or line colour.
                            color = ParseColor(value);
                        } else if (key == "line_color") {
                            color = ParseColor(value);
                        } else if (key == "color_border") {
                            // "color_border" and "outline_color" are alternative keys for the same
                            // outline colour.
                            outlineColor = ParseColor(value);
                        } else if (key == "name") {
                            symbolName = value;
                        } else if (key == "outline_color") {
                            outlineColor = ParseColor(value);
                        } else if (key == "outline_style") {
                            outlineStyle = ParsePenStyle(value);
                        } else if (key == "outline_width") {
                            outlineWidth = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "outline_width_unit") {
                            outlineWidthUnit = value;
                        } else if (key == "penstyle") {
                            // "penstyle" and "line_style" both set penStyle, which the Style
                            // property returns.
                            penStyle = ParsePenStyle(value);
                        } else if (key == "size") {
                            size = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "size_unit") {
                            sizeUnit = value;
                        } else if (key == "style") {
                            brushStyle = ParseBrushStyle(value);
                        } else if (key == "line_style") {
                            penStyle = ParsePenStyle(value);
                        } else if (key == "style_border") {
                            outlineStyle = ParsePenStyle(value);
                        } else if (key == "width") {
                            // "width" and "line_width" share one field, as do "width_unit" and
                            // "line_width_unit".
                            width = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "line_width") {
                            width = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "width_unit") {
                            widthUnit = value;
                        } else if (key == "line_width_unit") {
                            widthUnit = value;
                        } else if (key == "width_border") {
                            outlineWidth = LorlaRel.RTL.__Global.DotStrToFloat(value);
                        } else if (key == "border_width_unit") {
                            outlineWidthUnit = value;
                        }
                    }
                } else if (child.NodeName == "fillcolor") {
                    // Colours given as separate red/green/blue attributes go through FromRGB, so
                    // the alpha field is not applied to them, unlike colours parsed by ParseColor.
                    color = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(LorlaRel.RTL.__Global.VarToByte(child["red"]), LorlaRel.RTL.__Global.VarToByte(child["green"]), LorlaRel.RTL.__Global.VarToByte(child["blue"]));
                } else if (child.NodeName == "fillpattern") {
                    // Here the style name is taken from the element's text, not from an attribute.
                    brushStyle = ParseBrushStyle(child.Text);
                } else if (child.NodeName == "outlinecolor") {
                    outlineColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromRGB(LorlaRel.RTL.__Global.VarToByte(child["red"]), LorlaRel.RTL.__Global.VarToByte(child["green"]), LorlaRel.RTL.__Global.VarToByte(child["blue"]));
                } else if (child.NodeName == "outlinestyle") {
                    outlineStyle = ParsePenStyle(child.Text);
                } else if (child.NodeName == "outlinewidth") {
                    outlineWidth = LorlaRel.RTL.__Global.DotStrToFloat(child.Text);
                } else if (child.NodeName == "pointsize") {
                    size = LorlaRel.RTL.__Global.DotStrToFloat(child.Text);
                } else if (child.NodeName == "pointsymbol") {
                    symbolName = child.Text;
                }
            }
        }

        public string Name { get { return name; } }

        public string SymbolType { get { return symbolType; } }

        public LorlaRel.RENNORIX.DRAROVEL_Color Color { get { return color; } }

        public LorlaRel.RENNORIX.DRAROVEL_BrushStyle BrushStyle { get { return brushStyle; } }

        public LorlaRel.RENNORIX.DRAROVEL_Color OutlineColor { get { return outlineColor; } }

        public LorlaRel.RENNORIX.DRAROVEL_PenStyle OutlineStyle { get { return outlineStyle; } }

        public double OutlineWidth { get { return outlineWidth; } }

        public string OutlineWidthUnit { get { return outlineWidthUnit; } }

        public LorlaRel.RENNORIX.DRAROVEL_PenStyle Style { get { return penStyle; } }

        public string SymbolName { get { return symbolName; } }

        public double Size { get { return size; } }

        public string SizeUnit { get { return sizeUnit; } }

        public double Angle { get { return angle; } }

        public double Width { get { return width; } }

        public string WidthUnit { get { return widthUnit; } }
    }

    /// <summary>
    /// One entry of a categorised renderer: the symbol name, the attribute value it matches, and a
    /// legend label. All three are kept as text without conversion.
    /// </summary>
    internal class QgisCategory {
        private string symbol;
        private string value;
        private string label;

        public void Parse(LorlaRel.XML.IXMLNode node) {
            symbol = LorlaRel.RTL.__Global.VarToString(node["symbol"]);
            value = LorlaRel.RTL.__Global.VarToString(node["value"]);
            label = LorlaRel.RTL.__Global.VarToString(node["label"]);
        }

        public string Symbol { get { return symbol; } }

        public string Value { get { return value; } }

        public string Label { get { return label; } }
    }

    /// <summary>
    /// One class of a graduated renderer. Lower and upper bounds are stored as the raw attribute
    /// text; no numeric parsing or ordering check happens here.
    /// </summary>
    internal class QgisRange {
        private string symbol;
        private string lower;
        private string upper;
        private string label;

        public void Parse(LorlaRel.XML.IXMLNode node) {
            symbol = LorlaRel.RTL.__Global.VarToString(node["symbol"]);
            lower = LorlaRel.RTL.__Global.VarToString(node["lower"]);
            upper = LorlaRel.RTL.__Global.VarToString(node["upper"]);
            label = LorlaRel.RTL.__Global.VarToString(node["label"]);
        }

        public string Symbol { get { return symbol; } }

        public string Lower { get { return lower; } }

        public string Upper { get { return upper; } }

        public string Label { get { return label; } }
    }

    /// <summary>
    /// One rule of a rule-based renderer, with a scale range, a filter expression, a symbol name
    /// and a label. A rule can hold nested child rules.
    /// </summary>
    internal class QgisRule {
        private int minScale;
        private int maxScale;
        private string filter;
        private string symbol;
        private string label;
        /// <summary>
        /// Child rules in document order. Only the parameterless constructor creates this list; the
        /// five-argument constructor leaves it null.
        /// </summary>
        private LorlaRel.RTL.TList<QgisRule> rules;

        /// <summary>
        /// Used for rules read from XML, since Parse and FlattenRule both need the child list to
        /// exist.
        /// </summary>
        public QgisRule() {
            rules = new LorlaRel.RTL.TList<QgisRule>();
        }

        /// <summary>
        /// Builds a flattened leaf rule with fixed values and no child list. Rules made this way
        /// must not be passed to Parse or Flatten, because both use the child list.
        /// </summary>
        public QgisRule(int minScale, int maxScale, string filter, string symbol, string label) {
            this.minScale = minScale;
            this.maxScale = maxScale;
            this.filter = filter;
            this.symbol = symbol;
            this.label = label;
            rules = null;
        }

        /// <summary>
        /// Reads the scale bounds, filter, symbol and label attributes, then recursively parses
        /// each "rule" child into the child list.
        /// </summary>
        public void Parse(LorlaRel.XML.IXMLNode node) {
            maxScale = LorlaRel.RTL.__Global.VarToInt32(node["scalemaxdenom"]);
            filter = LorlaRel.RTL.__Global.VarToString(node["filter"]);
            // Every "$area" token in the filter becomes "GIS_AREA", so downstream code sees that
            // name instead.
            filter = LorlaRel.RTL.__Global.StringReplaceAll(filter, "$area", "GIS_AREA");
            symbol = LorlaRel.RTL.__Global.VarToString(node["symbol"]);
            minScale = LorlaRel.RTL.__Global.VarToInt32(node["scalemindenom"]);
            label = LorlaRel.RTL.__Global.VarToString(node["label"]);
            for (int i = 0; i < node.ChildNodes.Count; i++) {
                LorlaRel.XML.IXMLNode child = node.ChildNodes[i];
                // Child elements with other names are ignored. A child whose Parse throws is freed
                // and left out, and its siblings are still read.
                if (child.NodeName == "rule") {
                    QgisRule rule = new QgisRule();
                    try {
                        rule.Parse(child);
                        rules.Add(rule);
                    } catch (System.Exception) {
                        object obj = rule;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one leaf rule per path from this rule down to a rule that has no children. Each
        /// leaf gets the AND of all filters along its path. This rule's own filter takes part, and
        /// if it has no children the result holds a single copy of it.
        /// </summary>
        public LorlaRel.RTL.TObjectList<QgisRule> Flatten() {
            LorlaRel.RTL.TObjectList<QgisRule> result = new LorlaRel.RTL.TObjectList<QgisRule>();
            FlattenRule(result, this, "");
            return result;
        }

        public string Symbol { get { return symbol; } }

        public string Filter { get { return filter; } }

        public string Label { get { return label; } }

        public int MinScale { get { return minScale; } }

        public int MaxScale { get { return maxScale; } }

        /// <summary>
        /// Builds the filter for this level and then recurses into the children or emits a leaf.
        /// Example: the root has an empty filter and a child "a &gt; 1" with children "b = 2" and
        /// an empty filter. The results are "(a &gt; 1) AND (b = 2)" and "a &gt; 1". Empty filters
        /// are skipped, not wrapped. Scale, symbol and label come only from the leaf rule; they are
        /// not inherited from its parents.
        /// </summary>
        internal static void FlattenRule(LorlaRel.RTL.TObjectList<QgisRule> result, QgisRule rule, string parentFilter) {
            string combinedFilter;
            if (LorlaRel.RTL.__Global.IsStringEmpty(rule.Filter)) {
                combinedFilter = parentFilter;
            } else if (!LorlaRel.RTL.__Global.IsStringEmpty(parentFilter)) {
                combinedFilter = LorlaRel.RTL.__Global.Format("(%s) AND (%s)", new object[] { parentFilter, rule.Filter });
            } else {
                combinedFilter = rule.Filter;
            }
            // Leaves are copied into new objects, so the result list does not share instances with
            // the parsed tree.
            if (rule.rules.Count == 0) {
                result.Add(new QgisRule(rule.MinScale, rule.MaxScale, combinedFilter, rule.Symbol, rule.Label));
            } else {
                for (int i = 0; i < rule.rules.Count; i++) {
                    FlattenRule(result, rule.rules[i], combinedFilter);
                }
            }
        }
    }

    /// <summary>
    /// Holds the parsed renderer: its type, its classification attribute, symbols by name, and the
    /// categories, ranges or rules that the type uses.
    /// </summary>
    internal class QgisRenderer {
        private string rendererType;
        private string attribute;
        private LorlaRel.RTL.TDictionary<string, QgisSymbol> symbols;
        private LorlaRel.RTL.TObjectList<QgisCategory> categories;
        private LorlaRel.RTL.TObjectList<QgisRange> ranges;
        private LorlaRel.RTL.TObjectList<QgisRule> rules;

        /// <summary>
        /// The type chosen here controls what Parse reads from a "renderer-v2" node. Parse cannot
        /// change it later.
        /// </summary>
        public QgisRenderer(string rendererType) {
            this.rendererType = rendererType;
            symbols = new LorlaRel.RTL.TDictionary<string, QgisSymbol>();
            // Collections are created once here, and Parse only appends to them. Calling Parse
            // twice on the same object therefore adds to what is already stored.
            categories = new LorlaRel.RTL.TObjectList<QgisCategory>(true);
            ranges = new LorlaRel.RTL.TObjectList<QgisRange>(true);
            rules = new LorlaRel.RTL.TObjectList<QgisRule>(true);
        }

        /// <summary>
        /// Branches first on the element name. "renderer-v2" then branches on rendererType;
        /// "singlesymbol" and "uniquevalue" ignore rendererType. A "renderer-v2" node with any
        /// other renderer type, or a node with any other name, leaves everything empty.
        /// </summary>
        public void Parse(LorlaRel.XML.IXMLNode node) {
            LorlaRel.XML.IXMLNode list, child;
            object obj;
            if (node.NodeName == "renderer-v2") {
                // A single-symbol renderer only reads the "symbols" list; attribute stays unset.
                if (rendererType == "singleSymbol") {
                    list = node.ChildNodes.FindNode("symbols");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "symbol") {
                                QgisSymbol symbol = new QgisSymbol();
                                try {
                                    symbol.Parse(child);
                                    // Add is inside the try, so if either Parse or Add throws,
                                    // that symbol is freed and skipped, and the loop moves on to
                                    // the next one.
                                    symbols.Add(symbol.Name, symbol);
                                } catch (System.Exception) {
                                    obj = symbol;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                } else if (rendererType == "categorizedSymbol") {
                    // The classification attribute comes from the node's "attr" attribute, unlike
                    // the uniquevalue layout, which takes it from a child element.
                    attribute = LorlaRel.RTL.__Global.VarToString(node["attr"]);
                    list = node.ChildNodes.FindNode("categories");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "category") {
                                QgisCategory category = new QgisCategory();
                                try {
                                    category.Parse(child);
                                    categories.Add(category);
                                } catch (System.Exception) {
                                    obj = category;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                    // Categories and symbols come from separate child lists that are read in turn.
                    // Nothing here checks that a category's symbol name matches an entry in the
                    // dictionary.
                    list = node.ChildNodes.FindNode("symbols");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "symbol") {
                                QgisSymbol symbol = new QgisSymbol();
                                try {
                                    symbol.Parse(child);
                                    symbols.Add(symbol.Name, symbol);
                                } catch (System.Exception) {
                                    obj = symbol;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                } else if (rendererType == "graduatedSymbol") {
                    // Graduated renderers read "attr" and then the "ranges" list, in the same
                    // pattern as categories.
                    attribute = LorlaRel.RTL.__Global.VarToString(node["attr"]);
                    list = node.ChildNodes.FindNode("ranges");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "range") {
                                QgisRange range = new QgisRange();
                                try {
                                    range.Parse(child);
                                    ranges.Add(range);
                                } catch (System.Exception) {
                                    obj = range;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                    list = node.ChildNodes.FindNode("symbols");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "symbol") {
                                QgisSymbol symbol = new QgisSymbol();
                                try {
                                    symbol.Parse(child);
                                    symbols.Add(symbol.Name, symbol);
                                } catch (System.Exception) {
                                    obj = symbol;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                } else if (rendererType == "RuleRenderer") {
                    // Only top-level rules are stored. Nested rules stay inside each QgisRule
                    // until Flatten is called on it. attribute is not set for this type.
                    list = node.ChildNodes.FindNode("rules");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "rule") {
                                QgisRule rule = new QgisRule();
                                try {
                                    rule.Parse(child);
                                    rules.Add(rule);
                                } catch (System.Exception) {
                                    obj = rule;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                    list = node.ChildNodes.FindNode("symbols");
                    if (list != null) {
                        for (int i = 0; i < list.ChildNodes.Count; i++) {
                            child = list.ChildNodes[i];
                            if (child.NodeName == "symbol") {
                                QgisSymbol symbol = new QgisSymbol();
                                try {
                                    symbol.Parse(child);
                                    symbols.Add(symbol.Name, symbol);
                                } catch (System.Exception) {
                                    obj = symbol;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                            }
                        }
                    }
                }
            } else if (node.NodeName == "singlesymbol") {
                // In this layout the symbol elements are direct children of the node, with no
                // "symbols" wrapper.
                for (int i = 0; i < node.ChildNodes.Count; i++) {
                    child = node.ChildNodes[i];
                    if (child.NodeName == "symbol") {
                        QgisSymbol symbol = new QgisSymbol();
                        try {
                            symbol.Parse(child);
                            symbols.Add(symbol.Name, symbol);
                        } catch (System.Exception) {
                            obj = symbol;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                    }
                }
            } else if (node.NodeName == "uniquevalue") {
                // Direct children are either symbols or a "classificationfield" element. Its text
                // becomes the attribute, and if there are several, the last one wins.
                for (int i = 0; i < node.ChildNodes.Count; i++) {
                    child = node.ChildNodes[i];
                    if (child.NodeName == "symbol") {
                        QgisSymbol symbol = new QgisSymbol();
                        try {
                            symbol.Parse(child);
                            symbols.Add(symbol.Name, symbol);
                        } catch (System.Exception) {
                            obj = symbol;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                    } else if (child.NodeName == "classificationfield") {
                        attribute = child.Text;
                    }
                }
            }
        }

        public string RendererType { get { return rendererType; } }

        public string Attribute { get { return attribute; } }

        /// <summary>
        /// Keyed by each symbol's Name attribute, as read by QgisSymbol.Parse.
        /// </summary>
        public LorlaRel.RTL.TDictionary<string, QgisSymbol> Symbols { get { return symbols; } }

        public LorlaRel.RTL.TObjectList<QgisCategory> Categories { get { return categories; } }

        public LorlaRel.RTL.TObjectList<QgisRange> Ranges { get { return ranges; } }

        /// <summary>
        /// Top-level rules as parsed, not flattened. Callers need Flatten on each entry to get leaf
        /// rules with combined filters.
        /// </summary>
        public LorlaRel.RTL.TObjectList<QgisRule> Rules { get { return rules; } }
    }
}
