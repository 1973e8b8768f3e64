/*
 * Builds drawing styles for a vector layer and turns OSM XML into layer shapes. The
 * OsmStyleBuilder helpers each append one parameter entry to the layer held in a StyleContext, or
 * rewrite the current one, and set its query, legend and area, line or label settings.
 * OsmSaxHandler receives SAX events. It stores node coordinates by id and gathers way points from
 * their nd references. When a way or relation ends, it writes the result as an area or line shape
 * into osmLayer. OsmTagFilter decides which tags are too minor to make a bare node worth keeping,
 * and offers a name-sanitising helper.
 */
namespace Internal {
    internal partial class OsmStyleBuilder {
        /// <summary>
        /// Appends a new parameter entry and fills it as a solid area whose outline uses the fill
        /// colour. The query string doubles as the legend text. Params is written only after
        /// ParamsList.Add, so each call configures the entry in effect after that Add.
        /// </summary>
        internal static void AddSolidArea(ref OsmStyleBuilder.StyleContext context, string query, LorlaRel.RENNORIX.DRAROVEL_Color color) {
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Area.Color = color;
            context.lv.Params.Area.Pattern = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
            context.lv.Params.Area.OutlineColor = color;
            context.lv.Params.Area.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Same as AddSolidArea, except the fill pattern is the caller's choice; the outline colour
        /// still equals the fill colour.
        /// </summary>
        internal static void AddArea(ref OsmStyleBuilder.StyleContext context, string query, LorlaRel.RENNORIX.DRAROVEL_Color color, LorlaRel.RENNORIX.DRAROVEL_BrushStyle pattern) {
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Area.Color = color;
            context.lv.Params.Area.Pattern = pattern;
            context.lv.Params.Area.OutlineColor = color;
            context.lv.Params.Area.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// When the pattern is Clear, the outline takes the fill colour and outlineColor is
        /// ignored. The width is stored negated, so outlineWidth 2 becomes -2, the same negative
        /// convention ToPixelWidth and AddThinLine use.
        /// </summary>
        internal static void AddOutlinedArea(ref OsmStyleBuilder.StyleContext context, string query, LorlaRel.RENNORIX.DRAROVEL_Color color, LorlaRel.RENNORIX.DRAROVEL_BrushStyle pattern, LorlaRel.RENNORIX.DRAROVEL_Color outlineColor, int outlineWidth) {
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Area.Color = color;
            context.lv.Params.Area.Pattern = pattern;
            if (pattern == LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Clear) {
                context.lv.Params.Area.OutlineColor = color;
            } else {
                context.lv.Params.Area.OutlineColor = outlineColor;
            }
            context.lv.Params.Area.OutlineWidth = -outlineWidth;
            context.lv.Params.Area.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Non-negative widths are scaled by 20 and negative widths pass through unchanged. For
        /// example, width 2 stores 40 and width -3 stores -3. The outline colour is a fixed ABGR
        /// constant whatever the caller passes.
        /// </summary>
        internal static void AddLine(ref OsmStyleBuilder.StyleContext context, string query, LorlaRel.RENNORIX.DRAROVEL_Color color, int width, LorlaRel.RENNORIX.DRAROVEL_PenStyle style, bool outline = false) {
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Line.Color = color;
            if (width < 0) {
                context.lv.Params.Line.Width = width;
            } else {
                context.lv.Params.Line.Width = width * 20;
            }
            context.lv.Params.Line.Style = style;
            context.lv.Params.Line.OutlineColor = LorlaRel.RENNORIX.DRAROVEL_Color.FromABGR(4292927712u);
            context.lv.Params.Line.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Stores a line width of -1 directly, skipping the scaling AddLine applies to non-negative
        /// widths.
        /// </summary>
        internal static void AddThinLine(ref OsmStyleBuilder.StyleContext context, string query, LorlaRel.RENNORIX.DRAROVEL_Color color) {
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Line.Color = color;
            context.lv.Params.Line.Width = -1;
            context.lv.Params.Line.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Appends an entry that labels features with the given field. The font size is scaled by
        /// 20 and floored, so 8.5 gives 170. The marker is set to a size-1 circle. With follow set,
        /// labels use Follow alignment, the entry's line width is zeroed and Labels.Value repeats
        /// the field. With framed set, labels get a solid background with a solid white outline.
        /// Duplicate labels are turned off in every case.
        /// </summary>
        internal static void AddLabel(ref OsmStyleBuilder.StyleContext context, string query, string field, float fontSize, string fontName, LorlaRel.RENNORIX.DRAROVEL_FontStyle fontStyle, LorlaRel.RENNORIX.DRAROVEL_Color fontColor, LorlaRel.RENNORIX.DRAROVEL_Color color, bool follow = false, bool framed = false) {
            double scale = 20d;
            context.lv.ParamsList.Add();
            context.lv.Params.Query = query;
            context.lv.Params.Labels.Field = field;
            context.lv.Params.Labels.FontSize = LorlaRel.RTL.__Global.FloorS(fontSize * scale);
            context.lv.Params.Labels.FontName = fontName;
            context.lv.Params.Labels.FontStyle = fontStyle;
            context.lv.Params.Labels.FontColor = fontColor;
            context.lv.Params.Labels.Color = color;
            context.lv.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Circle;
            context.lv.Params.Marker.Size = 1;
            if (follow) {
                context.lv.Params.Labels.Alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow;
                context.lv.Params.Line.Width = 0;
                context.lv.Params.Labels.Value = field;
            }
            if (framed) {
                context.lv.Params.Labels.Pattern = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
                context.lv.Params.Labels.OutlineColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
                context.lv.Params.Labels.OutlineStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            }
            context.lv.Params.Labels.Duplicates = false;
            context.lv.Params.Labels.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Works like AddLabel but never calls ParamsList.Add, so it rewrites whichever entry is
        /// current and must follow an Add call on the same context. With follow set, it puts the
        /// label position at MiddleCenter instead of zeroing the line width.
        /// </summary>
        internal static void SetLabel(ref OsmStyleBuilder.StyleContext context, string query, string field, float fontSize, string fontName, LorlaRel.RENNORIX.DRAROVEL_FontStyle fontStyle, LorlaRel.RENNORIX.DRAROVEL_Color fontColor, LorlaRel.RENNORIX.DRAROVEL_Color color, bool follow = false, bool framed = false) {
            double scale = 20d;
            context.lv.Params.Query = query;
            context.lv.Params.Labels.Field = field;
            context.lv.Params.Labels.FontSize = LorlaRel.RTL.__Global.FloorS(fontSize * scale);
            context.lv.Params.Labels.FontName = fontName;
            context.lv.Params.Labels.FontStyle = fontStyle;
            context.lv.Params.Labels.FontColor = fontColor;
            context.lv.Params.Labels.Color = color;
            context.lv.Params.Marker.Style = LorlaRel.RENNORIX.DRAROVEL_MarkerStyle.Circle;
            context.lv.Params.Marker.Size = 1;
            if (follow) {
                context.lv.Params.Labels.Alignment = LorlaRel.RENNORIX.DRAROVEL_LabelAlignment.Follow;
                LorlaRel.RENNORIX.DRAROVEL_ParamsLabel labels = context.lv.Params.Labels;
                LorlaRel.RENNORIX.DRAROVEL_LabelPosition position = LorlaRel.RENNORIX.DRAROVEL_LabelPosition.MiddleCenter;
                labels.Position = position;
                context.lv.Params.Labels.Value = field;
            }
            if (framed) {
                context.lv.Params.Labels.Pattern = LorlaRel.RENNORIX.DRAROVEL_BrushStyle.Solid;
                context.lv.Params.Labels.OutlineColor = LorlaRel.RENNORIX.DRAROVEL_Color.White;
                context.lv.Params.Labels.OutlineStyle = LorlaRel.RENNORIX.DRAROVEL_PenStyle.Solid;
            }
            context.lv.Params.Labels.Duplicates = false;
            context.lv.Params.Labels.ShowLegend = true;
            context.lv.Params.Legend = query;
        }

        /// <summary>
        /// Rounds the width and negates it, so 2.6 gives -3. A width that rounds to 0, such as 0.3,
        /// is forced to -1, so the result is never zero. The context argument is not read.
        /// </summary>
        internal static int ToPixelWidth(ref OsmStyleBuilder.StyleContext context, float width) {
            int result = (int)(-LorlaRel.RTL.__Global.RoundS(width));
            if (result == 0) {
                result = -1;
            }
            return result;
        }

        /// <summary>
        /// Carries the target vector layer to the style helpers, which take it by ref.
        /// </summary>
        internal struct StyleContext {
            public LorlaRel.RENNORIX.DRAROVEL_LayerVector lv;
        }
    }

    /// <summary>
    /// Holds a fixed set of tag keys that, on their own, do not make a node worth turning into a
    /// point feature.
    /// </summary>
    internal class OsmTagFilter : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        /// <summary>
        /// Only the keys matter; every value added is 0.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, int> ignoredTags;

        /// <summary>
        /// Releases the dictionary through FreeObject and stores back whatever that call leaves in
        /// the reference, before the base class teardown runs.
        /// </summary>
        protected internal override void doDestroy() {
            object obj = ignoredTags;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            ignoredTags = (LorlaRel.RTL.TDictionary<string, int>)obj;
            base.doDestroy();
        }

        public OsmTagFilter() {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
            ignoredTags = new LorlaRel.RTL.TDictionary<string, int>();
            ignoredTags.Add("created_by", 0);
            ignoredTags.Add("converted_by", 0);
            ignoredTags.Add("ele", 0);
            ignoredTags.Add("source", 0);
            ignoredTags.Add("time", 0);
            ignoredTags.Add("note", 0);
            ignoredTags.Add("fixme", 0);
            ignoredTags.Add("FIXME", 0);
            ignoredTags.Add("email", 0);
            ignoredTags.Add("source:addr", 0);
            ignoredTags.Add("wikipedia", 0);
            ignoredTags.Add("wikidata", 0);
            ignoredTags.Add("website", 0);
            ignoredTags.Add("TODO", 0);
            ignoredTags.Add("url", 0);
        }

        /// <summary>
        /// Returns true when the key is one of the listed keys. The OSM handler calls this while
        /// ending a node, to see whether any of its tags are not listed.
        /// </summary>
        public bool IsIgnoredTag(string key) {
            bool result = ignoredTags.ContainsKey(key);
            return result;
        }

        /// <summary>
        /// Builds a copy of name in which each character outside the set built from "AZ", "az", "_"
        /// and "09" becomes '_'. Characters above 127 are replaced without consulting the set. For
        /// example, "Rue d'Été" becomes "Rue_d__t_". The count kept in replaced is not returned.
        /// </summary>
        public string SanitizeName(string name) {
            int index, replaced;
            char ch;
            string text;
            System.Text.StringBuilder builder;
            bool[] charSet = new bool[128];
            builder = new System.Text.StringBuilder();
            try {
                text = name;
                charSet = LorlaRel.RENNORIX.__Global.PrepareCharSet(new string[]{"AZ", "az", "_", "09"});
                replaced = 0;
                int last = LorlaRel.RTL.__Global.StringLast(text);
                index = 0;
                // When StringLast yields a value below 0, the loop is skipped and an empty string
                // is returned. This do-while with last incremented first walks index 0 through
                // last inclusive, the same pattern the handler's loops use.
                if (index <= last) {
                    last++;
                    do {
                        ch = text[index];
                        if (ch > 127) {
                            builder.Append('_');
                            replaced++;
                        } else if (!LorlaRel.RENNORIX.__Global.InCharSet(ch, charSet)) {
                            builder.Append('_');
                            replaced++;
                        } else {
                            builder.Append(ch);
                        }
                        index++;
                    } while (index != last);
                }
                // The result string is taken before the finally block frees the builder.
                return builder.ToString();
            } finally {
                object obj = builder;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                builder = (System.Text.StringBuilder)obj;
            }
        }
    }

    /// <summary>
    /// Receives SAX callbacks for OSM XML and keeps all parse state in fields of osmLayer. The
    /// state includes the current element's id (ipQy), coordinate (mpQl), collected points (opQa),
    /// way kind (KpQw) and relation member ids (cpQT).
    /// </summary>
    internal class OsmSaxHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler {
        internal LorlaRel.RENNORIX.DRAROVEL_LayerOSM osmLayer;
        internal OsmTagFilter tagFilter;
        /// <summary>
        /// Parses attributes only while osmLayer.NpQt is true; a node or way start sets it. A node
        /// stores its lat/lon under its id in GpQ8, which lets later nd elements resolve to points.
        /// A way resets its kind to 1 and its first and last nd ids to -1. Each nd records the
        /// first and latest ref and appends the referenced point when GpQ8 has it. A tag passes its
        /// k and v to LpQ0. A relation records its id, and each member with a positive ref is kept
        /// as a string in cpQT.
        /// </summary>
        public override void StartElement(string uri, string localName, string qName, LorlaRel.XML.IVBSAXAttributes attributes) {
            base.StartElement(uri, localName, qName, attributes);
            if (localName == "node" || localName == "way") {
                // A new node or way starts with an empty ypQ4, so tags from the previous element
                // do not carry over.
                osmLayer.NpQt = true;
                osmLayer.ypQ4.Clear();
            }
            if (osmLayer.NpQt && attributes.Length > 0) {
                int i, count;
                if (localName == "node") {
                    // Attributes that are absent leave the earlier values of mpQl and ipQy in
                    // place, since these fields are not reset here.
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            if (attributes.GetLocalName(i) == "lat") {
                                osmLayer.mpQl.Y = LorlaRel.RTL.__Global.DotStrToFloat(attributes.GetValue(i));
                            } else if (attributes.GetLocalName(i) == "lon") {
                                osmLayer.mpQl.X = LorlaRel.RTL.__Global.DotStrToFloat(attributes.GetValue(i));
                            } else if (attributes.GetLocalName(i) == "id") {
                                osmLayer.ipQy = LorlaRel.RTL.__Global.StrToInt64(attributes.GetValue(i));
                            }
                            i++;
                        } while (i != count);
                    }
                    // Every node's coordinate is stored, tagged or not, so ways listed later can
                    // reference it.
                    osmLayer.GpQ8.AddFeature(osmLayer.ipQy, osmLayer.mpQl);
                } else if (localName == "way") {
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            if (attributes.GetLocalName(i) == "id") {
                                osmLayer.ipQy = LorlaRel.RTL.__Global.StrToInt64(attributes.GetValue(i));
                                break;
                            }
                            i++;
                        } while (i != count);
                    }
                    // A kind of 1 is the default for a way, and EndElement may change it to 0.
                    // LpQg and tpQJ start at -1, so the first nd's ref becomes LpQg.
                    osmLayer.KpQw = 1;
                    osmLayer.LpQg = -1L;
                    osmLayer.tpQJ = -1L;
                } else if (localName == "nd") {
                    // wpQ9 is reset so an nd without a ref leaves -1, and then no point is looked
                    // up.
                    osmLayer.wpQ9 = -1L;
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            if (attributes.GetLocalName(i) == "ref") {
                                osmLayer.wpQ9 = LorlaRel.RTL.__Global.StrToInt64(attributes.GetValue(i));
                                break;
                            }
                            i++;
                        } while (i != count);
                    }
                    // LpQg keeps the first ref of the way and tpQJ always takes the latest one.
                    // For refs 5, 6, 7 and 5, both end at 5, which EndElement reads as a closed
                    // way.
                    if (osmLayer.LpQg == -1L) {
                        osmLayer.LpQg = osmLayer.wpQ9;
                    }
                    osmLayer.tpQJ = osmLayer.wpQ9;
                    // A ref whose node was never stored yields no point, and the way's outline
                    // simply skips it.
                    if (osmLayer.wpQ9 != -1L && osmLayer.GpQ8.GetFeature2D(osmLayer.wpQ9, ref osmLayer.mpQl)) {
                        osmLayer.opQa.Add(osmLayer.mpQl);
                    }
                } else if (localName == "tag") {
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            // NpQ1 and ppQn are not cleared between tags, so a tag missing k or v
                            // reuses the previous tag's value.
                            if (attributes.GetLocalName(i) == "k") {
                                osmLayer.NpQ1 = attributes.GetValue(i);
                            } else if (attributes.GetLocalName(i) == "v") {
                                osmLayer.ppQn = attributes.GetValue(i);
                            }
                            i++;
                        } while (i != count);
                    }
                    osmLayer.LpQ0(osmLayer.NpQ1, osmLayer.ppQn);
                } else if (localName == "relation") {
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            if (attributes.GetLocalName(i) == "id") {
                                osmLayer.ipQy = LorlaRel.RTL.__Global.StrToInt64(attributes.GetValue(i));
                                break;
                            }
                            i++;
                        } while (i != count);
                    }
                } else if (localName == "member") {
                    osmLayer.wpQ9 = -1L;
                    count = attributes.Length - 1;
                    i = 0;
                    if (i <= count) {
                        count++;
                        do {
                            if (attributes.GetLocalName(i) == "ref") {
                                osmLayer.wpQ9 = LorlaRel.RTL.__Global.StrToInt64(attributes.GetValue(i));
                                break;
                            }
                            i++;
                        } while (i != count);
                    }
                    // Ids are kept as decimal strings and parsed back with StrToInt64 when the
                    // relation ends. A ref of 0 or below is not kept.
                    if (osmLayer.wpQ9 > 0L) {
                        osmLayer.cpQT.Add(LorlaRel.RTL.__Global.IntToStr(osmLayer.wpQ9));
                    }
                }
            }
        }

        /// <summary>
        /// Counts every end tag and calls HourglassShake on each 200th, such as the 200th and
        /// 400th. On a node end, the node becomes a point feature only when AdditionalNodes is set
        /// and at least one of its tags is not in the filter. On a way end, the way is written as
        /// kind 0 or 1 along with its points and tags. On a relation end, the shapes of its member
        /// ways are merged into one new shape.
        /// </summary>
        public override void EndElement(string uri, string localName, string qName) {
            int index, part, point;
            LorlaRel.RENNORIX.DRAROVEL_Shape shape;
            LorlaRel.RENNORIX.DRAROVEL_FieldInfo field;
            object value;
            byte[] buffer = null;
            base.EndElement(uri, localName, qName);
            osmLayer.hpQF = osmLayer.hpQF + 1u;
            if (osmLayer.hpQF % 200u == 0u) {
                osmLayer.HourglassShake();
            }
            long uid;
            bool hasUsefulTag;
            int last;
            if (localName == "node") {
                if (osmLayer.AdditionalNodes) {
                    hasUsefulTag = false;
                    last = osmLayer.ypQ4.Count - 1;
                    part = 0;
                    if (part <= last) {
                        last++;
                        do {
                            // The loop stops at the first tag that is not ignored. A node with no
                            // tags never gets a point feature.
                            if (!tagFilter.IsIgnoredTag(osmLayer.ypQ4[part].npQB)) {
                                hasUsefulTag = true;
                                break;
                            }
                            part++;
                        } while (part != last);
                    }
                    if (hasUsefulTag) {
                        // OpQb receives the node id before the point and tags are added to jpQf.
                        // jpQf is unlocked only after all tags are applied.
                        osmLayer.OpQb(osmLayer.ipQy);
                        osmLayer.jpQf.AddPoint(osmLayer.mpQl);
                        last = osmLayer.ypQ4.Count - 1;
                        part = 0;
                        if (part <= last) {
                            last++;
                            do {
                                osmLayer.hpQQ(osmLayer.ypQ4[part].npQB, osmLayer.ypQ4[part].epQC, osmLayer.jpQf);
                                part++;
                            } while (part != last);
                        }
                        osmLayer.jpQf.Unlock();
                    }
                }
                // Only a node end clears NpQt here.
                osmLayer.NpQt = false;
                osmLayer.ypQ4.Clear();
            } else if (localName == "way") {
                // A way whose first and last nd refs match is treated as kind 0, and otherwise
                // keeps the 1 set at its start. A way with no nd refs also matches, with both
                // values at -1.
                if (osmLayer.LpQg == osmLayer.tpQJ) {
                    osmLayer.KpQw = 0;
                }
                // A closed way falls back to kind 1 when tagged area=no, junction=roundabout,
                // highway=services or any barrier, unless area=yes is also present; that check
                // comes first.
                if (osmLayer.KpQw == 0) {
                    if (osmLayer.gpQk("area", "yes") > -1) {
                        osmLayer.KpQw = 0;
                    } else if (osmLayer.gpQk("area", "no") > -1) {
                        osmLayer.KpQw = 1;
                    } else if (osmLayer.gpQk("junction", "roundabout") > -1) {
                        osmLayer.KpQw = 1;
                    } else if (osmLayer.fpQe("barrier") > -1) {
                        osmLayer.KpQw = 1;
                    } else if (osmLayer.gpQk("highway", "services") > -1) {
                        osmLayer.KpQw = 1;
                    }
                }
                if (osmLayer.KpQw > -1) {
                    last = osmLayer.KpQw;
                    // Kind 1 calls NpQP and kind 0 calls qpQq with the way id, before any points
                    // are added to jpQf.
                    if (last == 1) {
                        osmLayer.NpQP(osmLayer.ipQy);
                    } else if (last == 0) {
                        osmLayer.qpQq(osmLayer.ipQy);
                    }
                    // The 9-byte record holds jpQf.Uid in bytes 0 to 7 and the kind in byte 8. It
                    // is stored in OpQ7 under the way id, so a relation can later find this way's
                    // shape and the sublayer it went into.
                    System.Array.Resize<byte>(ref buffer, 9);
                    System.Buffer.BlockCopy(System.BitConverter.GetBytes(osmLayer.jpQf.Uid), 0, buffer, 0, 8);
                    buffer[8] = (byte)osmLayer.KpQw;
                    osmLayer.OpQ7.AddFeature(osmLayer.ipQy, buffer);
                    last = osmLayer.opQa.Count - 1;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                            osmLayer.jpQf.AddPoint(osmLayer.opQa[index]);
                            index++;
                        } while (index != last);
                    }
                    last = osmLayer.ypQ4.Count - 1;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                            osmLayer.hpQQ(osmLayer.ypQ4[index].npQB, osmLayer.ypQ4[index].epQC, osmLayer.jpQf);
                            index++;
                        } while (index != last);
                    }
                    // Tags, kind and points are reset only inside this branch, so they are cleared
                    // only when KpQw was above -1.
                    osmLayer.ypQ4.Clear();
                    osmLayer.KpQw = -1;
                    osmLayer.opQa.Clear();
                    osmLayer.jpQf.Unlock();
                }
            } else if (localName == "relation") {
                // A relation is kind 1 unless tagged type=multipolygon, which makes it kind 0.
                // Either way the merge below runs, since the kind is never negative here.
                osmLayer.KpQw = 1;
                if (osmLayer.gpQk("type", "multipolygon") > -1) {
                    osmLayer.KpQw = 0;
                }
                last = osmLayer.KpQw;
                if (last == 1) {
                    osmLayer.NpQP(osmLayer.ipQy);
                } else if (last == 0) {
                    osmLayer.qpQq(osmLayer.ipQy);
                }
                if (osmLayer.KpQw >= 0) {
                    // jpQf is reset before member geometry is copied in.
                    osmLayer.jpQf.Reset();
                    last = osmLayer.cpQT.Count - 1;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                            shape = null;
                            // Only ids that a way end stored in OpQ7 are found. Any other member
                            // yields no shape and is skipped. Byte 8 of the record selects the
                            // sublayer through osmLayer's indexer, and bytes 0 to 7 give the shape
                            // uid within it.
                            if (osmLayer.OpQ7.GetFeature(LorlaRel.RTL.__Global.StrToInt64(osmLayer.cpQT[index]), ref buffer)) {
                                uid = System.BitConverter.ToInt64(buffer, 0);
                                shape = (osmLayer[buffer[8]] as LorlaRel.RENNORIX.DRAROVEL_LayerVector).GetShape(uid);
                            }
                            if (shape != null) {
                                shape.Lock(LorlaRel.RENNORIX.DRAROVEL_Lock.Projection);
                                int partLast = shape.GetNumParts() - 1;
                                part = 0;
                                if (part <= partLast) {
                                    partLast++;
                                    do {
                                        // Each part of a member shape becomes its own part in
                                        // jpQf, with its 3D points copied in order.
                                        osmLayer.jpQf.AddPart();
                                        int pointLast = shape.GetPartSize(part) - 1;
                                        point = 0;
                                        if (point <= pointLast) {
                                            pointLast++;
                                            do {
                                                osmLayer.jpQf.AddPoint3D(shape.GetPoint3D(part, point));
                                                point++;
                                            } while (point != pointLast);
                                        }
                                        part++;
                                    } while (part != partLast);
                                }
                                shape.Unlock();
                                // The member shape is hidden after being copied, so its geometry
                                // is drawn only as part of the relation's shape.
                                shape.IsHidden = true;
                                partLast = osmLayer.jpQf.Layer.Fields.Count - 1;
                                part = 0;
                                if (part <= partLast) {
                                    partLast++;
                                    do {
                                        field = osmLayer.jpQf.Layer.Fields[part];
                                        // Copies each field except osm_id that the member's layer
                                        // also has, skipping empty and null values. A later member
                                        // can overwrite a field set by an earlier one.
                                        if (field.Name != "osm_id" && shape.Layer.FindField(field.Name) > -1) {
                                            value = shape.GetFieldEx(field.Name);
                                            if (!LorlaRel.RTL.__Global.VarIsEmpty(value) && !LorlaRel.RTL.__Global.VarIsNull(value)) {
                                                osmLayer.jpQf.SetField(field.Name, value);
                                            }
                                        }
                                        part++;
                                    } while (part != partLast);
                                }
                            }
                            index++;
                        } while (index != last);
                    }
                    // The relation's own tags are applied after all member fields have been
                    // copied.
                    last = osmLayer.ypQ4.Count - 1;
                    index = 0;
                    if (index <= last) {
                        last++;
                        do {
                            osmLayer.hpQQ(osmLayer.ypQ4[index].npQB, osmLayer.ypQ4[index].epQC, osmLayer.jpQf);
                            index++;
                        } while (index != last);
                    }
                    osmLayer.jpQf.Unlock();
                }
                // Tags, kind and member ids are cleared on every relation end, ready for the next
                // relation.
                osmLayer.ypQ4.Clear();
                osmLayer.KpQw = -1;
                osmLayer.cpQT.Clear();
            }
        }

        /// <summary>
        /// Passes text content to the base handler; OSM data is carried in attributes, and nothing
        /// here reads text.
        /// </summary>
        public override void Characters(string text) {
            base.Characters(text);
        }

        /// <summary>
        /// Throws only when the message is non-empty, and a fatal error with an empty message is
        /// ignored. The exception carries sPath and the locator's line number.
        /// </summary>
        public override void FatalError(LorlaRel.XML.ISAXLocator_ locator, string message, int code) {
            if (!LorlaRel.RTL.__Global.IsStringEmpty(message)) {
                throw new LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT) + "; " + message, sPath, locator.LineNumber);
            }
        }

        /// <summary>
        /// The handler takes the layer it writes into and creates its own tag filter.
        /// </summary>
        public OsmSaxHandler(LorlaRel.RENNORIX.DRAROVEL_LayerOSM layer) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
            osmLayer = layer;
            tagFilter = new OsmTagFilter();
        }
    }
}
