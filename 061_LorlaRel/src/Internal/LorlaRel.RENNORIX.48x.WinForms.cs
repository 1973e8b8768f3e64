/*
 * Windows Forms parts for a GIS toolkit's dialogs: a combo box that draws each line-symbol choice
 * as a rendered preview, a save/don't-save closing dialog, a tab control, a panel with
 * proportional child panels, GDI helpers that draw lines and rectangles straight onto a viewer
 * window, a form window that hosts a PVL modal form, and a PVL context that creates WinForms
 * controls. The combo box paints items on demand. comboHelper raises RenderEvent, doRender turns
 * the item index into a symbol, draws a fixed sample line in an off-screen viewer, and copies the
 * bitmap into the item. The modal window is built in two steps: the constructor links the objects,
 * then Initialize measures DPI and runs the hosted form's init steps. MetaClass singletons let
 * callers create forms and contexts from a class reference.
 */
namespace Internal
{

/// <summary>
/// Combo box whose items are index strings, with drawing handed to comboHelper. Each item is
/// painted as a preview of a line symbol, chosen by its index and by symbolType (start, mid or
/// end). ToolboxItem(false) keeps it out of the designer toolbox.
/// </summary>
[System.ComponentModel.ToolboxItem(false)]
internal class T_LineSymbolComboBox: System.Windows.Forms.ComboBox
{
  /// <summary>
  /// Formats items and owner-draws them; its ValueEvent and RenderEvent call back into doValue and
  /// doRender.
  /// </summary>
  internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelper comboHelper ;
  internal LorlaRel.RENNORIX.DRAROVEL_PredefinedLineSymbolList symbolList ;
  /// <summary>
  /// One off-screen bitmap viewer reused for every item. FillItems sets its size; doRender sets its
  /// extent and background.
  /// </summary>
  internal LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp viewer ;
  /// <summary>
  /// Width and item height used at the last fill; FillItems compares against them and skips the
  /// rebuild when neither changed.
  /// </summary>
  internal int lastWidth ;
  internal int lastHeight ;
  /// <summary>
  /// Vector layer holding the single sample line that every preview draws; doRender replaces its
  /// line symbol for each item.
  /// </summary>
  internal LorlaRel.RENNORIX.DRAROVEL_LayerVector layer ;
  /// <summary>
  /// Which part of a line symbol the list offers; FillItems and doRender both read it through
  /// fget_SymbolType.
  /// </summary>
  internal Aky symbolType ;
  public T_LineSymbolComboBox()
  {
    NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I() ;
    UXQ.Whz0() ;
    comboHelper = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelper( this, "", 0, null ) ;
    // doValue supplies item values and doRender paints each item; both are attached to the helper
    // here.
    comboHelper.ValueEvent +=
        new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperValueEvent( doValue ) ;
    comboHelper.RenderEvent +=
        new LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperRenderEvent( doRender ) ;
    symbolList = new LorlaRel.RENNORIX.DRAROVEL_PredefinedLineSymbolList() ;
    viewer = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerBmp() ;
    // No background yet; doRender sets one for each item from its selection state.
    viewer.Color = LorlaRel.RENNORIX.DRAROVEL_Color.None ;
    // Lists start as middle-of-line symbols. Zero sizes make the first FillItems on a combo with
    // non-zero size rebuild the list.
    symbolType = Aky.mid ;
    lastWidth = 0 ;
    lastHeight = 0 ;
    // The layer must exist before any doRender call, because doRender writes to layer.Params.
    prepareLayer() ;
  }

  /// <summary>
  /// Builds the sample geometry: one arc shape with one part running from x = -5 to x = 5 along y =
  /// 0, added to the viewer and zoomed to full extent. doRender then narrows the visible extent to
  /// the left end, the whole line or the right end of this segment.
  /// </summary>
  internal void prepareLayer()
  {
    viewer.RestrictedDrag = false ;

    layer = new LorlaRel.RENNORIX.DRAROVEL_LayerVector() ;
    layer.Name = "Symbol" ;
    layer.Open() ;
    var shp = layer.CreateShape( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc,
                                LorlaRel.RENNORIX.DRAROVEL_DimensionType.XY
                              ) ;
    shp.AddPart() ;
    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( -5, 0 ) ) ;
    shp.AddPoint( LorlaRel.RENNORIX.__Global.GisPoint( 5, 0 ) ) ;
    viewer.Add( layer ) ;
    viewer.RecalcExtent() ;
    viewer.FullExtent() ;
  }

  /// <summary>
  /// Answers the helper's value request. It builds an item string from e.Value with the same
  /// PrepareItem arguments FillItems uses, so the values it returns match the items already in the
  /// list.
  /// </summary>
  internal string doValue( object sender,
                           LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperValueEventArgs e
                         )
  {
    return LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelper.MetaClass.Instance
          .PrepareItem( false,
                   'C',
                   LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperPosition.Bottom,
                   e.Value, e.Value
                 ) ;
  }

