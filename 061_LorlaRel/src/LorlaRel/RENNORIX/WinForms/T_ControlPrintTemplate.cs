/*
 * Hosts a print-layout editor: a gray panel that centres a white page panel scaled to fit, with
 * thin black strips along the page's right and bottom edges. Page size, print area and PPI stored
 * by SetPrinter are turned into 96-dpi pixels in OnResize. OnResize takes the smaller of the width
 * and height scales and sets it as SizeRatio, which re-places every element from its stored
 * rectangle through ApplyBounds. Elements live in ElementList, whose order is the stacking order,
 * since hit tests scan it from the end. Mouse events on the page panel either draw a new element
 * while CreatingElement is set or go to the focus control and then to the elements, and the
 * create, add and cancel events report each stage.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Printing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    using LorlaRel.RTL ;

    /// <summary>
    ///   Control for layout editor.
    /// </summary>
    [ToolboxItem(false)]
    public class T_ControlPrintTemplate : Panel
    {
        #region Private
            /// <summary>
            /// The white page surface; its MouseDown, MouseMove and MouseUp are wired to the
            /// handlers below, so all element editing happens through it.
            /// </summary>
            internal T_TemplatePanel panelTemplate ;
            /// <summary>
            /// Thin black strips that OnResize lays along the page's right and bottom edges; they
            /// get no event handlers here.
            /// </summary>
            internal Panel            panelVResizeImage;
            internal Panel            panelHResizeImage;

            /// <summary>
            /// Element order is stacking order: MouseDown and ElementAtPos scan from the last index
            /// down, so a later element wins a hit test over an earlier one.
            /// </summary>
            internal TList<T_ResizeElement> ElementList ;
            /// <summary>
            /// Null until SetFocused first creates it; after that one instance is reused and only
            /// its ResizeElement is switched.
            /// </summary>
            internal T_FocusControl    Focus ;
            /// <summary>
            /// PageSize and PrintArea are in printer units at PPI dots per inch; the default page
            /// is 850 by 1100 with PPI 0, which keeps OnResize from laying anything out.
            /// </summary>
            internal Point             PageSize;
            internal Rectangle         PrintArea;
            internal int               PPI;
            /// <summary>
            /// Mode is true only during a creation drag, from the left press that adds the element
            /// to the release; Draw arms creation and that release clears it.
            /// </summary>
            internal bool              Mode;
            internal bool              Draw ;
            /// <summary>
            /// Extra scale on top of the PPI-to-96 conversion, set from OnResize's fit scale; 1
            /// until the first layout.
            /// </summary>
            internal double            FSizeRatio ;
            /// <summary>
            /// The element being drawn; set only while Mode is true and reset to null on release.
            /// </summary>
            internal T_ResizeElement   Resize ;

            /// <summary>
            /// Backing delegates for the three public events, kept internal so the mouse handlers
            /// can raise them directly.
            /// </summary>
            internal EventHandler      CreateShapeEventHandler;   // Buttons
            internal EventHandler      AddShapeEventHandler;      // Up event
            internal EventHandler      CancelShapeEventHandler;   // Down event

            internal T_ResizeElement GetElement( int _index )
            {
                T_ResizeElement result ;
                      result = null;

                // An index outside 0..Count-1 yields null instead of throwing; the Elements
                // indexer relies on this.
                if ( ( _index > -1 ) &&
                     ( _index < ElementList.Count )
                   )
                   result = ElementList[ _index ];

                return result ;
            }


            internal int SizeToPixel(int _mmSize)
            {
                int result ;

                // Printer units times 96 over PPI gives 96-dpi pixels, then FSizeRatio scales to
                // the zoom. With PPI 600 and ratio 0.5, 300 units give 300*96*0.5/600 = 24.
                result = (int)LorlaRel.RTL.__Global.RoundS(
                           _mmSize * 96 * FSizeRatio / PPI
                         );

                return result ;
            }

            internal  void SetSizeRatio( double _v )
            {
                // Stored before the loop because ApplyBounds reads it through SizeToPixel; stored
                // after, every element would be placed at the old zoom.
                FSizeRatio = _v;

                int i ;
                // Rebuilds each element's on-screen bounds from the rectangle kept in its
                // UserData, so repeated zoom changes don't compound rounding from earlier layouts.
                for ( i = 0 ; i <= ElementList.Count -1 ; i++ )
                  ApplyBounds( ElementList[ i ], ElementList[ i ].UserData.Location.Rectangle );

                if ( Focus != null )
                {
                   // Once the elements have moved, ResetMouseClickPos is called on the focused
                   // element and the resize type goes back to rtCenter.
                   Focus.ResizeElement.ResetMouseClickPos() ;
                   Focus.ResizeType = T_ResizeType.rtCenter ;
                }
            }
        #endregion Private

        #region Protected

            /// <summary>
            /// Runs the resize layout for the designer form, which lays the page out again.
            /// </summary>
            internal void doResize( System.EventArgs _e )
            {
                // Lets other code rerun the layout, for example after SetPrinter, which only
                // stores values.
                OnResize( _e ) ;
            }

            protected override void OnResize( System.EventArgs _e )
            {
                Point     pageRes;
                Rectangle pageReal;
                double    xscale,
                          yscale,
                          switchScale;

                pageRes = new Point();

                // Without a page size or a PPI the scale would divide by zero, so the layout is
                // left as it is.
                if ( ( PageSize.X == 0 ) ||
                     ( PageSize.Y == 0 ) ||
                     ( PPI == 0 )
                   )
                   return;

                // Page size in 96-dpi pixels: an 850 by 1100 page at PPI 100 gives 816 by 1056.
                pageRes.X = (int)LorlaRel.RTL.__Global.RoundS( (double)( PageSize.X * 96 ) / PPI ) ;
                pageRes.Y = (int)LorlaRel.RTL.__Global.RoundS( (double)( PageSize.Y * 96 ) / PPI ) ;

                // The print area gets the same conversion, edge by edge.
                pageReal= LorlaRel.RTL.__Global.Rect ( (int)LorlaRel.RTL.__Global.RoundS( (double)( PrintArea.Left   * 96 ) / PPI ) ,
                                          (int)LorlaRel.RTL.__Global.RoundS( (double)( PrintArea.Top    * 96 ) / PPI ) ,
                                          (int)LorlaRel.RTL.__Global.RoundS( (double)( PrintArea.Right  * 96 ) / PPI  ),
                                          (int)LorlaRel.RTL.__Global.RoundS( (double)( PrintArea.Bottom * 96 ) / PPI  )
                                        );

                // 26 pixels of each dimension are kept as margin. With a 426 by 526 control,
                // xscale = 400/816 ≈ 0.490 and yscale = 500/1056 ≈ 0.473.
                xscale = (double)( this.Width - 26  ) / pageRes.X ;
                yscale = (double)( this.Height - 26 ) / pageRes.Y ;

                // The smaller scale makes the whole page fit; in the example 0.473 wins, giving a
                // 386 by 500 page.
                switchScale = LorlaRel.RTL.__Global.Min( xscale, yscale ) ;

                panelTemplate.Width  = (int)LorlaRel.RTL.__Global.RoundS( pageRes.X * switchScale ) ;
                panelTemplate.Height = (int)LorlaRel.RTL.__Global.RoundS( pageRes.Y * switchScale ) ;

                // Centres the page: (426 - 386) / 2 = 20 and (526 - 500) / 2 = 13 in the example,
                // with integer division dropping any odd pixel.
                panelTemplate.Left = ( this.Width - panelTemplate.Width ) / 2 ;
                panelTemplate.Top  = ( this.Height - panelTemplate.Height ) / 2 ;

                // A 5-pixel strip just right of the page, starting 5 pixels below its top.
                panelVResizeImage.Width  = 5 ;
                panelVResizeImage.Height = panelTemplate.Height - 5 ;
                panelVResizeImage.Top    = panelTemplate.Top + 5 ;
                panelVResizeImage.Left   = panelTemplate.Left + panelTemplate.Width ;

                // A 5-pixel strip just below the page, starting 5 pixels right of its left edge.
                panelHResizeImage.Width  = panelTemplate.Width ;
                panelHResizeImage.Height = 5 ;
                panelHResizeImage.Top    = panelTemplate.Top + panelTemplate.Height ;
                panelHResizeImage.Left   = panelTemplate.Left + 5 ;

                // The grid receives the print area at the same fit scale, in page-panel
                // coordinates.
                panelTemplate.UpdateGrid( ( int ) LorlaRel.RTL.__Global.RoundS( pageReal.Left * switchScale ),
                                          ( int ) LorlaRel.RTL.__Global.RoundS( pageReal.Top * switchScale ),
                                          ( int ) LorlaRel.RTL.__Global.RoundS( pageReal.Right * switchScale ),
                                          ( int ) LorlaRel.RTL.__Global.RoundS( pageReal.Bottom * switchScale )
                                        );

                // Going through the property runs SetSizeRatio, so every resize re-places all
                // elements at the new fit scale.
                this.SizeRatio = switchScale ;
                
            }


            internal void ControlPrintTemplate_MouseDown(object sender, MouseEventArgs e)
            {

                // With the RENNORIXStyle setting on, the page takes no mouse editing; MouseMove
                // and MouseUp check the same flag.
                if ( __Global.Settings.RENNORIXStyle )
                    return;

                if ( e.Button == MouseButtons.Left )
                { 
                   // In creation mode the press point becomes the new element's top-left, with
                   // zero size until MouseMove stretches it; AddElement appends it, so it is on
                   // top in hit tests.
                   if ( Draw )
                   {
                      Mode = true ;
                      Resize = AddElement() ;
                      Resize.Left = e.X;
                      Resize.Top = e.Y;
                      Resize.Width = 0;
                      Resize.Height = 0;

                      if (CreateShapeEventHandler != null )
                      { 
                         // Subscribers get the new element as sender, before its final size is
                         // known.
                         CreateShapeEventHandler( Resize, new EventArgs() ) ;
                      }
                   }
                   else
                   { 
                      bool Cancel = false;
                      // The focused element gets the first chance to claim the press, then the
                      // rest from topmost down; the loop skips the focused one so it isn't asked
                      // twice.
                      if ( Focus != null )
                         Focus.ResolveMouseDown(e, ref  Cancel);
                      if ( !Cancel )
                      { 
                         int i ;
                         for ( i = ElementList.Count - 1 ; i >= 0  ; i-- )
                           if ( ( Focus == null ) || ( Focus.ResizeElement != ElementList[i] ) )
                             { 
                               ElementList[i].ResolveMouseDown(e,  ref  Cancel);
                               // The first element to claim the press ends the handler, which also
                               // skips the SetFocus call below.
                               if ( Cancel )
                                   return;
                             }
                      }
                   }
                }

                 // Reached after a creation press, a press no element claimed, and presses with
                 // other buttons.
                 T_SettingsFocus.SetFocus() ;
            }


       
            internal void ControlPrintTemplate_MouseUp(object sender, MouseEventArgs e)
            {
                if ( __Global.Settings.RENNORIXStyle )
                    return;

                // Ends a creation drag started in MouseDown; otherwise the release goes only to
                // the focus control.
                if ( Mode )
                {
                   Mode = false ;
                   panelTemplate.Cursor = Cursors.Default ;
                   // A negative size is flipped so Left and Top mark the true top-left: Width -30
                   // at Left 100 becomes Width 30 at Left 70.
                   if ( Resize.Width < 0 )
                   {
                      Resize.Width = LorlaRel.RTL.__Global.Abs( Resize.Width );
                      Resize.Left = Resize.Left - Resize.Width;
                   }

                   if ( Resize.Height < 0 )
                   {
                      Resize.Height = LorlaRel.RTL.__Global.Abs( Resize.Height );
                      Resize.Top = Resize.Top - Resize.Height;
                   }
               
   
                   // A press and release with no move between them leaves a 0 by 0 element, which
                   // becomes 100 by 100 here instead of staying invisible.
                   if ( ( Resize.Height < 2 ) || ( Resize.Width < 2 ))
                   {
                      Resize.Width = 100 ;
                      Resize.Height = 100;
                   }

                   // Creation mode is one-shot: the next press edits rather than draws unless
                   // CreatingElement is set again.
                   Draw = false ;

                   // Subscribers see the element with its final, normalised bounds.
                   if ( AddShapeEventHandler != null )
                      AddShapeEventHandler( Resize, new EventArgs() ) ;

                   Resize.Invalidate() ;
                   Resize = null ;

                }
                else
                {
                   bool Cancel = false;
                   if ( Focus != null )
                      Focus.ResolveMouseUp( e, ref Cancel);
                }
        

            }
    
            internal void ControlPrintTemplate_MouseMove(object sender, MouseEventArgs e)
            {

                if ( __Global.Settings.RENNORIXStyle )
                    return;

                // While creation is armed, moves go to the rubber band, not to the focus control.
                if ( Draw )
                {
                   if ( Mode )
                   {
                      // The drawn size follows the pointer but never drops below 10 pixels: with
                      // Left 50, a pointer at x 55 gives Width 10 and at x 80 gives 30, so
                      // dragging up or left never yields a negative size here.
                      if ( e.X - Resize.Left > 10 )
                         Resize.Width = e.X - Resize.Left ;
                      else
                         Resize.Width = 10 ;

                      if ( e.Y - Resize.Top > 10 )
                         Resize.Height = e.Y - Resize.Top ;
                      else
                         Resize.Height = 10 ;

                      // Only the element being drawn is invalidated.
                      Resize.Invalidate() ;
                      return;
                   }
                   else
                      panelTemplate.Cursor = Cursors.Arrow;
                   
                }
                else
                { 
                   bool Cancel = false;
                   if ( Focus != null )
                      Focus.ResolveMouseMove( e, ref Cancel);
                }
            }
    
            /// <summary>
            /// Presses on the gray surround outside the page panel reach here; with creation armed
            /// they reset the cursor and raise CancelShapeEvent with this control as sender, but
            /// Draw is not cleared here.
            /// </summary>
            protected override void OnMouseDown( MouseEventArgs _e ) 
            {
                base.OnMouseDown( _e );

                if ( Draw )
                { 
                   panelTemplate.Cursor = Cursors.Default ;
                   if (CancelShapeEventHandler  != null )
                      CancelShapeEventHandler( this, new EventArgs() ) ;
                }
            }
        #endregion Protected

        #region Public
            /// <summary>
            ///   Zoom ratio.
            /// </summary>
            public double          SizeRatio 
            {
                get
                { 
                    return FSizeRatio ;
                }
                set
                { 
                    // Setting the ratio re-places all elements; see SetSizeRatio.
                    SetSizeRatio( value );
                }
            }

            /// <summary>
            ///   Element's container of ResizeShape.
            /// </summary>
            [ IndexerName( "Elements" )]
            public  T_ResizeElement this[ int _index ]
            {
                // IndexerName makes this indexer appear as Elements to other .NET languages;
                // out-of-range indexes return null.
                get
                { 
                    return GetElement ( _index ) ;
                }
            }

            /// <summary>
            ///   Focused element.
            /// </summary>
            public  T_FocusControl FocusControl
            {
                get
                { 
                   // Null until the first SetFocused.
                   return Focus ;
                }
            }

            /// <summary>
            ///   Creating state.
            /// </summary>
            public  bool           CreatingElement 
            {
                get
                { 
                   return Draw ;
                }
                set
                { 
                   // Only stores the flag; the next left press on the page starts a new element,
                   // and its release clears the flag again.
                   Draw = value ;
                }
            }
        #endregion Public
    
        #region Events

            public event EventHandler CreateShapeEvent
            {
                add
                { 
                   CreateShapeEventHandler += value;
                }
                remove
                { 
                   CreateShapeEventHandler -= value;
                }

            
            }

            public event EventHandler AddShapeEvent
            {
                add
                { 
                   AddShapeEventHandler += value;
                }
                remove
                { 
                   AddShapeEventHandler -= value;
                }

            
            }

            /// <summary>
            /// Unlike the other two events, this one is raised with the control, not an element, as
            /// sender.
            /// </summary>
            public event EventHandler CancelShapeEvent
            {
                add
                { 
                   CancelShapeEventHandler += value;
                }
                remove
                { 
                   CancelShapeEventHandler -= value;
                }

            }

        #endregion Events

        #region .ctor
            public T_ControlPrintTemplate(  )  : base()
            {
                global::Internal.cc6.VTki();

                Text       = "";
                BackColor  = Color.Gray;
                Size       = new Size( 100, 100 );

                BorderStyle = BorderStyle.None;


                // Each child panel starts 1 by 1 at Left -10, out of view, until OnResize gives it
                // real bounds.
                panelVResizeImage = new  Panel();
                panelVResizeImage.Text        = "";
                panelVResizeImage.BackColor   = Color.Black;
                panelVResizeImage.BorderStyle = BorderStyle.None;
                panelVResizeImage.Width       = 1;
                panelVResizeImage.Height      = 1;
                panelVResizeImage.Left        = -10;

                panelHResizeImage = new  Panel();
                panelHResizeImage.Text        = "";
                panelHResizeImage.BackColor   = Color.Black;
                panelHResizeImage.BorderStyle = BorderStyle.None;
                panelHResizeImage.Width       = 1;
                panelHResizeImage.Height      = 1;
                panelHResizeImage.Left        = -10;


                panelTemplate = new T_TemplatePanel();
                panelTemplate.Text        = "";
            
                panelTemplate.BackColor   = Color.White;
                panelTemplate.BorderStyle = BorderStyle.None;
                panelTemplate.Width       = 1;
                panelTemplate.Height      = 1;
                panelTemplate.Left        = -10;
                

                // The page panel gets this control as its parent reference and forwards its mouse
                // events to the handlers above; presses on the gray area go to OnMouseDown
                // instead.
                panelTemplate.ControlParent = this ;
                panelTemplate.MouseDown += new MouseEventHandler(  this.ControlPrintTemplate_MouseDown );
                panelTemplate.MouseMove += new MouseEventHandler(  this.ControlPrintTemplate_MouseMove );
                panelTemplate.MouseUp   += new MouseEventHandler(  this.ControlPrintTemplate_MouseUp   );

       

                Controls.Add( panelHResizeImage ) ;
                Controls.Add( panelVResizeImage ) ;
                Controls.Add( panelTemplate ) ;

                // PPI stays 0 here, so OnResize does nothing until SetPrinter provides a
                // resolution.
                PageSize = LorlaRel.RTL.__Global.Point( 850, 1100 );
                ElementList = new TList<T_ResizeElement>() ;
                Focus    = null ;
                Draw     = false;
                Mode     = false;
                // A ratio of 1 means SizeToPixel applies only the PPI conversion.
                FSizeRatio = 1d;

            }
        #endregion .ctor

        #region Dispose 

            protected override  void Dispose( bool _disposing )
            { 
                // The list is passed to FreeObject and whatever reference comes back is stored,
                // before the base panel disposes; this runs whether or not _disposing is true.
                object tmp_var_0 = ElementList;
                LorlaRel.RTL.__Global.FreeObject(ref tmp_var_0);
                ElementList = (TList<T_ResizeElement>)tmp_var_0;
                base.Dispose( _disposing );
            }

         #endregion Dispose

        #region Public Methods

            /// <summary>
            ///   Repaint template.
            /// </summary>
            public  void Repaint()
            {
                // Forwards to the page panel.
                panelTemplate.Repaint();
            }

            /// <summary>
            ///   Setup printert informations.
            /// </summary>
            /// <param name="_pageSize">
            ///   paper size in pixels
            /// </param>
            /// <param name="_printArea">
            ///   printer print area in pixels
            /// </param>
            /// <param name="_ppi">
            ///   print DPI value
            /// </param>
            public  void SetPrinter(Point _pageSize, Rectangle _printArea, int _ppi)
            {
                // Values are only stored; the page layout picks them up on the next OnResize, such
                // as through doResize, while ApplyBounds reads them at once.
                PageSize  = _pageSize;
                PrintArea = _printArea;
                PPI       = _ppi;
            }

            /// <summary>
            ///   Set a given element for editing.
            /// </summary>
            /// <param name="_idx">
            ///   element index to be focused
            /// </param>
            public  void SetFocused( int _idx )
            {
                // An out-of-range index leaves the current focus as it is but still repaints; the
                // single focus control is created on first use and then just re-pointed.
                if ( ( _idx > -1 ) && ( _idx < ElementList.Count ) )
                { 
                    if ( Focus == null )
                        Focus = new T_FocusControl();

                    Focus.ResizeElement = ElementList[ _idx ] ;
                }

                Repaint();
            }

            /// <summary>
            ///   Checks if a given element is set for editing
            /// </summary>
            /// <param name="_idx">
            ///   element index to be checked
            /// </param>
            /// <returns>
            ///   True focused or False otherwise
            /// </returns>
            public  bool IsFocused( int _idx )
            {

                bool Result= false ;

                // Compares by reference; false when no focus control exists or the index is out of
                // range.
                if (( Focus != null ) && ( _idx > -1 ) && ( _idx < ElementList.Count ) &&
                    ( Focus.ResizeElement == ElementList[ _idx ] )
                   )
                    Result = true;

                return Result ;
            }

            /// <summary>
            ///   Add new element to the end of Element list.
            /// </summary>
            /// <returns>
            ///   New element
            /// </returns>
            public  T_ResizeElement AddElement()
            {
                // Starts with an empty rectangle that callers such as the creation drag then set;
                // appending puts the element on top for hit tests.
                T_ResizeElement Element = new T_ResizeElement() ;
                Element.Left = 0 ;
                Element.Top = 0 ;
                Element.Width = 0 ;
                Element.Height = 0 ;
                Element.ControlParent = this ;

                ElementList.Add( Element );
                return Element ;
            }

            /// <summary>
            ///   Remove element from the Element list.
            /// </summary>
            /// <param name="_idx">
            ///   element to be removed from Element list
            /// </param>
            public  void DeleteElement(int _idx)
            {
                // Out-of-range indexes are ignored without repainting.
                if ( ( _idx > -1 ) && ( _idx < ElementList.Count ) )
                {
                   // When the focus control is on the element being removed, it goes through
                   // FreeObject first.
                   if ( ( Focus != null ) &&
                        ( Focus.ResizeElement == ElementList[ _idx ]  )
                      )
                   {
                       object tmp_var_0 = Focus;
                       LorlaRel.RTL.__Global.FreeObject(ref tmp_var_0);
                       Focus = (T_FocusControl)tmp_var_0;
                   }

                   // The element is taken out of the list before FreeObject runs on it.
                   T_ResizeElement Element = ElementList[ _idx ] ;
                   ElementList.RemoveAt(_idx);
 
                   object tmp_var_1 = Element;
                      LorlaRel.RTL.__Global.FreeObject(ref tmp_var_1);
                      Element = (T_ResizeElement)tmp_var_1;
                   Repaint();
                }
            }

            /// <summary>
            ///   Move Element index -1.
            /// </summary>
            /// <param name="_idx">
            ///   element to move
            /// </param>
            public  void MoveElementUp(int _idx)
            {
                // One index lower means one step further back in hit-test order; index 0 is
                // excluded since it can't go lower.
                if ( ( _idx > 0 ) &&  ( _idx < ElementList.Count ) )
                {
                   T_ResizeElement Element = ElementList[ _idx ];
                   ElementList.RemoveAt(_idx);
                   ElementList.Insert(_idx - 1, Element);
                   Repaint();
                }
            }

            /// <summary>
            ///   Move Element index +1.
            /// </summary>
            /// <param name="_idx">
            ///   element to move
            /// </param>
            public  void MoveElementDown(int _idx)
            {
                // One index higher brings the element one step forward in hit testing; the last
                // element can't move, hence the Count - 1 bound.
                if ( ( _idx >= 0 ) && ( _idx < ElementList.Count - 1 ) )
                {
                   T_ResizeElement Element = ElementList[ _idx ];
                   ElementList.RemoveAt(_idx);
                   ElementList.Insert(_idx + 1, Element);
                   Repaint();
                }
            }

            /// <summary>
            ///   Move Element Top of the Element list.
            /// </summary>
            /// <param name="_idx">
            ///   element to move
            /// </param>
            public  void MoveElementBack(int _idx)
            {
                // Index 0 puts the element behind all others for hit tests; an element already at
                // index 0 is left alone.
                if ( ( _idx > 0 ) && ( _idx < ElementList.Count ) )
                {
                   T_ResizeElement Element = ElementList[ _idx ];
                   ElementList.RemoveAt(_idx);
                   ElementList.Insert(0, Element);
                   Repaint();
                }
            }

            /// <summary>
            ///   Move Element to Bottom of the Element list.
            /// </summary>
            /// <param name="_idx">
            ///   element to move
            /// </param>
            public  void MoveElementFront(int _idx)
            {
                // Appending makes the element the first one hit; the last element is already there
                // and is skipped.
                if ( ( _idx >= 0 ) && ( _idx < ElementList.Count - 1 ) )
                {
                   T_ResizeElement Element = ElementList[ _idx ];
                   ElementList.RemoveAt(_idx);
                   ElementList.Add(Element);
                   Repaint();
                }
            }

            /// <summary>
            ///   Clear Element list
            /// </summary>
            public  void ClearElements()
            {
                // Elements are removed from the front one at a time, each passed to FreeObject;
                // unlike DeleteElement, no Repaint follows.
                while ( ElementList.Count > 0 )
                {
                      T_ResizeElement Element = ElementList[ 0 ];
                      ElementList.RemoveAt( 0 );

                      object tmp_var_2 = Element;
                         LorlaRel.RTL.__Global.FreeObject(ref tmp_var_2);
                         Element = (T_ResizeElement)tmp_var_2;
                }

                // The focus control is released last, after all elements.
                if ( Focus != null )
                {
                   object tmp_var_3 = Focus;
                   LorlaRel.RTL.__Global.FreeObject(ref tmp_var_3);
                   Focus = (T_FocusControl)tmp_var_3;
                }
            }

            /// <summary>
            ///   Force full repaint control.
            /// </summary>
            public  void InvalidateElements()
            {
                // A hidden control skips the repaint.
                if ( !Visible )
                   return ;

                Repaint();
            }

            /// <summary>
            ///   Get the index of a given element
            /// </summary>
            /// <param name="_element">
            ///   reference to element
            /// </param>
            /// <returns>
            ///   index of given element or -1
            /// </returns>
            public  int IndexOf(T_ResizeElement _element)
            {
                int result = ElementList.IndexOf( _element );
                return result ;
            }

            /// <summary>
            ///   Get the topmost enabled element at a given position.
            /// </summary>
            public  T_ResizeElement ElementAtPos(int _x, int _y)
            {
                // Only enabled elements count.
                bool Enabled = true;

                T_ResizeElement Element, Result = null;

                int i ;
                // Scanning from the end returns the element that stacks highest; edges are
                // inclusive, so an element at Left 10, Width 20 matches x from 10 to 30.
                for ( i = ElementList.Count - 1 ; i >= 0 ; i-- )
                {
                    Element = ElementList[ i ] ;
                    if (
                          ( Element.Enabled == Enabled ) &&
                          ( _x >= Element.Left ) &&
                          ( _x <= Element.Left + Element.Width ) &&
                          ( _y >= Element.Top ) &&
                          ( _y <= Element.Top + Element.Height )
                       )
                    {
                       Result = Element ;
                       break;
                    }
                }
                return Result ;
            }

            public  void ApplyBounds( T_ResizeElement _element, Rectangle _rect )
            {
                int x, y;

                // Element rectangles are relative to the print area, so its top-left is converted
                // and added as the origin.
                x = SizeToPixel(PrintArea.Left);
                y = SizeToPixel(PrintArea.Top);   
                _element.Left   = x + SizeToPixel( _rect.Left ) ;
                _element.Top    = y + SizeToPixel( _rect.Top ) ;

                int r, b ;
                // Right and bottom edges are converted on their own and the size taken as a
                // difference, so elements sharing an edge in printer units share it on screen.
                // With PPI 600, ratio 0.5 and PrintArea.Left 100: x = 8, rect.Left 300 gives Left
                // 32, and rect.Width 50 gives right = 8 + 350*0.08 = 36, so Width 4.
                r               = x + SizeToPixel( _rect.Left + _rect.Width ) ;
                b               = y + SizeToPixel( _rect.Top + _rect.Height );

                _element.Width  = r - _element.Left  ;
                _element.Height = b - _element.Top ;
            }

            /// <summary>
            ///   Move focused element 1 px left.
            /// </summary>
            public  void MoveFocusElementLeft()
            {
                // These four moves do nothing without a focus control; the moving itself is done
                // by the focus control.
                if ( Focus != null )
                   Focus.MoveLeft();
            }

            /// <summary>
            ///   Move focused element 1 px right.
            /// </summary>
            public  void MoveFocusElementRight()
            {
                if ( Focus != null )
                   Focus.MoveRight();
            }

            /// <summary>
            ///   Move focused element 1 px up.
            /// </summary>
            public  void MoveFocusElementUp()
            {
                if ( Focus != null )
                   Focus.MoveUp();
            }

            /// <summary>
            ///   Move focused element 1 px down.
            /// </summary>
            public  void MoveFocusElementDown()
            {
                if ( Focus != null )
                   Focus.MoveDown();
            }

        #endregion
    }

}
