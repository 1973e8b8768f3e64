/*
 * Lets a user move and resize elements on a panel with the mouse and keyboard, and paints that
 * panel through an off-screen bitmap. T_FocusControl wraps one T_ResizeElement, draws eight square
 * handles around it, and turns input into changes of that element's bounds. T_TemplatePanel paints
 * a margin grid, every element and the focus frame into a bitmap, then copies the bitmap to the
 * screen. All geometry in T_FocusControl is read from and written straight to the attached
 * element, so an element must be attached through ResizeElement before any mouse, move or paint
 * method runs. Mouse input enters through the Resolve methods, which hit-test and forward to
 * MouseDown, MouseMove and MouseUp: hovering picks the active handle, dragging changes bounds
 * live, and releasing normalises negative sizes and raises the element's boundsChangeEvent.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
namespace LorlaRel.RENNORIX.WinForms {
    public class T_FocusControl {
        /// <summary>
        /// Carries the owner and the probe point through the recursive FindElementBelow; it is
        /// passed by ref, so every level of the recursion shares one copy.
        /// </summary>
        internal struct ElementSearchContext {
            public T_FocusControl owner;
            public int x;
            public int y;
        }
        /// <summary>
        /// Bundles the paint arguments, the handle fill brush, the outline pen and the owner whose
        /// Left and Top anchor every handle. Paint creates the brush and pen and disposes them.
        /// </summary>
        internal struct PaintContext {
            public PaintEventArgs _e;
            public global::System.Drawing.Brush br;
            public T_FocusControl owner;
            public global::System.Drawing.Pen pn;
        }
        internal T_ResizeElement resizeElement;
        /// <summary>
        /// Press point relative to the element's Left and Top, recorded at MouseDown; drag deltas
        /// are measured against it.
        /// </summary>
        internal Point mouseDownPos;
        /// <summary>
        /// True from a left-button press until MouseUp. It switches MouseMove from handle picking
        /// to dragging, and it lets the Resolve methods keep forwarding events after the pointer
        /// leaves the frame.
        /// </summary>
        internal bool isMouseDown;
        internal T_ResizeType resizeType;
        /// <summary>
        /// Set by the first MouseMove that changes position during a press; MouseUp uses it to tell
        /// a click from a drag.
        /// </summary>
        internal bool isDragged;
        /// <summary>
        /// Last relative position seen during a press, used to drop repeated move events at the
        /// same point.
        /// </summary>
        internal Point lastMousePos;
        /// <summary>
        /// Clears the stored click position on the previously attached element and on the new one.
        /// It then resets the handle to rtCenter, so the new element's parent shows the default
        /// cursor. The new element is used right away and must not be null.
        /// </summary>
        internal void SetResizeElement(
           T_ResizeElement a
          ) {
            if( resizeElement != null ) resizeElement.ResetMouseClickPos();
            resizeElement = a ;
            resizeElement.ResetMouseClickPos();
            ResizeType = T_ResizeType.rtCenter;
        }
        /// <summary>
        /// Stores the handle and shows the matching cursor on the attached element's parent:
        /// diagonal cursors for corners, vertical for top and bottom middle, horizontal for middle
        /// left and right, and the default cursor for rtCenter. Without an attached element only
        /// the field changes.
        /// </summary>
        internal void SetResizeType(
           T_ResizeType a
          ) {
            resizeType = a ;
            if( resizeElement == null ) return ;
            switch ( resizeType ) {
                case  T_ResizeType.rtTopLeft:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNWSE ;
                break ;
                case  T_ResizeType.rtTopMiddle:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNS ;
                break ;
                case  T_ResizeType.rtTopRight:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNESW ;
                break ;
                case  T_ResizeType.rtMiddleLeft:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeWE ;
                break ;
                case  T_ResizeType.rtCenter:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.Default ;
                break ;
                case  T_ResizeType.rtMiddleRight:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeWE ;
                break ;
                case  T_ResizeType.rtBottomLeft:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNESW ;
                break ;
                case  T_ResizeType.rtBottomMiddle:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNS ;
                break ;
                case  T_ResizeType.rtBottomRight:
                    resizeElement.ControlParent.Cursor = global::System.Windows.Forms.Cursors.SizeNWSE ;
                break ;
            }
        }
        /// <summary>
        /// Looks for an element at the point other than the attached one, first through
        /// FindElementBelow and otherwise by a direct lookup. If one is found, its clickEvent is
        /// raised with that element as sender and true is returned.
        /// </summary>
        internal bool SelectElementAt(
           int a ,
           int b
          ) {
            ElementSearchContext ctx ;
            ctx = new ElementSearchContext();
            ctx.owner = this ;
            bool result = false ;
            ctx.x = a ;
            ctx.y = b ;
            T_ResizeElement element = FindElementBelow( ref ctx );
            if( element == null ) element =  resizeElement.ControlParent.ElementAtPos( ctx.x, ctx.y );
            // The attached element is never re-selected, so finding only it, or nothing, returns
            // false.
            if( (element != null) && (element != resizeElement) ) 
              {
                if( element.clickEvent != null ) element.clickEvent( element, new System.EventArgs() );
                result = true ;
              }
            return result;
        }
        /// <summary>
        /// Only the left button starts a press. isDragged is cleared so a press without movement is
        /// later treated as a click. lastMousePos starts at the press point, so a move event at the
        /// same spot is ignored.
        /// </summary>
        protected internal void MouseDown(
          MouseEventArgs _e
          ) {
            if( _e.Button != MouseButtons.Left ) return;
            mouseDownPos = LorlaRel.RTL.__Global.Point( _e.X - Left, _e.Y - Top ) ;
            isMouseDown = true ;
            isDragged = false ;
            lastMousePos = mouseDownPos ;
            T_SettingsFocus.SetFocus();
        }
        protected internal void MouseMove(
          MouseEventArgs _e
          ) {
            // Pointer position relative to the element's Left and Top, the same frame of reference
            // as mouseDownPos.
            int dx = 0; int dy = 0;
            dx = _e.X - Left ;
            dy = _e.Y - Top ;
            if( !isMouseDown ) {
                // Without a press, the offset is compared with the eight handle anchors (corners
                // and edge midpoints) in a fixed order, and the first one closer than 10 pixels
                // wins; otherwise the handle is rtCenter. Order matters on small frames: with
                // Height 15, offset (0,4) is 3.5 from the middle-left anchor (0,7.5) but picks
                // top-left, because that anchor is 4 away and tested first.
                if( Distance( 0, 0, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtTopLeft;
                else if( Distance( 0, Height / 2.0f, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtMiddleLeft;
                else if( Distance( 0, Height, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtBottomLeft;
                else if( Distance( Width / 2.0f, Height, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtBottomMiddle;
                else if( Distance( Width, Height, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtBottomRight;
                else if( Distance( Width, Height / 2.0 , dx, dy ) < 10 ) ResizeType = T_ResizeType.rtMiddleRight;
                else if( Distance( Width, 0, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtTopRight;
                else if( Distance( Width / 2.0f, 0, dx, dy ) < 10 ) ResizeType = T_ResizeType.rtTopMiddle;
                     else ResizeType = T_ResizeType.rtCenter;
            }
            else {
                // Repeated events at the same relative offset are ignored, so they neither mark a
                // drag nor change bounds.
                if( lastMousePos.X == dx && lastMousePos.Y == dy ) return ;
                lastMousePos = LorlaRel.RTL.__Global.Point( dx, dy ) ;
                isDragged = true ;
                // Left and top handles shift their edge by the pointer's movement since the press
                // and shrink the size by the same amount, keeping the opposite edge fixed. Right
                // and bottom handles set Width or Height straight to the pointer offset. Since dx
                // is recomputed against the moved Left, a body drag stays anchored: a press at
                // offset 5 with Left 100, then a move to X 115, gives dx 15 and Left 110. Sizes
                // may go negative here.
                switch ( ResizeType ) {
                    case  T_ResizeType.rtTopLeft:
                        Left = Left + ( dx - mouseDownPos.X );
                        Top  = Top  + ( dy - mouseDownPos.Y );
                        Width  = Width  - ( dx - mouseDownPos.X );
                        Height = Height - ( dy - mouseDownPos.Y );
                    break ;
                    case  T_ResizeType.rtTopMiddle:
                        Top = Top + ( dy - mouseDownPos.Y );
                        Height = Height - ( dy - mouseDownPos.Y );
                    break ;
                    case  T_ResizeType.rtTopRight:
                        Top = Top + ( dy - mouseDownPos.Y );
                        Height = Height - ( dy - mouseDownPos.Y );
                        Width = dx;
                    break ;
                    case  T_ResizeType.rtMiddleLeft:
                        Left = Left + ( dx - mouseDownPos.X );
                        Width = Width - ( dx - mouseDownPos.X );
                    break ;
                    case  T_ResizeType.rtCenter:
                        Left = Left + ( dx - mouseDownPos.X );
                        Top  = Top  + ( dy - mouseDownPos.Y );
                    break ;
                    case  T_ResizeType.rtMiddleRight:
                        Width = dx;
                    break ;
                    case  T_ResizeType.rtBottomLeft:
                        Height = dy;
                        Left = Left + ( dx - mouseDownPos.X );
                        Width = Width  - ( dx - mouseDownPos.X );
                    break ;
                    case  T_ResizeType.rtBottomMiddle:
                        Height = dy;
                    break ;
                    case  T_ResizeType.rtBottomRight:
                        Height = dy;
                        Width = dx;
                    break ;
                }
                resizeElement.Invalidate(  );
            }
        }
        protected internal void MouseUp(
          MouseEventArgs _e
         ) {
            // Unlike in MouseDown and MouseMove, these coordinates are kept as given, not made
            // relative to the element, and are compared with and stored as the element's click
            // position.
            int x = 0; int y = 0;
            x = _e.X ;
            y = _e.Y ;
            if( isMouseDown ) {
                isMouseDown = false ;
                // A release without movement is a click, and only a click on the body (rtCenter)
                // does anything. A second click within 10 pixels on both axes of the stored
                // position tries to select another element there and records the position only if
                // one was found. A click farther away just records the new position. No bounds
                // event is raised for any click.
                if( !isDragged ) {
                    if( ResizeType == T_ResizeType.rtCenter ) {
                        if( LorlaRel.RTL.__Global.Abs( x - resizeElement.MouseClickPos.X ) < 10 &&
                            LorlaRel.RTL.__Global.Abs( y - resizeElement.MouseClickPos.Y ) < 10 
                          ) {
                            if ( SelectElementAt( x, y ))
                              resizeElement.SetMouseClickPos( x, y );
                        }
                        else {
                            resizeElement.SetMouseClickPos( x, y );
                        }
                    }
                    return;
                }
                // After a drag the stored click position is cleared, so the next click does not
                // pair with one made before the drag.
                resizeElement.ResetMouseClickPos(  );
                // A drag past the opposite edge leaves a negative size, which is flipped positive
                // with the origin moved back: Left 100 and Width -30 become Left 70 and Width 30.
                if( Width < 0 ) 
                  {
                    Width = LorlaRel.RTL.__Global.Abs( Width );
                    Left = Left - Width;
                  }
                if( Height < 0 )
                  {
                    Height = LorlaRel.RTL.__Global.Abs( Height );
                    Top = Top - Height ;
                  }
            bool __inc_l = false ;
            bool __inc_t = false ;
            bool __inc_r = false ;
            bool __inc_b = false ;
            // Each flag marks an edge the handle moved: rtCenter marks all four, a corner marks
            // its two edges, and an edge midpoint marks only its own. For rtTopRight the left,
            // top, right and bottom flags are false, true, true, false.
            __inc_l = (resizeType == T_ResizeType.rtCenter) || (resizeType == T_ResizeType.rtTopLeft) || (resizeType == T_ResizeType.rtMiddleLeft) || (resizeType == T_ResizeType.rtBottomLeft) ;
            __inc_t = (resizeType == T_ResizeType.rtCenter) || (resizeType == T_ResizeType.rtTopLeft) || (resizeType == T_ResizeType.rtTopMiddle) || (resizeType == T_ResizeType.rtTopRight) ;
            __inc_r = (resizeType == T_ResizeType.rtCenter) || (resizeType == T_ResizeType.rtTopRight) || (resizeType == T_ResizeType.rtMiddleRight) || (resizeType == T_ResizeType.rtBottomRight) ;
            __inc_b = (resizeType == T_ResizeType.rtCenter) || (resizeType == T_ResizeType.rtBottomLeft) || (resizeType == T_ResizeType.rtBottomMiddle) || (resizeType == T_ResizeType.rtBottomRight) ;
                if( resizeElement.boundsChangeEvent != null ) resizeElement.boundsChangeEvent( resizeElement, new T_BoundsChangeEventArgs( 
                      __inc_l, __inc_t, __inc_r, __inc_b ) ) ;
                resizeElement.Invalidate(  );
            }
        }
        /// <summary>
        /// Draws eight 8-pixel handles at the corners and edge midpoints, placed as offsets from
        /// the element's Left and Top.
        /// </summary>
        protected internal void Paint(
           PaintEventArgs _e
          ) {
            if( __Global.Settings.QTSf ) return ;
            // For a negative size the offsets take that size, so the handles land on the real
            // edges. Width -30 puts the left handles at -30 to -22 and the right ones at -8 to 0,
            // matching the span from Left-30 to Left.
            int offsetX = 0, offsetY = 0;
            if( Width > 0 ) offsetX = 0;
                       else offsetX = Width ;
            if( Height > 0 ) offsetY = 0;
                        else offsetY = Height ;
            PaintContext _paint;
            _paint = new PaintContext() ;
            _paint._e = _e ;
            _paint.owner = this ;
            // A fresh brush and pen in system colours are made for each paint and disposed in the
            // finally block, even if a handle fails to draw.
            _paint.br = new SolidBrush( SystemColors.ActiveCaption );
            _paint.pn = new Pen( SystemColors.HotTrack );
            try {
                DrawHandle( ref _paint, offsetX, offsetY, 8 + offsetX, 8 + offsetY );
                // Middle handles are centred using Math.Ceiling, so Height 50 gives a vertical
                // span from 21 to 29.
                DrawHandle( ref _paint, offsetX, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Height / 2.0 - 4 ) ), 8 + offsetX, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Height / 2.0 + 4 ) ) );
                DrawHandle( ref _paint, offsetX, Height - offsetY - 8, 8 + offsetX, Height - offsetY );
                DrawHandle( ref _paint, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Width / 2.0 - 4 ) ), offsetY, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Width / 2.0 + 4 ) ), 8 + offsetY );
                DrawHandle( ref _paint, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Width / 2.0 - 4 ) ), Height - offsetY - 8, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Width / 2.0 + 4 ) ), Height - offsetY );
                DrawHandle( ref _paint, Width - offsetX - 8, offsetY, Width - offsetX, 8 + offsetY );
                DrawHandle( ref _paint, Width - offsetX - 8, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Height / 2.0 - 4 ) ), Width - offsetX, (int)LorlaRel.RTL.__Global.RoundS( Math.Ceiling( Height / 2.0 + 4 ) ) );
                DrawHandle( ref _paint, Width - offsetX - 8, Height - offsetY - 8, Width - offsetX, Height - offsetY );
            }
            finally {
                _paint.pn.Dispose(); _paint.pn = null;
                _paint.br.Dispose(); _paint.br = null;
            }
        }
        /// <summary>
        /// Leaves resizeElement null, so Left, Top, Width and Height cannot be read until an
        /// element is attached.
        /// </summary>
        public T_FocusControl(
              )  {
            global::Internal.cc6.VTki();
            isMouseDown = false ;
        }
        /// <summary>
        /// Nudges the frame one pixel left. Left handles move the left edge out (Left -1, Width
        /// +1). Right handles pull the right edge in (Width -1), with dy carrying that right-edge
        /// change. rtCenter moves the whole frame (Left -1, Width unchanged). Top and bottom middle
        /// do nothing to the bounds but still clear the click position.
        /// </summary>
        public void MoveLeft(
          ) {
            int dx = 0, dy = 0, dw = 0;
            switch ( ResizeType ) {
                case  T_ResizeType.rtTopLeft:
                case  T_ResizeType.rtMiddleLeft:
                case  T_ResizeType.rtBottomLeft:
                    dx = -1; dw = 1;
                break ;
                case  T_ResizeType.rtTopRight:
                case  T_ResizeType.rtMiddleRight:
                case  T_ResizeType.rtBottomRight:
                    dy = -1; dw = -1;
                break ;
                case  T_ResizeType.rtTopMiddle:
                case  T_ResizeType.rtBottomMiddle:
                break ;
                default:
                    dx = -1;
                    dy = -1;
                break ;
            }
            if( ( dx != 0 ) || ( dy != 0 ) ) {
                // When DTSI is 0, the change is applied here and boundsChangeEvent reports which
                // of the left and right edges moved. Otherwise the bounds stay as they are, and
                // only boundsChangeExEvent is raised, carrying the left and right deltas.
                if( __Global.Settings.DTSI.Value == 0 ) {
                     Left = Left + dx;
                     Width = Width + dw;
                     resizeElement.Left = Left;
                     resizeElement.Width = Width;
                     if( resizeElement.boundsChangeEvent != null )  resizeElement.boundsChangeEvent( resizeElement, new T_BoundsChangeEventArgs( dx != 0, false,  dy != 0, false  ) ) ;
                }
                else if( resizeElement.boundsChangeExEvent != null ) resizeElement.boundsChangeExEvent( resizeElement, new T_BoundsChangeExEventArgs( dx, 0, dy, 0 ) ) ;
              resizeElement.Invalidate(  );
            }
            resizeElement.ResetMouseClickPos(  );
        }
        /// <summary>
        /// Mirror of MoveLeft: left handles pull the left edge in (Left +1, Width -1), right
        /// handles push the right edge out (Width +1), and rtCenter moves the frame one pixel
        /// right.
        /// </summary>
        public void MoveRight(
          ) {
            int dx = 0, dy = 0, dw = 0 ;
            switch ( ResizeType ) {
                case  T_ResizeType.rtTopLeft:
                case  T_ResizeType.rtMiddleLeft:
                case  T_ResizeType.rtBottomLeft:
                    dx = 1;
                    dw = -1;
                break ;
                case  T_ResizeType.rtTopRight:
                case  T_ResizeType.rtMiddleRight:
                case  T_ResizeType.rtBottomRight:
                    dy = 1;
                    dw = 1;
                break ;
                case  T_ResizeType.rtTopMiddle:
                case  T_ResizeType.rtBottomMiddle:
                break ;
                default:
                    dx = 1;
                    dy = 1;
                break ;
            }
            if( ( dx != 0 ) || ( dy != 0 ) ) {
                if( __Global.Settings.DTSI.Value == 0 ) {
                    Left = Left + dx;
                    Width = Width + dw;
                    resizeElement.Left = Left;
                    resizeElement.Width = Width;
                    if( resizeElement.boundsChangeEvent != null ) resizeElement.boundsChangeEvent( resizeElement, new T_BoundsChangeEventArgs( dx != 0, false, dy != 0, false) );
                }
                else if( resizeElement.boundsChangeExEvent != null )
                  resizeElement.boundsChangeExEvent( resizeElement, new T_BoundsChangeExEventArgs( dx, 0, dy, 0 ) ) ;
              resizeElement.Invalidate(  );
            }
            resizeElement.ResetMouseClickPos(  );
        }
        /// <summary>
        /// Vertical counterpart of MoveLeft, with dy as the top-edge change and dx as the
        /// bottom-edge change. Top handles raise the top edge (Top -1, Height +1), bottom handles
        /// raise the bottom edge (Height -1), rtCenter moves the frame up, and middle left and
        /// right change nothing.
        /// </summary>
        public void MoveUp(
          ) {
            int dx = 0, dy = 0, dw = 0 ;
            switch ( ResizeType ) {
                case  T_ResizeType.rtTopLeft:
                case  T_ResizeType.rtTopMiddle:
                case  T_ResizeType.rtTopRight:
                    dy = -1;	 dw = 1;
                break ;
                case  T_ResizeType.rtBottomLeft:
                case  T_ResizeType.rtBottomMiddle:
                case  T_ResizeType.rtBottomRight:
                    dx = -1;
                    dw = -1;
                break ;
                case  T_ResizeType.rtMiddleLeft:
                case  T_ResizeType.rtMiddleRight:
                break ;
                default:
                    dy = -1;
                    dx = -1;
                break ;
            }
            if( ( dx != 0 ) || ( dy != 0 ) ) {
                // The flags and deltas go in the top and bottom positions of the event arguments,
                // leaving the left and right positions false or 0.
                if( __Global.Settings.DTSI.Value == 0 ) {
                     Top = Top + dy;
                     Height = Height + dw;
                     resizeElement.Top = Top;
                     resizeElement.Height = Height;
                     if( resizeElement.boundsChangeEvent != null ) resizeElement.boundsChangeEvent( resizeElement, new T_BoundsChangeEventArgs( false, dy != 0, false,  dx != 0 ) ) ;
                }
                else if( resizeElement.boundsChangeExEvent != null ) resizeElement.boundsChangeExEvent( resizeElement, new T_BoundsChangeExEventArgs( 0, dy, 0, dx )) ;
              resizeElement.Invalidate(  );
            }
            resizeElement.ResetMouseClickPos(  );
        }
        /// <summary>
        /// Mirror of MoveUp: top handles lower the top edge (Top +1, Height -1), bottom handles
        /// lower the bottom edge (Height +1), and rtCenter moves the frame one pixel down.
        /// </summary>
        public void MoveDown(
          ) {
            int dx = 0, dy = 0, dw = 0 ;
            switch ( ResizeType ) {
                case  T_ResizeType.rtTopLeft:
                case  T_ResizeType.rtTopMiddle:
                case  T_ResizeType.rtTopRight:
                    dy = 1;
                    dw = -1;
                break ;
                case  T_ResizeType.rtBottomLeft:
                case  T_ResizeType.rtBottomMiddle:
                case  T_ResizeType.rtBottomRight:
                    dw = 1;
                    dx = 1;
                break ;
                case  T_ResizeType.rtMiddleLeft:
                case  T_ResizeType.rtMiddleRight:
                break ;
                default:
                    dy = 1;
                    dx = 1;
                break ;
            }
            if( ( dx != 0 ) || ( dy != 0 ) ) {
                if( __Global.Settings.DTSI.Value == 0 ) {
                     Top = Top + dy ;
                     Height = Height + dw;
                     resizeElement.Top = Top  ;
                     resizeElement.Height = Height  ;
                     if( resizeElement.boundsChangeEvent != null ) resizeElement.boundsChangeEvent( resizeElement, new T_BoundsChangeEventArgs( false, dy != 0, false, dx != 0 ) );
                }
                else if( resizeElement.boundsChangeExEvent != null ) resizeElement.boundsChangeExEvent( resizeElement, new T_BoundsChangeExEventArgs( 0, dy, 0, dx ) );
              resizeElement.Invalidate(  );
            }
            resizeElement.ResetMouseClickPos(  );
        }
        /// <summary>
        /// Forwards a press only when it falls inside the frame. The test is half-open, so the
        /// pixel at Left + Width is outside, and a frame with zero or negative size never accepts a
        /// press. _handled tells the caller whether the event was consumed.
        /// </summary>
        public void ResolveMouseDown(
          MouseEventArgs _e,
          ref  bool _handled
         ) {
            _handled = false ;
            if( ( _e.X >= Left ) && ( _e.X < Left + Width ) && 
                ( _e.Y >= Top  ) && ( _e.Y < Top + Height ) 
            
            ) 
              {
                MouseDown( new MouseEventArgs( _e.Button, _e.Clicks, _e.X, _e.Y, _e.Delta ) ) ;
                _handled = true ;
              }
        }
        /// <summary>
        /// Forwards a release while a press is active even if the pointer has left the frame, so a
        /// drag that ends outside still finishes; otherwise only a release inside counts.
        /// </summary>
        public void ResolveMouseUp(
          MouseEventArgs _e,
          ref  bool _handled
         ) {
            _handled = false ;
            if( ( isMouseDown == true ) || ( ( _e.X >= Left ) && ( _e.X < Left + Width ) && 
                ( _e.Y >= Top  ) && ( _e.Y < Top + Height ) ) 
            
            ) 
              {
                MouseUp( new MouseEventArgs( _e.Button, _e.Clicks, _e.X, _e.Y, _e.Delta ) ) ;
                _handled = true ;
              }
        }
        /// <summary>
        /// Moves are forwarded during a press or over the frame. A move outside with no press
        /// resets the handle to rtCenter, which also restores the default cursor.
        /// </summary>
        public void ResolveMouseMove(
          MouseEventArgs _e,
          ref  bool _handled
         ) {
            _handled = false ;
            if( ( isMouseDown == true ) || ( ( _e.X >= Left ) && ( _e.X < Left + Width ) &&
                ( _e.Y >= Top  ) && ( _e.Y < Top + Height ) 
            ) 
            ) 
              {
                MouseMove( new MouseEventArgs( _e.Button, _e.Clicks, _e.X, _e.Y, _e.Delta ) );
                _handled = true ;
              }
            else
              ResizeType = T_ResizeType.rtCenter ;
        }
  /// <summary>
  /// Position and size live only on the attached element. These properties read and write it
  /// directly, so every change made in this class takes effect on the element at once.
  /// </summary>
  public int Left {
    get {
            return resizeElement.Left;
    }
    set {
       resizeElement.Left = value ;
    }
  }
  public int Top {
    get {
            return resizeElement.Top;
    }
    set {
       resizeElement.Top = value ;
    }
  }
  public int Width {
    get {
            return resizeElement.Width;
    }
    set {
       resizeElement.Width = value ;
    }
  }
  public int Height {
    get {
            return resizeElement.Height;
    }
    set {
       resizeElement.Height = value ;
    }
  }
  /// <summary>
  /// Assigning goes through SetResizeElement, so click positions and the handle are reset on each
  /// change.
  /// </summary>
  public T_ResizeElement ResizeElement {
    get {
            return resizeElement;
    }
    set {
      SetResizeElement( value ) ;
    }
  }
  /// <summary>
  /// The setter also updates the cursor through SetResizeType; writing the field directly would
  /// leave the cursor unchanged.
  /// </summary>
  public T_ResizeType ResizeType {
    get {
            return resizeType;
    }
    set {
      SetResizeType( value ) ;
    }
  }
        /// <summary>
        /// Each element found at the point that is not the attached one is disabled while the
        /// search repeats, and enabled again in a finally block as the recursion unwinds. Once the
        /// hit is the attached element, that element is disabled for one more lookup, and the
        /// result of that lookup is returned. Every element disabled here is enabled again before
        /// returning, even if a lookup throws.
        /// </summary>
        internal static T_ResizeElement FindElementBelow(
           ref ElementSearchContext a
           ) {
            T_ResizeElement element = a.owner.resizeElement.ControlParent.ElementAtPos( a.x, a.y );
            T_ResizeElement result;
            if( element != a.owner.resizeElement ) {
                element.Enabled = false ;
                try {
                    result = FindElementBelow( ref a );
                }
                finally {
                    element.Enabled = true ;
                }
            }
            else {
                element.Enabled = false ;
                try {
                    result = a.owner.resizeElement.ControlParent.ElementAtPos( a.x, a.y );
                }
                finally {
                    element.Enabled = true ;
                }
            }
            return result;
        }
        /// <summary>
        /// Euclidean distance between two points, compared with a 10-pixel threshold when picking
        /// handles. For example, (0,0) to (6,8) gives 10, which does not count as near.
        /// </summary>
        internal static double Distance(
           double X1 ,
           double Y1 ,
           double X2 ,
           double Y2
          ) {
            double result = 0;
            result = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( X1 - X2 ) + LorlaRel.RTL.__Global.Sqr( Y1 - Y2 ) ) ;
            return result;
        }
        /// <summary>
        /// Fills and then outlines one handle whose corners are given as offsets from the owner's
        /// Left and Top; both calls use the same rectangle, so the outline sits on the fill.
        /// </summary>
        internal static void DrawHandle(
           ref PaintContext a ,
           int dx1 ,
           int dy1 ,
           int dx2 ,
           int dy2
          ) {

            a._e.Graphics.FillRectangle( a.br, LorlaRel.RTL.__Global.Rect( a.owner.Left + dx1, a.owner.Top + dy1, a.owner.Left + dx2, a.owner.Top + dy2 ) );
            a._e.Graphics.DrawRectangle( a.pn, LorlaRel.RTL.__Global.Rect( a.owner.Left + dx1, a.owner.Top + dy1, a.owner.Left + dx2, a.owner.Top + dy2 ) );
        }
    }
    /// <summary>
    /// Hidden from the designer toolbox. Paints through bufferBitmap: grid first, then elements,
    /// then the focus frame, then a copy to the screen.
    /// </summary>
    [
    System.ComponentModel.ToolboxItem( false )
    ]
    public class T_TemplatePanel : Panel {
        /// <summary>
        /// Source of the elements and the focus frame that OnPaint draws; it must be set before a
        /// paint with an existing buffer.
        /// </summary>
        internal T_ControlPrintTemplate controlParent;
        /// <summary>
        /// Background with margin bands and a dot grid, rebuilt by UpdateGrid only when the panel
        /// size changes.
        /// </summary>
        internal Bitmap gridBitmap;
        /// <summary>
        /// Off-screen composition target sized to the panel; OnPaint draws nothing of its own while
        /// it is null.
        /// </summary>
        internal Bitmap bufferBitmap;
        /// <summary>
        /// Copies the grid into the buffer, then paints each element of controlParent in index
        /// order, and finally the focus frame, so its handles lie on top. The element loop stops at
        /// the first index whose entry is null.
        /// </summary>
        protected override void OnPaint(
          PaintEventArgs _e
          ) {
            Graphics oBitmap;
            base.OnPaint( _e );
            if( bufferBitmap == null ) return;
                  oBitmap = Graphics.FromImage( bufferBitmap );
            try {
                oBitmap.DrawImage( gridBitmap, 0, 0 );
                int i = 0;
                // Paint arguments over the whole buffer, so elements and the focus frame draw into
                // the bitmap rather than onto the screen.
                PaintEventArgs e = new PaintEventArgs( oBitmap, new Rectangle( 0, 0, bufferBitmap.Width, bufferBitmap.Height ) );
                try {
                    while ( controlParent[i] != null ) {
                        controlParent[i].Paint( e );
                        i++;
                    }
                    if( controlParent.FocusControl != null ) controlParent.FocusControl.Paint( e );
                }
                finally {
                    e.Dispose(); e = null;
                }
            }
            finally {
                oBitmap.Dispose(); oBitmap = null;
                // The copy to the screen sits in the finally block, so it also runs when an
                // element's paint throws.
                _e.Graphics.DrawImage( bufferBitmap, 0, 0 );
            }
        }
        /// <summary>
        /// Frees both bitmaps before the base panel is disposed. Each goes through an object
        /// variable, so FreeObject can write back by ref into the typed field.
        /// </summary>
        protected override void Dispose(
          System.Boolean _disposing
         ) {
            Object o0 = gridBitmap;
            LorlaRel.RTL.__Global.FreeObject( ref o0 );
            gridBitmap = (Bitmap)o0;
            o0 = bufferBitmap;
            LorlaRel.RTL.__Global.FreeObject( ref o0 );
            bufferBitmap = (Bitmap)o0;
            base.Dispose( _disposing );
        }

        /// <summary>
        /// DoubleBuffered and ResizeRedraw make WinForms buffer the screen paint and repaint on
        /// every resize; the bitmaps stay null until UpdateGrid runs.
        /// </summary>
        public T_TemplatePanel(
              )  {
            global::Internal.cc6.VTki();
            DoubleBuffered = true ;
            ResizeRedraw = true ;
            controlParent = null;
            gridBitmap = null;
            bufferBitmap = null;
        }
        /// <summary>
        /// Makes both bitmaps match the panel's current size. The buffer is replaced when missing
        /// or when either dimension differs. The grid is replaced under the same rule and then
        /// redrawn. Nothing happens when the size is unchanged, so a call with new margins alone
        /// leaves the old grid in place.
        /// </summary>
        public void UpdateGrid(
          int _left_margin,
          int _top_margin,
          int _right_margin,
          int _bottom_margin
          ) {
            if( (bufferBitmap == null ) || (bufferBitmap.Width != Width) ) {
                Object o0 = bufferBitmap;
                LorlaRel.RTL.__Global.FreeObject( ref o0 );
                bufferBitmap = (Bitmap)o0;
                bufferBitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            else if( (bufferBitmap == null ) || (bufferBitmap.Height != Height) ) {
                Object o0 = bufferBitmap;
                LorlaRel.RTL.__Global.FreeObject( ref o0 );
                bufferBitmap = (Bitmap)o0;
                bufferBitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            if( (gridBitmap == null) || (gridBitmap.Width != Width) || (gridBitmap.Height != Height)) {
                    Object o0 = gridBitmap;
                    LorlaRel.RTL.__Global.FreeObject( ref o0 );
                    gridBitmap = (Bitmap)o0;
                    gridBitmap = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                    Graphics screen = Graphics.FromImage(gridBitmap);
                    try {
                       screen.Clear( Color.White );
                       Brush brush = new SolidBrush(SystemColors.Control);
                       Pen pen = new Pen(SystemColors.Control, 1);
                       try {
                       
                       // The margins are coordinates, not widths. The left and top bands run from
                       // 0 to the given value, while the right and bottom bands run from the given
                       // coordinate to the panel edge: with Width 600 and _right_margin 560, the
                       // right band is 40 pixels wide.
                       Rectangle r = new Rectangle(0, 0, _left_margin, Height);
                       screen.FillRectangle(brush, r);
                       screen.DrawRectangle(pen, r);
                       r = new Rectangle(0, 0, Width, _top_margin);
                       screen.FillRectangle(brush, r);
                       screen.DrawRectangle(pen, r);
                       r = new Rectangle(_right_margin, 0, Width - _right_margin, Height);
                       screen.FillRectangle(brush, r);
                       screen.DrawRectangle(pen, r);
                       r = new Rectangle(0, _bottom_margin, Width, Height - _bottom_margin);
                       screen.FillRectangle(brush, r);
                       screen.DrawRectangle(pen, r);
                     }
                     finally {
                       brush.Dispose(); brush = null;
                       pen.Dispose(); pen = null;
                     }
                     }
                   finally {
                     screen.Dispose(); screen = null;
                   }
                    // Black dots are set every 10 pixels in both directions, starting at (0,0),
                    // over the whole bitmap, margins included.
                    int step = 10;
                    for (int x = 0; x < gridBitmap.Width; x += step)
                       for (int y = 0; y < gridBitmap.Height; y += step)
                           gridBitmap.SetPixel(x, y, Color.Black);
            }
        }
              /// <summary>
              ///   Repaint control.
              /// </summary>
        public void Repaint(
          ) {
            // Paints at once through a Graphics from CreateGraphics, instead of waiting for an
            // invalidation to be processed.
            OnPaint( new PaintEventArgs(this.CreateGraphics(), ClientRectangle) );
        }
  public T_ControlPrintTemplate ControlParent {
    get {
            return controlParent;
    }
    set {
                 controlParent = value ;
    }
  }
    }
}