  /// <summary>
  /// Paints one item. It turns the integer index in the item text into a symbol string for the
  /// current symbolType and applies it to the sample line. It frames the line with an extent for
  /// that symbol part, sets a background that shows selection, draws, and copies the result to the
  /// item's top-left corner.
  /// </summary>
  internal void doRender( object sender,
                          LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperRenderEventArgs e
                        )
  {
    var n          = this  ;
    string   symbol ;
    LorlaRel.RENNORIX.DRAROVEL_Extent ext      = new LorlaRel.RENNORIX.DRAROVEL_Extent() ;
    System.Drawing.Color bgcolor ;
    int      idx ;

    // Item values are the decimal indexes written by FillItems; for example "3" gives idx 3.
    idx = LorlaRel.RTL.__Global.StrToInt( e.Value ) ;
    switch( n.fget_SymbolType() )
    {
      // Start symbols go in the first argument of PrepareSymbol, with 1 as the middle argument.
      // Index 0 leaves just "&", the entry with no start symbol.
      case Aky.start:
        if( idx == 0 )
          symbol = "&" ;
        else
          symbol = "&" + symbolList.PrepareSymbol( idx, 1, 0 ) ;
        layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol ) ;
        // x from -6 to -2.5 frames the left end of the sample line at x = -5, with one unit beyond
        // it; the y range of ±0.001 is a thin band around y = 0.
        ext = LorlaRel.RENNORIX.__Global.GisExtent( -6, -0.001, -2.5, 0.001 ) ;
        break ;
      case Aky.mid:
        // Mid symbols go in the second argument. Unlike start and end there is no special case, so
        // index 0 passes 0 straight to PrepareSymbol.
        symbol = "&" + symbolList.PrepareSymbol( 0, idx, 0 ) ;
        layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol ) ;
        // -5.5 to 5.5 covers the whole line from -5 to 5, with half a unit on each side.
        ext = LorlaRel.RENNORIX.__Global.GisExtent( -5.5, -0.001, 5.5, 0.001 ) ;
        break ;
      // End symbols go in the third argument, with 1 in the middle. As with start, index 0 gives a
      // bare "&".
      case Aky.end:
        if( idx == 0 )
          symbol = "&" ;
        else
          symbol = "&" + symbolList.PrepareSymbol( 0, 1, idx ) ;
        layer.Params.Line.Symbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare( symbol ) ;
        // 2.5 to 8 frames the right end of the line at x = 5, with three units past it.
        ext = LorlaRel.RENNORIX.__Global.GisExtent( 2.5, -0.001, 8, 0.001 ) ;
        break ;
    }
    // For any other symbolType no case matches, so the layer keeps its previous symbol and ext is
    // the newly constructed extent.
    viewer.VisibleExtent = ext ;
    // A selected item gets the system highlight colour behind the symbol; any other item gets the
    // combo's own BackColor.
    if( ( e.State & System.Windows.Forms.DrawItemState.Selected ) != 0 )
      bgcolor = System.Drawing.SystemColors.Highlight ;
    else
      bgcolor = this.BackColor ;
    // The viewer uses its own colour type, so the System.Drawing colour is passed channel by
    // channel, alpha included.
    viewer.Color = LorlaRel.RENNORIX.DRAROVEL_Color.FromARGB( bgcolor.A,
                                                     bgcolor.R,
                                                     bgcolor.G,
                                                     bgcolor.B
                                                   ) ;
    viewer.Draw() ;
    // The bitmap is drawn at its own size from the item's top-left corner. It fits because
    // FillItems sized the viewer to Width by ItemHeight.
    e.Graphics.DrawImage( viewer.Bitmap as System.Drawing.Bitmap,
                          e.Bounds.X, e.Bounds.Y
                        ) ;
  }

  /// <summary>
  /// Rebuilds the items for the current symbolType, but only when Width or ItemHeight differs from
  /// the last fill. A new symbol type alone does not refill: with an unchanged size the call
  /// returns at once.
  /// </summary>
  public void FillItems()
  {
    var n = this;
    int cnt, w;
    int i  ;
    if( (lastWidth == n.Width ) && (lastHeight == n.ItemHeight) )
      return ;
    lastWidth = n.Width   ;
    lastHeight = n.ItemHeight   ;
    // The viewer bitmap is one item in size, which doRender relies on when it copies the bitmap to
    // e.Bounds.
    viewer.SetSize( lastWidth, lastHeight ) ;
    // The selection survives the rebuild. With no selection (-1), the first item is selected
    // afterwards.
    w = this.SelectedIndex ;
    if( w < 0 )
      w = 0 ;
    // The item count comes from the symbol list for the chosen part; any other type value gives an
    // empty list.
    switch( n.fget_SymbolType() )
    {
      case Aky.start:
        cnt = symbolList.StartCount ;
        break ;
      case Aky.mid:
        cnt = symbolList.LineCount ;
        break ;
      case Aky.end:
        cnt = symbolList.EndCount ;
        break ;
      default:
        cnt = 0 ;
        break ;
    }
    // BeginUpdate/EndUpdate stop the list from repainting after each added item.
    n.BeginUpdate() ;
    n.Items.Clear() ;
    // Each value is the current Items.Count as text, so cnt = 4 gives "0", "1", "2", "3". This
    // numbering depends on each SetItem call adding exactly one item.
    for( i = 0 ; i < cnt ; i ++ )
    {
      comboHelper.SetItem( LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelper.MetaClass.Instance
            .PrepareItem( false,
                     'C',
                     LorlaRel.RENNORIX.WinForms.DRAROVEL_ComboBoxHelperPosition.Bottom,
                     LorlaRel.RTL.__Global.IntToStr(n.Items.Count),
                     LorlaRel.RTL.__Global.IntToStr(n.Items.Count)
                   )
                  );
    }
    n.EndUpdate() ;
    this.SelectedIndex = w;
  }

  /// <summary>
  /// Returns the symbol list's string for the three indexes unchanged. doRender builds its previews
  /// from the same call, with "&amp;" in front.
  /// </summary>
  public string PrepareSymbol( int style,
                               int lineWidth,
                               int lineWidth2
                             )
  {
    string symbol ;
    symbol = symbolList.PrepareSymbol( style, lineWidth, lineWidth2 ) ;
    return symbol;
  }

  /// <summary>
  /// Getter/setter over symbolType with no side effects. Items and previews pick up a new value
  /// only at the next FillItems rebuild or repaint.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public Aky fget_SymbolType(
  )
  {
    return symbolType;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void fset_SymbolType( Aky value )
  {
    symbolType = value;
  }

}

