using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

#pragma warning disable SA1300
#pragma warning disable SA1402
#pragma warning disable SA1403
#pragma warning disable SA1649

#pragma warning disable SA1629
#pragma warning disable SA1636
#pragma warning disable SA1637
#pragma warning disable SA1642


namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///   Helper class for managing a ComboBox with LRU and custom items.
    /// </summary>
    public class DRAROVEL_ComboBoxHelper : DRAROVEL_PersistentFormHelper
    {
        /// <summary>
        ///   Provide internal meta class information based on <see cref="DRAROVEL_ComboBoxHelper"/> class.
        /// </summary>
        public class MetaClass : DRAROVEL_PersistentFormHelper.MetaClass
        {
            public static readonly DRAROVEL_ComboBoxHelper.MetaClass Instance ;

            /// <summary>
            ///   Create an instance.
            /// </summary>
            protected internal MetaClass(
            )
            {
            }

            static MetaClass(
            )
            {
                // Single shared instance. The static PrepareItem overload and GetMetaClass both
                // return or pass this same object.
                Instance = new DRAROVEL_ComboBoxHelper.MetaClass() ;
            }

            /// <inheritdoc/>
            override public Type ActualType(
            )
            {
                return typeof(LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelper) ;
            }

            /// <summary>
            ///   Create dynamic instance of DRAROVEL_ComboBoxHelper class.
            /// </summary>
            /// <param name="_parent">
            ///   <see cref="ComboBox">ComboBox</see> instance
            /// </param>
            /// <param name="_lruclass">
            ///   LRU class
            /// </param>
            /// <param name="_lrulimit">
            ///   LRU size limit
            /// </param>
            /// <param name="_onchange">
            ///   Initial event for on changevalue event
            /// </param>
            /// <returns>
            ///   new instance of DRAROVEL_ComboBoxHelper
            /// </returns>
            public object @new(
                 ComboBox              _parent   ,
                 String                _lruclass ,
                 int                   _lrulimit ,
                 EventHandler          _onchange
            )
            {
                 return new DRAROVEL_ComboBoxHelper( _parent, _lruclass, _lrulimit, _onchange ) ;
            }

            /// <summary>
            ///   Prepare item value based on meta values.
            /// </summary>
            /// <param name="_custom">
            ///   Custom flag
            /// </param>
            /// <param name="_class">
            ///   Class
            /// </param>
            /// <param name="_position">
            ///   Enum value indicates item position
            /// </param>
            /// <param name="_caption">
            ///   Item caption
            /// </param>
            /// <param name="_value">
            ///   Item value
            /// </param>
            /// <returns>
            ///   Requested value
            /// </returns>
            public virtual String PrepareItem(
                bool                         _custom   ,
                char                         _class    ,
                DRAROVEL_ComboBoxHelperPosition  _position ,
                String                       _caption  ,
                String                       _value
            )
            {
                // Routes through the static builder so that subclasses of MetaClass can override
                // item formatting.
                return DRAROVEL_ComboBoxHelper.PrepareItem( this, _custom, _class, _position, _caption, _value ) ;
            }
        }

        /// <summary>
        ///   Selection context.
        /// </summary>
        internal struct TSelectContext
        {
                public DRAROVEL_ComboBoxHelper sx ;
                public ComboBox.ObjectCollection itms ;
        }

        #region internal_fields

        /// <summary>
        ///   ComboBox instance.
        /// </summary>
        internal ComboBox oComboBox ;

        /// <summary>
        ///   Itens number limit.
        /// </summary>
        internal int iLruLimit ;

        /// <summary>
        ///   Value event.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperValueEvent FOnValue ;

        /// <summary>
        ///   Custom event.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperCustomEvent FOnCustom ;

        /// <summary>
        ///   Render event.
        /// </summary>
        internal DRAROVEL_ComboBoxHelperRenderEvent FOnRender ;

        /// <summary>
        ///   Changed event.
        /// </summary>
        internal EventHandler FOnChange ;

        /// <summary>
        ///   Fill items cache.
        /// </summary>
        internal LorlaRel.RTL.TStringList lstFillCache ;

        /// <summary>
        ///   Last selected item raw value.
        /// </summary>
        internal String sLastValue ;

        /// <summary>
        ///   Escape flag.
        /// </summary>
        internal bool bEscape = false ;

        #endregion // internal_fields

        /// <summary>
        ///   Create an instance.
        /// </summary>
        /// <param name="_parent">
        ///   ComboBox instance
        /// </param>
        /// <param name="_lruclass">
        ///   LRU class
        /// </param>
        /// <param name="_lrulimit">
        ///   LRU size limit
        /// </param>
        /// <param name="_onchange">
        ///   Initial event for on changevalue event
        /// </param>
        public DRAROVEL_ComboBoxHelper(
            ComboBox                 _parent   ,
            String                   _lruclass ,
            int                      _lrulimit ,
            EventHandler             _onchange = null
        )
        : base(
            _lruclass
          )
        {
            oComboBox = _parent ;

            // DrawItem is raised only in an owner-drawn mode. Without this line the handler below
            // never runs and the raw encoded strings would be shown.
            oComboBox.DrawMode = DrawMode.OwnerDrawFixed ;

            iLruLimit = _lrulimit ;
            FOnChange = _onchange ;

            // catch key events procedure

            oComboBox.KeyDown        += doKeyDown        ;
            oComboBox.DropDownClosed += doDropDownClosed ;
            oComboBox.DrawItem       += doDrawItem       ;
        }

        #region private

        internal String fget_Value(
        )
        {
            String result ;
            result     = sLastValue ;
            return result ;
        }

        internal void fset_Value(
            String _value
        )
        {
            DRAROVEL_ComboBoxHelper self = this;

            // ValueEvent is invoked without a null check, so it must be assigned before Value is
            // set. Its result must be a complete item string, because SetItem splits it and places
            // it by its position letter.
            self.SetItem( FOnValue( this, new DRAROVEL_ComboBoxHelperValueEventArgs( _value ) ),
                          true ) ;
        }

        /// <summary>
        ///   Key Down event.
        /// </summary>
        /// <param name="_sender">
        ///   Sender control
        /// </param>
        /// <param name="_event">
        ///   Actual event params
        /// </param>
        internal void doKeyDown (
            object           _sender,
            KeyEventArgs     _event
        )
        {
            switch( _event.KeyCode )
            {
                case Keys.Escape:
                     bEscape = true ;
                     break;

                case Keys.Execute:
                case Keys.Return:
                     // Marking Enter as handled keeps the ComboBox from acting on it. The choice
                     // is committed when the list closes.
                     _event.Handled = true ;
                     break;

                case Keys.Down:
                     // Down first opens the list instead of moving the selection. Once the list is
                     // open, it moves through the items as usual.
                     if( !oComboBox.DroppedDown )
                     {
                         oComboBox.DroppedDown = true ;
                         _event.Handled   = true ;
                     }
                     break;

                default:
                    // do nothing;
                    break;
            }
        }

        /// <summary>
        ///   Closing event.
        /// </summary>
        /// <param name="_sender">
        ///   Sender control
        /// </param>
        /// <param name="_event">
        ///   Actual event params
        /// </param>
        internal void doDropDownClosed(
            object         _sender,
            EventArgs      _event
        )
        {
            DRAROVEL_ComboBoxHelper self = this;

            String[] parts ;

            if( oComboBox.SelectedIndex == -1 ) return ;

            parts = self.splitItem( oComboBox.Items[oComboBox.SelectedIndex].ToString(), new char[] {'|'}) ;

            try
            {
                // A close after Escape changes nothing. The finally block clears the flag even on
                // these early returns, so it affects only one close.
                if( bEscape )      return ;
                if( parts.Length < 1 ) return ;

                // '@' marks a custom entry. Its value is resolved through CustomEvent, which must
                // be assigned because it is invoked directly.
                if( parts[0][0] == '@' )
                {
                    // lookup
                    String value_ = FOnCustom( this, new DRAROVEL_ComboBoxHelperCustomEventArgs( parts[2] ) ) ;
                    // An empty lookup result re-applies the current Value. This moves the
                    // selection back to the previously chosen item instead of leaving the custom
                    // entry selected.
                    if( value_ != "" )
                        self.SetItem( value_, true ) ;
                    else
                        self.Value = Value ;

                }
                else
                    self.Value = parts[2] ;
            }
            finally
            {
                bEscape = false ;
            }
        }

        /// <summary>
        ///   Drawing event.
        /// </summary>
        /// <param name="_sender">
        ///   Sender control
        /// </param>
        /// <param name="_event">
        ///   Actual event params
        /// </param>
        internal void doDrawItem (
            object                   _sender,
            DrawItemEventArgs        _event
        )
        {
            DRAROVEL_ComboBoxHelper self = this;

            String[] parts  ;
            StringFormat sf ;

            if( _event.Index == -1 ) return ;

            parts = self.splitItem( oComboBox.Items[_event.Index].ToString(), new char[] {'|'}) ;

            if( this.oComboBox is DRAROVEL_PatternComboBox )
                if( _event.Index != 0 )
                    if( parts.Length < 1 ) return ;

            if( parts.Length < 1 ) return ;



            // A RenderEvent handler replaces the default drawing completely. It receives the class
            // char, the caption and the value.
            if( FOnRender != null )
               FOnRender( this, new DRAROVEL_ComboBoxHelperRenderEventArgs( oComboBox     ,
                                                                     _event.Graphics    ,
                                                                     _event.BackColor   ,
                                                                     _event.ForeColor   ,
                                                                     _event.Font        ,
                                                                     _event.Bounds      ,
                                                                     _event.State       ,
                                                                     parts[0][1]      ,
                                                                     parts[1]         ,
                                                                     parts[2]
                                                                    )
                  ) ;
            else
            {
                sf = new StringFormat() ;
                // Right-to-left combos align the caption to the far edge.
                if( oComboBox.RightToLeft == System.Windows.Forms.RightToLeft.Yes )
                    sf.Alignment = StringAlignment.Far  ;
                else
                    sf.Alignment = StringAlignment.Near ;

                _event.Graphics.FillRectangle( new SolidBrush( _event.BackColor ), _event.Bounds ) ;

                _event.Graphics.DrawRectangle( new Pen( _event.BackColor, 1 ), _event.Bounds ) ;

                // Only the caption field is drawn, inset by 2 pixels on each side.
                _event.Graphics.DrawString(
                    parts[1],
                    _event.Font,
                    new SolidBrush( _event.ForeColor ),
                    new RectangleF( _event.Bounds.Left + 2,
                                    _event.Bounds.Top,
                                    _event.Bounds.Width - 4,
                                    (float)_event.Bounds.Height
                                  ),
                    sf
                );

            }
        }

        /// <summary>
        ///   Split lookups.
        /// </summary>
        /// <param name="_string">
        ///   String to be parsed
        /// </param>
        /// <param name="_split">
        ///   Array of splitting chars
        /// </param>
        /// <returns>
        ///   Array of splitted components
        /// </returns>
        internal String[] splitItem (
            String            _string,
            char[]            _split
        )
        {
            String      rstr    ;
            MatchCollection list ;
            int           j      ;

            String[] arr = null ;

            // Formats the separator into the pattern, giving (\[[^\]]*|[^\|])+ for '|'. A match is
            // a run of non-separator characters. A '[' opens a bracketed run that may contain '|'
            // up to the next ']', so such a caption is not split.
            rstr = RTL.__Global.Format( @"(\[[^\]]*|[^\%s])+", new object[] { _split[0] } ) ;
            list = Regex.Matches( _string, rstr ) ;

            // The result always has three slots, for head, caption and value. A missing piece
            // stays null. An empty caption yields no match, so the value moves into slot 1 and
            // slot 2 is null.
            Array.Resize( ref arr, 3 ) ;
            j = 0;
            if( list != null )
                foreach( Match var_ in list )
                {
                    arr[j] = var_.Value.ToString() ;
                    j++;
                }

            return arr ;

        }

        /// <summary>
        ///   Select item and notify about the change.
        /// </summary>
        /// <param name="_ctx">
        ///   Selection context
        /// </param>
        /// <param name="_index">
        ///   Index of item to be selected
        /// </param>
        internal static void selectItem(
            ref TSelectContext _ctx,
            int                _index
        )
        {
            _ctx.sx.oComboBox.SelectedIndex = _index ;
            // Value reads sLastValue, and this is the only place it is assigned. A value that was
            // never selected through here is not reflected by Value.
            _ctx.sx.sLastValue = _ctx.sx.splitItem( _ctx.itms[_index].ToString(), new char[] {'|'} )[2] ;

            // The sender is the ComboBox, not the helper. The notification fires after the index
            // and the last value are already updated.
            if( _ctx.sx.FOnChange != null )
                _ctx.sx.FOnChange( _ctx.sx.oComboBox, new EventArgs() ) ;
        }

        #endregion // private

        #region DRAROVEL_PersistentFormHelper

        /// <inheritdoc/>
        override protected internal String fget_State(
        )
        {
            String result ;

            // No state is persisted. An empty string is returned, and fset_State ignores whatever
            // it receives.
            result = "" ;
            return result ;
        }

        /// <inheritdoc/>
        override protected internal void fset_State(
            String _value
        )
        {
            if( _value == "" ) return ;
        }

        #endregion // DRAROVEL_PersistentFormHelper

        #region static

        /// <summary>
        ///   Prepare item value based on meta values.
        /// </summary>
        /// <param name="_custom">
        ///   Custom flag
        /// </param>
        /// <param name="_class">
        ///   Class
        /// </param>
        /// <param name="_position">
        ///   Enum value indicates item position
        /// </param>
        /// <param name="_caption">
        ///   Item caption
        /// </param>
        /// <param name="_value">
        ///   Item value
        /// </param>
        /// <returns>
        ///   Requested value
        /// </returns>
        public static String PrepareItem(
            bool                         _custom   ,
            char                         _class    ,
            DRAROVEL_ComboBoxHelperPosition  _position ,
            String                       _caption  ,
            String                       _value
        )
        {
            return PrepareItem(
                      DRAROVEL_ComboBoxHelper.MetaClass.Instance ,
                      _custom   ,
                      _class    ,
                      _position ,
                      _caption  ,
                      _value
                    );
        }

        /// <summary>
        ///   Prepare item value based on meta values.
        /// </summary>
        /// <param name="self">
        ///   Self instance of helper class.
        /// </param>
        /// <param name="_custom">
        ///   Custom flag
        /// </param>
        /// <param name="_class">
        ///   Class
        /// </param>
        /// <param name="_position">
        ///   Enum value indicates item position
        /// </param>
        /// <param name="_caption">
        ///   Item caption
        /// </param>
        /// <param name="_value">
        ///   Item value
        /// </param>
        /// <returns>
        ///   Requested value
        /// </returns>
        public static String PrepareItem(
            DRAROVEL_ComboBoxHelper.MetaClass                         self,
            bool                         _custom   ,
            char                         _class    ,
            DRAROVEL_ComboBoxHelperPosition  _position ,
            String                       _caption  ,
            String                       _value
        )
        {
            // Builds an item in the form "<marker><class><position>|<caption>|<value>". The marker
            // is '@' for custom and '#' otherwise, and the position is one of T, L, C or B. For
            // example, (false, 'A', Top, "Meters", "m") gives "#ATTop|Meters|m" minus the extra
            // letters, that is "#AT|Meters|m". Everything else reads the position from character
            // index 2, so this three-character head must stay fixed.
            StringBuilder sb ;

            sb = new StringBuilder() ;
            try
            {
                if( _custom )
                    sb.Append(  '@' ) ;
                else
                    sb.Append(  '#' ) ;

                sb.Append( _class ) ;

                switch( _position )
                {
                    case DRAROVEL_ComboBoxHelperPosition.Top    : sb.Append( 'T' ) ; break ;
                    case DRAROVEL_ComboBoxHelperPosition.Lru    : sb.Append( 'L' ) ; break ;
                    case DRAROVEL_ComboBoxHelperPosition.Custom : sb.Append( 'C' ) ; break ;
                    case DRAROVEL_ComboBoxHelperPosition.Bottom : sb.Append( 'B' ) ; break ;
                }

                sb.Append(  '|'       ) ;
                sb.Append( _caption   ) ;
                sb.Append(  '|'       ) ;
                sb.Append( _value     ) ;

                return sb.ToString() ;
            }
            finally
            {
                sb = default( StringBuilder );
            }
        }

        #endregion // static

        #region public

        /// <summary>
        ///   Add a string pattern to the helper. Value is an ID triplet separated
        ///   by '|' char:
        ///    - 'T' prepended to the top of the class;
        ///    - 'L' LRU (replaced automatically upon set);
        ///    - 'C' in the class
        ///    - 'B' under the class
        ///   In case of multiple possibilities the first from top is selected.
        /// </summary>
        /// <param name="_string">
        ///   Item string
        /// </param>
        /// <param name="_selected">
        ///   True if item should be selected
        /// </param>
        /// <returns>
        ///   Index of added item of -1 on failure.
        /// </returns>
        public int SetItem(
            String                  _string,
            bool                    _selected
        )
        {
            TSelectContext aux = new TSelectContext();

            DRAROVEL_ComboBoxHelper self = this;

            String[] parts ;

            int        i, idx, lru_stop, one_start, two_stop ;
            String     s                                     ;
            bool       is_one                                ;

            aux.sx = this;

            int result;

            result = 0 ;

            parts = self.splitItem( _string, new char[] { '|' }) ;

            // While BeginFill is active, items are only queued in their given order. Position
            // letters and _selected are ignored, and the returned index refers to the queue.
            if( lstFillCache != null )
            {
                lstFillCache.Add( _string );
                result = lstFillCache.Count -1 ;
                return result ;
            }

            aux.itms = oComboBox.Items ;

            idx       = -1         ;
            // 9999 is only a starting point for Min. It is read only when lru_stop shows that at
            // least one LRU row exists.
            one_start = 9999       ;
            lru_stop  = -1         ;

            // With _selected, an existing item whose value field equals the new value wins over
            // adding a duplicate. Only the first match, counted from the top, is used. The same
            // loop records the first and last LRU rows.
            if( _selected )
            {
                is_one = false     ;
                for( i = 0; i <= aux.itms.Count - 1 ; i++ )
                {
                    s = aux.itms[i].ToString() ;
                    if( s[2] == 'L' )
                    {
                        one_start = RTL.__Global.Min( one_start, i ) ;
                        lru_stop  = RTL.__Global.Max( lru_stop , i ) ;
                    }
                    if( ( idx < 0 ) && ( self.splitItem( s, new char[] {'|'})[2] == parts[2] ) )
                    {
                        idx = i ;
                        if( s[2] == 'L' )
                             is_one = true;
                    }
                }

                if( idx >= 0 )
                {
                    // A reused LRU entry moves to the first LRU row, so the most recently used
                    // entry stays on top. Entries of other positions keep their place.
                    if( ( lru_stop >= 0 ) && ( is_one ) )
                    {
                        s = aux.itms[idx].ToString() ;
                        aux.itms.RemoveAt( idx );
                        aux.itms.Insert( one_start, s );
                        idx = one_start;
                    }

                    result = idx ;

                    DRAROVEL_ComboBoxHelper.selectItem(ref aux, idx);

                    return result ;
                }
            }

            switch( parts[0][2] )
            {
                // Top entries are inserted after the existing run of Top rows, so they keep their
                // insertion order at the head.
                case 'T': two_stop = 0 ;
                          for( i = 0; i <= aux.itms.Count - 1 ; i++ )
                          {
                              if( aux.itms[i].ToString()[2] != 'T' )
                                  break;

                              two_stop++ ;
                          }

                          aux.itms.Insert( two_stop, _string ) ;
                          result = two_stop ;

                          if( _selected )
                              DRAROVEL_ComboBoxHelper.selectItem(ref aux, two_stop);
                          break ;

                // Bottom entries are always appended. This path never selects, even when _selected
                // is set.
                case 'B': aux.itms.Add(  _string ) ;
                          result = aux.itms.Count - 1 ;
                          break ;

                // Only one class entry is kept. The first 'C' row found before any 'B' row is
                // overwritten in place. If none is found, the new entry is inserted where the scan
                // stopped, either before the first Bottom row or at the end.
                case 'C': // find
                          two_stop = 0 ;
                          for( i = 0; i <= aux.itms.Count - 1 ; i++ )
                          {
                              if( aux.itms[i].ToString()[2] == 'C' )
                              {
                                  aux.itms[two_stop] = _string ;
                                  result = two_stop ;
                                  if( _selected )
                                      DRAROVEL_ComboBoxHelper.selectItem(ref aux, two_stop);

                                  // -1 marks that the replacement already happened, so the insert
                                  // below is skipped.
                                  two_stop = -1 ;
                                  break ;
                              }

                              if( aux.itms[i].ToString()[2] == 'B' ) break;

                              two_stop++ ;
                          }

                          if( two_stop >= 0 )
                          {
                              aux.itms.Insert( two_stop, _string);
                              result = two_stop ;
                              if( _selected )
                                  DRAROVEL_ComboBoxHelper.selectItem(ref aux, two_stop);
                          }

                          break ;

                // A new LRU entry goes directly after the Top rows, ahead of older LRU rows.
                case 'L': // LRU
                          two_stop = 0 ;
                          for( i = 0; i <= aux.itms.Count - 1 ; i++ )
                          {
                              if( aux.itms[i].ToString()[2] != 'T' )
                                  break;

                              two_stop++ ;
                          }

                          aux.itms.Insert( two_stop, _string ) ;
                          result = two_stop ;

                          if( _selected )
                              DRAROVEL_ComboBoxHelper.selectItem(ref aux, two_stop);

                          // Trims the list to iLruLimit LRU rows by removing the first LRU row
                          // beyond the limit. With a limit of 3 and four LRU rows, the fourth and
                          // oldest is removed. At most one row is removed per call.
                          two_stop = 0 ;
                          for( i = 0; i <= aux.itms.Count - 1 ; i++ )
                          {
                              if( aux.itms[i].ToString()[2] == 'L' )
                                  two_stop++ ;

                              if( two_stop > iLruLimit )
                              {
                                  aux.itms.RemoveAt( i );
                                  break;
                              }
                           }

                           break ;
            }

            return result;
        }

        /// <summary>
        ///   Add a string pattern to the helper.
        /// </summary>
        /// <param name="_string">
        ///   Item string
        /// </param>
        /// <returns>
        ///   Index of added item of -1 on failure.
        /// </returns>
        public int SetItem(
            String                  _string
        )
        {
            DRAROVEL_ComboBoxHelper self = this;

            int result;
            // Adds without selecting, and the Value getter is unchanged.
            result = self.SetItem( _string, false ) ;

            return result;
        }

        /// <summary>
        ///   Begin fill values.
        /// </summary>
        public void BeginFill(
        )
        {
            // BeginUpdate pairs with EndUpdate in EndFill. Every BeginFill needs a matching
            // EndFill.
            oComboBox.BeginUpdate();
            lstFillCache = new LorlaRel.RTL.TStringList() ;
        }

        /// <summary>
        ///   End fill values.
        /// </summary>
        public void EndFill(
        )
        {
            int i;
            for( i = 0; i <= lstFillCache.Count -1; i++ )
                oComboBox.Items.Add( lstFillCache[i] );

            object obj = lstFillCache ;
            // The queue is released here. SetItem checks this field, so it must end up null for
            // normal placement to resume.
            RTL.__Global.FreeObject(ref obj); lstFillCache = (LorlaRel.RTL.TStringList)obj;

            // Selects the first row after the queued items are added. The combo must then hold at
            // least one item, or setting the index fails.
            oComboBox.SelectedIndex = 0 ;
            oComboBox.EndUpdate() ;
        }

        /// <summary>
        ///   Value event.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperValueEvent ValueEvent {
            add { FOnValue = Delegate.Combine( FOnValue, value ) as DRAROVEL_ComboBoxHelperValueEvent ; }
            remove { FOnValue = Delegate.Remove( FOnValue, value ) as DRAROVEL_ComboBoxHelperValueEvent ; }
        }

        /// <summary>
        ///   Custom event.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent {
            add { FOnCustom = Delegate.Combine( FOnCustom, value ) as DRAROVEL_ComboBoxHelperCustomEvent ; }
            remove { FOnCustom = Delegate.Remove( FOnCustom, value ) as DRAROVEL_ComboBoxHelperCustomEvent ; }
        }

        /// <summary>
        ///   Render event.
        /// </summary>
        public event DRAROVEL_ComboBoxHelperRenderEvent RenderEvent {
            add { FOnRender = Delegate.Combine( FOnRender, value ) as DRAROVEL_ComboBoxHelperRenderEvent ; }
            remove { FOnRender = Delegate.Remove( FOnRender, value ) as DRAROVEL_ComboBoxHelperRenderEvent ; }
        }

        /// <summary>
        ///   Getter/setter for <see cref="Value"/>. String must correspond to an item Value
        ///   that is third field (separated by '|') In case of multiple values
        ///   first item will be chosen. If not found - it will do nothing.
        /// </summary>
        public String Value
        {
             get { return fget_Value() ; }
             set { fset_Value( value ) ; }
        }

        /// <inheritdoc/>
        override public DRAROVEL_PersistentFormHelper.MetaClass GetMetaClass(
        )
        {
            return DRAROVEL_ComboBoxHelper.MetaClass.Instance ;
        }

        #endregion // public
    }
}
