/*
 * Builds a print layout from a print template: the template's text is read either as INI-style
 * keys (BOX1, MAP1, …) or as XML child nodes under PrintTemplate, and each entry becomes a layout
 * element. ProcessTemplate stores the DPI, print area and page size, then sends one ProcessContext
 * struct by ref through the parsing helpers. Those helpers turn position strings into positions
 * and anchors, and each element either goes to ElementEvent (and is freed right after) or is kept
 * in FElements. Maps record per-viewer scales and extents in the context, which legends and scales
 * read and applyExtents writes back to the template. SaveToFile and CopyTemplateFile write the
 * collected page and elements out as XML.
 */
using System;
using System.Drawing;
using System.Security;
using System.Runtime.Versioning;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Template Print semi-automatic builder.
    /// </summary>
    public class DRAROVEL_TemplatePrintBuilder : DRAROVEL_Object
    {
        /// <summary>
        /// Supplies the template text, its path and the viewers, legends, scales, north arrows,
        /// graphics and texts that parsed entries are matched to by index; doDestroy does not free
        /// it.
        /// </summary>
        internal DRAROVEL_TemplatePrint FTemplate;
        /// <summary>
        /// Elements kept when no ElementEvent handler is set, in the order they were parsed or
        /// added; SaveToFile writes them after the page and the indexer reads from them.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<DRAROVEL_PrintLayoutElement> FElements;
        /// <summary>
        /// Page-size element kept by setPage when no handler is set; it is freed and reset on each
        /// ProcessTemplate, on ClearElements and on destroy, and it is never part of FElements.
        /// </summary>
        internal DRAROVEL_PrintLayoutElement FPage;
        /// <summary>
        /// When true, INI maps, legends, scales and north arrows are created even if the template
        /// has no viewer or control at that index; CopyTemplateFile sets it so no entry is lost
        /// when re-saving.
        /// </summary>
        internal bool FRecreate;
        /// <summary>
        /// Called for each finished element; when set, elements are handed over and then freed
        /// instead of being stored.
        /// </summary>
        internal DRAROVEL_TemplateElementEvent FElementEvent;
        /// <summary>
        /// Called only in the first XML pass over MAP nodes, before the ordinary element pass.
        /// </summary>
        internal DRAROVEL_TemplateElementEvent FInitElementEvent;
        /// <summary>
        /// Print area, page size and DPI feed every readLocation* rectangle calculation, and FDpi
        /// is also the divisor for unitless values in valueToTwips; they must be set before any
        /// parsing starts.
        /// </summary>
        internal System.Drawing.Rectangle FPrintArea ;
        internal int FPageWidth ;
        internal int FPageHeight ;
        internal int FDpi ;

        ///<inheritdoc/>
        protected internal override void doDestroy()
        {
            { object __o = FPage; LorlaRel.RTL.__Global.FreeObject(ref __o); FPage = (DRAROVEL_PrintLayoutElement)__o; }
            { object __o = FElements; LorlaRel.RTL.__Global.FreeObject(ref __o); FElements = (LorlaRel.RTL.TObjectList<DRAROVEL_PrintLayoutElement>)__o; }
            // The page and the element list are released before the base teardown; the template
            // passed to the constructor stays with the caller.
            base.doDestroy();
        }

        #region property

        /// <summary>
        /// Count of number of elements in template.
        /// </summary>
        protected internal int fget_ElementsCount()
        {
            int Result;


            // FElements exists from construction until doDestroy, so it needs no null check here.
            Result = FElements.Count;

            return Result;
        }


        /// <summary>
        /// Get element of template.
        /// </summary>
        /// <param name="_index">Element index</param>
        protected internal DRAROVEL_PrintLayoutElement fget_Element(int _index)
        {
            DRAROVEL_PrintLayoutElement Result;


            // An index outside 0..Count-1 gives null instead of an exception, so the Elements
            // indexer can be probed safely, e.g. Elements[Count] returns null.
            if (_index >= 0 && _index < FElements.Count)
                Result = FElements[_index];
            else
                Result = null;
            return Result;
        }



        #endregion //property

        #region constructor

        /// <summary>
        /// Until ProcessTemplate is called, the builder assumes a 480 x 600 page at 96 DPI with the
        /// print area covering the whole page.
        /// </summary>
        protected internal DRAROVEL_TemplatePrintBuilder(DRAROVEL_TemplatePrint _template, bool _recreate)
            : base()
        {
            FTemplate = _template;
            FElements = new LorlaRel.RTL.TObjectList<DRAROVEL_PrintLayoutElement>(true);
            FPage = null;
            FRecreate = _recreate;
            FPrintArea = LorlaRel.RTL.__Global.Rect (0, 0, 480, 600);
            FPageWidth = 480;
            FPageHeight = 600;
            FDpi = 96;
        }


        /// <summary>
        /// Create a semi-automatic template builder.
        /// </summary>
        /// <param name="_template">Template to be build</param>
        public DRAROVEL_TemplatePrintBuilder(DRAROVEL_TemplatePrint _template)
            : this(_template, false)
        {
        }

        #endregion //constructor

        #region api
        /// <summary>
        /// Process the template.
        /// </summary>
        /// <param name="_dpi">Screen DPI</param>
        /// <param name="_print_area">Print area rectangle</param>
        /// <param name="_page_width">Page width</param>
        /// <param name="_page_height">Page height</param>
        public void ProcessTemplate(int _dpi, global::System.Drawing.Rectangle _print_area, int _page_width, int _page_height)
        {
            // One struct instance carries the tokenizer, the current node, the current element and
            // the scale/extent arrays through every helper; it is passed by ref so that values
            // written by map readers are seen by later legend and scale readers.
            ProcessContext t = new ProcessContext();
            t.builder = this;
            // Each call rebuilds the layout from scratch: elements and the page from any earlier
            // run are dropped before parsing.
            FElements.Clear();
            { object __o = FPage; LorlaRel.RTL.__Global.FreeObject(ref __o); FPage = (DRAROVEL_PrintLayoutElement)__o; }
            // The tokenizer is created for this run only and is freed in the finally block even if
            // parsing throws.
            t.tkn = new DRAROVEL_Tokenizer();
            try
            {
                // The metrics are stored before parsing because readLocationIni/readLocationXml
                // compute rectangles from these fields as each element is read.
                FDpi = _dpi;
                FPrintArea = _print_area;
                FPageWidth = _page_width;
                FPageHeight = _page_height;


                // Passing -1 for both page width and height asks for the PAGESIZE entry only: the
                // element readers and applyExtents are skipped. A single -1 does not trigger this
                // mode.
                t.page_only = (FPageWidth == -1) && (FPageHeight == -1);
                // The format is chosen from the text itself, so a template file's extension plays
                // no part.
                t.is_xml = isXmlTemplate(ref t);
                if (t.is_xml)
                    processXml(ref t);
                else
                    processIni(ref t);
                // Returning here still runs the finally block, so the tokenizer is freed in
                // page-only mode too.
                if (t.page_only)
                    return;
                // Runs last, so the extents recorded by every map entry are written back to the
                // template viewers in one step.
                applyExtents(ref t);
            }
            finally
            {
                { object __o = t.tkn; LorlaRel.RTL.__Global.FreeObject(ref __o); t.tkn = (DRAROVEL_Tokenizer)__o; }
            }
        }

        /// <summary>
        /// Update the template.
        /// </summary>
        /// <param name="_dpi">Screen DPI</param>
        /// <param name="_print_area">Print area rectangle</param>
        /// <param name="_page_width">Page width</param>
        /// <param name="_page_height">Page height</param>
        public void UpdateTemplate(int _dpi, global::System.Drawing.Rectangle _print_area, int _page_width, int _page_height)
        {
            // The metrics are replaced and each stored element's rectangle is recomputed from its
            // saved positions; the template text is not parsed again, and FPage is not updated
            // here.
            DRAROVEL_TemplatePrintBuilder real_this = this; 

            FDpi = _dpi;
            FPrintArea = _print_area;
            FPageWidth = _page_width;
            FPageHeight = _page_height;

            // Only elements that were collected (no ElementEvent handler) can be updated; elements
            // given to a handler were already freed.
            if (FElements != null)
                foreach (var el in FElements)
                {
                    real_this.UpdateRectangle( el );
                }
        }

        /// <summary>
        /// Create a new element to the template.
        /// </summary>
        /// <param name="_type">Element type that defines element class</param>

        /// <example>
        /// <code lang="CS">
        /// DRAROVEL_PrintLayoutBox elm = templateBld.NewElement(DRAROVEL_PrintLayoutElementType.Box) as DRAROVEL_PrintLayoutBox;
        /// elm.Location = new DRAROVEL_PrintLayoutLocation();
        /// elm.Location.Left = new DRAROVEL_PrintLayoutPosition(0, DRAROVEL_PrintLayoutUnits.uMM,
        ///                           DRAROVEL_PrintLayoutAnchor.aLeftMargin);
        /// elm.Location.Right = new DRAROVEL_PrintLayoutPosition(14, DRAROVEL_PrintLayoutUnits.uCM,
        ///                           DRAROVEL_PrintLayoutAnchor.aLeftMargin);
        /// elm.Location.Top = new DRAROVEL_PrintLayoutPosition(20, DRAROVEL_PrintLayoutUnits.uMM,
        ///                           DRAROVEL_PrintLayoutAnchor.aTopMargin);
        /// elm.Location.Bottom = new DRAROVEL_PrintLayoutPosition(2.0, DRAROVEL_PrintLayoutUnits.uCM,
        ///                           DRAROVEL_PrintLayoutAnchor.aTopMargin);
        /// elm.Location.UpdateRectangle(templateBld.Template.PrintArea,
        ///                              templateBld.Template.PageWidth,
        ///                              templateBld.Template.PageHeight,
        ///                              templateBld.Template.PageDPI);
        /// elm.BorderColor = DRAROVEL_Color.Red;
        /// elm.BorderWidth = 3;
        /// templateBld.AddElement(elm);  
        /// </code>
        /// </example>
        public DRAROVEL_PrintLayoutElement NewElement(DRAROVEL_PrintLayoutElementType _type)
        {
            DRAROVEL_PrintLayoutElement Result = null;
      
            // Each enum case maps to the CreateDefault of the matching element class; the new
            // element has no location until the caller gives it one, as the example shows.
            switch ( _type )
            {
                case DRAROVEL_PrintLayoutElementType.Box  : Result = DRAROVEL_PrintLayoutBox.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Map  : Result = DRAROVEL_PrintLayoutMap.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Legend  : Result = DRAROVEL_PrintLayoutLegend.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Scale  : Result = DRAROVEL_PrintLayoutScale.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.NorthArrow  : Result = DRAROVEL_PrintLayoutNorthArrow.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Graphic  : Result = DRAROVEL_PrintLayoutGraphic.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Text  : Result = DRAROVEL_PrintLayoutText.MetaClass.Instance.CreateDefault() ; break;
                case DRAROVEL_PrintLayoutElementType.Frame  : Result = DRAROVEL_PrintLayoutFrame.MetaClass.Instance.CreateDefault() ; break;

            }
            // The new element is appended, so it is enumerated and saved after everything that was
            // parsed before it.
            FElements.Add(Result);

            return Result;
        }


        /// <summary>
        /// Add element to template.
        /// </summary>
        /// <param name="_elm">Element to be added</param>
        public void AddElement(DRAROVEL_PrintLayoutElement _elm)
        {
            // No null or duplicate check is made; the element joins the list that SaveToFile
            // writes and the indexer reads.
            FElements.Add(_elm);
        }

        /// <summary>
        /// Called to redefine rectangle of map with vast scale.
        /// </summary>
        /// <param name="_elm">element to be updated</param>
        /// <param name="_bounds">map rectangle</param>
        [Obsolete]
        public void UpdateLocation (DRAROVEL_PrintLayoutElement _elm, global::System.Drawing.Rectangle _bounds)
        {
            // When the element's pixel rectangle already equals the bounds, its stored positions
            // are left as they are, so their units and anchors are not recomputed for no change.
            if ((_elm.Location.Rectangle.Left == _bounds.Left) &&
                (_elm.Location.Rectangle.Top == _bounds.Top) &&
                (_elm.Location.Rectangle.Right == _bounds.Right) &&
                (_elm.Location.Rectangle.Bottom == _bounds.Bottom))
                return;

            // The pixel rectangle is turned back into positions using the metrics stored by the
            // last ProcessTemplate or UpdateTemplate.
            _elm.Location.UpdateToRectangle(_bounds, 
                                            FPrintArea,
                                            FPageWidth,
                                            FPageHeight,
                                            FDpi);
        }

        /// <summary>
        /// Called to redefine rectangle of map with vast scale.
        /// </summary>
        /// <param name="_elm">element to be updated</param>
        /// <param name="_bounds">map rectangle</param>
        /// <param name="_ratio">rectangle width/height ratio</param>
        /// <param name="_print_area">print area rectangle</param>
        /// <param name="_page_width">page width on printer</param>
        /// <param name="_page_height">page height on printer</param>
        /// <param name="_dpi">dots per inch</param>
        [Obsolete]
        public void UpdateLocationEx(DRAROVEL_PrintLayoutElement _elm,
                                   global::System.Drawing.Rectangle _bounds,
                                   double _ratio,
                                   global::System.Drawing.Rectangle _print_area, int _page_width, int _page_height, int _dpi)
        {
            // Same no-change test as UpdateLocation, but the conversion uses the print area, page
            // size and DPI given by the caller instead of the stored ones.
            if ((_elm.Location.Rectangle.Left == _bounds.Left) &&
                (_elm.Location.Rectangle.Top == _bounds.Top) &&
                (_elm.Location.Rectangle.Right == _bounds.Right) &&
                (_elm.Location.Rectangle.Bottom == _bounds.Bottom))
                return;

            _elm.Location.UpdateToRectangleEx(_bounds,
                                              _print_area, _page_width, _page_height, _dpi);
        }

        /// <summary>
        /// Ensure that rectangle is updated.
        /// </summary>
        /// <param name="_elm">element to be updated</param>
        [Obsolete]
        public void UpdateRectangle(DRAROVEL_PrintLayoutElement _elm)
        {
            // Recomputes the pixel rectangle from the element's positions using the builder's
            // stored metrics; UpdateTemplate calls this for every collected element.
            _elm.Location.UpdateRectangle(FPrintArea, FPageWidth, FPageHeight, FDpi);
        }

        /// <summary>
        /// Ensure that rectangle is updated with data from print layout.
        /// </summary>
        /// <param name="_elm">element to be updated</param>
        /// <param name="_print_area">print area rectangle</param>
        /// <param name="_page_width">page width on printer</param>
        /// <param name="_page_height">page height on printer</param>
        /// <param name="_dpi">dots per inch</param>
        [Obsolete]
        public void UpdateRectangleEx(DRAROVEL_PrintLayoutElement _elm, global::System.Drawing.Rectangle _print_area, int _page_width, int _page_height, int _dpi)
        {
            // Same as UpdateRectangle but with metrics given by the caller, so the builder's own
            // fields are left unchanged.
            _elm.Location.UpdateRectangleEx(_print_area, _page_width, _page_height, _dpi);
        }

        /// <summary>
        /// Remove element from list.
        /// </summary>
        /// <param name="_index">element index</param>
        public void RemoveElement(int _index)
        {
            // An out-of-range index is ignored rather than raising an error.
            if ((_index < 0) || (_index >= FElements.Count))
                return;
            FElements.RemoveAt(_index);
        }        

        /// <summary>
        /// Move element on list.
        /// </summary>
        /// <param name="_index">element index</param>
        /// <param name="_step">positive value is moving up (drawing first), negative is moving down (drawing last)</param>
        public void MoveElement(int _index, int _step)
        {
            // Only the source index is checked; the target is _index + _step as given, e.g. index
            // 3 with step -2 goes to position 1.
            if ((_index < 0) || (_index >= FElements.Count))
                return;
            FElements.Move(_index, _index + _step);
        }

        /// <summary>
        /// Clear template.
        /// </summary>
        public void ClearElements()
        {
            // Resets the list and the page the same way ProcessTemplate does at its start, but
            // without parsing again.
            FElements.Clear();
            { object __o = FPage; LorlaRel.RTL.__Global.FreeObject(ref __o); FPage = (DRAROVEL_PrintLayoutElement)__o; }
        }
      
        /// <summary>
        /// Build-in enumerator.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate", Justification = "Work in Progress")]
        public System.Collections.IEnumerator GetEnumerator()
        {
            // Enumerates only the collected elements; the page element in FPage is not included.
            return FElements.GetEnumerator () as System.Collections.IEnumerator;
        }

        /// <summary>
        /// Saves template to file.
        /// </summary>
        /// <param name="_path">output file</param>
        public void SaveToFile(String _path)
        {
            // Output is always XML, whatever the source format was, so saving an INI template
            // converts it; the LorlaRel/PrintTemplate nesting matches the node that processXml
            // selects when the file is read back.
            LorlaRel.XML.DRAROVEL_XMLDocument XML_file = new LorlaRel.XML.DRAROVEL_XMLDocument ();
            try
            {
                var node = XML_file.AddChild("LorlaRel");
                node = node.AddChild("PrintTemplate", -1);

                // The page is written first, then the elements in list order, so reading the file
                // back in document order gives the same drawing order.
                if (FPage != null)
                    FPage.Write(node);
                if (FElements != null)
                {
                    foreach (var el in FElements)
                    {
                        el.Write(node);
                    }
                }

                // The XML document is freed in the finally block even if writing the file fails.
                XML_file.SaveToFile(_path);
            }
            finally
            {
                { object __o = XML_file; LorlaRel.RTL.__Global.FreeObject(ref __o); XML_file = (LorlaRel.XML.DRAROVEL_XMLDocument)__o; }
            }
        }


        /// <summary>
        /// Copy template file.
        /// Option to copy pictures is used to absolute path files (like, map background)
        /// </summary>
        /// <param name="_oldPath">old file</param>
        /// <param name="_newPath">destination file</param>
        /// <param name="_copyFiles">copy images (false to use the external files)</param>
        /// <example>
        /// RENNORIX example with copy file
        /// <code>
        /// DRAROVEL_TemplatePrintBuilder.CopyTemplateFile("c:/maps/template.png.gistemplate", "c:/maps/template/test/template01.gistemplate", true);
        /// </code>
        /// </example>
        public static void CopyTemplateFile(String _oldPath, String _newPath, bool _copyFiles)
        {
            // The template is loaded from the old path, and the recreate flag makes the builder
            // keep every entry even though this new template has no viewers or controls attached.
            DRAROVEL_TemplatePrint template = new DRAROVEL_TemplatePrint() ;
            template.TemplatePath = _oldPath;
            DRAROVEL_TemplatePrintBuilder templateBld = new DRAROVEL_TemplatePrintBuilder(template, true) ;

            // These metrics only need to avoid the -1/-1 page-only case so that the full template
            // is parsed; no handler is set, so all elements are collected in FElements.
            templateBld.ProcessTemplate(96, LorlaRel.RTL.__Global.Rect (0, 0, 100, 100), 100, 100);

            try
            {
                for (int i = 0; i < templateBld.ElementsCount; i++)
                {
                    // Graphic and north arrow elements are the only ones whose file paths are
                    // touched.
                    if (templateBld[i] is DRAROVEL_PrintLayoutGraphic)
                    {
                        if ( _copyFiles == false)
                        {
                            DRAROVEL_PrintLayoutGraphic gr = templateBld[i] as DRAROVEL_PrintLayoutGraphic;
                            // The stored path is resolved against the old template's folder; if
                            // that changes it, the path was relative, and it is made relative to
                            // the new template's folder so it still points at the same file. When
                            // _copyFiles is true, paths are written unchanged.
                            String path = __Global.GetPathAbsolute(__Global.GetFilePath(_oldPath), gr.Path);
                            if (path != gr.Path) gr.Path = __Global.GetPathRelative(__Global.GetFilePath(_newPath), path);
                        }
                    }
                    else if (templateBld[i] is DRAROVEL_PrintLayoutNorthArrow)
                    {
                        if (_copyFiles == false)
                        {
                            DRAROVEL_PrintLayoutNorthArrow gr = templateBld[i] as DRAROVEL_PrintLayoutNorthArrow;
                            String path = __Global.GetPathAbsolute(__Global.GetFilePath(_oldPath), gr.Path);
                            if (path != gr.Path) gr.Path = __Global.GetPathRelative(__Global.GetFilePath(_newPath), path);
                        }
                    }
                }
            }        
            finally    
            {
                // Saving sits in the finally block, so the new file is written even if the path
                // rewriting throws; the builder is freed before the template it refers to.
                templateBld.SaveToFile(_newPath);      
                { object __o = templateBld; LorlaRel.RTL.__Global.FreeObject(ref __o); templateBld = (DRAROVEL_TemplatePrintBuilder)__o; }       
                { object __o = template; LorlaRel.RTL.__Global.FreeObject(ref __o); template = (DRAROVEL_TemplatePrint)__o; }
            }
        }
        #endregion //api

        #region properties
                
        /// <summary>
        /// All template properties.
        /// </summary>
        public DRAROVEL_TemplatePrint Template
        {
            get { return FTemplate; }
        }


        /// <summary>
        /// Event fired before every element is painted (for specified elements).
        /// Event fires before the initial updateRectangl
        /// </summary>
        public DRAROVEL_TemplateElementEvent InitElementEvent
        {
            // Used only by the first XML pass over MAP nodes; the handler can change the map's
            // Scale and RealExtent, which are then read back.
            get { return FInitElementEvent; }
            set { FInitElementEvent = value; }
        }

        /// <summary>
        /// Event fired before every element is painted (for specified elements).
        /// Event fires after the initial update.
        /// </summary>
        public DRAROVEL_TemplateElementEvent ElementEvent
        {
            // The handler receives each element and must not keep it, because the builder frees
            // the element right after the call returns.
            get { return FElementEvent; }
            set { FElementEvent = value; }
        }
        
        /// <summary>
        /// Count of number of elements in template.
        /// </summary>
        /// <example>
        /// RENNORIX example of how to count elements in template (usually means - paint the template):
        /// <code>
        /// int i;
        ///
        /// For i := 0 to TemplateBld.ElementsCount - 1 do
        ///   DrawElement(nil, TemplateBld.Elements[i]);
        /// </code>
        /// </example>
        public int ElementsCount
        {
            get
            {
                 DRAROVEL_TemplatePrintBuilder real_this = this; return real_this.fget_ElementsCount();
            }
        }

        /// <summary>
        /// Get element of template.
        /// </summary>
        /// <example>
        /// RENNORIX example of how to count elements in template (usually means - paint the template):
        /// <code>
        /// int i;
        ///
        /// for (i=0; i&lt;TemplateBld.ElementsCount; i++)
        ///   DrawElement(NULL, TemplateBld.Elements.Items[i]);
        /// </code>
        /// </example>
        [System.Runtime.CompilerServices.IndexerName("Elements")]
        public DRAROVEL_PrintLayoutElement this[int _index]
        {
            get
            {
                 DRAROVEL_TemplatePrintBuilder real_this = this; return real_this.fget_Element(_index);
            }
        }
        #endregion //properties





        /// <summary>
        /// State for one ProcessTemplate run. Helpers read the current tokens or XML node from it,
        /// build an element in elm, and grow the scales and extents arrays, which are indexed by
        /// viewer number starting at 1.
        /// </summary>
        internal struct ProcessContext
        {
            /// <summary>
            /// Slot i holds the scale recorded by the map with index i; legends and scales with the
            /// same index read it through getScale.
            /// </summary>
            public double[] scales;
            /// <summary>
            /// Slot i holds the real extent recorded by map i; slots that were never set hold the
            /// no-world value, so applyExtents skips them.
            /// </summary>
            public DRAROVEL_Extent[] extents;
            public DRAROVEL_TemplatePrintBuilder builder;
            public DRAROVEL_Tokenizer tkn;
            /// <summary>
            /// Current XML child node; getAttribute, getNodeIndex, getNodeName and
            /// applyXmlAttributes all read from it, so it must be set before any XML reader is
            /// called.
            /// </summary>
            public LorlaRel.XML.IXMLNode node;
            public bool is_xml;
            /// <summary>
            /// Element being built; when a handler is present it is freed right after the handler
            /// returns.
            /// </summary>
            public DRAROVEL_PrintLayoutElement elm;
            public DRAROVEL_Config oConfig;
            /// <summary>
            /// Copied from ProcessTemplate's -1/-1 test; processIni and processXml stop after the
            /// page entry when it is set.
            /// </summary>
            public bool page_only;
        }

        /// <summary>
        /// Wraps the unit string so that isUnit can take it by ref along with the context.
        /// </summary>
        internal struct UnitHolder
        {
            public String units;
        }

        /// <summary>
        /// Grows the array to index + 1 when needed; skipped slots are zero. Example: with no
        /// array, setScale(ctx, 3, 2500) creates length 4 with [3] = 2500 and [0..2] = 0.
        /// </summary>
        internal static void setScale(ref ProcessContext ctx, int index, double scale)
        {
            if (index >= ((ctx.scales != null&&ctx.scales.GetLength(0)>0)? ctx.scales.GetLength(0):0))
                System.Array.Resize(ref ctx.scales, index + 1);
            ctx.scales[index] = scale;
        }

        /// <summary>
        /// Index 0 and any index past the end give 0, so a legend or scale without a matching
        /// recorded map gets scale 0.
        /// </summary>
        internal static double getScale(ref ProcessContext ctx, int index)
        {
            double Result = 0;
            if ((index >= 1) && (index < ((ctx.scales != null && ctx.scales.GetLength(0) > 0) ? ctx.scales.GetLength(0) : 0)))
                Result = ctx.scales[index];
            return Result;
        }

        /// <summary>
        /// missing counts the slots to add. Example: length 2, index 4 gives missing = 3; the array
        /// grows to 5, slots [4], [3] and [2] are filled with the no-world value counting back from
        /// the end, and then [4] is set to the extent.
        /// </summary>
        internal static void setExtent(ref ProcessContext ctx, int index, DRAROVEL_Extent extent)
        {
            int missing = ((index - ((ctx.extents != null && ctx.extents.GetLength(0) > 0) ? ctx.extents.GetLength(0) : 0)) + 1);
            if (index >= ((ctx.extents != null && ctx.extents.GetLength(0) > 0) ? ctx.extents.GetLength(0) : 0))
            {
                System.Array.Resize(ref ctx.extents, index + 1);
                for (int k = 1; k <= missing; k++)
                    ctx.extents[((ctx.extents != null && ctx.extents.GetLength(0) > 0) ? ctx.extents.GetLength(0) : 0) - k] = __Global.GisNoWorld();
            }
            ctx.extents[index] = extent;
        }

        /// <summary>
        /// Falls back to the no-world extent for index 0 or any unrecorded index, which
        /// applyExtents treats as "leave the viewer alone".
        /// </summary>
        internal static DRAROVEL_Extent getExtent(ref ProcessContext ctx, int index)
        {
            DRAROVEL_Extent Result = __Global.GisNoWorld();
            if ((index >= 1) && (index < ((ctx.extents != null && ctx.extents.GetLength(0) > 0) ? ctx.extents.GetLength(0) : 0)))
                Result = ctx.extents[index];
            return Result;
        }

        /// <summary>
        /// Walks viewers 1..GIS_ViewerCount; only non-null viewers that have a recorded extent
        /// other than no-world get it assigned.
        /// </summary>
        internal static void applyExtents(ref ProcessContext ctx)
        {
            int i;
            DRAROVEL_Extent _ex = new DRAROVEL_Extent();
            {
                int _loop_to37 = ctx.builder.FTemplate.GIS_ViewerCount;
                for ( i = 1; i <= _loop_to37; i++)
                    if (ctx.builder.FTemplate[i] != null)
                    {
                        _ex = getExtent(ref  ctx, i);
                        if (!(__Global.GisIsNoWorld(_ex)))
                            ctx.builder.FTemplate.set_GIS_ViewerExtent(i, _ex);
                    }
            }
        }

        /// <summary>
        /// Tokens are numbered from 1; a missing token gives an empty string. Example: with 4
        /// tokens, index 5 returns "".
        /// </summary>
        internal static String getToken(ref ProcessContext ctx, int index)
        {
            String Result;

            if (ctx.tkn.Result.Count >= index)
                Result = ctx.tkn.Result[index - 1];
            else
                Result = "";
            return Result;
        }

        /// <summary>
        /// Reads a named attribute of the current node as a string.
        /// </summary>
        internal static String getAttribute(ref ProcessContext ctx, String name)
        {
            String Result = LorlaRel.RTL.__Global.VarToString(((ctx.node)[name]));
            return Result;
        }

        /// <summary>
        /// An empty token becomes the literal "nil", so ParamColor receives that word instead of an
        /// empty string.
        /// </summary>
        internal static String getTokenOrNil(ref ProcessContext ctx, int index)
        {
            String Result = getToken(ref  ctx, index);
            if (LorlaRel.RTL.__Global.IsStringEmpty(Result))
                Result = "nil";
            return Result;
        }

        internal static String getAttributeOrNil(ref ProcessContext ctx, String name)
        {
            String Result = getAttribute(ref  ctx, name);
            if (LorlaRel.RTL.__Global.IsStringEmpty(Result))
                Result = "nil";
            return Result;
        }

        /// <summary>
        /// A missing or non-integer index attribute gives 0, which every XML reader treats as "no
        /// matching template object".
        /// </summary>
        internal static int getNodeIndex(ref ProcessContext ctx)
        {
            int Result;
            String s = LorlaRel.RTL.__Global.VarToString(ctx.node["index"]);
            if (!(LorlaRel.RTL.__Global.TryStrToInt(s, out Result)))
                Result = 0;
            return Result;
        }

        internal static String getNodeName(ref ProcessContext ctx)
        {
            String Result = LorlaRel.RTL.__Global.VarToString(ctx.node["name"]);
            return Result;
        }

        /// <summary>
        /// Splits a position string into sign, margin flag, number and units. In state 0, each
        /// leading '!' sets sign to -1 and each '*' sets margin; the first other character starts
        /// the number. State 1 extends the number while characters are in the set, and the first
        /// character outside it switches to state 2, which collects all the rest as units. Empty
        /// text gives sign 1, margin false, value 0 and units "". The sign is only reported; value
        /// stays unsigned unless the number itself was negative.
        /// </summary>
        internal static void parseValue(ref ProcessContext ctx, String text, bool adjustNegative, ref int sign, ref double value, ref bool margin, ref String units)
        {
            int pd = 0;
            String z = "";
            String rest = "";
            char s;
            int state;
            bool _as;

            String u;

            sign = 1;
            margin = false;
            state = 0;
            z = "";

            u = text;
            int _loop_to38 = ((((u != null)? u.Length:0)) + 0 - 1);
            for (pd = 0; pd <= _loop_to38; pd++)
            {
                // The scan works character by character, so whitespace inside the prefix counts as
                // the first number character and is later trimmed off.
                s = u[pd];

                switch (state)
                {
                    case 0:
                        {
                            // first sign
                            if (s == '!')
                                sign = -1;
                            else if (s == '*')
                            margin = true;
                            else
                            {
                                state = 1;
                                // The character that ends state 0 becomes part of the number text
                                // without being checked against the set.
                                z = new String(s, 1);
                            }
                        } break;
                    case 1:
                        {
                            // first number
                            if (LorlaRel.RTL.__Global.CharInSet(s,new BranoMex.Elements.System.Set<char>(new byte[]{0, 0, 0, 0, 1, 104, 255, 3})))
                                z += new String(s, 1);
                            else
                            {
                                state = 2;
                                rest = new String(s, 1);
                            }
                        } break;
                    case 2:
                        {
                            // last characters
                            rest += new String(s, 1);
                        } break;
                }
            }
            z = LorlaRel.RTL.__Global.Trim(z);
            // The number is read with '.' as the decimal separator; an empty number or a parse
            // failure gives 0 instead of an exception.
            try {if (!(LorlaRel.RTL.__Global.IsStringEmpty(z))) value = LorlaRel.RTL.__Global.DotStrToFloat(z); else value = 0;} catch (Exception){ value = 0; }

            // wielkość marginesu
            if (adjustNegative)
            {
                // A number written with a leading '-' is reduced by 1e-7, so "-0" ends up strictly
                // negative and can still be told apart from "0".
                _as = ((z != null) ? z.Length : 0) > 0 && (z[0] == '-');
                if (_as)
                    value = value - 0.0000001;
            }
            units = rest;
        }

        /// <summary>
        /// Converts a position string to twips (1440 per inch). Units are compared without regard
        /// to case: cm gives v*1440/2.54 (2 cm gives about 1133.9), mm is a tenth of that, in gives
        /// v*1440, and pt gives v*20. Any other unit, including none, is taken as pixels at FDpi
        /// (96 px at 96 DPI gives 1440).
        /// </summary>
        internal static double valueToTwips(ref ProcessContext ctx, String text, ref int sign, ref bool margin)
        {
            UnitHolder units = new UnitHolder();
            double value = 0;

            parseValue(ref  ctx, text, true, ref sign, ref value, ref margin, ref units.units);
            double Result;

            if (isUnit(ref ctx, ref units, "cm"))
            {
                Result = (value * 1440) / 2.54;
                return Result;
            }
            if (isUnit(ref ctx, ref units, "mm"))
            {
                Result = value * 1440 / 2.54 / 10;
                return Result;
            }
            if (isUnit(ref ctx, ref units, "in"))
            {
                Result = value * 1440;
                return Result;
            }
            if (isUnit(ref ctx, ref units, "pt"))
            {
                Result = value * 1440 / 72;
                return Result;
            }
            Result = value * 1440 / ctx.builder.FDpi;
            return Result;
        }

        /// <summary>
        /// The token is trimmed before conversion, so padding around INI values does not reach the
        /// units text.
        /// </summary>
        internal static double tokenToTwips(ref ProcessContext ctx, int index, ref int sign, ref bool margin)
        {
            double Result = valueToTwips(ref ctx, LorlaRel.RTL.__Global.Trim(getToken(ref ctx, index)), ref sign, ref margin);
            return Result;
        }

        internal static DRAROVEL_PrintLayoutUnits textToUnit(ref ProcessContext ctx, String text)
        {
            DRAROVEL_PrintLayoutUnits Result = DRAROVEL_PrintUtils.TextToUnit(text);
            return Result;
        }

        /// <summary>
        /// Case-insensitive exact match, so "CM" and "cm" are the same unit but "cm " is not.
        /// </summary>
        internal static bool isUnit(ref ProcessContext ctx, ref UnitHolder units, String unit)
        {
            bool Result = (LorlaRel.RTL.__Global.CompareText(unit, units.units)) == 0;
            return Result;
        }

        /// <summary>
        /// Twips are rounded, multiplied by DPI, then divided by 1440 and rounded again. Example at
        /// 96 DPI: 1 mm gives 56.7 rounded to 57 twips, 57*96 = 5472, and 5472/1440 rounds to 4 px.
        /// Any product of 1440 or less becomes 1, so 0.1 mm (6 twips, 576) gives 1 px.
        /// </summary>
        internal static int tokenToPixels(ref ProcessContext ctx, int index)
        {
            int i = 0;
            bool b = false;

            int Result = (int)LorlaRel.RTL.__Global.RoundS(tokenToTwips(ref ctx, index, ref i, ref b));

            Result *= ctx.builder.FDpi;
            if (Result > 1440)
                Result = (int)LorlaRel.RTL.__Global.RoundS((1d * Result) / 1440);
            else
                Result = 1;
            return Result;
        }

        /// <summary>
        /// Same calculation as tokenToPixels, but on raw text such as an XML attribute instead of a
        /// token.
        /// </summary>
        internal static int valueToPixels(ref ProcessContext ctx, String text)
        {
            int i = 0;
            bool b = false;

            int Result = (int)LorlaRel.RTL.__Global.RoundS(valueToTwips(ref ctx, text, ref i, ref b));

            Result *= ctx.builder.FDpi;
            if (Result > 1440)
                Result = (int)LorlaRel.RTL.__Global.RoundS((1d * Result) / 1440);
            else
                Result = 1;
            return Result;
        }

        /// <summary>
        /// A negative value anchors to the far edge (right or bottom), otherwise to the near edge
        /// (left or top); the margin flag chooses margin over border. Example: horizontal, -2 with
        /// '*' gives aRightMargin.
        /// </summary>
        internal static DRAROVEL_PrintLayoutAnchor getAnchor(ref ProcessContext ctx, double value, bool margin, bool horizontal)
        {
            DRAROVEL_PrintLayoutAnchor Result;

            if (horizontal)
            {
                if (value >= 0)
                {
                    if (margin)
                        Result = DRAROVEL_PrintLayoutAnchor.aLeftMargin;
                    else
                        Result = DRAROVEL_PrintLayoutAnchor.aLeftBorder;
                }
                else if (margin)
                    Result = DRAROVEL_PrintLayoutAnchor.aRightMargin;
                else
                    Result = DRAROVEL_PrintLayoutAnchor.aRightBorder;
            }
            else if (value >= 0)
            {
                if (margin)
                    Result = DRAROVEL_PrintLayoutAnchor.aTopMargin;
                else
                    Result = DRAROVEL_PrintLayoutAnchor.aTopBorder;
            }
            else if (margin)
                Result = DRAROVEL_PrintLayoutAnchor.aBottomMargin;
            else
                Result = DRAROVEL_PrintLayoutAnchor.aBottomBorder;
            return Result;
        }

        /// <summary>
        /// INI tokens 1-4 are left, top, right, bottom. Each position stores the magnitude, while
        /// the sign of the number picks the anchor; a '!' prefix has no effect here. The rectangle
        /// is then computed straight away from the builder's current metrics.
        /// </summary>
        internal static DRAROVEL_PrintLayoutLocation readLocationIni(ref ProcessContext ctx)
        {
             DRAROVEL_PrintLayoutLocation Result;
             int i = 0;
             double v = 0;
             bool b = false;
             String u = null;

             Result = new DRAROVEL_PrintLayoutLocation();

            parseValue(ref  ctx, getToken(ref ctx, 1), false, ref i, ref v, ref b, ref u);
            Result.Left = new DRAROVEL_PrintLayoutPosition(LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, u), getAnchor(ref ctx, v, b, true));
            parseValue(ref  ctx, getToken(ref ctx, 3), false, ref i, ref v, ref b, ref u);
            Result.Right = new DRAROVEL_PrintLayoutPosition(LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, u), getAnchor(ref ctx, v, b, true));
            parseValue(ref  ctx, getToken(ref ctx, 2), false, ref i, ref v, ref b, ref u);
            Result.Top = new DRAROVEL_PrintLayoutPosition(LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, u), getAnchor(ref ctx, v, b, false));
            parseValue(ref  ctx, getToken(ref ctx, 4), false, ref i, ref v, ref b, ref u);
            Result.Bottom = new DRAROVEL_PrintLayoutPosition(LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, u), getAnchor(ref ctx, v, b, false));
            Result.UpdateRectangle(ctx.builder.FPrintArea, ctx.builder.FPageWidth, ctx.builder.FPageHeight, ctx.builder.FDpi);
            return Result;
        }

        /// <summary>
        /// Reads the left, right, top and bottom attributes. Unlike the INI reader, the magnitude
        /// is multiplied by the '!' sign: left="!3" gives sign -1 and value 3, so the position is
        /// -3 with no units and is anchored to the left border because the number itself is not
        /// negative.
        /// </summary>
        internal static DRAROVEL_PrintLayoutLocation readLocationXml(ref ProcessContext ctx)
        {
             DRAROVEL_PrintLayoutLocation Result;
             int c = 0;
             double v = 0;
             bool bb = false;
             String G = null;

             Result = new DRAROVEL_PrintLayoutLocation();

            parseValue(ref  ctx, getAttribute(ref ctx, "left"), false, ref c, ref v, ref bb, ref G);
            Result.Left = new DRAROVEL_PrintLayoutPosition(c * LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, G), getAnchor(ref ctx, v, bb, true));
            parseValue(ref  ctx, getAttribute(ref ctx, "right"), false, ref c, ref v, ref bb, ref G);
            Result.Right = new DRAROVEL_PrintLayoutPosition(c * LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, G), getAnchor(ref ctx, v, bb, true));
            parseValue(ref  ctx, getAttribute(ref ctx, "top"), false, ref c, ref v, ref bb, ref G);
            Result.Top = new DRAROVEL_PrintLayoutPosition(c * LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, G), getAnchor(ref ctx, v, bb, false));
            parseValue(ref  ctx, getAttribute(ref ctx, "bottom"), false, ref c, ref v, ref bb, ref G);
            Result.Bottom = new DRAROVEL_PrintLayoutPosition(c * LorlaRel.RTL.__Global.Abs(v), textToUnit(ref ctx, G), getAnchor(ref ctx, v, bb, false));
            Result.UpdateRectangle(ctx.builder.FPrintArea, ctx.builder.FPageWidth, ctx.builder.FPageHeight, ctx.builder.FDpi);
            return Result;
        }

        /// <summary>
        /// Keeps the parsed value and unit, and also works out a pixel Width from the same token; a
        /// zero or negative value gives Width 0 instead of the 1 px minimum of tokenToPixels.
        /// </summary>
        internal static DRAROVEL_PrintLayoutWidth readWidthIni(ref ProcessContext ctx, int index)
        {
            int c = 0;
            double v = 0;
            bool bb = false;
            String G = null;

            parseValue(ref ctx, getToken(ref ctx, index), false, ref c, ref v, ref bb, ref G);
            var Result = new DRAROVEL_PrintLayoutWidth(v, textToUnit(ref ctx, G));
            if (v > 0)
                Result.Width = tokenToPixels(ref ctx, index);
            else
                Result.Width = 0;
            return Result;
        }

        /// <summary>
        /// Same as readWidthIni for raw text; a missing attribute parses to 0 and so gives Width 0.
        /// </summary>
        internal static DRAROVEL_PrintLayoutWidth readWidthXml(ref ProcessContext ctx, String text)
        {
            int c = 0;
            double v = 0;
            bool bb = false;
            String G = null;

            parseValue(ref ctx, text, false, ref c, ref v, ref bb, ref G);
            var Result = new DRAROVEL_PrintLayoutWidth(v, textToUnit(ref ctx, G));

            if (v > 0)
                Result.Width = valueToPixels(ref ctx, text);
            else
                Result.Width = 0;
            return Result;
        }

        /// <summary>
        /// For XML, replaces the location passed to the element's constructor with one read again
        /// from the current node and sets the element name; INI elements are left unchanged.
        /// </summary>
        internal static void applyXmlAttributes(ref ProcessContext ctx)
        {
            if (!(ctx.is_xml))
                return;
            ctx.elm.Name = getNodeName(ref ctx);
            ctx.elm.Location = readLocationXml(ref ctx);
        }

        /// <summary>
        /// Same output rule as the other add* helpers: when ElementEvent is set the box goes to the
        /// handler and is freed straight after, even if the handler throws; otherwise the builder
        /// keeps it in FElements.
        /// </summary>
        internal static void addBox(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, DRAROVEL_Color color, DRAROVEL_Color frameColor, DRAROVEL_PrintLayoutWidth frameWidth)
        {
            ctx.elm = new DRAROVEL_PrintLayoutBox(location, color, frameColor, frameWidth, index);
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        /// <summary>
        /// Reads key BOX&lt;index&gt;. A missing or empty key returns false, which ends
        /// processIni's loop, so box numbers must run 1, 2, 3… without gaps. Token 5 is the fill
        /// colour (silver by default); the frame is black with width 0 px.
        /// </summary>
        internal static bool readBoxIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("BOX%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            DRAROVEL_Color _color;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);

            _loc = readLocationIni(ref ctx);
            _color = __Global.ParamColor(getTokenOrNil(ref ctx, 5), DRAROVEL_Color.Silver);
            addBox(ref ctx, index, _loc, _color, DRAROVEL_Color.Black, new DRAROVEL_PrintLayoutWidth(0,DRAROVEL_PrintLayoutUnits.uPx));

            return Result;
        }

        /// <summary>
        /// XML boxes have no numeric index and are passed index 0; fill colour defaults to silver
        /// and frame colour to black.
        /// </summary>
        internal static void readBoxXml(ref ProcessContext ctx)
        {
            DRAROVEL_PrintLayoutLocation _loc;
            DRAROVEL_Color _color;
            DRAROVEL_Color _colorf;
            DRAROVEL_PrintLayoutWidth _width;

            _loc = readLocationXml(ref ctx);
            _color = __Global.ParamColor(getAttributeOrNil(ref ctx, "color"), DRAROVEL_Color.Silver);
            _colorf = __Global.ParamColor(getAttributeOrNil(ref ctx, "frameColor"), DRAROVEL_Color.Black);
            _width = readWidthXml(ref ctx, getAttribute(ref ctx, "frameWidth"));
            addBox(ref ctx, 0, _loc, _color, _colorf, _width);
        }

        /// <summary>
        /// With init true, the map goes to InitElementEvent (if set) and is always freed, so it
        /// never reaches the list. With init false it goes to ElementEvent or into FElements. Scale
        /// and realExtent are read back only after a handler ran; otherwise they keep the values
        /// passed in.
        /// </summary>
        internal static void addMap(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, IGIS_Viewer viewer, DRAROVEL_Extent extent, bool useViewerColor, ref double scale, ref DRAROVEL_Extent realExtent, bool init)
        {
            ctx.elm = new DRAROVEL_PrintLayoutMap(location, viewer, extent, useViewerColor, scale, index);
            applyXmlAttributes(ref ctx);
            if (init)
            {
                try
                {
                    if (ctx.builder.FInitElementEvent != null)
                    {
                        ctx.builder.FInitElementEvent(ctx.builder, ctx.elm);
                        // Read after the handler because the handler may set the map's final scale
                        // and real extent.
                        scale = (ctx.elm as DRAROVEL_PrintLayoutMap).Scale;
                        realExtent = (ctx.elm as DRAROVEL_PrintLayoutMap).RealExtent;
                    }
                } finally
                {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                }
            }
            else if (ctx.builder.FElementEvent != null)
            {
                try
                {
                    ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                    scale = (ctx.elm as DRAROVEL_PrintLayoutMap).Scale;
                    realExtent = (ctx.elm as DRAROVEL_PrintLayoutMap).RealExtent;
                } finally
                {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        /// <summary>
        /// Reads key MAP&lt;index&gt;. An entry whose viewer is missing still returns true so that
        /// later maps are read, but it adds nothing unless FRecreate is set. Scale starts from the
        /// viewer's scale and extent from no-world; both are then recorded for legends, scales and
        /// applyExtents.
        /// </summary>
        internal static bool readMapIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("MAP%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            double _scale;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            if ((ctx.builder.FRecreate) || (ctx.builder.FTemplate[index] != null))
            {
                 _scale = ctx.builder.FTemplate.get_GIS_ViewerScale(index);
                 DRAROVEL_Extent _ex = __Global.GisNoWorld();
                 addMap(ref  ctx, index, _loc, ctx.builder.FTemplate[index], ctx.builder.FTemplate.get_GIS_ViewerExtent(index), true, ref  _scale, ref _ex, false);
                 setScale(ref  ctx, index, _scale);
                 setExtent(ref  ctx, index, _ex);
            }
            return Result;
        }

        /// <summary>
        /// XML maps use the index attribute, valid from 1 to GIS_ViewerCount. Unlike the INI path,
        /// the recorded extent starts as the viewer's own extent, so it is recorded even without a
        /// handler. An out-of-range index yields a map with no viewer, no-world extent and scale 0,
        /// and nothing is recorded.
        /// </summary>
        internal static void readMapXml(ref ProcessContext ctx, bool init)
         {
            DRAROVEL_PrintLayoutLocation _loc;
            double _scale;
            int _idx;
            DRAROVEL_Extent _ex;
             DRAROVEL_Extent n;
             n = new DRAROVEL_Extent();

            _ex = n;
            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            if ((_idx > 0) && (_idx <= ctx.builder.FTemplate.GIS_ViewerCount))
            {
                _scale = ctx.builder.FTemplate.get_GIS_ViewerScale(_idx);
                _ex = ctx.builder.FTemplate.get_GIS_ViewerExtent(_idx);
                addMap(ref ctx, _idx, _loc, ctx.builder.FTemplate[_idx], ctx.builder.FTemplate.get_GIS_ViewerExtent(_idx), ctx.builder.FTemplate.get_GIS_UseViewerColor(_idx), ref _scale, ref _ex, init);
                setScale(ref ctx, _idx, _scale);
                setExtent(ref ctx, _idx, _ex);
            }
            else
            {
                _scale = 0;
                addMap(ref ctx, _idx, _loc, null, __Global.GisNoWorld(), false, ref _scale, ref _ex, init);
            }
          }

        /// <summary>
        /// Shared by the INI readers and the XML fallbacks: it builds a legend, scale or north
        /// arrow from the type and then hands it on like addBox.
        /// </summary>
        internal static void addControl(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, IGIS_PrintableControl control, DRAROVEL_PrintLayoutControlType type, double scale)
        {
            switch ( type )
            {
                case DRAROVEL_PrintLayoutControlType.Legend  : {
                    ctx.elm = new DRAROVEL_PrintLayoutLegend(location, control, scale, index);
                    break;
                }
                case DRAROVEL_PrintLayoutControlType.Scale  : {
                    ctx.elm = new DRAROVEL_PrintLayoutScale(location, control, scale, index);
                    break;
                }
                case DRAROVEL_PrintLayoutControlType.NorthArrow  : {
                    ctx.elm = new DRAROVEL_PrintLayoutNorthArrow(location, control, scale, index);
                    break;
                }
            }
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        /// <summary>
        /// Each styling attribute overrides the element's default only when it is non-empty, and it
        /// is applied as a string through the element's *Str property.
        /// </summary>
        internal static void addLegend(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, IGIS_PrintableControl control, double scale, String compactView, String drawIconStyle, String reverseOrder, String font, String fontSize, String fontColor)
        {
            ctx.elm = new DRAROVEL_PrintLayoutLegend(location, control, scale, index);
            if (!LorlaRel.RTL.__Global.IsStringEmpty(compactView))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).CompactViewStr = compactView;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(drawIconStyle))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).DrawIconStyleStr = drawIconStyle;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(reverseOrder))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).ReverseOrderStr = reverseOrder;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(font))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).FontStr = font;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fontSize))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).FontSizeStr = fontSize;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fontColor))
                (ctx.elm as DRAROVEL_PrintLayoutLegend).FontColorStr = fontColor;
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        internal static void addScale(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, IGIS_PrintableControl control, double scale, String dividers, String dividerColor1, String dividerColor2, String font, String fontSize, String fontColor)
        {
            ctx.elm = new DRAROVEL_PrintLayoutScale(location, control, scale, index);
            if (!LorlaRel.RTL.__Global.IsStringEmpty(dividers))
                (ctx.elm as DRAROVEL_PrintLayoutScale).DividersStr = dividers;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(dividerColor1))
                (ctx.elm as DRAROVEL_PrintLayoutScale).DividerColor1Str = dividerColor1;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(dividerColor2))
                (ctx.elm as DRAROVEL_PrintLayoutScale).DividerColor2Str = dividerColor2;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(font))
                (ctx.elm as DRAROVEL_PrintLayoutScale).FontStr = font;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fontSize))
                (ctx.elm as DRAROVEL_PrintLayoutScale).FontSizeStr = fontSize;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fontColor))
                (ctx.elm as DRAROVEL_PrintLayoutScale).FontColorStr = fontColor;
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        internal static void addNorthArrow(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, IGIS_PrintableControl control, double scale, String style, String color1, String color2, String path)
        {
            ctx.elm = new DRAROVEL_PrintLayoutNorthArrow(location, control, scale, index);
            if (!LorlaRel.RTL.__Global.IsStringEmpty(style))
                (ctx.elm as DRAROVEL_PrintLayoutNorthArrow).StyleStr = style;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(color1))
                (ctx.elm as DRAROVEL_PrintLayoutNorthArrow).Color1Str = color1;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(color2))
                (ctx.elm as DRAROVEL_PrintLayoutNorthArrow).Color2Str = color2;
            if (!LorlaRel.RTL.__Global.IsStringEmpty(path))
                (ctx.elm as DRAROVEL_PrintLayoutNorthArrow).PathStr = path;
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     // Only when a handler is present is the north arrow image path made absolute
                     // against the template file's folder; without one, the written path is kept,
                     // so saving keeps it relative.
                     if (!LorlaRel.RTL.__Global.IsStringEmpty(path)) 
                         (ctx.elm as DRAROVEL_PrintLayoutNorthArrow).PathStr = __Global.GetPathAbsolute(__Global.GetFilePath(ctx.builder.FTemplate.TemplatePath), path);
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        /// <summary>
        /// Reads key LEGEND&lt;index&gt;; the scale is taken from the map with the same index, and
        /// is 0 if there is none.
        /// </summary>
        internal static bool readLegendIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("LEGEND%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            if ((ctx.builder.FRecreate) || (ctx.builder.FTemplate.get_GIS_Legend(index)!=null))
            {
                addControl(ref ctx, index, _loc, ctx.builder.FTemplate.get_GIS_Legend(index), DRAROVEL_PrintLayoutControlType.Legend, getScale(ref ctx, index));
            }
            return Result;
        }

        /// <summary>
        /// A legend is bound only when its index is within 1..GIS_LegendCount and the template has
        /// a legend there; otherwise a placeholder with no control and scale 0 keeps the position.
        /// </summary>
        internal static void readLegendXml(ref ProcessContext ctx)
         {  
            DRAROVEL_PrintLayoutLocation _loc;
            int _idx;

            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            if ((_idx > 0) && (_idx <= ctx.builder.FTemplate.GIS_LegendCount) && (ctx.builder.FTemplate.get_GIS_Legend(_idx) != null))
            {
                IGIS_PrintableControl _control ;
                // When the template legend has an empty InternalName, a copy is built for the
                // element and given back through FreeCopy in the finally block once the element
                // has been handled; otherwise the template's own legend is used.
                bool delc = LorlaRel.RTL.__Global.IsStringEmpty( ctx.builder.FTemplate.get_GIS_Legend( _idx ).InternalName );

                if ( delc == true )
                {
                    _control = ctx.builder.FTemplate.get_GIS_Legend(_idx).CreateCopy();
                }
                else
                {
                    _control = ctx.builder.FTemplate.get_GIS_Legend(_idx);
                }

              try
              {
                  addLegend(ref ctx, _idx, _loc, _control, getScale(ref ctx, _idx), getAttribute(ref ctx, "compactView"), getAttribute(ref ctx, "drawIconStyle"), getAttribute(ref ctx, "reverseOrder"), getAttribute(ref ctx, "font"), getAttribute(ref ctx, "fontSize"), getAttribute(ref ctx, "fontColor"));
              }
              finally
              {
                if ( delc == true )
                  ctx.builder.FTemplate.get_GIS_Legend(_idx).FreeCopy(_control);
              }
            }
            else
            {
                addControl(ref ctx, _idx, _loc, null, DRAROVEL_PrintLayoutControlType.Legend, 0);
            }
        }

        /// <summary>
        /// Reads key SCALE&lt;index&gt;, using the same gap and recreate rules as legends and the
        /// scale recorded by the map with the same index.
        /// </summary>
        internal static bool readScaleIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("SCALE%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            if ((ctx.builder.FRecreate) || (ctx.builder.FTemplate.get_GIS_Scale(index)!=null))
            {
                addControl(ref ctx, index, _loc, ctx.builder.FTemplate.get_GIS_Scale(index), DRAROVEL_PrintLayoutControlType.Scale, getScale(ref ctx, index));
            }
            return Result;
        }

        /// <summary>
        /// Same binding, copy and fallback rules as readLegendXml, but against the template's scale
        /// controls and the scale-specific attributes.
        /// </summary>
        internal static void readScaleXml(ref ProcessContext ctx)
         {
            DRAROVEL_PrintLayoutLocation _loc;
            int _idx;

            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            if ((_idx > 0) && (_idx <= ctx.builder.FTemplate.GIS_ScaleCount) && (ctx.builder.FTemplate.get_GIS_Scale(_idx) != null))
            {
                IGIS_PrintableControl _control;
                bool delc = LorlaRel.RTL.__Global.IsStringEmpty(ctx.builder.FTemplate.get_GIS_Scale(_idx ).InternalName);

                if (delc == true)
                {
                    _control = ctx.builder.FTemplate.get_GIS_Scale(_idx ).CreateCopy();
                }
                else
                {
                    _control = ctx.builder.FTemplate.get_GIS_Scale(_idx );
                }

                try
                {
                    addScale(ref ctx, _idx, _loc, _control, getScale(ref ctx, _idx), getAttribute(ref ctx, "dividers"), getAttribute(ref ctx, "dividerColor1"), getAttribute(ref ctx, "dividerColor2"), getAttribute(ref ctx, "font"), getAttribute(ref ctx, "fontSize"), getAttribute(ref ctx, "fontColor"));
                }
                finally
                {
                    if (delc == true)
                        ctx.builder.FTemplate.get_GIS_Scale(_idx ).FreeCopy(_control);
                }
            }
            else
            {
                addControl(ref ctx, _idx, _loc, null, DRAROVEL_PrintLayoutControlType.Scale, 0);
            }
        }

        /// <summary>
        /// Reads key NORTHARROW&lt;index&gt;; north arrows always get scale 0.
        /// </summary>
        internal static bool readNorthArrowIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("NORTHARROW%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            if ((ctx.builder.FRecreate) || (ctx.builder.FTemplate.get_GIS_NorthArrow(index)!=null))
            {
                addControl(ref ctx, index, _loc, ctx.builder.FTemplate.get_GIS_NorthArrow(index), DRAROVEL_PrintLayoutControlType.NorthArrow, 0);
            }
            return Result;
        }

        /// <summary>
        /// Same binding, copy and fallback rules as readLegendXml, with style, colour and image
        /// path attributes.
        /// </summary>
        internal static void readNorthArrowXml(ref ProcessContext ctx)
         {
            DRAROVEL_PrintLayoutLocation _loc;
            int _idx;

            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            if ((_idx > 0) && (_idx <= ctx.builder.FTemplate.GIS_NorthArrowCount) && (ctx.builder.FTemplate.get_GIS_NorthArrow(_idx) != null))
            {
                IGIS_PrintableControl _control ;
                bool delc = LorlaRel.RTL.__Global.IsStringEmpty(ctx.builder.FTemplate.get_GIS_NorthArrow(_idx ).InternalName);

                if (delc == true)
                {
                    _control = ctx.builder.FTemplate.get_GIS_NorthArrow(_idx ).CreateCopy();
                }
                else
                {
                    _control = ctx.builder.FTemplate.get_GIS_NorthArrow(_idx );
                }
                try
                {
                    addNorthArrow(ref ctx, _idx, _loc, _control, 0, getAttribute(ref ctx, "style"), getAttribute(ref ctx, "color1"), getAttribute(ref ctx, "color2"), getAttribute(ref ctx, "path"));
                }
                finally
                {
                    if (delc == true)
                        ctx.builder.FTemplate.get_GIS_NorthArrow(_idx ).FreeCopy(_control);
                }
            }
            else
            {
                addControl(ref ctx, _idx, _loc, null, DRAROVEL_PrintLayoutControlType.NorthArrow, 0);
            }
        }

        /// <summary>
        /// With a handler, the image path is resolved against the folder of the absolute template
        /// path, so the handler sees a full path; without one, the raw path is stored and
        /// SaveToFile keeps it as written.
        /// </summary>
        internal static void addGraphic(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, DRAROVEL_TemplateGraphic graphic, String path)
        {
             String tmp;
 
             if (ctx.builder.FElementEvent != null)
                 tmp = __Global.GetPathAbsolute(__Global.GetFilePath(__Global.GetPathAbsolute("", ctx.builder.FTemplate.TemplatePath)), path);
             else
                 tmp = path;

             ctx.elm = new DRAROVEL_PrintLayoutGraphic(location, graphic, tmp, index);
            applyXmlAttributes(ref ctx);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
                ctx.builder.FElements.Add(ctx.elm);
        }

        /// <summary>
        /// Reads key GRAPHIC&lt;index&gt;, where token 5 is the image path. The template's graphic
        /// object is attached only for an index within 1..GraphicCount that holds a graphic;
        /// otherwise the element gets none.
        /// </summary>
        internal static bool readGraphicIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("GRAPHIC%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            String _str;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            _str = getToken(ref ctx, 5);
            if ((index > 0) && (index <= ctx.builder.FTemplate.GraphicCount) && (ctx.builder.FTemplate.get_Graphic(index) != null))
            {
                addGraphic(ref ctx, index, _loc, ctx.builder.FTemplate.get_Graphic(index), _str);
            }
            else
            {
                addGraphic(ref ctx, index, _loc, null, _str);
            }
            return Result;
        }

        /// <summary>
        /// XML graphics follow the same index rule, reading their path from the path attribute.
        /// </summary>
        internal static void readGraphicXml(ref ProcessContext ctx)
        {
            int _idx;
            DRAROVEL_PrintLayoutLocation _loc;
            String _str;
            String _nam;

            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            _str = getAttribute(ref ctx, "path");
            _nam = getAttribute(ref ctx, "name");
            if ((_idx > 0) && (_idx <= ctx.builder.FTemplate.GraphicCount) && (ctx.builder.FTemplate.get_Graphic(_idx) != null))
            {
                addGraphic(ref ctx, _idx, _loc, ctx.builder.FTemplate.get_Graphic(_idx), _str);
            }
            else
            {
                addGraphic(ref ctx, _idx, _loc, null, _str);
            }
        }

        /// <summary>
        /// With a handler, the shown text is the template's own text for a positive index when that
        /// text is non-empty, empty for index -1, and otherwise the parsed text. Without a handler,
        /// the parsed text is always stored, so a saved template keeps its own wording.
        /// </summary>
        internal static void addText(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, String text, String font, DRAROVEL_FontStyle fontStyle, int fontSize, DRAROVEL_Color color, DRAROVEL_LabelAlignment alignment, DRAROVEL_Color bgColor, DRAROVEL_PrintLayoutWidth bgWidth)
        {

            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     String _str;
                     if ((index > 0) && (!(LorlaRel.RTL.__Global.IsStringEmpty(ctx.builder.FTemplate.get_Text(index)))))
                        _str = ctx.builder.FTemplate.get_Text(index);
                     else if (index == -1)
                        _str = "";
                     else
                        _str = text;

                     ctx.elm = new DRAROVEL_PrintLayoutText(location, _str, font, fontStyle, fontSize, color, alignment, bgColor, bgWidth, index);
                     applyXmlAttributes(ref ctx);
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                     { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
            {
                ctx.elm = new DRAROVEL_PrintLayoutText(location, text, font, fontStyle, fontSize, color, alignment, bgColor, bgWidth, index);
                applyXmlAttributes(ref ctx);
                ctx.builder.FElements.Add(ctx.elm);
            }
        }

        /// <summary>
        /// Reads key TEXT&lt;index&gt;. Tokens 1-4 are the location, 5 alignment (left), 6 colour
        /// (black), 7 font (Arial), 8 size (14), 9 style, 11 the text, 12 background colour (none)
        /// and 13 background width.
        /// </summary>
        internal static bool readTextIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("TEXT%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            DRAROVEL_LabelAlignment _align;
            DRAROVEL_Color _color;
            String _str;
            int _val;
            DRAROVEL_FontStyle _style;
            DRAROVEL_Color _bgcolor;
            DRAROVEL_PrintLayoutWidth _bgwidth;
            DRAROVEL_FontStyle defaultValue;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            _align = __Global.ParamAlignment(getToken(ref ctx, 5), DRAROVEL_LabelAlignment.LeftJustify);
            _color = __Global.ParamColor(getTokenOrNil(ref ctx, 6), DRAROVEL_Color.Black);
            _str = __Global.ParamString(getToken(ref ctx, 7), "Arial");
            _val = __Global.ParamInteger(getToken(ref ctx, 8), 14);
            String o = getToken(ref ctx, 9);
            defaultValue = default(DRAROVEL_FontStyle);
            _style = __Global.ParamFontStyle(o, defaultValue);
            // v is reused: after this line and the next it holds token 11, which becomes the
            // element's text.
            v = __Global.ParamString(getToken(ref ctx, 10), "DEFAULT");
            v = __Global.ParamString(getToken(ref ctx, 11), "");
            _bgcolor = __Global.ParamColor(getTokenOrNil(ref ctx, 12), DRAROVEL_Color.None);
            _bgwidth = readWidthIni(ref ctx, 13);
            addText(ref ctx, index, _loc, v, _str, _style, _val, _color, _align, _bgcolor, _bgwidth);
            return Result;
        }

        internal static void readTextXml(ref ProcessContext ctx)
         {
            int _idx;
            DRAROVEL_LabelAlignment _al;
            DRAROVEL_Color _col;
            String _str;
            String _s;
            int _val;
            DRAROVEL_FontStyle _style;
            DRAROVEL_Color _bgcolor;
            DRAROVEL_PrintLayoutWidth _bgwitdh;
            DRAROVEL_PrintLayoutLocation _loc;

            _idx = getNodeIndex(ref ctx);
            _loc = readLocationXml(ref ctx);
            _al = __Global.ParamAlignment(getAttribute(ref ctx, "alignment"), DRAROVEL_LabelAlignment.LeftJustify);
            _col = __Global.ParamColor(getAttributeOrNil(ref ctx, "color"), DRAROVEL_Color.Black);
            _str = __Global.ParamString(getAttribute(ref ctx, "font"), "Arial");
            _val = __Global.ParamInteger(getAttribute(ref ctx, "fontSize"), 14);
            
            String s2 = getAttribute(ref ctx, "fontStyle");
            DRAROVEL_FontStyle defaultValue = default(DRAROVEL_FontStyle);
            _style = __Global.ParamFontStyle(s2, defaultValue);

            // A missing text attribute gives an empty string.
            Object _v = LorlaRel.RTL.__Global.Unassigned();
            _v = ctx.node["text"];
            if (_v != LorlaRel.RTL.__Global.Unassigned())
                _s = __Global.ParamString(LorlaRel.RTL.__Global.VarToString(_v), "");
            else
                _s = "";
            _bgcolor = __Global.ParamColor(getAttributeOrNil(ref ctx, "bgColor"), DRAROVEL_Color.None);
            _bgwitdh = readWidthXml(ref ctx, getAttribute(ref ctx, "bgWidth"));
            addText(ref ctx, _idx, _loc, _s, _str, _style, _val, _col, _al, _bgcolor, _bgwitdh);
        }

        /// <summary>
        /// With a handler a true frame element is created; without one, a box with fill None and
        /// the given frame colour and width is stored in its place.
        /// </summary>
        internal static void addFrame(ref ProcessContext ctx, int index, DRAROVEL_PrintLayoutLocation location, DRAROVEL_Color color, DRAROVEL_PrintLayoutWidth width)
        {
            if (ctx.builder.FElementEvent != null)
            {
                ctx.elm = new DRAROVEL_PrintLayoutFrame(location, color, width, index);
                applyXmlAttributes(ref ctx);
                try
                {
                    ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                } finally
                {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                }
            }
            else
            {
                ctx.elm = new DRAROVEL_PrintLayoutBox(location, DRAROVEL_Color.None, color, width, index);
                applyXmlAttributes(ref ctx);
                ctx.builder.FElements.Add(ctx.elm);
            }
        }

        /// <summary>
        /// Reads key FRAME&lt;index&gt;, where token 5 is the colour (black) and token 6 the width.
        /// A zero pixel width is raised to 1, so every frame has a visible outline.
        /// </summary>
        internal static bool readFrameIni(ref ProcessContext ctx, int index)
        {
            String v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("FRAME%d", new Object[] {index})), "");
            DRAROVEL_PrintLayoutLocation _loc;
            DRAROVEL_Color _col;
            DRAROVEL_PrintLayoutWidth _width;
            bool Result;

            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
            {
                Result = false;
                return Result;
            }
            Result = true;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            _col = __Global.ParamColor(getTokenOrNil(ref ctx, 5), DRAROVEL_Color.Black);
            _width = readWidthIni(ref ctx, 6);
            if (_width.Width == 0)
                _width.Width = 1;
            addFrame(ref ctx, index, _loc, _col, _width);
            return Result;
        }

        /// <summary>
        /// XML frames take color and width attributes, have the same 1 px minimum and are passed
        /// index 0.
        /// </summary>
        internal static void readFrameXml(ref ProcessContext ctx)
         {
            DRAROVEL_PrintLayoutLocation _loc;
            DRAROVEL_Color _col;
            DRAROVEL_PrintLayoutWidth _width;

            _loc = readLocationXml(ref ctx);
            _col = __Global.ParamColor(getAttributeOrNil(ref ctx, "color"), DRAROVEL_Color.Black);
            _width = readWidthXml(ref ctx, getAttribute(ref ctx, "width"));
            if (_width.Width == 0)
                _width.Width = 1;
            addFrame(ref ctx, 0, _loc, _col, _width);
        }

        /// <summary>
        /// The page goes to the handler and is freed, or it replaces FPage after the old page is
        /// freed; it is never added to FElements.
        /// </summary>
        internal static void setPage(ref ProcessContext ctx, DRAROVEL_PrintLayoutLocation location, DRAROVEL_PrintLayoutWidth pageWidth, DRAROVEL_PrintLayoutWidth pageHeight)
        {
            ctx.elm = new DRAROVEL_PrintLayoutPage(location, pageWidth, pageHeight);
            if (ctx.builder.FElementEvent != null)
            {
                 try
                 {
                     ctx.builder.FElementEvent(ctx.builder, ctx.elm);
                 } finally
                 {
                    { object __o = ctx.elm; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.elm = (DRAROVEL_PrintLayoutElement)__o; }
                 }
            }
            else
            {
                { object __o = ctx.builder.FPage; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.builder.FPage = (DRAROVEL_PrintLayoutElement)__o; }
                ctx.builder.FPage = ctx.elm;
            }
        }

        /// <summary>
        /// Reads key PAGESIZE. Tokens 1-4 give the location, while tokens 1 and 2 are read a second
        /// time as page width and height. A missing key leaves the page unset.
        /// </summary>
        internal static void readPageIni(ref ProcessContext ctx)
        {
            DRAROVEL_PrintLayoutWidth _pagewidth;
            DRAROVEL_PrintLayoutWidth _pageheight;
            DRAROVEL_PrintLayoutLocation _loc;

            String v = ctx.oConfig.ReadString("PAGESIZE", "");
            if (LorlaRel.RTL.__Global.IsStringEmpty(v))
                return;
            ctx.tkn.ExecuteEx(v);
            _loc = readLocationIni(ref ctx);
            _pagewidth = readWidthIni(ref ctx, 1);
            _pageheight = readWidthIni(ref ctx, 2);
            setPage(ref ctx, _loc, _pagewidth, _pageheight);
        }

        internal static void readPageXml(ref ProcessContext ctx)
        {
            DRAROVEL_PrintLayoutWidth _pagewidth;
            DRAROVEL_PrintLayoutWidth _pageheight;
            DRAROVEL_PrintLayoutLocation _loc;

            _loc = readLocationXml(ref ctx);
            _pagewidth = readWidthXml(ref ctx, getAttribute(ref ctx, "width"));
            _pageheight = readWidthXml(ref ctx, getAttribute(ref ctx, "height"));
            setPage(ref ctx, _loc, _pagewidth, _pageheight);
        }

        /// <summary>
        /// Copies token 11 of each TEXT&lt;i&gt; entry into the template's text list at index i,
        /// skipping entries with fewer than 11 tokens and stopping at the first missing key.
        /// </summary>
        internal static void readTextsIni(ref ProcessContext ctx)
         {
            int i;
            String v;
            String _s;
            {
                int _loop_to68 = 999;
                for ( i = 1; i <= _loop_to68; i++)
                {
                    v = ctx.oConfig.ReadString((LorlaRel.RTL.__Global.Format("TEXT%d", new Object[] {i})), "");
                    if (LorlaRel.RTL.__Global.IsStringEmpty(v))
                        break;
                    ctx.tkn.ExecuteEx(v);
                    if (ctx.tkn.Result.Count >= 11)
                    {
                        _s = ((ctx.tkn.Result)[10]);
                        ctx.builder.FTemplate.set_Text(i, _s);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the template text into an in-memory INI config, reads the page, and then reads
        /// each element kind in a fixed order. Maps come before legends and scales so their scales
        /// are recorded first, and element order follows kind, not position in the file. The config
        /// is freed in the finally block.
        /// </summary>
        internal static void processIni(ref ProcessContext ctx)
        {
            int i;
            ctx.oConfig = new DRAROVEL_ConfigIni(null, "");
            try
            {
                LorlaRel.RTL.TStringList ts = new LorlaRel.RTL.TStringList ();
                try
                {
                    ts.Text = ctx.builder.FTemplate.TemplateText;
                    ctx.oConfig.SetStrings(ts);
                }
                finally
                {
                    { object __o = ts; LorlaRel.RTL.__Global.FreeObject(ref __o); ts = (LorlaRel.RTL.TStringList)__o; }
                }

                // All keys are looked up in this single section; keys in other sections are
                // ignored.
                ctx.oConfig.Section = "LorlaRel PrintTemplate";
                readPageIni(ref ctx);
                // Page-only mode returns here; the finally block still frees the config.
                if (ctx.page_only)
                    return;
                {
                    // Each loop reads numbers 1..999 and stops at the first missing number, so
                    // entries after a gap are never read.
                    int _loop_to133 = 999;
                    for ( i = 1; i <= _loop_to133; i++)
                        if (!(readBoxIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to134 = 999;
                    for ( i = 1; i <= _loop_to134; i++)
                        if (!(readMapIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to135 = 999;
                    for ( i = 1; i <= _loop_to135; i++)
                        if (!(readLegendIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to136 = 999;
                    for ( i = 1; i <= _loop_to136; i++)
                        if (!(readScaleIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to137 = 999;
                    for ( i = 1; i <= _loop_to137; i++)
                        if (!(readNorthArrowIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to138 = 999;
                    for ( i = 1; i <= _loop_to138; i++)
                        if (!(readGraphicIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to139 = 999;
                    for ( i = 1; i <= _loop_to139; i++)
                        if (!(readTextIni(ref ctx, i)))
                            break;
                }
                {
                    int _loop_to140 = 999;
                    for ( i = 1; i <= _loop_to140; i++)
                        if (!(readFrameIni(ref ctx, i)))
                            break;
                }
            }
            finally
            {
                { object __o = ctx.oConfig; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.oConfig = (DRAROVEL_Config)__o; }
            }
        }

        /// <summary>
        /// Any occurrence of "&lt;?xml" anywhere in the template text selects the XML parser.
        /// </summary>
        internal static bool isXmlTemplate(ref ProcessContext ctx)
        {
            bool Result = (LorlaRel.RTL.__Global.Pos("<?xml", ctx.builder.FTemplate.TemplateText)) >= 0;
            return Result;
        }

        /// <summary>
        /// Loads the text into an XML config and selects the PrintTemplate node. Page-only mode
        /// reads only the first PAGESIZE child. Otherwise a first pass handles MAP nodes alone
        /// (init = true), and a second pass handles every known node in document order, so drawing
        /// order follows the file. Node names must match exactly in upper case; unknown nodes are
        /// skipped.
        /// </summary>
        internal static void processXml(ref ProcessContext ctx)
        {
            int i;
            ctx.oConfig = new DRAROVEL_ConfigXml(null, "");
            try
            {
                LorlaRel.RTL.TStringList ts = new LorlaRel.RTL.TStringList ();
                try
                {
                    ts.Text = ctx.builder.FTemplate.TemplateText;
                    ctx.oConfig.SetStrings(ts);
                }
                finally
                {
                    { object __o = ts; LorlaRel.RTL.__Global.FreeObject(ref __o); ts = (LorlaRel.RTL.TStringList)__o; }
                }

                (ctx.oConfig as DRAROVEL_ConfigXml).IniObj.SetActiveNode( "PrintTemplate");
                var root = (ctx.oConfig as DRAROVEL_ConfigXml).IniObj.ActiveNode;
                int _loop_to_240 = 0;

                if (ctx.page_only)
                {
                   
                    // A missing or empty child list gives a count of 0, so the loop body never
                    // runs.
                    _loop_to_240 = ( (root.ChildNodes != null&&root.ChildNodes.Count>0)? root.ChildNodes.Count:0)  ;
                    for ( i = 0; i < _loop_to_240; i++)
                        {
                            ctx.node = root.ChildNodes[i];
                            if (ctx.node.NodeName == "PAGESIZE")
                            {

                                readPageXml(ref ctx);
                                break;

                            }
                            
                        }
                 
                    return;
                }
                _loop_to_240 = ( (root.ChildNodes != null&&root.ChildNodes.Count>0)? root.ChildNodes.Count:0)  ;
                for ( i = 0; i < _loop_to_240; i++)
                    {
                        ctx.node = root.ChildNodes[i];
                        if (ctx.node.NodeName == "MAP")
                        {
                            // The first pass records every map's scale and extent through
                            // InitElementEvent before any legend or scale is read, even when those
                            // come earlier in the file.
                            readMapXml(ref ctx, true);

                        }
                        
                    }
                

                _loop_to_240 = ( (root.ChildNodes != null&&root.ChildNodes.Count>0)? root.ChildNodes.Count:0)  ;
                for ( i = 0; i < _loop_to_240; i++)
                    {
                        ctx.node = root.ChildNodes[i];
                        if (ctx.node.NodeName == "PAGESIZE")
                        {
                            readPageXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "GRAPHIC")
                        {
                            readGraphicXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "TEXT")
                        {
                            readTextXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "BOX")
                        {
                            readBoxXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "FRAME")
                        {
                            readFrameXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "MAP")
                        {
                            // Each map is read a second time as a normal element, and its scale
                            // and extent are recorded again, overwriting the first-pass values.
                            readMapXml(ref ctx, false);

                        }
                        else if (ctx.node.NodeName == "LEGEND")
                        {
                            readLegendXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "SCALE")
                        {
                            readScaleXml(ref ctx);

                        }
                        else if (ctx.node.NodeName == "NORTHARROW")
                        {
                            readNorthArrowXml(ref ctx);

                        }
                        
                    }
            }
            finally
            {
                { object __o = ctx.oConfig; LorlaRel.RTL.__Global.FreeObject(ref __o); ctx.oConfig = (DRAROVEL_Config)__o; }
            }
        }
    }
}