/// <summary>
/// Modal form asking whether to save before closing. Save and Don't Save both close with
/// DialogResult.OK and differ only in saveResult, exposed as Save. Cancel comes from the base form
/// and leaves Save false, so callers check DialogResult before reading Save.
/// </summary>
internal class T_CloseForm: LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm
{
  internal System.Windows.Forms.Label  lblQuery ;
  internal System.Windows.Forms.Button btnSave ;
  internal System.Windows.Forms.Button btnDontSave ;
  /// <summary>
  /// Set to false in initControls, then overwritten by whichever of the two buttons is clicked.
  /// </summary>
  internal bool saveResult ;

  /// <summary>
  /// Setting DialogResult closes a modal Windows Forms dialog. saveResult is written first, so it
  /// is ready when ShowDialog returns.
  /// </summary>
  protected internal void btnSaveClick( object sender,
                                        System.EventArgs e
                                      )
  {
    var n = this ;
    saveResult = true ;
    n.DialogResult = System.Windows.Forms.DialogResult.OK ;
  }

  /// <summary>
  /// Same close path as Save, with saveResult false.
  /// </summary>
  protected internal void btnDontSaveClick( object sender,
                                            System.EventArgs e
                                          )
  {
    var n = this ;
    saveResult = false ;
    n.DialogResult = System.Windows.Forms.DialogResult.OK ;
  }

  /// <summary>
  /// Sets the caption from the designer resource string and the size from 306 by 124, each passed
  /// through Uh1V.
  /// </summary>
  protected internal override void initForm(
  )
  {
    var n = this;
    this.Text = LorlaRel.RENNORIX.__Global._rsrc(
                    LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER
                  ) ;
    n.Size = new System.Drawing.Size( n.Uh1V(306), n.Uh1V(124)) ;
    n.Name = "T_CloseForm";
  }
  /// <summary>
  /// Read after the dialog closes; true only when Save was clicked.
  /// </summary>
  public bool Save
  {
    get
    {
      return saveResult ;
    }
  }

  /// <summary>
  /// Creates the question label and the two buttons and lays them out against the inherited
  /// btnCancel. btnCancel must already exist with its final Top, Height and Width when this runs.
  /// </summary>
  protected internal override void initControls(
  )
  {
    var n = this;

    this.lblQuery = new System.Windows.Forms.Label ();
    this.btnDontSave = new System.Windows.Forms.Button ();
    this.btnSave = new System.Windows.Forms.Button ();
    n.SuspendLayout ();
    n.Controls.Add( this.lblQuery ) ;
    n.Controls.Add( this.btnDontSave ) ;
    n.Controls.Add( this.btnSave ) ;

    this.lblQuery.Top  = n.Uh1V( 18 ) ;
    this.lblQuery.Size = this.lblQuery.PreferredSize ;
    LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
      this.RightToLeft, null, this.lblQuery, n.Uh1V(25), n.Uh1V(100)
    ) ;
    this.lblQuery.Text = LorlaRel.RENNORIX.__Global._rsrc(
                       LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVEQUERY
                     );

