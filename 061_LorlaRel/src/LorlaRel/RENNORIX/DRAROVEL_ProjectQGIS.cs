/*
 * Loads a QGIS project (.qgs, or a .qgz archive holding a .qgs of the same base name) into a
 * viewer. Import checks that the file exists and has a valid extension. loadFromFile then parses
 * the XML into T_Qgis and closes the viewer. It walks the legend entries from last to first and
 * creates each layer whose id is found among the project layers. Each layer is added to the viewer
 * and gets its visibility, transparency, scale ranges, labeling and renderer styles (vector) or
 * band and shader settings (raster). The static helpers share a __Project passed by ref, whose lv
 * field is the vector layer being styled. Errors from adding layers are collected and raised as
 * one exception after the viewer's coordinate system and extent are set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using LorlaRel.XML;
using System.IO;


namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///  QGIS Project loader class.
    /// </summary>
    public  class DRAROVEL_ProjectQgis
    {
        /// <summary>
        /// Set only by the constructor, which rejects null.
        /// </summary>
        internal DRAROVEL_Viewer           viewer;

        /// <summary>
        /// Carries the vector layer being styled; passed by ref so every helper writes to the same
        /// lv.
        /// </summary>
        internal struct __Project
        {
            public DRAROVEL_LayerVector lv;

         }

            #region Private

        internal void loadFromFile( String path)
        {
            //! Private Declarations 
            IXMLNode proj;
            IXMLDocument doc;
            __Project prj                  = new LorlaRel.RENNORIX.DRAROVEL_ProjectQgis.__Project();
            T_Qgis map;

            string s, dir, ext;
            int i ;
            object obj;
            DRAROVEL_Layer layer;
            DRAROVEL_LayerPixel lp;
            T_legendlayer legend;
            DRAROVEL_ParamsSectionPixel pixel;
            // Filled only for "INTERPOLATED" shaders, where it is rebuilt per layer.
            DRAROVEL_ColorMap[] colormaps = null;

            doc = new DRAROVEL_XMLDocument();

            try
            {
                ext = LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(path));
                // For an archive, the entry name comes from the file name, so "site.qgz" looks for
                // "site.qgs".
                if (ext == ".QGZ")
                {
                    var st = __Global.DecompressZipFile(path, __Global.GetFileNameNoExt(path) + ".qgs");
                    if (st != null)
                        try
                        {
                            // Rewinds the stream so loading starts at its beginning, whatever
                            // position extraction left it at.
                            st.Position = 0;
                            doc.LoadFromStream(st, TXMLEncodingType.xetUnknown);
                        }
                        finally
                        {
                            // The stream is freed in finally even when loading throws.
                            obj = st;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                        }
                }
                else
                    doc.LoadFromFile(path);

                proj = doc.DocumentElement;

                map = new T_Qgis();
                try
                {
                    map.readXML(proj);

                    // Collects messages from failed additions, each prefixed by a carriage return,
                    // for the exception raised at the end.
                    s = "";
                    dir = __Global.GetFileDir(path);

                    try
                    {
                        // The viewer is closed before any layer of this project is added.
                        viewer.Close();

                        // Walks the legend in reverse: with entries A, B, C, layer C is added
                        // first and A last.
                        for (i = map.Legend.LegendLayers.Count - 1; i >= 0; --i)
                        {
                            legend = map.Legend.LegendLayers[i];

                            T_maplayer mapLayer;
                            // Legend entries whose layer id has no matching project layer are
                            // skipped without adding a message.
                            if (!map.ProjectLayers.Layers.TryGetValue(legend.LayerId,out mapLayer))
                                continue;
                            // The layer path is resolved against the project file's directory. A
                            // null result (no layer created) is skipped without a message.
                            layer = __Global.GisCreateLayer(mapLayer.Id, __Global.GetPathAbsolute(dir, mapLayer.Path));
                            if (layer == null)
                                continue;

                            // When Add throws, the layer is removed from the viewer's items. When
                            // Remove returns a negative value, the layer is freed here instead.
                            // Its message is appended, and the loop moves to the next entry.
                            try
                            {
                                viewer.Add(layer);
                            }
                            catch (Exception ex)
                            {
                                if (viewer.Items.Remove(layer) < 0)
                                {
                                   obj = layer;
                                   LorlaRel.RTL.__Global.FreeObject(ref obj);
                                }
                                
                                layer = null;

                                s += '\r' + ex.Message;
                                continue;
                            }

                            // All settings below are applied only to layers that were added.
                            layer.Active = legend.Checked;
                            layer.Transparency = mapLayer.Transparency;
                            // Collapsed is the inverse of the legend entry's open state.
                            layer.Collapsed = !legend.Open;
                            if (!LorlaRel.RTL.__Global.IsStringEmpty(mapLayer.LayerName))
                                layer.Caption = mapLayer.LayerName;
                            if (!LorlaRel.RTL.__Global.IsStringEmpty(mapLayer.Scope) && (layer is DRAROVEL_LayerVector))
                                (layer as DRAROVEL_LayerVector).Params.Query = mapLayer.Scope;

                            // The project's srid is applied only when the layer's CS reports EPSG
                            // 0.
                            if (layer.CS.EPSG == 0)
                                layer.SetCSByEPSG(mapLayer.Srid);

                            // Vector styling runs only when the map layer has a style and the
                            // created layer is a vector layer.
                            if ((mapLayer.Style != null) && (layer is DRAROVEL_LayerVector))
                            {
                                prj.lv = (layer as DRAROVEL_LayerVector);

                                // Scale values are inverted and swapped: a MinScale of 50000
                                // becomes MaxScale 1/50000 = 0.00002. Zero or negative values
                                // leave the setting untouched, which also avoids dividing by zero.
                                if (mapLayer.MinScale > 0)
                                    prj.lv.Params.MaxScale = 1 / mapLayer.MinScale;
                                if (mapLayer.MaxScale > 0)
                                    prj.lv.Params.MinScale = 1 / mapLayer.MaxScale;

                                // Plain label attributes take precedence, and class labeling is
                                // used only when they are absent.
                                if (mapLayer.HasLabel)
                                {
                                    if (mapLayer.LabelAttrs != null)
                                    {
                                        assignLabeling(ref prj, mapLayer.LabelField, mapLayer.LabelAttrs);
                                       
                                    }
                                    else if (mapLayer.IsClassLabeling())
                                    {
                                        var lc = mapLayer.GetClassLabeling();
                                        if (lc != null)
                                            foreach (var llc in lc)
                                            {
                                            assignClassLabeling(ref prj, llc);
                                            }
                                    }
                                }

                                if (mapLayer.Geometry == "Point")
                                    prj.lv.Params.Marker.ShowLegend = true;
                                else if (mapLayer.Geometry == "Line")
                                    prj.lv.Params.Line.ShowLegend = true;
                                else if (mapLayer.Geometry == "Polygon")
                                    prj.lv.Params.Area.ShowLegend = true;


                                // Both spellings of the single-symbol style type are accepted.
                                if ((mapLayer.Style.StyleType == "singleSymbol") || (mapLayer.Style.StyleType == "singlesymbol"))
                                {
                                    var sym = mapLayer.Style.Symbols;
                                    if (sym != null)
                                    {
                                        // Every symbol writes into the same Params, so when there
                                        // are several, the last one enumerated decides the final
                                        // values.
                                        foreach (var symbol in sym) prepareSymbol(ref prj, mapLayer.Geometry, symbol.Value);

                                    }
                                }
                                else if (mapLayer.Style.StyleType == "nullSymbol")
                                {
                                    // The "null" branch of prepareSymbol never reads the symbol,
                                    // which is why null is passed here.
                                    prepareSymbol(ref prj, "null", null);
                                }
                                else if (mapLayer.Style.StyleType == "graduatedSymbol")
                                {
                                    // The base section is hidden. Each range adds a visible
                                    // section, so with no ranges the layer shows nothing from this
                                    // style.
                                    prj.lv.Params.Visible = false;
                                    var rng = mapLayer.Style.Ranges;
                                    if (rng != null)
                                        foreach (var range in rng)
                                        {
                                            prj.lv.ParamsList.Add();
                                            prj.lv.Params.Visible = true;
                                            // With attribute "pop", lower 0 and upper 100 this
                                            // gives "pop>=0 AND pop<=100". Both bounds are
                                            // inclusive, so adjacent ranges sharing a bound both
                                            // match it.
                                            prj.lv.Params.Query = LorlaRel.RTL.__Global.Format("%s>=%s AND %s<=%s", new object[] { mapLayer.Style.Attribute, range.Lower,
                                                mapLayer.Style.Attribute, range.Upper });
                                            prj.lv.Params.Legend = range.Label;
                                            T_symbol symbol;
                                            // A range whose symbol key is missing keeps its
                                            // section, query and legend, but gets no symbol
                                            // settings.
                                            if (mapLayer.Style.Symbols.TryGetValue(range.Symbol, out symbol))
                                            {
                                                prepareSymbol(ref prj, mapLayer.Geometry, symbol);
                                            }
                                        }
                                }
                                else if (mapLayer.Style.StyleType == "categorizedSymbol")
                                {
                                    prj.lv.Params.Visible = false;
                                    var cat = mapLayer.Style.Categories;
                                    if (cat != null)
                                        foreach (var category in cat)
                                        {
                                            prj.lv.ParamsList.Add();
                                            prj.lv.Params.Visible = true;
                                            // With attribute "type" and value "road" this gives
                                            // "type='road'". The value is inserted as it stands
                                            // between the quotes.
                                            prj.lv.Params.Query = LorlaRel.RTL.__Global.Format("%s='%s'", new object[] { mapLayer.Style.Attribute, category.Value });
                                            prj.lv.Params.Legend = category.Label;
                                            if (mapLayer.Geometry == "Point")
                                                prj.lv.Params.Marker.ShowLegend = true;
                                            else if (mapLayer.Geometry == "Line")
                                                prj.lv.Params.Line.ShowLegend = true;
                                            else if (mapLayer.Geometry == "Polygon")
                                                prj.lv.Params.Area.ShowLegend = true;


                                            T_symbol symbol;
                                            if (mapLayer.Style.Symbols.TryGetValue(category.Symbol, out symbol))
                                            {
                                                prepareSymbol(ref prj, mapLayer.Geometry, symbol);
                                            }
                                        }
                                }
                                else if (mapLayer.Style.StyleType == "RuleRenderer")
                                {
                                // Rules follow the same pattern as ranges: the base section is
                                // hidden and each rule adds a visible section.
                                prj.lv.Params.Visible = false;
                                // The rules stand flat in the style, which owns them.
                                var nr = mapLayer.Style.Rules;
                                if (nr != null)
                                                foreach (var rule in nr)
                                                {
                                                    prj.lv.ParamsList.Add();
                                                    prj.lv.Params.Visible = true;
                                                    // Rule scales are inverted and swapped as for the
                                                    // layer, so ScaleMin 10000 becomes MaxScale 0.0001.
                                                    // Non-positive values are skipped.
                                                    if (rule.ScaleMin > 0)
                                                        prj.lv.Params.MaxScale = 1.0 / rule.ScaleMin;
                                                    if (rule.ScaleMax > 0)
                                                        prj.lv.Params.MinScale = 1.0 / rule.ScaleMax;
                                                    // An empty filter leaves Query as it is in the new
                                                    // section.
                                                    if (!String.IsNullOrEmpty(rule.Filter))
                                                        prj.lv.Params.Query = rule.Filter;
                                                    prj.lv.Params.Legend = rule.Label;
                                                    if (mapLayer.Geometry == "Point")
                                                        prj.lv.Params.Marker.ShowLegend = true;
                                                    else if (mapLayer.Geometry == "Line")
                                                        prj.lv.Params.Line.ShowLegend = true;
                                                    else if (mapLayer.Geometry == "Polygon")
                                                        prj.lv.Params.Area.ShowLegend = true;

                                                    T_symbol symbol;
                                                    if (mapLayer.Style.Symbols.TryGetValue(rule.Symbol, out symbol))
                                                    {
                                                        prepareSymbol(ref prj, mapLayer.Geometry, symbol);
                                                    }
                                                }
                                }
                            }
                            else if ((mapLayer.Raster != null) && (layer is DRAROVEL_LayerPixel))
                            {
                                lp = layer as DRAROVEL_LayerPixel;

                                pixel = lp.Params;

                                // Opacity is turned into a percentage, for example 0.75 becomes
                                // 75. This replaces the Transparency set earlier from the map
                                // layer.
                                lp.Transparency = (int)LorlaRel.RTL.__Global.RoundS(mapLayer.Raster.Opacity * 100);

                                pixel.Pixel.AlphaBand = mapLayer.Raster.AlphaBand;
                                pixel.Pixel.RedBand = mapLayer.Raster.RedBand;
                                pixel.Pixel.GreenBand = mapLayer.Raster.GreenBand;
                                pixel.Pixel.BlueBand = mapLayer.Raster.BlueBand;
                                pixel.Pixel.Contrast = mapLayer.Raster.Contrast;
                                // Brightness is rescaled from a 0 to 255 range to percent, for
                                // example 51 becomes 20.
                                pixel.Pixel.Brightness = (int)LorlaRel.RTL.__Global.RoundS((mapLayer.Raster.Brightness/255.0) * 100);
                                pixel.Pixel.GrayScale = mapLayer.Raster.GrayScale;
                                pixel.Pixel.Histogram = mapLayer.Raster.Histogram;

                                if (mapLayer.Raster.Shader != null)
                                {
                                    if (mapLayer.Raster.Shader.ColorRampType == "INTERPOLATED")
                                    {
                                        // DRAROVEL_ColorMap is written to element-wise through the
                                        // array, so it has to be a value type that is filled in
                                        // place.
                                        colormaps = new DRAROVEL_ColorMap[mapLayer.Raster.Shader.ColorRamps.Count];

                                        for (i = 0; i <= mapLayer.Raster.Shader.ColorRamps.Count - 1; ++i )
                                        {
                                            var cl = mapLayer.Raster.Shader.ColorRamps[i];
                                            // Index = value / (ClassMax - ClassMin) * 100. For
                                            // example, with ClassMin 0, ClassMax 200 and value 50
                                            // the index is 25.
                                            colormaps[i].Index = cl.Value / (mapLayer.Raster.ClassMax - mapLayer.Raster.ClassMin) * 100;
                                            colormaps[i].RGB = cl.Color;
                                        }

                                        // The ramp spans ClassMin to ClassMax, using the entries
                                        // built above.
                                        lp.GenerateRampEx(mapLayer.Raster.ClassMin, mapLayer.Raster.ClassMax, colormaps, null);

                                        pixel.Pixel.GridShadow = false;
                                    }
                                    else if (mapLayer.Raster.Shader.ColorRampType == "DISCRETE")
                                    {
                                        pixel.Pixel.GridShadow = false;
                                        // Each entry yields a zone from its value to the next
                                        // entry's value, using its own colour and label. The last
                                        // entry's zone runs to ClassMax. For values 10, 20, 30
                                        // with ClassMax 40, the zones are 10–20, 20–30 and 30–40.
                                        // With fewer than two entries the loop never runs and no
                                        // zones are added.
                                        for (i = 0; i <= mapLayer.Raster.Shader.ColorRamps.Count - 2; ++i)
                                        {
                                            var cl = mapLayer.Raster.Shader.ColorRamps[i];
                                            var cnext = mapLayer.Raster.Shader.ColorRamps[i+1];
                                            pixel.Pixel.AltitudeMapZones.Add(__Global.ConstructParamAltitudeMapZone(cl.Value, cnext.Value, cl.Color, cl.Label, false, 0));
                                            if (i == mapLayer.Raster.Shader.ColorRamps.Count - 2)
                                                pixel.Pixel.AltitudeMapZones.Add(__Global.ConstructParamAltitudeMapZone(cnext.Value, mapLayer.Raster.ClassMax, cnext.Color, cnext.Label, false, 0));
                                        }


                                    }
                                }
                            }

                        }

                        // Unlock sits in finally, so the viewer is not left locked if any of the
                        // three calls throws.
                        viewer.Lock();
                        try
                        {
                            viewer.SetCSByEPSG(map.MapCanvas.Srid);
                            // FullExtent runs first, and then the saved canvas extent replaces the
                            // visible extent.
                            viewer.FullExtent();
                            viewer.VisibleExtent = map.MapCanvas.Extent;
                        }
                        finally
                        {
                            viewer.Unlock();
                        }

                    }
                    finally
                    {
                        // Runs in finally, so the collected messages are raised as one exception
                        // even when the viewer setup above throws.
                        if (!LorlaRel.RTL.__Global.IsStringEmpty(s))
                            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERMISSED), s, 0);
                    }

                }
                finally
                {
                    // Frees the parsed project whether loading succeeded or not. The document is
                    // freed in the outer finally.
                    obj = map;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }
            finally
            {
                obj = doc;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            };
        }

        /// <summary>
        /// Converts a size to an integer. "MM" multiplies by 1440 / 25.4, so 1 mm gives 57.
        /// "MapUnit" scales by a further 1000 and adds 1000000000, so 2.5 gives 141732 + 1000000000
        /// = 1000141732. Any other unit is only rounded.
        /// </summary>
        internal static int intCSSToInt(ref __Project prj, String unit, double value)
        {
            int result;

            if (unit == "MM")
                result = (int)LorlaRel.RTL.__Global.RoundS(value * 1440.0 / 2.54 / 10);
            else if (unit == "MapUnit")
                result = (int)(LorlaRel.RTL.__Global.RoundS(value * 1440.0 / 2.54 / 10 * 1000) + 1000000000L);
            else
                result = (int)LorlaRel.RTL.__Global.RoundS(value);

            return result; 
       }

        /// <summary>
        /// Accepts each name with or without the "hard:" prefix. Unknown names fall back to Circle.
        /// </summary>
        internal static DRAROVEL_MarkerStyle symbolConvertStyle(ref __Project prj, String style)
        {
            DRAROVEL_MarkerStyle result;

            if ((style == "circle") || (style == "hard:circle"))
                result = DRAROVEL_MarkerStyle.Circle;
            else if ((style == "rectangle") || (style == "hard:rectangle"))
                result = DRAROVEL_MarkerStyle.Box;
            else if ((style == "cross") || (style == "hard:cross"))
                result = DRAROVEL_MarkerStyle.Cross;
            else if ((style == "cross2") || (style == "hard:cross2"))
                result = DRAROVEL_MarkerStyle.DiagCross;
            else if ((style == "triangle") || (style == "hard:triangle"))
                result = DRAROVEL_MarkerStyle.TriangleUp;
            else if ((style == "filled_arrowhead") || (style == "hard:filled_arrowhead"))
                result = DRAROVEL_MarkerStyle.TriangleRight;
            else
                result = DRAROVEL_MarkerStyle.Circle;

            return result;
        }

        /// <summary>
        /// Writes the symbol into the Marker, Line or Area part of the current Params, chosen by
        /// geometry type. Every branch except "null" reads symbol. An unknown geometry type changes
        /// nothing.
        /// </summary>
        internal static void prepareSymbol(ref __Project prj, String geometryType, T_symbol symbol)
        {           
            if (geometryType == "Point")
            {
                prj.lv.Params.Marker.Color = symbol.FillColor;
                prj.lv.Params.Marker.Style = symbolConvertStyle(ref prj, symbol.PointSymbol);
                prj.lv.Params.Marker.Size = intCSSToInt(ref prj, symbol.PointSizeUnit, symbol.PointSize);
                prj.lv.Params.Marker.OutlineColor = symbol.OutlineColor;
                prj.lv.Params.Marker.OutlineStyle = symbol.OutlineStyle;
                prj.lv.Params.Marker.OutlineWidth = intCSSToInt(ref prj, symbol.OutlineWidthUnit, symbol.OutlineWidth);             
            }
            else if (geometryType == "Line")
            {
                // Line colour comes from the symbol's fill colour.
                prj.lv.Params.Line.Color = symbol.FillColor;                
                prj.lv.Params.Line.Width = intCSSToInt(ref prj, symbol.WidthUnit, symbol.Width);               
                prj.lv.Params.Line.OutlineColor = symbol.OutlineColor;
                prj.lv.Params.Line.OutlineWidth = intCSSToInt(ref prj, symbol.OutlineWidthUnit, symbol.OutlineWidth);
                prj.lv.Params.Line.Style = symbol.Style;
                prj.lv.Params.Line.OutlineStyle = symbol.OutlineStyle;
            }
            else if (geometryType == "Polygon")
            {
                prj.lv.Params.Area.Pattern = symbol.FillPattern;
                prj.lv.Params.Area.Color = symbol.FillColor;
                prj.lv.Params.Area.OutlineColor = symbol.OutlineColor;
                prj.lv.Params.Area.OutlineStyle = symbol.OutlineStyle;
                prj.lv.Params.Area.OutlineWidth = intCSSToInt(ref prj, symbol.OutlineWidthUnit, symbol.OutlineWidth);
            }
            else if (geometryType == "null")
            {
                prj.lv.Params.Marker.Size = 0;
                prj.lv.Params.Marker.OutlineWidth = 0;
                prj.lv.Params.Line.Width = 0;
                prj.lv.Params.Line.OutlineWidth = 0;
                prj.lv.Params.Area.Pattern = DRAROVEL_BrushStyle.Clear ;
                prj.lv.Params.Area.OutlineStyle = DRAROVEL_PenStyle.Clear;
                prj.lv.Params.Area.OutlineWidth = 0;
            }
        }

        /// <summary>
        /// Applies a label configuration to the vector layer in prj. A null configuration changes
        /// nothing.
        /// </summary>
        internal static void assignLabeling(ref __Project prj, string fieldName, T_labelattrs labeling)
        {
            if (labeling == null)
                return;

            // Only enabled labeling adds a new section and its scale range. When it is disabled,
            // the label settings below go into the current Params.
            if (labeling.Enabled)
            {
                prj.lv.ParamsList.Add();

                if (labeling.ScaleMin > 0)
                    prj.lv.Params.MaxScale = 1.0 / labeling.ScaleMin ;
                if (labeling.ScaleMax > 0)
                    prj.lv.Params.MinScale = 1.0 / labeling.ScaleMax ;
            }

            // A non-empty fieldName argument overrides the field stored in the labeling.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fieldName))
                prj.lv.Params.Labels.Field = fieldName;
            else
                prj.lv.Params.Labels.Field = labeling.FieldName;
            prj.lv.Params.Labels.Rotate = labeling.Angle;
            // Allocator is on only when obstacle handling is off.
            prj.lv.Params.Labels.Allocator = !labeling.IsObstacleEnabled();
            // Only placement codes 2 and 4 are mapped. Other codes leave the alignment unchanged.
            if (labeling.Placement == (short)2)
                prj.lv.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
            else if (labeling.Placement == (short)4)
                prj.lv.Params.Labels.Alignment = DRAROVEL_LabelAlignment.Single;

            // The buffer size is converted as millimetres through intCSSToInt.
            if (labeling.IsBufferDraw())
            {
                prj.lv.Params.Labels.Pattern = DRAROVEL_BrushStyle.Solid;
                prj.lv.Params.Labels.Color = labeling.BackgroundColor ;
                prj.lv.Params.Labels.OutlineColor = labeling.getBufferColor();
                prj.lv.Params.Labels.OutlineWidth = intCSSToInt(ref prj, "MM", labeling.GetBufferSize() );
                prj.lv.Params.Labels.OutlinePattern = DRAROVEL_BrushStyle.Solid;
                prj.lv.Params.Labels.OutlineStyle = DRAROVEL_PenStyle.Solid;                
            }
            // This overwrites the background colour set in the buffer branch: an alternate colour
            // wins, otherwise the text colour is used.
            if (labeling.HasAlternateColor())
                prj.lv.Params.Labels.Color = labeling.GetAlternateColor();
            else            
                prj.lv.Params.Labels.Color = labeling.Color;

	        // The quadrant value is cast straight to the enum, so its numbers must match the
	        // enum's values.
	        prj.lv.Params.Labels.Position = (DRAROVEL_LabelPosition)labeling.PlacementQuad;
            prj.lv.Params.Labels.Font.Color = labeling.Color;
            prj.lv.Params.Labels.Font.Name = labeling.Family ;
            // Inverse of the "MM" conversion: a size of 1440 gives 1440 / 1440 * 25.4 = 25.4,
            // which rounds to 25.
            prj.lv.Params.Labels.Font.Size = (int)LorlaRel.RTL.__Global.RoundS((labeling.Size / 1440.0) * 2.54 * 10);
            prj.lv.Params.Marker.Size = 0 ;
            // Starts with no flags and ORs in one flag per enabled font option.
            DRAROVEL_FontStyle fs = 0;
            if (labeling.Bold)
                fs = fs | DRAROVEL_FontStyle.Bold;
            if (labeling.Italic)
                fs = fs | DRAROVEL_FontStyle.Italic;
            if (labeling.Underline)
                fs = fs | DRAROVEL_FontStyle.Underline;
            if (labeling.Strikeout)
                fs = fs | DRAROVEL_FontStyle.StrikeOut;
            prj.lv.Params.Labels.Font.Style = fs;
        }


        /// <summary>
        /// Adds a visible section holding the class filter and legend name, then applies the
        /// class's labeling with its own field. When that labeling is enabled, assignLabeling adds
        /// a further section, and the label settings are written there.
        /// </summary>
        internal static void assignClassLabeling(ref __Project prj, LorlaRel.Internal.StClassLabelingLayer labelingClass)
        {
            prj.lv.ParamsList.Add();
            prj.lv.Params.Visible = true ;
            prj.lv.Params.Query = labelingClass.Filter;
            prj.lv.Params.Legend = labelingClass.getLabelingClassLayerName();
            assignLabeling(ref prj, labelingClass.GetLabeling().FieldName, labelingClass.GetLabeling());

        }


        #endregion Private
        #region Constructor

        /// <summary>
        ///  Default constructor.
        /// </summary>
        /// <param name="_viewer">
        ///  viewer where new layer will be dropped
        /// </param>
        ///   <exception cref="EGIS_Exception">
        ///  if the viewer is not defined
        /// </exception>
        public DRAROVEL_ProjectQgis (DRAROVEL_Viewer _viewer)
                                                        {
            // A null viewer is rejected here, so later code uses viewer without checks.
            if (_viewer == null)
                throw
                    new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BAD_CALL), "", 0);

            viewer = _viewer;
        }

        #endregion Constructor
        #region Public

        /// <summary>
        ///  Import all layers from the QGIS *.QGS. instance to LorlaRel Viewer.
        /// </summary>
        /// <param name="_path">
        ///  QGS path
        /// </param>
        /// <exception cref="EGIS_Exception">
        ///  if Viewer is not defined or if error occurred when opening GIS Project
        /// </exception>
        public void Import(string  _path)
        {
            string ext;

            // The extension is upper-cased, so ".qgs" and ".QGZ" both pass the check below.
            ext = LorlaRel.RTL.__Global.UpperCase(__Global.GetFileExt(_path));

            // File existence is checked before the extension, so a missing file reports a read
            // error even when its extension is also wrong.
            if (!__Global.SafeFileExists(_path))
                throw
                    new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEREAD), _path, 0);

            if ((ext != ".QGS" ) && (ext != ".QGZ"))
                throw
                    new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEEXTENSION), ext, 0);

            loadFromFile( _path );
        }

        #endregion Public
    }
}
