/*
 * Draws one print-layout element on a WinForms design surface and maps mouse clicks to elements.
 * Paint turns the element's bounds into a normalized PaintState. It then draws a
 * printer-simulation outline, or dispatches on the layout element's type to a static helper that
 * either draws directly or asks a draw-event subscriber to render a bitmap. For maps, legends and
 * north arrows, that bitmap is resized to screen pixels and cached per element, keyed by template
 * index and size. A click enters through ResolveMouseDown and MouseDown and reaches onMouseDown,
 * which uses resolveMouseDown to pick the element with the nearest border, raises its click event
 * and records the click position. ControlParent and Template must be set before painting,
 * invalidating or resolving clicks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///   Page layout printer resize element.
    /// </summary>
    public class T_ResizeElement : DRAROVEL_BaseObjectDisposable
    {
          
        # region Private

            /// <summary>
            /// Bounds are stored as raw ints and Width or Height may be negative; Paint normalizes
            /// them with Min and Abs, while the hit test and CalculateDistance use them as stored.
            /// </summary>
            internal int         leftField = 0;
            internal int         topField = 0;
            internal int         widthField = 0;
            internal int         heightField = 0;
            /// <summary>
            /// Cleared by resolveMouseDown while its lookup runs and set back in its finally block.
            /// </summary>
            internal bool        enabledField = true ;
            /// <summary>
            /// Shown only in printer simulation mode, centered in the bounds by paintPrinter.
            /// </summary>
            internal string      textField = "" ;
            /// <summary>
            /// Backing delegates for the custom event accessors below; Delegate.Remove yields null
            /// again once the last handler is removed.
            /// </summary>
            internal T_BoundsChangeEvent
                                boundsChangeEvent = null;
            internal T_BoundsChangeExEvent
                                boundsChangeExEvent = null;
            /// <summary>
            /// Parent surface that supplies SizeRatio for painting, ElementAtPos for click lookup
            /// and Repaint for Invalidate.
            /// </summary>
            internal T_ControlPrintTemplate
                                printTemplateField;
            internal EventHandler clickEvent = null;
            /// <summary>
            /// Together with the cached bitmap's width and height this forms the cache key: a
            /// stored image is reused only when both the template index and the current screen size
            /// match.
            /// </summary>
            internal int         cachedIndex = 0;
            /// <summary>
            /// Screen-size rendering of the last map, legend or north arrow content, freed in
            /// Dispose, in InvalidateCache, or when a new render replaces it.
            /// </summary>
            internal Bitmap      cachedImage = null;
            /// <summary>
            /// Queried by the paint helpers for the map, legend, scale, north arrow or text slot at
            /// the element's Index.
            /// </summary>
            internal DRAROVEL_TemplatePrint
                                printTemplate = null;
            /// <summary>
            /// Subscribed by the host to render map content into a bitmap; paintMap draws a white
            /// block while it is null.
            /// </summary>
            internal T_DrawMapEvent
                                drawMapEvent = null;
            /// <summary>
            /// Shared by legend, scale and north arrow painting; the handler draws into the
            /// DRAROVEL_Bitmap carried by its arguments.
            /// </summary>
            internal T_DrawControlEvent
                                drawControlEvent = null;
            /// <summary>
            /// Called by paintGraphic with the live paint Graphics, so the handler draws straight
            /// on screen instead of into a bitmap.
            /// </summary>
            internal T_DrawGraphicEvent
                                drawGraphicEvent = null;
            /// <summary>
            /// (-1,-1) marks that no click is recorded; ResetMouseClickPos restores it, and
            /// SetMouseClickPos stores coordinates relative to the element's top-left corner.
            /// </summary>
            internal System.Drawing.Point
                                mouseClickPos = new System.Drawing.Point(-1,-1);

        # endregion
        #region INTERNAL

        /// <summary>
        /// State of the mouse down lookup.
        /// </summary>
        internal struct MouseDownState
        {
            /// <summary>
            /// Absolute point being looked up, in the same coordinate space as Left and Top.
            /// </summary>
            public int x;
            public int y;
            /// <summary>
            /// Element that received the click; its ControlParent serves the position lookup at
            /// every recursion level.
            /// </summary>
            public T_ResizeElement owner;
        }

        /// <summary>
        /// State of the element painting.
        /// </summary>
        internal struct PaintState
        {
            /// <summary>
            /// Passed by ref through every paint helper, so one struct carries the paint arguments,
            /// the normalized rectangle and the ratio without being copied.
            /// </summary>
            public PaintEventArgs _e;
            /// <summary>
            /// x, y, w and h are the normalized screen bounds, with w and h never negative.
            /// </summary>
            public int x;
            public int y;
            public int w;
            public int h;
            public T_ResizeElement owner;
            /// <summary>
            /// Stays null in printer simulation mode, where Paint returns before assigning it.
            /// </summary>
            public DRAROVEL_PrintLayoutElement elm;
            /// <summary>
            /// Parent's SizeRatio: bitmap request sizes are divided by it, and frame widths and
            /// font sizes are multiplied by it.
            /// </summary>
            public double ratio;
        }

        /// <summary>
        /// Layout element this control stands for; its ElementType selects the paint helper and its
        /// Index selects the template slot and the cache entry.
        /// </summary>
        public DRAROVEL_PrintLayoutElement UserData = null;

        /// <summary>
        /// Implementation of on mouse down event.
        /// </summary>
        internal void onMouseDown(int _x, int _y)
        {
            T_ResizeElement res;
            int dist;
            MouseDownState state = new MouseDownState();
            state.owner = this;
            dist = 0;
            // The lookup runs only for elements bound to a layout element; otherwise the click is
            // ignored and no position is recorded.
            if (UserData != null)
            {
                state.x = _x;
                state.y = _y;
                // The result may be this element or another one found at the same point through
                // the parent.
                res = resolveMouseDown(ref state, this, ref dist);
                if (res != null)
                {
                    // The click handler fires on the resolved element, with that element as
                    // sender, before its click position is updated.
                    if (res.clickEvent != null)
                        res.clickEvent(res, new EventArgs());

                    // Stored relative to the resolved element: a click at 120,80 on an element at
                    // 100,50 records 20,30.
                    res.SetMouseClickPos(_x - res.Left, _y - res.Top);
                }
            }
        }

        /// <summary>
        /// Paint the element.
        /// </summary>
        /// <param name="_e">
        /// <see cref="System.Windows.Forms.PaintEventArgs"/>
        ///  instance containing the event data.
        /// </param>
        protected internal void Paint( PaintEventArgs _e )
        {
            // State is filled before the PaintDisabled check, so a disabled paint returns with
            // nothing drawn.
            PaintState state = new PaintState();
            state._e = _e;
            state.owner = this;

            if ( __Global.Settings.PaintDisabled ) return ;
        
            state.ratio = ControlParent.SizeRatio;

            // Normalizes a negatively sized element: Left 50 with Width -20 gives x 30 and w 20.
            state.x = RTL.__Global.Min( Left, Left + Width ) ;
            state.y = RTL.__Global.Min( Top, Top + Height ) ;
            state.w = RTL.__Global.Abs( Width ) ;
            state.h = RTL.__Global.Abs( Height ) ;

            // Simulation mode draws only the outline and Text, without reading UserData or the
            // template.
            if ( __Global.Settings.PrinterSimulation ) // printer simulation mode
            {
                paintPrinter( ref state ) ;
                return ;
            }

            state.elm = UserData;

            // Element types not listed in this chain draw nothing.
            if       ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Map       )
                paintMap       ( ref state );
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Box       )
                paintBox       ( ref state );
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Legend    )
                paintLegend    ( ref state );
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Scale     )
                paintScale     ( ref state );
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.NorthArrow)
                paintNorthArrow( ref state );
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Graphic   )
                paintGraphic   ( ref state );   
            else if  ( state.elm.ElementType == DRAROVEL_PrintLayoutElementType.Text      )
                paintText      ( ref state );
        }

        /// <summary>
        /// Handles mouse down event.
        /// </summary>
        protected internal void MouseDown( MouseEventArgs _e )
        {
            // Only the left button selects; other buttons are dropped before any lookup.
            if (_e.Button != MouseButtons.Left)
                return;

            // Turns the element-relative point back into absolute layout coordinates, the space
            // used by resolveMouseDown and CalculateDistance.
            onMouseDown(Left + _e.X, Top + _e.Y);
            Internal.T_InputCheck.Run();
        }
        #endregion

        /// <summary>
        /// Object constructor.
        /// </summary>
        public T_ResizeElement(
        ) : base(
        )
        {
          Internal.T_ComponentCheck.Run();
        }

        /// <summary>
        /// Dispose object.
        /// </summary>
        public override void Dispose()
        {
            // FreeObject takes an object by ref, so the bitmap field goes through a local and is
            // assigned back from it before the base class is disposed.
            object obj = cachedImage;
            RTL.__Global.FreeObject(ref obj);
            cachedImage = (Bitmap)obj;
            base.Dispose();
        }

        /// <summary>
        /// Reset position of a last mouse click.
        /// </summary>
        public void ResetMouseClickPos(
        )
        {
            mouseClickPos = RTL.__Global.Point(-1, -1);
        }         

        /// <summary>
        /// Set position of the mouse click.
        /// </summary>
        /// <param name="_x">
        /// relative X coord.
        /// </param>
        /// <param name="_y">
        /// relative Y coord.
        /// </param>
        public void SetMouseClickPos(
            int _x,
            int _y
        )
        {
            mouseClickPos = RTL.__Global.Point(_x, _y);
        }         

        /// <summary>
        /// Deletes prepared image. Cache should be invalidated when content
        /// is changed.
        /// </summary>
        public void InvalidateCache(
        )
        {
            // Freeing the cached rendering makes the next paint of a map, legend or north arrow
            // element call its draw handler again; a repaint is then requested from the parent.
            object obj = cachedImage;
            RTL.__Global.FreeObject(ref obj);
            cachedImage = (Bitmap)obj;
            Invalidate();
        }         

        /// <summary>
        /// Invalidate the control.
        /// </summary>
        public void Invalidate(
        )
        {
            // Repaints through the parent, so ControlParent must be set.
            printTemplateField.Repaint();
        }         

        /// <summary>
        /// Handles the mouse down if the mouse position lies within the element.
        /// </summary>
        public void ResolveMouseDown(
            MouseEventArgs _e,
            ref Boolean    _handled
        )
        {
            // Reset first, so callers see false whenever the point lies outside the element.
            _handled = false;

            // Half-open test: with Left 10 and Width 100, X from 10 to 109 hits and 110 misses; a
            // negative Width or Height makes every point miss.
            if ( _e.X >= this.Left && _e.X < this.Left + this.Width &&
                 _e.Y >= this.Top  && _e.Y < this.Top  + this.Height
                )
            {
                // Forwards the event with coordinates relative to the element; MouseDown adds Left
                // and Top back before the lookup.
                MouseDown( new MouseEventArgs(
                                 _e.Button,
                                 _e.Clicks,
                                 _e.X - this.Left,
                                 _e.Y - this.Top,
                                 _e.Delta
                               )
                               );
                _handled = true;
            }
        }


        /// <summary>
        /// Get the distance of the mouse position to nearest element border.
        /// </summary>
        public int CalculateDistance(
            int _x,
            int _y
        )
        {
            // Smallest of the four distances to the lines through the edges. For Left 10, Top 20,
            // Width 100, Height 50 and point 15,60 these are 5, 40, 95 and 10, giving 5. Points
            // outside the element also get a value.
            int res = RTL.__Global.Min( RTL.__Global.Min( RTL.__Global.Abs( _x - this.Left ),
                                                          RTL.__Global.Abs( _y - this.Top)
                                                        ),
                                        RTL.__Global.Min( RTL.__Global.Abs( this.Left + this.Width  - _x ),
                                                          RTL.__Global.Abs( this.Top  + this.Height - _y )
                                                        )
                                      );

            return res;
        }
       
        /// <summary>
        /// Element left position.
        /// </summary>
        public int Left
        {
            // Plain field access: a new position or size neither repaints nor clears the cached
            // image, and a changed size only makes the paint helpers' size check miss the cache.
            get {
                return leftField;
            }
            set
            {
                leftField = value;
            }
        } 

        /// <summary>
        /// Element top position.
        /// </summary>
        public int Top
        {
            get {
                return topField;
            }
            set
            {
                topField = value;
            }
        } 

        /// <summary>
        /// Element width.
        /// </summary>
        public int Width
        {
            get {
                return widthField;
            }
            set
            {
                widthField = value;
            }
        } 

        /// <summary>
        /// Element height.
        /// </summary>
        public int Height
        {
            get {
                return heightField;
            }
            set
            {
                heightField = value;
            }
        } 

        /// <summary>
        /// Element enabled state.
        /// </summary>
        public bool Enabled
        {
            get {
                return enabledField;
            }
            set
            {
                enabledField = value;
            }
        } 

        /// <summary>
        /// Element text.
        /// </summary>
        public string Text
        {
            get {
                return textField;
            }
            set
            {
                textField = value;
            }
        } 

        /// <summary>
        /// Parent print template.
        /// </summary>
        public T_ControlPrintTemplate ControlParent
        {
            get {
                return printTemplateField;
            }
            set
            {
                printTemplateField = value;
            }
        } 

        /// <summary>
        /// Inner print template
        /// </summary>
        public DRAROVEL_TemplatePrint Template
        {
            get {
                return printTemplate;
            }
            set
            {
                printTemplate = value;
            }
        } 

        /// <summary>
        /// Position of last mouse click.
        /// </summary>
        public System.Drawing.Point MouseClickPos
        {
            get {
                return mouseClickPos;
            }
        }         

        /// <summary>
        /// Specifies the event that changes element's bounds.
        /// </summary>
        public event T_BoundsChangeEvent RealBoundsChangeEvent
        {
           // The custom accessors keep handlers in the internal fields, which the paint and click
           // code invoke directly; Combine appends, so handlers run in subscription order.
           add
           {
             boundsChangeEvent = Delegate.Combine( boundsChangeEvent,
                                                   value
                                                 ) as T_BoundsChangeEvent;
           }
           remove
           {
             boundsChangeEvent = Delegate.Remove( boundsChangeEvent,
                                                  value
                                                ) as T_BoundsChangeEvent;
           }
        }

        /// <summary>
        /// Specifies the event that changes element's bounds.
        /// </summary>
        public event T_BoundsChangeExEvent RealBoundsChangeExEvent
        {
           add
           {
             boundsChangeExEvent = Delegate.Combine( boundsChangeExEvent,
                                                     value
                                                   ) as T_BoundsChangeExEvent;
           }
           remove
           {
             boundsChangeExEvent = Delegate.Remove( boundsChangeExEvent,
                                                    value
                                                  ) as T_BoundsChangeExEvent;
           }
        }

        /// <summary>
        /// Specifies the event that performs map drawing.
        /// </summary>
        public event T_DrawMapEvent DrawMapEvent
        {
           add
           {
             drawMapEvent = Delegate.Combine( drawMapEvent,
                                              value
                                            ) as T_DrawMapEvent;
           }
           remove
           {
             drawMapEvent = Delegate.Remove( drawMapEvent,
                                             value
                                           ) as T_DrawMapEvent;
           }
        }

        /// <summary>
        /// Specifies the event that performs control drawing.
        /// </summary>
        public event T_DrawControlEvent DrawControlEvent
        {
           add
           {
             drawControlEvent = Delegate.Combine( drawControlEvent,
                                                  value
                                                ) as T_DrawControlEvent;
           }
           remove
           {
             drawControlEvent = Delegate.Remove( drawControlEvent,
                                                 value
                                               ) as T_DrawControlEvent;
           }
        }

        /// <summary>
        /// Specifies the event that performs custom graphic drawing.
        /// </summary>
        public event T_DrawGraphicEvent DrawGraphicEvent
        {
           add
           {
             drawGraphicEvent = Delegate.Combine( drawGraphicEvent,
                                                  value
                                                ) as T_DrawGraphicEvent;
           }
           remove
           {
             drawGraphicEvent = Delegate.Remove( drawGraphicEvent,
                                                 value
                                               ) as T_DrawGraphicEvent;
           }
        }
     
        /// <summary>
        /// Specifies the event that responds to the mouse click on object.
        /// </summary>
        public event EventHandler ClickEvent
        {
           // Invoked by onMouseDown on whichever element the lookup resolves, with that element as
           // sender and empty EventArgs.
           add
           {
             clickEvent = Delegate.Combine( clickEvent, value ) as EventHandler;
           }
           remove
           {
             clickEvent = Delegate.Remove( clickEvent, value ) as EventHandler;
           }
        }
	
        /// <summary>
        /// Resolves the mouse down event to find the element.
        /// </summary>
        /// <param name="_state">
        /// mouse position and the element that received the event.
        /// </param>
        /// <param name="_elem">
        /// element to start the lookup.
        /// </param>
        /// <param name="_dist">
        /// mouse distance to the element.
        /// </param>
        internal static T_ResizeElement resolveMouseDown(
           ref MouseDownState _state, T_ResizeElement _elem, ref int _dist
        )
        {
            T_ResizeElement res;
            int distg;
            int disti = 0;
            T_ResizeElement resg = _elem;
            _dist = -1;
            // A null start element returns null and leaves _dist at -1.
            if (resg != null)
            {
                // Distance from the click to this element's nearest border line, the value a
                // nested candidate has to beat.
                distg = _elem.CalculateDistance(_state.x, _state.y);

                // The element stays disabled during the parent lookup and the deeper recursion;
                // the finally block restores it even if the lookup throws.
                _elem.Enabled = false;
                try
                {
                    // Every level asks the original owner's parent, always with the original
                    // point.
                    res = _state.owner.ControlParent.ElementAtPos(_state.x, _state.y);
                    if (res != null)
                    {
                        // Recursion ends at the level where ElementAtPos returns null.
                        res = resolveMouseDown(ref _state, res, ref disti);
                        // Example: this element's border is 3 away and the nested result's is 1,
                        // so the nested element wins and _dist becomes 1; at 3 or more this
                        // element is kept with _dist 3, so a tie keeps this element.
                        if (disti < distg)
                        {
                            resg = res;
                            _dist = disti;
                        }
                        else
                        {
                            _dist = distg;
                        }
                    }
                    else
                    {
                        _dist = distg;
                    }
                }
                finally
                {
                    _elem.Enabled = true;
                }
            }
            return resg;
        }

        /// <summary>
        /// Draws a selected nondefined element frame.
        /// </summary>
        internal static void drawSelectedFrame(ref PaintState _ctx)
        {
            // Dashed outline with 2 units drawn and 3 skipped, in multiples of the 1-pixel pen
            // width, used wherever the content leaves the bounds unmarked, such as an unfilled box
            // or a text element without background.
            using (var pen = new System.Drawing.Pen(Color.Black, 1))
            {
                pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;

                float[] dashValues = new[] { 2f, 3 };

                pen.DashPattern = dashValues;

                _ctx._e.Graphics.DrawRectangle(pen, _ctx.x, _ctx.y, _ctx.w, _ctx.h);
            }
        }

        /// <summary>
        /// Draws a text on the nondefined element.
        /// </summary>
        internal static void drawTextString(
           ref PaintState _ctx, string _txt
        )
        {
            // Fixed 8-point Arial, centered both ways on a single line; used for the simulation
            // text and the placeholder of an undrawn graphic.
            using (var font = new System.Drawing.Font("Arial", 8))
            using (var brush = new SolidBrush(SystemColors.WindowText))
            using (StringFormat sf = new StringFormat())
            {
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.FormatFlags |= StringFormatFlags.NoWrap;

                _ctx._e.Graphics.DrawString(_txt, font, brush, new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h), sf);
            }
        }

        /// <summary>
        /// Draws a printer simulation element.
        /// </summary>
        internal static void   paintPrinter(ref PaintState _ctx)
        {
            // Gray 1-pixel outline; GDI+ DrawRectangle spans w+1 by h+1 pixels, one more to the
            // right and bottom than a fill of the same rectangle.
            using (var pen = new System.Drawing.Pen(new SolidBrush(Color.Gray), 1))
                _ctx._e.Graphics.DrawRectangle(pen, _ctx.x, _ctx.y, _ctx.w, _ctx.h);

            drawTextString(ref _ctx, _ctx.owner.Text);
        }

        /// <summary>
        /// Draws an undefined element.
        /// </summary>
        internal static  void   fillWhiteAndFrame(ref PaintState _ctx)
        {
            // Fallback for content that cannot be drawn; the white outline also covers the extra
            // right and bottom pixel the fill leaves out, blanking the whole outlined area.
            using (var brush = new SolidBrush(Color.White))
            using (var pen = new System.Drawing.Pen(Color.White, 1))
            {
                _ctx._e.Graphics.FillRectangle(brush, _ctx.x, _ctx.y, _ctx.w, _ctx.h);
                _ctx._e.Graphics.DrawRectangle(pen, _ctx.x, _ctx.y, _ctx.w, _ctx.h);
            }
        }

        /// <summary>
        /// Draws a map.
        /// </summary>
        internal static void   paintMap(ref PaintState _ctx)
        {
            // Falls back when the template holds nothing at this index or no DrawMapEvent handler
            // is subscribed.
            if (_ctx.owner.Template[_ctx.elm.Index] == null ||
                _ctx.owner.drawMapEvent == null)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            // Elements under 5 pixels in either direction are not rendered.
            if (_ctx.w < 5 ||
                _ctx.h < 5)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            System.Drawing.Rectangle rct = new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h);

            // Cache hit needs the same template index and the same screen size as the stored
            // bitmap; a resize or InvalidateCache forces a new render.
            if (_ctx.owner.cachedImage != null &&
                _ctx.owner.cachedIndex == _ctx.elm.Index &&
                _ctx.w == _ctx.owner.cachedImage.Width &&
                _ctx.h == _ctx.owner.cachedImage.Height)
            {
                _ctx._e.Graphics.DrawImage(_ctx.owner.cachedImage, rct);
            }
            else
            {
                // Request size in device pixels is w times DpiX/96 divided by ratio: w 200 at 96
                // dpi with ratio 0.5 asks for 400. Width and height both use DpiX.
                T_DrawMapEventArgs e = new T_DrawMapEventArgs(
                    _ctx.elm, (int)RTL.__Global.RoundS(_ctx.w * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio),
                    (int)RTL.__Global.RoundS(_ctx.h * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio)
                );
                _ctx.owner.drawMapEvent(_ctx.owner, e);

                if (e.Bitmap != null)
                {
                    // The handler's bitmap is resampled to exactly w by h, so a later paint at the
                    // same size matches the cache.
                    Bitmap bmp = new Bitmap(e.Bitmap, new System.Drawing.Size(_ctx.w, _ctx.h));
                    _ctx._e.Graphics.DrawImage(bmp, rct);

                    // The old cached bitmap is freed before the new copy takes its place, and the
                    // index is recorded with it.
                    object obj = _ctx.owner.cachedImage;
                    RTL.__Global.FreeObject(ref obj);
                    _ctx.owner.cachedImage = (Bitmap)obj;
                    _ctx.owner.cachedImage = bmp;
                    _ctx.owner.cachedIndex = _ctx.elm.Index;
                }
                else
                    fillWhiteAndFrame(ref _ctx);
            }

            // The dashed frame goes over the map, cached or fresh, when the template does not use
            // the viewer color for this index.
            if (_ctx.owner.Template.get_GIS_UseViewerColor(_ctx.elm.Index) == false)
                drawSelectedFrame(ref _ctx);
        }

        /// <summary>
        /// Draws a legend.
        /// </summary>
        internal static void   paintLegend(
           ref PaintState _ctx
        )
        {
            // Falls back when the slot is empty, when its legend is neither a WinForms nor a WPF
            // legend control with a viewer attached, or when no DrawControlEvent handler is
            // subscribed.
            if ((_ctx.owner.Template.get_GIS_Legend(_ctx.elm.Index) == null ||
                 !((_ctx.owner.Template.get_GIS_Legend(_ctx.elm.Index) is WinForms.DRAROVEL_ControlLegend &&
                    (_ctx.owner.Template.get_GIS_Legend(_ctx.elm.Index) as WinForms.DRAROVEL_ControlLegend).GIS_Viewer != null) ||
                   (_ctx.owner.Template.get_GIS_Legend(_ctx.elm.Index) is WPF.DRAROVEL_ControlLegend &&
                    (_ctx.owner.Template.get_GIS_Legend(_ctx.elm.Index) as WPF.DRAROVEL_ControlLegend).GIS_Viewer != null))
                ) ||
                _ctx.owner.drawControlEvent == null)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            // Same 5-pixel minimum as the map.
            if (_ctx.w < 5 ||
                _ctx.h < 5)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            Rectangle rct = new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h);

            // Same cache rule as paintMap.
            if ( _ctx.owner.cachedImage != null && 
                 _ctx.owner.cachedIndex == _ctx.elm.Index &&
                 _ctx.w == _ctx.owner.cachedImage.Width &&
                 _ctx.h == _ctx.owner.cachedImage.Height
                )
            {
                _ctx._e.Graphics.DrawImage( _ctx.owner.cachedImage, rct );
            }
            else
            {
                // Render target sized as in paintMap and disposed at the end of its using block,
                // after the screen-size copy is made.
                using (DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap(
                    (int)RTL.__Global.RoundS( _ctx.w * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio ),
                    (int)RTL.__Global.RoundS( _ctx.h * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio )
                       ))
                {
                    T_DrawControlEventArgs e = new T_DrawControlEventArgs(_ctx.elm, bmp);
                    _ctx.owner.drawControlEvent(_ctx.owner, e);

                    // This assumes the handler left a GDI+ Bitmap in NativeBitmap. The source is
                    // scaled to screen size and kept as the cache, while the DRAROVEL_Bitmap is
                    // disposed when the using block ends.
                    Bitmap cached = new Bitmap(e.Bitmap.NativeBitmap as Bitmap, new System.Drawing.Size(_ctx.w, _ctx.h));
                    _ctx._e.Graphics.DrawImage(cached, rct);

                    object obj = _ctx.owner.cachedImage;
                    RTL.__Global.FreeObject(ref obj);
                    _ctx.owner.cachedImage = (Bitmap)obj;
                    _ctx.owner.cachedImage = cached;
                    _ctx.owner.cachedIndex = _ctx.elm.Index;
                }
            }
        }

        /// <summary>
        /// Draws a scale.
        /// </summary>
        internal  static void   paintScale (
            ref PaintState _ctx
        )
        {
            // Same availability checks as paintLegend, applied to the scale slot.
            if ((_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) == null ||
                 !((_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) is WinForms.DRAROVEL_ControlScale &&
                    (_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) as WinForms.DRAROVEL_ControlScale).GIS_Viewer != null) ||
                   (_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) is WPF.DRAROVEL_ControlScale &&
                    (_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) as WPF.DRAROVEL_ControlScale).GIS_Viewer != null))
                ) ||
                _ctx.owner.drawControlEvent == null)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            if (_ctx.w < 5 ||
                _ctx.h < 5)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            // Scale elements neither read nor fill the cache: each paint renders afresh, and the
            // resampled copy is freed after drawing.
            using (DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap(
            (int)RTL.__Global.RoundS(_ctx.w * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio),
            (int)RTL.__Global.RoundS(_ctx.h * _ctx._e.Graphics.DpiX / 96 / _ctx.ratio)
                ))
            {
                T_DrawControlEventArgs e = new T_DrawControlEventArgs(_ctx.elm, bmp);
                _ctx.owner.drawControlEvent(_ctx.owner, e);

                Bitmap cached = new Bitmap(e.Bitmap.NativeBitmap as Bitmap, new System.Drawing.Size(_ctx.w, _ctx.h));
                _ctx._e.Graphics.DrawImage(cached, new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h));

                object obj = cached;
                RTL.__Global.FreeObject(ref obj);
                cached = (Bitmap)obj;
            }

            // Dashed frame when the WinForms scale is transparent, and for any WPF scale.
            if ((_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) is WinForms.DRAROVEL_ControlScale &&
                 (_ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) as WinForms.DRAROVEL_ControlScale).Transparent) ||
                _ctx.owner.Template.get_GIS_Scale(_ctx.elm.Index) is WPF.DRAROVEL_ControlScale)
                drawSelectedFrame(ref _ctx);
        }

        /// <summary>
        /// Draws a north arrow.
        /// </summary>
        internal static void   paintNorthArrow(
           ref PaintState _ctx
        )
        {
            // Same availability checks, applied to the north arrow slot.
            if ((_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) == null ||
                 !((_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) is WinForms.DRAROVEL_ControlNorthArrow &&
                    (_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) as WinForms.DRAROVEL_ControlNorthArrow).GIS_Viewer != null) ||
                   (_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) is WPF.DRAROVEL_ControlNorthArrow &&
                    (_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) as WPF.DRAROVEL_ControlNorthArrow).GIS_Viewer != null))
                ) ||
                _ctx.owner.drawControlEvent == null)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            if (_ctx.w < 5 ||
                _ctx.h < 5)
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            Rectangle rct = new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h);

            // Same cache rule as paintMap.
            if (_ctx.owner.cachedImage != null &&
                _ctx.owner.cachedIndex == _ctx.elm.Index &&
                _ctx.w == _ctx.owner.cachedImage.Width &&
                _ctx.h == _ctx.owner.cachedImage.Height
            )
            {
                _ctx._e.Graphics.DrawImage(_ctx.owner.cachedImage, rct);
            }
            else
            {
                // Request size is w and h divided by ratio, without the DpiX/96 factor used for
                // map, legend and scale: w 100 with ratio 0.5 asks for 200 at any dpi.
                using (DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap(
                (int)RTL.__Global.RoundS(_ctx.w / _ctx.ratio),
                (int)RTL.__Global.RoundS(_ctx.h / _ctx.ratio)
                    ))
                {
                    T_DrawControlEventArgs e = new T_DrawControlEventArgs(_ctx.elm, bmp);
                    _ctx.owner.drawControlEvent(_ctx.owner, e);

                    Bitmap cached = new Bitmap(e.Bitmap.NativeBitmap as Bitmap, new System.Drawing.Size(_ctx.w, _ctx.h));
                    _ctx._e.Graphics.DrawImage(cached, rct);

                    object obj = _ctx.owner.cachedImage;
                    RTL.__Global.FreeObject(ref obj);
                    _ctx.owner.cachedImage = (Bitmap)obj;
                    _ctx.owner.cachedImage = cached;
                    _ctx.owner.cachedIndex = _ctx.elm.Index;
                }
            }

            // Same frame rule as for the scale: a transparent WinForms north arrow or any WPF one.
            if ((_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) is WinForms.DRAROVEL_ControlNorthArrow &&
                 (_ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) as WinForms.DRAROVEL_ControlNorthArrow).Transparent) ||
                _ctx.owner.Template.get_GIS_NorthArrow(_ctx.elm.Index) is WPF.DRAROVEL_ControlNorthArrow)
                drawSelectedFrame(ref _ctx);
        }

        /// <summary>
        /// Draws a custom graphic.
        /// </summary>
        internal static void   paintGraphic(
           ref PaintState _ctx
        )
        {
            // Needs only a DrawGraphicEvent handler and at least 5 by 5 pixels; no template object
            // is checked.
            if (_ctx.owner.drawGraphicEvent == null ||
                _ctx.w < 5 ||
                _ctx.h < 5        
            )
            {
                fillWhiteAndFrame(ref _ctx);
                return;
            }

            // The handler paints straight onto the paint Graphics inside the element's screen
            // rectangle, and nothing is cached.
            T_DrawGraphicEventArgs e = new T_DrawGraphicEventArgs(_ctx.elm, _ctx._e.Graphics, new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h));
            _ctx.owner.drawGraphicEvent(_ctx.owner, e);

            // The dashed frame is always drawn, over whatever the handler painted.
            drawSelectedFrame(ref _ctx);

            // If the handler reports nothing drawn, a bracketed resource string is centered as a
            // placeholder.
            if (e.Drawn == false)
                drawTextString(ref _ctx, "[" + RENNORIX.__Global._rsrc(RENNORIX.__Global.GIS_RS_TPL_DESIGNER_NOTDEFINED) + "]");
        }
         
        /// <summary>
        /// Draws a box.
        /// </summary>
        internal static void paintBox(ref PaintState _ctx)
        {
            // Records whether the fill or the frame drew anything; if neither did, the dashed
            // frame marks the box.
            bool pnt = false;

            // elm is assumed to be a DRAROVEL_PrintLayoutBox; any other type gives null here and the
            // call throws.
            if (((_ctx.elm as DRAROVEL_PrintLayoutBox)).Color != DRAROVEL_Color.None)
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(RTL.__Global.WinFormsColor(
                ((_ctx.elm as DRAROVEL_PrintLayoutBox)).Color)))
                    _ctx._e.Graphics.FillRectangle(brush, _ctx.x, _ctx.y, _ctx.w, _ctx.h);

                pnt = true;
            }

            if (((_ctx.elm as DRAROVEL_PrintLayoutBox)).FrameColor != DRAROVEL_Color.None)
            {
                // Frame width is converted to pixels at 96 dpi, then scaled by ratio with a
                // minimum of 1; a width that converts to 0 pixels draws no frame.
                int framepix = DRAROVEL_PrintUtils.ToPixels(
                   ((_ctx.elm as DRAROVEL_PrintLayoutBox)).FrameWidth.Value, ((_ctx.elm as DRAROVEL_PrintLayoutBox)).FrameWidth.Units, 96
                );

                // pen will use half width on both sides, so adjust accordingly
                if (framepix > 0)
                {
                    framepix = (int)RTL.__Global.Max(1, RTL.__Global.RoundS(framepix * _ctx.ratio));

                    using (System.Drawing.Pen pen = new System.Drawing.Pen(RTL.__Global.WinFormsColor(
                    ((_ctx.elm as DRAROVEL_PrintLayoutBox)).FrameColor),
                    framepix))
                    {
                        // Insets keep the centered stroke within the bounds: framepix 3 gives pat1
                        // 1 and pat2 1, framepix 4 gives 2 and 1.
                        int pat1 = framepix / 2;
                        int pat2 = (framepix - 1) / 2;

                        // Rect receives the inset left and top edges and the inset right and
                        // bottom edges.
                        System.Drawing.Rectangle rct = RTL.__Global.Rect(
                           _ctx.x + pat1, _ctx.y + pat1, _ctx.x + _ctx.w - pat2, _ctx.y + _ctx.h - pat2
                        );

                        _ctx._e.Graphics.DrawRectangle(pen, rct);
                    }

                    pnt = true;
                }
            }

            if (pnt == false)
                drawSelectedFrame(ref _ctx);
        }
        /// <summary>
        /// Draws a text.
        /// </summary>
        internal static void   paintText(
           ref PaintState _ctx
        )
        {
            // Alignments other than Center and RightJustify map to Near.
            DRAROVEL_PrintLayoutText txt    = (_ctx.elm as DRAROVEL_PrintLayoutText);
            System.Drawing.StringFormat sf     = new System.Drawing.StringFormat();

            switch (txt.Align)
            {
                case DRAROVEL_LabelAlignment.Center         : sf.Alignment = System.Drawing.StringAlignment.Center; break;
                case DRAROVEL_LabelAlignment.RightJustify   : sf.Alignment = System.Drawing.StringAlignment.Far; break;
                default                                 : sf.Alignment = System.Drawing.StringAlignment.Near; break;
            }

            // Text stays on one line inside the element's bounds.
            sf.FormatFlags |= StringFormatFlags.NoWrap;

            // Fill and outline share one color, so the fill also covers the outline's extra right
            // and bottom pixel.
            if(txt.BackgroundColor != DRAROVEL_Color.None)
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(RTL.__Global.WinFormsColor(
                   txt.BackgroundColor)))
                using (System.Drawing.Pen pen   = new System.Drawing.Pen(RTL.__Global.WinFormsColor(
                   txt.BackgroundColor), 1))
                {
                    _ctx._e.Graphics.FillRectangle(brush, _ctx.x, _ctx.y, _ctx.w, _ctx.h);
                    _ctx._e.Graphics.DrawRectangle(pen, _ctx.x, _ctx.y, _ctx.w, _ctx.h);
                }
            }

            string text = "";

            // A positive Index takes the text from that template slot. If the slot is empty, Index
            // is set to 0 on the layout element itself, so this and later paints use the element's
            // own Text.
            if (txt.Index > 0)
            {
                if (RTL.__Global.IsStringEmpty(_ctx.owner.printTemplate.get_Text(txt.Index)) == false)
                    text = _ctx.owner.printTemplate.get_Text(txt.Index);
                else
                    txt.Index = 0;
            }

            if ( txt.Index == 0 )
                text = txt.Text;

            if (RTL.__Global.IsStringEmpty(text) == false)
            {
                // Expands the label before drawing, with the template's GetField resolving field
                // references.
                text = RENNORIX.__Global.GisExpandLabel(text, new DRAROVEL_ExpandLabelFun(_ctx.owner.printTemplate.GetField));

                System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(RTL.__Global.WinFormsColor(
                (_ctx.elm as DRAROVEL_PrintLayoutText).Color));
                // Font size is scaled by ratio and by 96/DpiX, then rounded: size 10 at ratio 1
                // and 120 dpi becomes 8.
                System.Drawing.Font font  = new System.Drawing.Font(
                ((_ctx.elm as DRAROVEL_PrintLayoutText).Font),
                    (float)RTL.__Global.RoundS((_ctx.elm as DRAROVEL_PrintLayoutText).Size * _ctx.ratio * 96 / _ctx._e.Graphics.DpiX),
                   RTL.__Global.WinFormsFontStyle(
                      (_ctx.elm as DRAROVEL_PrintLayoutText).Style
                   ));
                try
                {
                    _ctx._e.Graphics.DrawString(text, font, brush, new Rectangle(_ctx.x, _ctx.y, _ctx.w, _ctx.h), sf);
                }
                finally
                {
                    sf.Dispose() ;
                    font.Dispose();
                    brush.Dispose();
                }
            }

            // The dashed frame marks text elements that have no background.
            if (txt.BackgroundColor == DRAROVEL_Color.None)
                drawSelectedFrame(ref _ctx);
        }
    }
}