    // Both new buttons copy Cancel's Top and Height. btnDontSave is placed against btnCancel and
    // btnSave against btnDontSave, making a row of three, each spaced by -Uh1V(8) and as wide as
    // Cancel.
    this.btnDontSave.Top    = this.btnCancel.Top ;
    this.btnDontSave.Height = this.btnCancel.Height ;
    this.btnDontSave.Text   = LorlaRel.RENNORIX.__Global._rsrc(
                       LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_DONTSAVE
                     );
    LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
      this.RightToLeft, this.btnCancel, this.btnDontSave, -n.Uh1V(8), this.btnCancel.Width
    );
    this.btnDontSave.Click += new System.EventHandler(this.btnDontSaveClick);

    this.btnSave.Top    = this.btnCancel.Top ;
    this.btnSave.Height = this.btnCancel.Height ;
    this.btnSave.Text   = LorlaRel.RENNORIX.__Global._rsrc(
                       LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVE
                     );
    LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(
      this.RightToLeft, this.btnDontSave, this.btnSave, -n.Uh1V(8), this.btnCancel.Width
    );
    this.btnSave.Click += new System.EventHandler(this.btnSaveClick);
    // TabIndex 0 puts Save first in the tab order.
    this.btnSave.TabIndex = 0;

    // The inherited OK and Help buttons are hidden, leaving Save, Don't Save and Cancel.
    this.btnOK.Visible = false;
    this.btnHelp.Visible = false;
    
    n.ResumeLayout (false);
    // Reset here, so a form opened and then cancelled reports Save as false.
    saveResult = false ;

    // win forms don't fire default button events
    n.ActiveControl = this.btnSave ;
  }
    /// <summary>
    /// Metaclass.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public new class MetaClass : LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass
    {
        /// <summary>
        /// Represents T_CloseForm.MetaClass static reference.
        /// </summary>
        public static readonly T_CloseForm.MetaClass Instance = new T_CloseForm.MetaClass();
    
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal MetaClass(
        )
        : base()
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
        }

        /// <summary>
        /// Representation of the metaclass type.
        /// It is needed for backward compatibility only.
        /// </summary>
        public override System.Type ActualType()
        {
            return typeof ( T_CloseForm );
        }

        public override object @new()
        {
            return new T_CloseForm();
        }

        public override object @new( bool _sizeable )
        {
            return new T_CloseForm( _sizeable );
        }
        }

    /// <summary>
    /// Override form MetaClass to have proper visibility
    /// when using class reference.
    /// </summary>
    /// <returns>
    /// MetaClass for the current form.
    /// </returns>
    public override LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass GetMetaClass(
    )
    {
      // Returns this class's singleton rather than the base metaclass, so creation through
      // GetMetaClass produces a T_CloseForm.
      return T_CloseForm.MetaClass.Instance;
    }
  public T_CloseForm() : base()
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }

  public T_CloseForm(bool _sizeable) : base( _sizeable )
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }
} // End of T_CloseForm

/// <summary>
/// Tab control that swallows the Left and Right arrow keys.
/// </summary>
internal class T_TabControl
   : System.Windows.Forms.TabControl
{
  protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
  {
    switch (e.KeyCode)
    {
      case System.Windows.Forms.Keys.Left:
      case System.Windows.Forms.Keys.Right:
        // Handled is set before base.OnKeyDown runs, so base handling and KeyDown subscribers see
        // these keys as already consumed. All other keys pass through unchanged.
        e.Handled = true;
        break;
      default:
        break;
    }
    base.OnKeyDown(e);
  }
  public T_TabControl() : base()
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }
}

/// <summary>
/// Panel that resizes its two assigned child panels to fixed fractions of its own height on each
/// resize, at full width.
/// </summary>
[System.ComponentModel.ToolboxItem(false)]
internal class T_EditPanel: System.Windows.Forms.Panel
{
  internal System.Windows.Forms.Panel firstPanel ;
  internal System.Windows.Forms.Panel secondPanel ;
  protected override void OnResize(System.EventArgs e)
  {
    var n = this;
    // Both panels must be assigned; until then a resize leaves the children alone.
    if( (firstPanel != null) && (secondPanel != null) )
    {
      // About 20.6% and 30.1% of the height: at Height 900 the panels become 185 and 271 pixels
      // tall. Only Size is set; positions are not changed here.
      firstPanel.Size = new System.Drawing.Size( n.Width,
                    (int)LorlaRel.RTL.__Global.RoundS(
                      0.20555555555555555*n.Height ) );
      secondPanel.Size = new System.Drawing.Size( n.Width,
                    (int)LorlaRel.RTL.__Global.RoundS(
                      0.30111111111111111*n.Height ) );
    }
  }

  /// <summary>
  /// Plain accessors. Assigning a panel does not size it until the next OnResize.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public System.Windows.Forms.Panel fget_FirstPanel(
  )
  {
    return firstPanel;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void fset_FirstPanel( System.Windows.Forms.Panel value )
  {
    firstPanel = value;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public System.Windows.Forms.Panel fget_SecondPanel(
  )
  {
    return secondPanel;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public void fset_SecondPanel( System.Windows.Forms.Panel value )
  {
    secondPanel = value;
  }
  public T_EditPanel() : base()
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }
} // End of T_EditPanel

internal class U_ButtonActiveInfoOnForm
{
  public static void ActivateInfoButton()
  {
      // Gives focus on Settings.Source to Settings.Utils, assigning ActiveControl only when it
      // differs, so repeated calls change nothing more.
      if( LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl != 
        LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils ) 
        LorlaRel.RENNORIX.WinForms.__Global.Settings.Source.ActiveControl  = 
          LorlaRel.RENNORIX.WinForms.__Global.Settings.Utils;
  }

  public U_ButtonActiveInfoOnForm()
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }
} // End of "unit" U_ButtonActiveInfoOnForm

// External Declarations begin

internal class U_ExternalDeclarations
{
  /// <summary>
  /// gdi32 imports used by the two drawing helpers below; parameters follow Win32 order, device
  /// context first.
  /// </summary>
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern int SetROP2( System.IntPtr param1,
                                      int param2 ) ;
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern System.IntPtr CreatePen( int param1,
                                                 int param2,
                                                 int param3 ) ;
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern System.Boolean DeleteObject( System.IntPtr param1 ) ;
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern System.IntPtr SelectObject( System.IntPtr param1,
                                                    System.IntPtr param2 ) ;
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern void MoveToEx( System.IntPtr param1,
                                       int param2,
                                       int param3,
                                       System.IntPtr param4 );
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern void LineTo( System.IntPtr param1,
                                     int param2,
                                     int param3 );
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern void Rectangle( System.IntPtr param1,
                                        int param2, int param3, int param4, int param5 ) ;
  [System.Runtime.InteropServices.DllImport("gdi32.dll")]
  internal static extern System.IntPtr GetStockObject( int param1 ) ;

  /// <summary>
  /// Draws a one-pixel rectangle outline straight onto the viewer window through GDI, outside the
  /// viewer's own painting, so it lasts only until the window repaints. Example: x 10, y 20, w 30,
  /// h 40 gives corners (10, 20) and (40, 60).
  /// </summary>
  public static void DrawXorRectangle( LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer,
                                       int x ,
                                       int y, int w , int h ,
                                       System.Drawing.Color c)
  {
    var canvas = viewer.CreateGraphics() ;
    var hdc    = canvas.GetHdc() ;
    // ToArgb packs alpha into the top byte; masking with 0xFFFFFF drops it before the value
    // reaches CreatePen as a colour.
    var pen    = CreatePen(2, 1,c.ToArgb()& 0xFFFFFF);
    // SetROP2 sets the mix mode on the device context, which governs how the pen's pixels combine
    // with the pixels already in the window.
    SetROP2( hdc, 7);
    // SelectObject returns the object it replaced; both previous objects are kept so they can be
    // put back after drawing.
    System.IntPtr oldBrush = U_ExternalDeclarations.SelectObject(hdc, pen);
    System.IntPtr oldPen = U_ExternalDeclarations.SelectObject(hdc, GetStockObject(5));

    // Rectangle takes right and bottom coordinates, not width and height, hence x + w and y + h.
    Rectangle(hdc, x, y, x + w, y + h);

    // Order matters. The old objects go back into the DC before the pen is deleted, because GDI
    // objects must not be deleted while selected. The HDC is released before the Graphics is
    // disposed.
    SelectObject(hdc, oldPen);
    SelectObject(hdc, oldBrush);
    DeleteObject(pen);
    canvas.ReleaseHdc(hdc);
    canvas.Dispose() ;
  }

  /// <summary>
  /// Same setup and teardown as DrawXorRectangle, drawing one segment from (x1, y1) to (x2, y2).
  /// </summary>
  public static void DrawXorLine( LorlaRel.RENNORIX.WinForms.DRAROVEL_ViewerWnd viewer,
                                  int x1 , int y1, int x2, int y2,
                                  System.Drawing.Color c)
  {
    var canvas = viewer.CreateGraphics() ;
    var hdc    = canvas.GetHdc() ;
    var pen    = CreatePen(2, 1,c.ToArgb()& 0xFFFFFF);
    SetROP2(hdc, 7);
    System.IntPtr oldBrush = U_ExternalDeclarations.SelectObject(hdc, pen);
    System.IntPtr oldPen = U_ExternalDeclarations.SelectObject(hdc, GetStockObject(5));

    // MoveToEx sets the current position; the zero pointer means the previous position is not
    // returned. LineTo then draws to (x2, y2), and GDI leaves out that final pixel.
    MoveToEx(hdc, x1, y1, (System.IntPtr)0);
    LineTo(hdc,  x2, y2);

    SelectObject(hdc, oldPen);
    SelectObject(hdc, oldBrush);
    DeleteObject(pen);
    canvas.ReleaseHdc(hdc);
    canvas.Dispose() ;
  }

  public U_ExternalDeclarations()
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }
} // End of "unit" U_ExternalDeclarations

/// <summary>
/// Windows form that hosts a PVL modal form. It sets itself as the form's Content and routes
/// Escape, Enter and F1 to the form's Cancel, OK and Help buttons. It also counts nested redraw
/// locks and tracks screen DPI.
/// </summary>
internal class T_PvlModalFormWnd : System.Windows.Forms.Form
{
    /// <summary>
    /// Window message that turns redrawing off with wParam 0 and back on with wParam 1.
    /// </summary>
    internal const uint WM_SETREDRAW = 0x000B ;

    /// <summary>
    /// The PVL form this window hosts; its buttons receive the forwarded keys, and Initialize runs
    /// its init steps.
    /// </summary>
    internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm modalForm;
  /// <summary>
  /// Nested redraw suspension. Only the first lock, taking the count from 0 to 1, sends
  /// WM_SETREDRAW off; later locks only count. Calls on a hidden form do nothing and are not
  /// counted.
  /// </summary>
  protected internal void LockUpdate()
  {
    var n = this;
    if( !n.Visible )
      return;

    if( lockCount == 0 )
    {
      LorlaRel.RTL.__Global.SendMessage(
        this.Handle, WM_SETREDRAW, 0, 0
      );
    }
    lockCount ++;
  }
    /// <summary>
    /// Each call undoes one lock; redraw comes back on only when the count falls to zero or below.
    /// Example: two locks give 2; the first unlock leaves 1 and returns, and the second reaches 0,
    /// re-enables drawing and repaints. The count is then forced to 0, so an extra unlock cannot
    /// leave it negative.
    /// </summary>
    protected internal void UnlockUpdate()
  {
    var n = this;
    if( !n.Visible )
      return;

    lockCount --;
    if( lockCount > 0 )
      return ;

    LorlaRel.RTL.__Global.SendMessage(
      this.Handle, WM_SETREDRAW, 1, 0
    );
    // Refresh is needed because switching WM_SETREDRAW back on does not itself repaint what
    // changed while drawing was off.
    this.Refresh() ;

    lockCount = 0;
  }

  /// <summary>
  /// Empty hooks for subclasses. doBeforeDpiChange calls BeforeDpiChange before locking redraw, and
  /// doAfterDpiChange calls AfterDpiChange after unlocking.
  /// </summary>
  protected internal virtual void BeforeDpiChange()
  {
  }

  protected internal virtual void AfterDpiChange()
  {
  }

  //! receive key from window

  /// <exclude>
  protected override void OnKeyDown ( System.Windows.Forms.KeyEventArgs e )
  {
    // The base handler runs first; then Escape, Return and F1 go to the hosted form's Cancel, OK
    // and Help click handlers. KeyPreview, set in Initialize, lets the form see keys aimed at
    // child controls.
    base.OnKeyDown( e );

    if( e.KeyCode == System.Windows.Forms.Keys.Escape )
    {
      // An open combo drop-down keeps Escape, so Escape closes the list rather than the dialog.
      if( this.ActiveControl is System.Windows.Forms.ComboBox )
      {
        if( (this.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown )
          return ;
      }
      modalForm.btnCancel.OnClick.Invoke( this ) ;
    }
    else
    if( e.KeyCode == System.Windows.Forms.Keys.Return )
    {
      // A multiline text box keeps Return for new lines instead of triggering OK.
      if( this.ActiveControl is System.Windows.Forms.TextBox )
      {
        if( (this.ActiveControl as System.Windows.Forms.TextBox).Multiline )
          return ;
      }
      modalForm.btnOK.OnClick.Invoke( this ) ;
    }
    else
    if( e.KeyCode == System.Windows.Forms.Keys.F1 )
    {      
      modalForm.btnHelp.OnClick.Invoke( this ) ;
    }
  }

  /// <summary>
  /// Ratio of screen DPI to 96, set in Initialize; 1.0 at 96 DPI.
  /// </summary>
  internal float ppiFix        ;
  /// <summary>
  /// True once Initialize has run all of the hosted form's init steps.
  /// </summary>
  internal bool  initialized = false ;

  /// <summary>
  /// Forwards to the four-argument constructor with _sizeable false.
  /// </summary>
  public T_PvlModalFormWnd( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm  _parent,
                            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm  _self,
                            System.Windows.Forms.Control _owner
                          ) : this( _parent, _self, _owner, false )
  {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
     }

  /// <summary>
  /// ppi is updated to the new vertical DPI before the subclass hook runs. Redraw then stays locked
  /// until doAfterDpiChange unlocks it, so the two calls must come as a pair.
  /// </summary>
  internal void doBeforeDpiChange (object sender, int _ppiX, int _ppiY)
  {
        var n = this;
        ppi = _ppiY;
        BeforeDpiChange();
        n.LockUpdate();
  }

    internal void doAfterDpiChange(object sender, int _ppiX, int _ppiY)
    {
    var n = this;
    n.UnlockUpdate();
        AfterDpiChange();
  }

  internal System.Windows.Forms.Control owner;
  /// <summary>
  /// Depth of nested LockUpdate calls; drawing is off while it is above zero.
  /// </summary>
  internal int  lockCount ;
  /// <summary>
  /// Current DPI: DpiX at Initialize, later the vertical value passed to doBeforeDpiChange.
  /// </summary>
  internal int  ppi ;


  /// <summary>
  /// Only links objects: it stores the owner and the hosted form and sets the form's Content to
  /// this window. No layout happens here; Initialize must be called afterwards.
  /// </summary>
  public T_PvlModalFormWnd( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _parent,
                            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self,
                            System.Windows.Forms.Control _owner,
                            bool _sizeable
                          )
  {
    NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
    UXQ.Whz0();
    owner = _owner ;
    modalForm = _parent;
    _parent.Content = this;
  }

  /// <summary>
  /// Second construction step: sets window defaults, measures DPI, then runs the hosted form's init
  /// steps. A sizeable window gets a resizable border and any other a fixed dialog border; neither
  /// has minimize or maximize boxes or a taskbar button.
  /// </summary>
  public void Initialize( bool _sizeable )
  {
    var n = this;
    int oDevPixPerMetre;

    lockCount = 0 ;

    n.SuspendLayout() ;

        n.Left = 0;
        n.Top = 0;
        n.Size = new System.Drawing.Size(320, 240);
    this.DoubleBuffered = true;
    this.ForeColor = System.Drawing.SystemColors.WindowText;
        n.KeyPreview = true;
        n.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        if (_sizeable)
            n.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
        else
            n.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;

        n.MaximizeBox = false;
        n.MinimizeBox = false;
        n.ShowInTaskbar = false;
        n.Icon = null;
        // Right-to-left layout follows the resource setting for bidirectional text.
        if( LorlaRel.RENNORIX.__Global._rsbidi() )
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        else
      this.RightToLeft = System.Windows.Forms.RightToLeft.No;
        
        n.ResumeLayout(false);

        // DPI is read from a Graphics of the form; ppiFix is dpi / 96, so 144 DPI gives 1.5.
        var canvas = n.CreateGraphics() ;
    oDevPixPerMetre = int.Parse(canvas.DpiX.ToString()) ;
        canvas.Dispose();
    ppi = oDevPixPerMetre;
    
        ppiFix = (float)(oDevPixPerMetre / 96.0);

    // The three init steps run in this order, and only after ppi and ppiFix are set.
    modalForm.DoInitForm() ;
    modalForm.DoInitButtons() ;
    modalForm.DoInitControls() ;

    initialized = true ;
  }
  /// <exclude>
  public virtual T_PvlModalFormWnd.MetaClass GetMetaClass(
  )
  {
    // Returns the shared metaclass; the method is virtual, so a subclass can return its own.
    return T_PvlModalFormWnd.MetaClass.Instance;
  }
    /// <summary>
    /// Metaclass.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public class MetaClass
    {
        /// <summary>
        /// Represents T_PvlModalFormWnd.MetaClass static reference.
        /// </summary>
        public static readonly T_PvlModalFormWnd.MetaClass Instance = new T_PvlModalFormWnd.MetaClass();

        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal MetaClass(
        )
        : base()
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
        }

    /// <summary>
    /// Representation of the metaclass type.
    /// It is needed for backward compatibility only.
    /// </summary>
    public virtual System.Type ActualType()
    {
              return typeof ( T_PvlModalFormWnd );
    }

    /// <summary>
    /// Lets MetaClass.Instance be used where a System.Type is expected; it yields whatever
    /// ActualType returns.
    /// </summary>
    public static implicit operator System.Type( T_PvlModalFormWnd.MetaClass aInst )
    {
      return aInst.ActualType();
    }

    /// <summary>
    /// The factory overloads mirror the two constructors; the caller still has to call Initialize
    /// on the result.
    /// </summary>
    public object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _parent,
                        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self,
                        System.Windows.Forms.Control _owner
                      )
    {
      return new T_PvlModalFormWnd( _parent, _self, _owner );
    }

    public virtual object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _parent,
                                LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self,
                                System.Windows.Forms.Control _owner,
                                bool _sizeable
                              )
    {
      return new T_PvlModalFormWnd( _parent, _self, _owner, _sizeable );
    }
    }
}
internal partial class T_PvlContextWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext
{
    /// <summary>
    /// Helper built around the parent Control; the constructor gives it a back reference to this
    /// context.
    /// </summary>
    protected internal ImB controlHelper;
    public T_PvlContextWinForms(object _parent, int _ppi, float _ppifix, float _canvasscale, bool _righttoleft) : base(_parent, _ppi, _ppifix, _canvasscale, _righttoleft)
    {
        NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
        UXQ.Whz0();
        oParent = _parent;
        // A parent that is not a Control reaches ImB as null through the as cast.
        controlHelper = new ImB(oParent as System.Windows.Forms.Control);
        controlHelper.phJj = this;
    }

    /// <summary>
    /// Returns the family names of every font installed on the machine, in the collection's order.
    /// The collection is disposed in finally even if listing fails.
    /// </summary>
    public override LorlaRel.RTL.TStringList getAllFonts()
    {
    var l = new LorlaRel.RTL.TStringList();
    var fonts = new System.Drawing.Text.InstalledFontCollection();
        try
        {

      foreach( var family in fonts.Families )
        l.Add( family.Name );

        }
        finally
        {
      (fonts as System.IDisposable)?.Dispose();
        }

    return l;
  }

  /// <summary>
  /// Unlike the factories below, this one passes null instead of the context.
  /// </summary>
  protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl THelper() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl result ;
    result = new Internal.nmS(null);

    return result;
  }

  /// <summary>
  /// Each factory method returns a new WinForms-backed implementation of one PVL control type,
  /// bound to this context; every call gives a fresh object.
  /// </summary>
  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPreviewPanel TPreviewPanel() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPreviewPanel result ;
    result = new Internal.Ym3(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel TPanel() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPanel result ;
    result = new Internal.Vm1(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox TGroupBox() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGroupBox result ;
    result = new Internal.XmF(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSVGList TSVGList() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSVGList result ;
    result = new Internal.Sm5(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel TLabel() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLabel result ;
    result = new Internal.imk(this);

    return result;
  }
  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton TIconButton() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlIconButton result ;
    result = new Internal.qmm(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton TButton() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlButton result ;
    result = new Internal.jmU(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton TModalButton() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton result ;
    result = new Internal.LmW(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit TEdit() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEdit result ;
    result = new Internal.SmG(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox TColorRampComboBox() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampComboBox result ;
    result = new Internal.Km8(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget TColorRampWidget() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorRampWidget result ;
    result = new Internal.MmX(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox TComboBox() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboBox result ;
    result = new Internal.Mmj(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit TComboEdit() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit result ;
    result = new Internal.Xmh(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox TCheckBox() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCheckBox result ;
    result = new Internal.OmZ(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog TOpenDialog() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog result ;
    result = new Internal.Wmi(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeViewNode TTreeViewNode( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeView _parent ) 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeViewNode result ;
    result = new Internal.WmN(this);

    return result;
  }

  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeView TTreeView() 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeView result ;
    result = new Internal.gm0(this);

    return result;
  }

  /// <summary>
  /// _ref is not used. The form is always a DRAROVEL_ModalForm.
  /// </summary>
  public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm CreateModalFormHelper( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass _ref, object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self 
                                                ) 
  {
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm CreateModalForm;
    
    CreateModalForm = new LorlaRel.RENNORIX.PVL.DRAROVEL_ModalForm( _parent, _self );

    return CreateModalForm;
  }

  /// <summary>
  /// Static entry points that call the shared helpers with this class's metaclass, the same path
  /// that the metaclass's CreateModalForm and Support overrides take.
  /// </summary>
  public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm CreateModalFormFor( object _parent,
                                                                       LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self
                                                                     )
  {
    return T_PvlContextWinForms.CreateModalFormHelper( T_PvlContextWinForms.MetaClass.Instance, _parent, _self ) ;
  }

  public static bool SupportParent( object _parent 
                                      ) 
  {
    return T_PvlContextWinForms.SupportHelper( T_PvlContextWinForms.MetaClass.Instance , _parent ) ;
  }

  /// <summary>
  /// A parent is supported when it is any WinForms Control or a PVL modal form; null matches
  /// neither and gives false.
  /// </summary>
  public static bool SupportHelper( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass _ref, object _parent 
                        ) 
  {
    bool Support;
    
    Support = ( _parent is System.Windows.Forms.Control ) ||
              ( _parent is LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm )
            ;

    return Support;
  }

    /// <summary>
    /// Converts the hosting window's client width from device pixels to logical units by dividing
    /// by PPIFix; 480 pixels at 1.5 gives 320. oParent must be a T_PvlModalFormWnd here.
    /// </summary>
    public override int ClientWidth()
    {
    var _parent = this;
    int ClientWidth;
        
        ClientWidth = (int)LorlaRel.RTL.__Global.RoundS((oParent as T_PvlModalFormWnd).ClientSize.Width / _parent.PPIFix);

    return ClientWidth;
  }

  /// <summary>
  /// The margin and spacing getters return constants (8, 8, 4, 4, 2) with no PPIFix scaling, unlike
  /// ClientWidth.
  /// </summary>
  protected internal override int fget_HMargin()
  {
    int HMargin;

    HMargin = (int)LorlaRel.RTL.__Global.RoundS( 8 );

    return HMargin;
  }

  protected internal override int fget_VMargin() 
  {
    int VMargin;

    VMargin = (int)LorlaRel.RTL.__Global.RoundS( 8 );
    
    return VMargin;
  }

  protected internal override int fget_HSpace()
  {
    int HSpace;

    HSpace = (int)LorlaRel.RTL.__Global.RoundS( 4 );
    
    return HSpace;
  }

  protected internal override int fget_VSpace()
  {
    int VSpace;

    VSpace = (int)LorlaRel.RTL.__Global.RoundS( 4 );
    
    return VSpace;
  }

  protected internal override int fget_LSpace()
  {
    int LSpace;

    LSpace = (int)LorlaRel.RTL.__Global.RoundS( 2 );
    
    return LSpace;
  }
    /// <summary>
    /// Metaclass.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible")]
    public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass
    {
        /// <summary>
        /// Represents DRAROVEL_PvlContext.MetaClass static reference.
        /// </summary>
        public static readonly T_PvlContextWinForms.MetaClass Instance = new T_PvlContextWinForms.MetaClass();
    
        /// <summary>
        /// Constructor.
        /// </summary>
        protected internal MetaClass(
        )
        : base()
        {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
            UXQ.Whz0();
        }

    /// <summary>
    /// Representation of the metaclass type.
    /// It is needed for backward compatibility only.
    /// </summary>
    public override System.Type ActualType()
    {
              return typeof ( T_PvlContextWinForms );

      }
    /// <summary>
    /// The factories and queries here forward to the constructors and static helpers, passing this
    /// metaclass as _ref.
    /// </summary>
    public override object @new(object _parent, int _ppi, float _ppifix, float _canvasscale, bool _righttoleft) 
    {
      return new T_PvlContextWinForms( _parent, _ppi, _ppifix, _canvasscale, _righttoleft );
    }

    public override object @new(object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _form) 
    {
      return new T_PvlContextWinForms( _parent, _form );
    }


    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm CreateModalForm( object _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm _self 
                                                  ) 
    {
      return CreateModalFormHelper( this, _parent, _self ) ;
    }

    public override bool Support(object _parent 
                        ) 
    {
      return T_PvlContextWinForms.SupportHelper( this , _parent );
    }
    }
  /// <exclude>
  public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext.MetaClass GetMetaClass()
  {
    // Returns the same singleton that CreateModalFormFor and SupportParent use.
    return T_PvlContextWinForms.MetaClass.Instance;
  }

    #region ICONS BASE
    /// <summary>
    /// Virtual with an empty body here, so calling it on this class does nothing.
    /// </summary>
    public virtual void InitIcons()
    {
    }
  #endregion // ICONS BASE
}

}
