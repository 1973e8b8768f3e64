/*
 * Builds and runs a scrollable attribute panel for one shape, or for a selection of shapes, from a
 * vector layer. It lives inside a DRAROVEL_ControlAttributes parent, which most methods cast
 * Parent to. Prepare builds read-only rows, Prepare0 builds editable rows, and Prepare4 builds
 * aggregate statistics over the selection. Each of them fills pnames with captions and pvalues
 * with value controls; adjustHeight later positions both and relies on their child indices
 * matching in the two-column layout. Value controls carry names that encode their source
 * ("val"+field index, "valdb"+join column, "val"+op+index, or a virtual field name), and fndn2n
 * and IsSingle decode these so readAtts, writeAtts and checkAtts can map each control back to its
 * field. Child mouse and key events are forwarded to the parent, and a right-click menu offers
 * field restructuring and a clipboard copy.
 */
namespace Internal
{
  using System;
  using System.ComponentModel;
  using System.Data;
  using System.Drawing;
  using System.Globalization;
  using System.Text;
  using System.Windows.Forms;

  using LorlaRel.RTL;
  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.WinForms;
  using static LorlaRel.RTL.__Global;
  using __Global = LorlaRel.RENNORIX.__Global;

  /// <summary>
  /// A Panel that hosts pctrls, which holds the name column, the splitter and the value column.
  /// Prepare, Prepare0 and Prepare4 only append rows, so Clear must empty the panels before they
  /// are rebuilt.
  /// </summary>
  [ToolboxItem( false )]
  internal class SeR : Panel
  {

    /// <summary>
    /// Layer whose fields are displayed. Every Prepare method sets it and Clear nulls it; most
    /// lookups such as FieldInfo and JoinNET go through it.
    /// </summary>
    private DRAROVEL_LayerVector lay  = null ;

    /// <summary>
    /// Layer name captured at Prepare time and exposed through LayerCaption.
    /// </summary>
    private String              laycaption ;
    /// <summary>
    /// Shape whose attributes are shown. Null means selection mode: captionard and captionVupdate
    /// then show the selected count instead of a uid, and the add, modify and delete menu handlers
    /// return without doing anything.
    /// </summary>
    private DRAROVEL_Shape       shp  = null ;


    /// <summary>
    /// Name taken from the last right-click. It is reset on every mouse down and set only when the
    /// restructure items are offered. Options_ItemModify and Options_ItemDelete pass it to the
    /// layer as the field to change.
    /// </summary>
    private String cc ;

    /// <summary>
    /// Viewer reference taken from the layer's Viewer at Prepare time; null when the layer has no
    /// viewer or after Disconnect.
    /// </summary>
    private IGIS_Viewer viewer_ref ;

    /// <summary>
    /// Copied from the parent in every Prepare method. TwoColumns puts captions in pnames beside
    /// their values; any other value stacks each caption above its value inside pvalues.
    /// </summary>
    private DRAROVEL_LayoutType LayoutType ;

    /// <summary>
    /// Set to true by Prepare and to false by Prepare0. When it is true, adjustHeight adds 6 pixels
    /// of bottom padding.
    /// </summary>
    private bool isEditable  = false ;

    /// <summary>
    /// Multiplier that adjustHeight applies to the base column width and to the stored field name
    /// column width.
    /// </summary>
    private int Zoom = 1 ;

    /// <summary>
    /// Inner panel holding the splitter and both column panels. adjustHeight sizes it so that the
    /// outer AutoScroll panel can scroll over it.
    /// </summary>
    Panel pctrls  = null ;
    /// <summary>
    /// Caption column in the two-column layout. Index 0 is the header caption, and index i pairs
    /// with pvalues index i; adjustHeight, getName and ItemCopy all depend on this pairing.
    /// </summary>
    Panel pnames = null ;
    /// <summary>
    /// Value column. Index 0 is the header value label, or in one-column layout the combined header
    /// caption. In one-column layout each field caption label also precedes its value control here.
    /// </summary>
    Panel pvalues = null ;
    Splitter splitter = null ;
    /// <summary>
    /// Context menu whose items are cleared and rebuilt on every right-click.
    /// </summary>
    ContextMenuStrip cMenu = null ;
    /// <summary>
    /// Help object passed to the add, modify and delete field dialogs.
    /// </summary>
    DRAROVEL_HelpEvent hlp = null ;
    /// <summary>
    /// Pixels per inch that Dpi2PxL scales from. The constructor sets it to 96, so scaling is the
    /// identity until PPI is assigned.
    /// </summary>
    private int ppi;
    /// <summary>
    /// Custom date-time pattern recorded by the last addDt. SetControlDate restores it because
    /// SetControlText replaces a picker's CustomFormat with a single space to show an empty value.
    /// </summary>
    internal String format1;


    /// <summary>
    /// Convert FieldName to Field
    /// </summary>
    /// <param name="fn">FieldName</param>
    /// <param name="isJoin">output - if field from table</param>
    /// <returns>
    /// Return Field number
    /// </returns>
    internal int fndn2n( String fn, ref bool isJoin )
    {
      int res = 0 ;
      String s = "" ;
      // Reset first, so a caller's previous flag never leaks into this decode.
      isJoin = false ;

      // A name counts as a join column only when the layer has a join table and the name starts
      // with the five characters "valdb".
      if ( !isJoin ) {
        if ( lay.JoinNET != null ) {
          if ( fn.Length >= 5 )
            s = fn.Substring( 0, 5 ) ;
          if ( s == "valdb" )
          {
            isJoin = true ;
          }
        }
      }

      // Parses the digits after the prefix: "val12" gives 12 and "valdb3" gives 3. Any other tail,
      // such as "valavg4", makes Convert throw; findformat catches that and callers such as
      // checkAtts never pass such names.
      if ( !isJoin )
        res =  Convert.ToInt32( fn.Substring( 3 ) )  ;
      else
        res = Convert.ToInt32( fn.Substring( 5 ) ) ;

      return res ;
    }
    /// <summary>
    /// Resolves a value control name to the name used to read the shape: the layer field's NewName
    /// for "valN", or the join column name passed through ToJoinFieldName for "valdbN". readAtts
    /// uses the result with GetFieldEx.
    /// </summary>
    internal String findname( String fn )
    {
      int n ;
      bool isJoin = false ;
      String res = "" ;

      n = fndn2n( fn, ref isJoin ) ;

      if ( !isJoin )
        res = lay.FieldInfo( n ).NewName ;
      else
        if ( lay.JoinNET != null ) 
          res = LorlaRel.RENNORIX.__Global.ToJoinFieldName( (lay.JoinNET as DataTable).Columns[n].ColumnName ) ;

      return res ;
    }

    /// <summary>
    /// Returns the ValueFormat of the field's rule for a layer field control. The result is empty
    /// for join columns, for fields without rules, and when decoding or lookup throws, since the
    /// catch discards the exception.
    /// </summary>
    internal String findformat( String fn )
    {
      int n;
      bool isJoin = false;
      String res = "";

      try
      {
        n = fndn2n( fn, ref isJoin );

        if ( !isJoin )
          if ( lay.FieldInfo( n ).Rules != null ) {
            res = ( lay.FieldInfo( n ).Rules as DRAROVEL_FieldRule ).ValueFormat ;
          }
      }
      catch ( Exception ) 
      {
        
      }


      return res;
    }

    /// <summary>
    /// Builds the value control name that fndn2n decodes; field 7 becomes "val7".
    /// </summary>
    internal String fnn2fn( int fn )
    {
      String res ;
      res =  "val" +fn.ToString() ;
      return res ;
    }
    /// <summary>
    /// Check field value
    /// </summary>
    /// <param name="_fld">Field info</param>
    /// <param name="_ssrc">value to check</param>
    /// <param name="_messageFail">Message if wrong</param>
    /// <returns>
    /// True if OK
    ///</returns>
    internal bool CheckField(
      DRAROVEL_FieldInfo _fld,
      String         _ssrc,
      DRAROVEL_FieldValueCheckMode _checkMode,
      ref String     _messageFail
    ) {

      object v ;
      object vf ;
      Int64 tmpi64 ;
      String s1 ;

      // Starts as false, so a Boolean whose first character is outside T, Y, 1, F, N and 0, or an
      // empty Boolean string, fails without any message being set.
      bool fieldsOk = false ;

      try {
        switch ( _fld.FieldType ) {
          case DRAROVEL_FieldType.String :
            fieldsOk = true ;
          break;
          // An empty string passes. Otherwise the text is parsed with DotStrToFloat, and when
          // NewDecimal is 0 a value with a fractional part, such as 2.5, calls Abort.
          case DRAROVEL_FieldType.Number :
            if ( ! IsStringEmpty( _ssrc ) ) {
              v = LorlaRel.RTL.__Global.DotStrToFloat( _ssrc ) ;
              vf = (double)v ;
              if ( _fld.NewDecimal == 0 ) {
                if ( Frac( VarToDouble( vf ) ) != 0 )
                  Abort();
                tmpi64 = VarToInt64( v ) ;
                // Whole numbers beyond the Int32 range, such as 3000000000, are kept as Int64
                // instead of being narrowed to Int32.
                if( Abs(tmpi64) > Abs(Int32.MaxValue) ) { // cannot cast to Int32 as it will be truncated
                  vf = tmpi64 ;
                }
                else {
                  vf = VarToInt32( v )  ;
                }
              }
            }
            fieldsOk = true ;
          break ;
          // Float only needs to parse; there is no decimal count check, and an empty string
          // passes.
          case DRAROVEL_FieldType.Float :
            if ( ! IsStringEmpty( _ssrc ) ) {
              v = LorlaRel.RTL.__Global.DotStrToFloat( _ssrc ) ;
              vf = (double)v ;
            }
            fieldsOk = true ;
          break ;
          // Checks only the first character, after upper-casing it; "yes", "True" and "0" all
          // pass.
          case DRAROVEL_FieldType.Boolean :
            s1 = _ssrc;
            if( (( s1 != null )?( s1.Length ):( 0 )) >= 1) {
              switch ( UpCase( _ssrc[0] ) ) {
                case 'T' :
                case 'Y' :
                case '1' :
                  fieldsOk = true ;
                break ;
                case 'F' :
                case 'N' :
                case '0' :
                  fieldsOk = true ;
                break ;
              }
            }
          break ;
          // Passes when the text converts to a DateTime variant; a failed conversion lands in the
          // catch below.
          case DRAROVEL_FieldType.Date :
            vf = VarAsType( _ssrc, VariantType.DateTime ) ;
            fieldsOk = true ;
          break ;
        }
      }
      catch ( Exception ) {
        // The failure message is chosen by field type and formatted with the field's NewName.
        // _messageFail is written only on this exception path.
        switch ( _fld.FieldType ) {
          case DRAROVEL_FieldType.Number : s1 = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTR_INVALID_FLOAT     ) ;  break ;
          case DRAROVEL_FieldType.Float : s1 = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTR_INVALID_NUMERIC   ) ;  break ;
          case DRAROVEL_FieldType.Boolean : s1 = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTR_INVALID_LOGICAL   ) ;  break ;
          case DRAROVEL_FieldType.Date : s1 = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTR_INVALID_DATE      ) ;  break ;
          default : s1 = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTR_INVALID_ALPHANUM ) ;  break ;
        }
        _messageFail = Format( s1, _fld.NewName ) ;
      }

      return fieldsOk ;
    }


    /// <summary>
    /// Builds the header value text. TwoColumns shows just the number; otherwise the resource
    /// caption and the number are joined with " : ", with the number first for right-to-left.
    /// Example: uid 42 left-to-right gives the UID caption, then " : ", then 42.
    /// </summary>
    internal String captionV( bool  isCount    )
    {
      String s ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
          if( isCount )
            s = IntToStr( lay.SelectedList.Count ) ;
          else
            s = IntToStr( shp.Uid ) ;
      }
      else {
        if ( RightToLeft == RightToLeft.Yes ) {
          if( isCount )
            s = Format( "%s : %s", IntToStr( lay.SelectedList.Count ), LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_COUNT ) ) ;
          else
            s = Format( "%s : %s", IntToStr( shp.Uid ),  LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ) ) ;
        }
        else {
          if( isCount )
            s = Format( "%s : %s",  LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_COUNT ), IntToStr( lay.SelectedList.Count ) ) ;
          else
            s = Format( "%s : %s", LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ), IntToStr( shp.Uid )) ;
        }
      }

      return s ;
    }
    /// <summary>
    /// Creates the header pair and must run before any field row so that it takes index 0 of its
    /// panels. In TwoColumns the caption label goes to pnames and lblV, which shows the number,
    /// goes to pvalues. In OneColumn the combined caption label goes to pvalues[0] and an empty
    /// lblV to pvalues[1], which is why adjustHeight's one-column loop starts at 2.
    /// </summary>
    internal void captionard(  )
    {
      Label lbl, lblV ;
      bool isCount = (shp == null ) ;

      lbl = new System.Windows.Forms.Label();
      if( isCount )
        lbl.Name = "lblGIS_SELECTED";
      else
        lbl.Name = "lblGIS_UID";
      lbl.Top = 6;
      lbl.Font = new Font( lbl.Font.Name, lbl.Font.Size, FontStyle.Bold );
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        lbl.AutoSize = true;
        lbl.TextAlign = ContentAlignment.MiddleLeft;
        if( isCount )
          lbl.Text = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_COUNT );
        else
          lbl.Text = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID );
        pnames.Controls.Add(lbl);
      }
      else {
        lbl.AutoSize = false;
        lbl.TextAlign = ContentAlignment.BottomLeft;
        lbl.Text = this.captionV( isCount ) ;
        pvalues.Controls.Add(lbl) ;
      }
      if( this.RightToLeft == RightToLeft.Yes ) {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Right
          )
        )
        ) ;
        lbl.TextAlign = ContentAlignment.BottomLeft;
      }
      else {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Left
          )
        )
        ) ;
      }
      // The header caption also opens the context menu, where getName maps it back to the UID
      // caption.
      lbl.MouseDown += new MouseEventHandler( this.Options_MouseDown  );


      lblV = new System.Windows.Forms.Label();
      if( isCount )
        lblV.Name = "GIS_SELECTED";
      else
        lblV.Name = "GIS_UID";
      // lblV is named GIS_UID or GIS_SELECTED, names that IsSingle recognises, though label
      // controls are skipped by the read, write and check loops anyway.
      pvalues.Controls.Add(lblV) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        if( isCount )
          lblV.Text = IntToStr( lay.SelectedList.Count ) ;
        else
          lblV.Text = IntToStr( shp.Uid ) ;
        lblV.AutoSize = true;
        lblV.Font = new Font( lblV.Font.Name, lblV.Font.Size, FontStyle.Bold );
      }
      else
        lblV.Text = "" ;

      if( this.RightToLeft == RightToLeft.Yes ) {
        lblV.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Right
          )
        )
        ) ;
      }
      else {
        lblV.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Left
          )
        )
        ) ;
      }
      lblV.Top = 6;
    }

    /// <summary>
    /// Refreshes only pvalues[0], which is the number label in TwoColumns and the combined caption
    /// in OneColumn. It assumes captionard has already run; with an empty pvalues the indexer
    /// throws.
    /// </summary>
    internal void captionVupdate(  )
    {
      Label lblV ;
      bool isCount = (shp == null ) ;
      lblV = pvalues.Controls[ 0 ] as Label ;
      lblV.Text = this.captionV( isCount) ;
    }
    /// <summary>
    /// Creates a field caption named "lbl" plus the field index. Its text is the rule's Caption
    /// when that is non-empty, otherwise the field's NewName. Callers add the label before the
    /// value control, so in OneColumn the caption sits directly above its value in pvalues order.
    /// </summary>
    internal Label addLbl(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule
    ) {
      Label lbl = new System.Windows.Forms.Label();
      lbl.Name = "lbl" + _fldnum.ToString();
      
      if ( _frule != null && !IsStringEmpty( _frule.Caption ) ) {
        lbl.Text = _frule.Caption ;
      }
      else {
        lbl.Text = _field.NewName ;
      }
      lbl.Left = 6;
      lbl.AutoSize = true;

      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        lbl.TextAlign = ContentAlignment.MiddleLeft;
        pnames.Controls.Add( lbl ) ;
      }
      else {
        lbl.TextAlign = ContentAlignment.BottomLeft;
        pvalues.Controls.Add( lbl ) ;
      }

      if ( (RightToLeft==RightToLeft.Yes) ) {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Right
          )
        )
        ) ;
      }
      else {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Left
          )
        )
        ) ;
      }
      lbl.Click += new EventHandler(this.Options_Click);
      lbl.DoubleClick += new EventHandler(this.Options_DoubleClick);
      lbl.MouseDown += new MouseEventHandler( this.Options_MouseDown  );
      lbl.MouseMove += new MouseEventHandler( this.Options_MouseMove  );
      lbl.MouseUp += new MouseEventHandler( this.Options_MouseUp  );

      return lbl ;
    }

    /// <summary>
    /// Returns a fixed 40 pixels (20 times 2) for multi-line boxes; this value is not scaled by
    /// Dpi2PxL.
    /// </summary>
    internal int multilineText0( ) {
      int h;

      h = 20  ;
      h = h * 2;
      return h ;
    }


    /// <summary>
    /// Adds a text box that is always read-only, used by Prepare and for read-only fields in
    /// Prepare0. The parent's ReadOnly only removes the border, and no key or change handlers are
    /// attached.
    /// </summary>
    internal void addText0(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule,
      bool              _isMulti,
      ref int           _top
    ) {
      TextBox edt = new System.Windows.Forms.TextBox();
      edt.Name = this.fnn2fn( _fldnum ) ;
      edt.ReadOnly = true;
      if ( _isMulti ) {
        edt.Multiline = true;
        edt.WordWrap = true;
      }
      Label lbl = this.addLbl( _fldnum, _field, _frule ) ;
      // In TwoColumns, automatic sizing is turned off so the box can grow to the label's height
      // and the row lines up.
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.AutoSize = false ;
        if( lbl.Height > edt.Height ) {
          edt.Height = lbl.Height;
        }
      }
      edt.Text = "";
      edt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.Left = 0;
      }
      else {
        edt.Left = 6;
      }
      if ( edt.Multiline ) {
        edt.Height = multilineText0( ) ;
        edt.ScrollBars = ScrollBars.Vertical;
      }

      // The parent must be a DRAROVEL_ControlAttributes; the cast throws otherwise. The same applies
      // in every method that casts Parent.
      if ( ((DRAROVEL_ControlAttributes)Parent).ReadOnly ) {
        edt.BorderStyle = BorderStyle.None ;
      }

      pvalues.Controls.Add( edt );
      edt.Click += new EventHandler(this.Control_Click);
    }

    /// <summary>
    /// Adds a text box that can be edited unless the parent is ReadOnly. Focus and change
    /// notifications go to the parent only when editable, so the parent can track edits; key events
    /// are forwarded only when the box is not read-only.
    /// </summary>
    internal void addText(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule,
      bool              _isMulti,
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      TextBox edt = new System.Windows.Forms.TextBox();
      edt.Name = this.fnn2fn( _fldnum ) ;
      edt.ReadOnly = att.ReadOnly  ;
      if ( _isMulti ) {
        edt.Multiline = true;
        edt.WordWrap = true;
      }
      Label lbl = this.addLbl( _fldnum, _field, _frule ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.AutoSize = false ;
        if( lbl.Height > edt.Height ) {
          edt.Height = lbl.Height;
        }
      }
      edt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      if ( edt.Multiline ) {
        edt.Height = multilineText0( ) ;
        edt.ScrollBars = ScrollBars.Vertical;
      }
      if( ! att.ReadOnly ) {
        edt.GotFocus += att.attGotFocus ;
        edt.TextChanged += att.attChanged ;
      }
      edt.Click += new EventHandler(this.Control_Click);

      if( ! edt.ReadOnly ) {
        edt.KeyDown += new KeyEventHandler( this.Control_KeyDown     );
        edt.KeyPress += new KeyPressEventHandler( this.Control_KeyPress    );
        edt.KeyUp += new KeyEventHandler( this.Control_KeyUp       );
      }

      if ( att.ReadOnly ) {
        edt.BorderStyle = BorderStyle.None ;
      }

      pvalues.Controls.Add( edt );

    }


    /// <summary>
    /// Adds a drop-down list filled from the rule's Values.Items, so _frule must not be null;
    /// Prepare0 calls this only for rules in SelectList mode. When the parent is ReadOnly the list
    /// is disabled rather than read-only, and SetControlText later selects the item whose text
    /// matches the stored value.
    /// </summary>
    internal void addCmb(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule,
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      ComboBox cmb = new System.Windows.Forms.ComboBox();
      cmb.DropDownStyle = ComboBoxStyle.DropDownList;
      cmb.FormattingEnabled = true;
      Label lbl ;

      TList<string> ll =  _frule.Values.Items ;
      if( ll != null )
        foreach( String s in ll ) {
          cmb.Items.Add( s ) ;
        }
      cmb.Name = this.fnn2fn( _fldnum ) ;
      
      lbl = this.addLbl( _fldnum, _field, _frule ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        cmb.AutoSize = false ;
        if( lbl.Height > cmb.Height ) {
          cmb.Height = lbl.Height;
        }
      }
      cmb.Enabled = ! att.ReadOnly ;

      if( ! att.ReadOnly ) {
        cmb.GotFocus += att.attGotFocus ;
        cmb.SelectedIndexChanged += att.attChanged ;
      }
      cmb.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      pvalues.Controls.Add( cmb );
      cmb.Click += new EventHandler(this.Control_Click);


      if( ! att.ReadOnly ) {
        cmb.KeyDown += new KeyEventHandler( this.Control_KeyDown     );
        cmb.KeyPress += new KeyPressEventHandler( this.Control_KeyPress    );
        cmb.KeyUp += new KeyEventHandler( this.Control_KeyUp       );
      }
    }



    /// <summary>
    /// Adds a date-time picker whose format is the current culture's short date pattern plus its
    /// long time pattern. The pattern is also saved in format1 so SetControlDate can restore it
    /// after a picker has been blanked.
    /// </summary>
    internal void addDt(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule,
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      DateTimePicker dt = new System.Windows.Forms.DateTimePicker();
      dt.Name = this.fnn2fn( _fldnum ) ;
      dt.Format = DateTimePickerFormat.Custom;
      Label lbl ;
      var dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
      dt.CustomFormat = dtfi.ShortDatePattern + " " + dtfi.LongTimePattern;
      format1 = dt.CustomFormat;
      
      lbl = this.addLbl( _fldnum, _field, _frule ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        dt.AutoSize = false ;
        if( lbl.Height > dt.Height ) {
          dt.Height = lbl.Height;
        }
      }
      
      // Disabled rather than read-only when the parent is ReadOnly; the same rule applies to combo
      // boxes and check boxes.
      dt.Enabled = ! att.ReadOnly ;

      if( ! att.ReadOnly ) {
        dt.GotFocus += att.attGotFocus ;
        dt.ValueChanged += att.attChanged ;
      }
      dt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      pvalues.Controls.Add( dt );
      dt.Click += new EventHandler(this.Control_Click);

      if( ! att.ReadOnly ) {
        dt.KeyDown += new KeyEventHandler( this.Control_KeyDown     );
        dt.KeyPress += new KeyPressEventHandler( this.Control_KeyPress    );
        dt.KeyUp += new KeyEventHandler( this.Control_KeyUp       );
      }
    }


    /// <summary>
    /// Adds a check box with no text; the caption label from addLbl carries the field name. Click
    /// doubles as the change signal to the parent, because Click is what attChanged is attached to.
    /// </summary>
    internal void addCh(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      DRAROVEL_FieldRule    _frule,
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      CheckBox chb = new System.Windows.Forms.CheckBox();
      
      addLbl( _fldnum, _field, _frule ) ;

      chb.Enabled = ! att.ReadOnly ;

      chb.Name = this.fnn2fn( _fldnum );
      chb.Text = "";
      chb.UseVisualStyleBackColor = true;
      if( ! att.ReadOnly ) {
        chb.GotFocus += att.attGotFocus ;
        chb.Click += att.attChanged ;
      }
      pvalues.Controls.Add( chb );
      chb.Click += new EventHandler(this.Control_Click);

      if( ! att.ReadOnly ) {
        chb.KeyDown += new KeyEventHandler( this.Control_KeyDown     );
        chb.KeyPress += new KeyPressEventHandler( this.Control_KeyPress    );
        chb.KeyUp += new KeyEventHandler( this.Control_KeyUp       );
      }
    }


    /// <summary>
    /// Tests whether a control or caption name is a virtual field by searching for it in a
    /// CRLF-separated list. Matching is by substring, so fragments such as "GIS_CENTER" or "AREA"
    /// are also found; callers rely on this to skip virtual fields when reading, writing and
    /// checking, and to disable the modify and delete menu items.
    /// </summary>
    internal bool IsSingle( String fn ) {
      bool isSingle ;
      isSingle = 
        Pos( fn, "GIS_UID" + "\r\n" +
               "GIS_SELECTED" +"\r\n"+ 
               "GIS_HIDDEN" +"\r\n"+ 
               "GIS_AREA" +"\r\n"+ 
               "GIS_LENGTH" +"\r\n"+ 
               "GIS_COORD_Z" +"\r\n"+ 
               "GIS_COORD_M" +"\r\n"+ 
               "GIS_NOW" +"\r\n"+ 
               "GIS_MIN_X" +"\r\n"+ 
               "GIS_MIN_Y" +"\r\n"+ 
               "GIS_MIN_Z" +"\r\n"+ 
               "GIS_MIN_M" +"\r\n"+ 
               "GIS_MAX_X" +"\r\n"+ 
               "GIS_MAX_Y" +"\r\n"+ 
               "GIS_MAX_Z" +"\r\n"+ 
               "GIS_MAX_M" +"\r\n"+ 
               "GIS_CENTER_X" +"\r\n"+ 
               "GIS_CENTER_Y" +"\r\n"+ 
               "GIS_CENTER_Z" +"\r\n"+ 
               "GIS_CENTER_M" +"\r\n"+ 
               "GIS_CENTROID_X" +"\r\n"+ 
               "GIS_CENTROID_Y" +"\r\n"+ 
               "GIS_NUM_PARTS" +"\r\n"+ 
               "GIS_NUM_POINTS" +"\r\n"+ 
               "GIS_AGGREGATED_COUNT" +"\r\n"+ 
               "GIS_AGGREGATED_VALUE" +"\r\n"+ 
               "GIS_SHAPE_TYPE" +"\r\n"+
               "GIS_VIEWER_SCALE" +"\r\n"+
               "GIS_VIEWER_LEVEL"
             ) >= 0 ;

      return isSingle ;
    }

    /// <summary>
    /// Adds a caption and a read-only text box for a virtual field. Both are named from the caption
    /// itself, for example "GIS_AREA", so IsSingle recognises the value box and readAtts fills it
    /// from shp.GetField.
    /// </summary>
    internal void addTextRO(
      string            _caption, 
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;

      Label lbl = new System.Windows.Forms.Label();
      lbl.Name = "lbl" + _caption ;
      lbl.Text = _caption ;
      lbl.Left = 6;
      lbl.AutoSize = true;
      
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        lbl.TextAlign = ContentAlignment.MiddleLeft;
        pnames.Controls.Add( lbl ) ;
      }
      else {
        lbl.TextAlign = ContentAlignment.BottomLeft;
        pvalues.Controls.Add( lbl ) ;
      }

      if ( (RightToLeft==RightToLeft.Yes) ) {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Right
          )
        )
        ) ;
      }
      else {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Left
          )
        )
        ) ;
      }
      lbl.Click += new EventHandler(this.Options_Click);
      lbl.DoubleClick += new EventHandler(this.Options_DoubleClick);
      lbl.MouseDown += new MouseEventHandler( this.Options_MouseDown  );
      lbl.MouseMove += new MouseEventHandler( this.Options_MouseMove  );
      lbl.MouseUp += new MouseEventHandler( this.Options_MouseUp  );

      TextBox edt = new System.Windows.Forms.TextBox();
      edt.Name = _caption;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.AutoSize = false ;
        if( lbl.Height > edt.Height ) {
          edt.Height = lbl.Height;
        }
      }
      edt.ReadOnly = true;
      edt.Text = "";
      edt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;


      if ( att.ReadOnly ) {
        edt.BorderStyle = BorderStyle.None ;
      }

      pvalues.Controls.Add( edt );
      edt.Click += new EventHandler(this.Control_Click);
      
    }

    /// <summary>
    /// Adds a read-only row for join table column fldnum. The value box is named "valdb" plus the
    /// index so that fndn2n flags it as a join column and findname reads its value from the join
    /// table.
    /// </summary>
    internal void addTextDBRO(
      int               fldnum, 
      ref int           _top
    ) {
      String caption = LorlaRel.RENNORIX.__Global.ToJoinFieldName( (lay.JoinNET as DataTable).Columns[fldnum].ColumnName ) ;

      Label lbl = new System.Windows.Forms.Label();
      lbl.Name = "lbldb" + fldnum.ToString() ;
      lbl.Text = caption ;
      lbl.Left = 6;
      lbl.AutoSize = true;
      
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        lbl.TextAlign = ContentAlignment.MiddleLeft;
        pnames.Controls.Add( lbl ) ;
      }
      else {
        lbl.TextAlign = ContentAlignment.BottomLeft;
        pvalues.Controls.Add( lbl ) ;
      }

      lbl.Click += new EventHandler(this.Options_Click);
      lbl.DoubleClick += new EventHandler(this.Options_DoubleClick);
      lbl.MouseDown += new MouseEventHandler( this.Options_MouseDown  );
      lbl.MouseMove += new MouseEventHandler( this.Options_MouseMove  );
      lbl.MouseUp += new MouseEventHandler( this.Options_MouseUp  );

      TextBox edt = new System.Windows.Forms.TextBox();
      edt.Name = "valdb" + fldnum.ToString() ;
      edt.ReadOnly = true;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.AutoSize = false ;
        if( lbl.Height > edt.Height ) {
          edt.Height = lbl.Height;
        }
      }
      edt.Text = "";
      edt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.Left = 0;
      }
      else {
        edt.Left = 6;
      }
      edt.Click += new EventHandler(this.Control_Click);

      pvalues.Controls.Add( edt );

    }

    /// <summary>
    /// Creates the caption for one aggregate slot by formatting the resource pattern for op (avg,
    /// min, max or sum) with the field name. Any other op leaves the text empty.
    /// </summary>
    internal Label addSumL(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      String            _op
    ) {
      Label lbl = new System.Windows.Forms.Label();
      lbl.Name = "lbl" + _op + _fldnum.ToString() ;

      if ( _op == "avg" ) 
        lbl.Text = Format( __Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_AVG ), _field.NewName ) ;
      else if ( _op == "min" ) 
        lbl.Text = Format( __Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_MIN ), _field.NewName ) ;
      else if ( _op == "max" ) 
        lbl.Text = Format( __Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_MAX ), _field.NewName ) ;
      else if ( _op == "sum" ) 
        lbl.Text = Format( __Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_SUM ), _field.NewName ) ;

      lbl.Left = 6;
      lbl.AutoSize = true;
      
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        lbl.TextAlign = ContentAlignment.MiddleLeft;
        pnames.Controls.Add( lbl ) ;
      }
      else {
        lbl.TextAlign = ContentAlignment.BottomLeft;
        pvalues.Controls.Add( lbl ) ;
      }

      if ( (RightToLeft==RightToLeft.Yes) ) {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Right
          )
        )
        ) ;
      }
      else {
        lbl.Anchor = (System.Windows.Forms.AnchorStyles)( (
          (
            AnchorStyles.Top
            | AnchorStyles.Left
          )
        )
        ) ;
      }
      lbl.Click += new EventHandler(this.Options_Click);
      lbl.DoubleClick += new EventHandler(this.Options_DoubleClick);
      lbl.MouseDown += new MouseEventHandler( this.Options_MouseDown  );
      lbl.MouseMove += new MouseEventHandler( this.Options_MouseMove  );
      lbl.MouseUp += new MouseEventHandler( this.Options_MouseUp  );

      return lbl ;
    }

    /// <summary>
    /// Name of an aggregate value box, for example op "min" and field 3 give "valmin3"; findSumText
    /// searches for this name when it reuses boxes.
    /// </summary>
    internal String getNameText(
      int               _fldnum,
      String            _op
    ) {
      String s;
      s = "val"+_op + IntToStr( _fldnum ) ;

      return s ;
    }
    /// <summary>
    /// Adds a read-only aggregate value box with its caption from addSumL, and returns the box so
    /// Prepare4 can fill it.
    /// </summary>
    internal TextBox addSumText(
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      String            _op,
      ref int           _top
    ) {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      TextBox edt = new System.Windows.Forms.TextBox();
      edt.Name = this.getNameText( _fldnum, _op );
      edt.ReadOnly = true;
      Label lbl ;
      lbl = this.addSumL( _fldnum, _field, _op ) ;
      if( LayoutType == DRAROVEL_LayoutType.TwoColumns ){
        edt.AutoSize = false ;
        if( lbl.Height > edt.Height ) {
          edt.Height = lbl.Height;
        }
      }
      edt.Text = "";
      edt.Anchor = (System.Windows.Forms.AnchorStyles)( (
        (
          AnchorStyles.Top
          | AnchorStyles.Left
        )
        | AnchorStyles.Right
      )
      ) ;
      if ( att.ReadOnly ) {
        edt.BorderStyle = BorderStyle.None ;
      }

      pvalues.Controls.Add( edt );
      edt.Click += new EventHandler(this.Control_Click);
      return edt ;
    }

    /// <summary>
    /// Scales a length given at 96 pixels per inch to ppi, rounding down. At ppi 144, 10 becomes
    /// floor(15.0) = 15 and 1 becomes floor(1.5) = 1; at ppi 192, 1 becomes 2.
    /// </summary>
    internal int Dpi2PxL( int du  ) {
      int duf ;
      duf = Convert.ToInt32( Math.Floor(du * ppi /96.0));
      return duf ;
    }
    /// <summary>
    /// Adds rows for the virtual fields selected in the parent's VirtualFields flags, and nothing
    /// when ShowVirtualFields is off. Rows appear in the order of the tests below, not in the flag
    /// order. GIS_UID and GIS_SELECTED become check boxes built from the layer's FieldInfo for
    /// field numbers 100001 and 100002; the rest become read-only text rows.
    /// </summary>
    internal void addVirts(
      DRAROVEL_ControlAttributes  att,
      DRAROVEL_LayerVector        _lay,
      ref int                 _top
    ) {
      DRAROVEL_VirtualField vf ;
      DRAROVEL_FieldInfo fld ;
      DRAROVEL_FieldRule rule ;

      if( !att.ShowVirtualFields )
        return ;

      vf = att.VirtualFields ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_UID ) != 0 ) {
        fld = _lay.FieldInfo( 100001 );
        rule = fld.Rules as DRAROVEL_FieldRule ;
        addCh( 100001, fld, rule, ref  _top ) ;
      }
      if ( ( vf & DRAROVEL_VirtualField.GIS_SELECTED ) != 0 ) {
        fld = _lay.FieldInfo( 100002 );
        rule = fld.Rules as DRAROVEL_FieldRule ;
        addCh( 100002, fld, rule, ref  _top ) ;
      }

      if ( ( vf & DRAROVEL_VirtualField.GIS_AREA ) != 0 )
        addTextRO( "GIS_AREA", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_LENGTH ) != 0 )
        addTextRO( "GIS_LENGTH", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_COORD_Z ) != 0 )
        addTextRO( "GIS_COORD_Z", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_COORD_M ) != 0 )
        addTextRO( "GIS_COORD_M", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_NOW ) != 0 )
        addTextRO( "GIS_NOW", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MIN_X ) != 0 )
        addTextRO( "GIS_MIN_X", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MIN_Y ) != 0 )
        addTextRO( "GIS_MIN_Y", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MIN_Z ) != 0 )
        addTextRO( "GIS_MIN_Z", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MIN_M ) != 0 )
        addTextRO( "GIS_MIN_M", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MAX_X ) != 0 )
        addTextRO( "GIS_MAX_X", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MAX_Y ) != 0 )
        addTextRO( "GIS_MAX_Y", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MAX_Z ) != 0 )
        addTextRO( "GIS_MAX_Z", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_MAX_M ) != 0 )
        addTextRO( "GIS_MAX_M", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTER_X ) != 0 )
        addTextRO( "GIS_CENTER_X", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTER_Y ) != 0 )
        addTextRO( "GIS_CENTER_Y", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTER_Z ) != 0 )
        addTextRO( "GIS_CENTER_Z", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTER_M ) != 0 )
        addTextRO( "GIS_CENTER_M", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTROID_X ) != 0 )
        addTextRO( "GIS_CENTROID_X", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_CENTROID_Y ) != 0 )
        addTextRO( "GIS_CENTROID_Y", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_NUM_POINTS ) != 0 )
        addTextRO( "GIS_NUM_POINTS", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_NUM_PARTS ) != 0 )
        addTextRO( "GIS_NUM_PARTS", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_SHAPE_TYPE ) != 0 )
        addTextRO( "GIS_SHAPE_TYPE", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_VIEWER_SCALE ) != 0 )
        addTextRO( "GIS_VIEWER_SCALE", ref  _top ) ;

      if ( ( vf & DRAROVEL_VirtualField.GIS_VIEWER_LEVEL ) != 0 )
        addTextRO( "GIS_VIEWER_LEVEL", ref  _top ) ;
    }

    /// <summary>
    /// Raise an event which would be delegated to the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Options_Click ( Object _sender, EventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.Click, _e );
    }
    /// <summary>
    /// Forwards double-clicks on captions to the parent, like the other Options_ and Control_
    /// handlers.
    /// </summary>
    internal void Options_DoubleClick ( Object _sender, EventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.DoubleClick, _e );
    }
    /// <summary>
    /// Forwards the mouse down to the parent first, then on a right button rebuilds and shows the
    /// context menu for the row under the pointer.
    /// </summary>
    internal void Options_MouseDown( Object _sender, MouseEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      String _name;
      ToolStripMenuItem mitem;

      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.MouseDown, _e );
      
      // Cleared on every press so that an earlier right-click's name is never reused by the modify
      // or delete handlers.
      cc = "" ;

      //context menu
      if ( (_e.Button == MouseButtons.Right)) {

        _name = this.getName(_sender, _e );
        cMenu.Items.Clear();

        
        // Restructure items appear only when the parent allows restructuring, is not ReadOnly, a
        // single shape is shown, and the clicked row is not the UID header. getName maps the
        // header to exactly the UID caption so this comparison can exclude it.
        if( ( att.AllowRestructure && (! att.ReadOnly) && shp != null ) && (String.Compare(_name, LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID )) != 0 ) ) {
          cc = _name ;
          mitem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_MNUADD )) ;
          cMenu.Items.Add(mitem);
          mitem.Click += new EventHandler(this.Options_ItemAdd);

          mitem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_MNUMODIFY ) ) ;
          cMenu.Items.Add(mitem);
          // Virtual field rows keep Modify and Delete visible but disabled, and no click handler
          // is attached to them.
          if ( IsSingle( _name ) ) {
            mitem.Enabled = false;
          }
          else {
            mitem.Enabled = true;
            mitem.Click += new EventHandler(this.Options_ItemModify);
          }

          mitem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_MNUDELETE ) ) ;
          cMenu.Items.Add(mitem);
          if( IsSingle( _name ) ) {
            mitem.Enabled = false;
          }
          else {
            mitem.Enabled = true;
            mitem.Click += new EventHandler(this.Options_ItemDelete);
          }

          // The divider is added as an ordinary menu item whose text is a single hyphen.
          mitem = new ToolStripMenuItem( new String( '-', 1 ) ) ;
          cMenu.Items.Add(mitem);
        }
        mitem = new ToolStripMenuItem( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_MNUCOPYTOCLIPBOARD ) ) ;
        cMenu.Items.Add(mitem);
        mitem.Click += new EventHandler(this.Options_ItemClipboard);
        // Shows the menu at the click position relative to the control that was clicked.
        cMenu.Show(
          _sender as Control,
          new System.Drawing.Point( _e.X, _e.Y )
        );
      }
    }
    internal void Options_MouseMove( Object _sender, MouseEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.MouseMove, _e );
    }
    internal void Options_MouseUp( Object _sender, MouseEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.MouseUp, _e );
    }

    /// <summary>
    /// Raise an event which would be delegated to the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Control_Click( Object _sender, EventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.Click, _e );
    }

    /// <summary>
    /// Raise an event which would be delegated to the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Control_KeyDown( Object _sender, KeyEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.KeyDown, _e );
    }

    /// <summary>
    /// Raise an event which would be delegated to the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Control_KeyPress( Object _sender, KeyPressEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.KeyPress, _e );
    }

    /// <summary>
    /// Raise an event which would be delegated to the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Control_KeyUp( Object _sender, KeyEventArgs _e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      att.attRaiseEvent( _sender, DRAROVEL_TransferredEventType.KeyUp, _e );
    }

    /// <summary>
    /// Store the width of the field name column in the parent control.
    /// </summary>
    /// <param name="_sender">
    /// Event sender.
    /// /</param>
    /// <param name="_e">
    /// Event arguments.
    /// </param>
    internal void Options_SplitterMoved( Object _sender, EventArgs _e )
    {
      // Stores the new caption column width in the parent for adjustHeight to reuse. Example: a
      // client width of 120 and a splitter 3 wide give 120 - 6 - (6 - 3) = 111.
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;

      att.FieldNameColumnWidth = pnames.ClientRectangle.Width - 6 
                               - ( 6 - splitter.Width) ;
    }
    /// <summary>
    /// Opens the add-field dialog and, on OK, adds the field to the layer with the dialog's name,
    /// type, width and decimals, then invalidates the parent. The form is released in the finally
    /// block even when the dialog or AddField throws.
    /// </summary>
    internal void Options_ItemAdd(Object Sender, EventArgs e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      DRAROVEL_ControlAttributesForm frm ;

      if( shp == null )
        return ;

      if( !att.AllowRestructure  )
        return ;

      frm = new DRAROVEL_ControlAttributesForm() ;
      try {
        if( frm.ShowAdd( lay, hlp ) == DialogResult.OK ) {
          lay.AddField(
            frm.XField.NewName,
            frm.XField.FieldType,
            frm.XField.NewWidth,
            frm.XField.NewDecimal
          );
          att.Invalidate();
        }
      }
      finally{
        Object tmpObject = frm;
        FreeObject( ref tmpObject );
        frm = (DRAROVEL_ControlAttributesForm)tmpObject;
      }
    }
    /// <summary>
    /// Like Options_ItemAdd, but renames the field held in cc to the dialog's name, width and
    /// decimals.
    /// </summary>
    internal void Options_ItemModify(Object Sender, EventArgs e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      DRAROVEL_ControlAttributesForm frm ;

      if( shp == null )
        return ;

      if( !att.AllowRestructure  )
        return ;

      frm = new DRAROVEL_ControlAttributesForm() ;
      try {
        if( frm.ShowModify( lay, cc, hlp )  == DialogResult.OK ) {
          lay.RenameField(
            cc,
            frm.XField.NewName,
            frm.XField.NewWidth,
            frm.XField.NewDecimal
          );
          att.Invalidate();
        }
      }
      finally{
        Object tmpObject = frm;
        FreeObject( ref tmpObject );
        frm = (DRAROVEL_ControlAttributesForm)tmpObject;
      }
    }
    /// <summary>
    /// Deletes the field held in cc from the layer once the dialog returns OK.
    /// </summary>
    internal void Options_ItemDelete(Object Sender, EventArgs e )
    {
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent;
      DRAROVEL_ControlAttributesForm frm ;

      if( shp == null )
        return ;

      if( !att.AllowRestructure  )
        return ;

      frm = new DRAROVEL_ControlAttributesForm() ;
      try {
        if( frm.ShowDelete( lay, cc, hlp )   == DialogResult.OK ) {
          lay.DeleteField( cc );
          att.Invalidate();
        }
      }
      finally{
        Object tmpObject = frm;
        FreeObject( ref tmpObject );
        frm = (DRAROVEL_ControlAttributesForm)tmpObject;
      }
    }
    /// <summary>
    /// Copies the rows to the clipboard through ItemCopy.
    /// </summary>
    internal void Options_ItemClipboard(Object Sender, EventArgs e )
    {

      ItemCopy();
    }



    /// <summary>
    /// Validates one value control against its layer field and colours it valid or invalid. The
    /// field's rule does the check unless the rule is null or the parent sets IgnoreFldxDefinition;
    /// in those cases CheckField checks only the field type. The control name must decode through
    /// fndn2n.
    /// </summary>
    internal bool checkText(
     Control _ctrl,
     DRAROVEL_FieldValueCheckMode _checkMode,
     ref String _messageFail
    ) {
      bool res = true ;
      int fldnum;
      DRAROVEL_FieldInfo fld;
      DRAROVEL_FieldRule frule;

      bool isJoin = false ;
      fldnum = this.fndn2n( _ctrl.Name,  ref isJoin ) ;
      fld = lay.FieldInfo( fldnum );
      frule = fld.Rules as DRAROVEL_FieldRule ;

      if ( frule != null && !((DRAROVEL_ControlAttributes)Parent).IgnoreFldxDefinition ) {
        if ( !frule.Check( _ctrl.Text, _checkMode, ref _messageFail ) ) {
          res = false ;
        }
      }
      else {
        res = this.CheckField( fld, _ctrl.Text, _checkMode, ref _messageFail );
      }

      if ( res )
        _ctrl.BackColor = LorlaRel.RENNORIX.WinForms.__Global.clValid() ;
      else
        _ctrl.BackColor = LorlaRel.RENNORIX.WinForms.__Global.clInvalid() ;

      return res ;
    }


    /// <summary>
    /// Validates every editable field control and returns false if any of them fails. Labels,
    /// virtual-field boxes and read-only fields are skipped, and check boxes are never checked.
    /// Every control is still visited so that each one gets its colour, but _messageFail keeps only
    /// the first failure message.
    /// </summary>
    internal bool checkAtts( ref String _messageFail )
    {
      bool all_fine = true;
      int fn, i;
      DRAROVEL_FieldInfo fld;
      Control c ;
      String msg = null ;


      _messageFail = "";

      fn = this.pvalues.Controls.Count - 1;
      for ( i = 0; i <= fn; i++ )
      {
        c = this.pvalues.Controls[ i ] as Control;

        if( c is Label )
          continue ;

        if ( this.IsSingle( c.Name ) )
          continue ;


        bool isJoin = false ;
        fld = lay.FieldInfo( fndn2n( c.Name, ref isJoin ) ) ;
        if( fld.ReadOnly )
          continue ;

        if ( c is TextBox )
        {
          if ( !checkText( c as TextBox , DRAROVEL_FieldValueCheckMode.Both, ref msg ) )
          {
            all_fine = false;
            if ( IsStringEmpty( _messageFail ) )
              _messageFail = msg;
          }
        }
        else if ( c is ComboBox )
        {
          if ( !checkText( c as ComboBox , DRAROVEL_FieldValueCheckMode.Both, ref msg ) )
          {
            all_fine = false;
            if ( IsStringEmpty( _messageFail ) )
              _messageFail = msg;
          }
        }
        else if ( c is DateTimePicker )
        {
          // A picker whose CustomFormat is a single space was blanked by SetControlText and holds
          // no value, so it is not validated.
          if ( (c as DateTimePicker).CustomFormat != " "  ) 
            if ( !checkText( c as DateTimePicker , DRAROVEL_FieldValueCheckMode.Both, ref msg ) )
            {
              all_fine = false;
              if ( IsStringEmpty( _messageFail ) )
                _messageFail = msg;
            }
        }
      }

      return all_fine;
    }
    /// <summary>
    /// Attaches to _parent and copies its right-to-left setting, then builds pctrls holding the
    /// splitter, pnames and pvalues. The panel starts hidden with double buffering on, and the
    /// two-column layout is the default until a Prepare method reads the parent's layout.
    /// </summary>
    public SeR( System.Windows.Forms.Control _parent)
    {
      this.Anchor = (System.Windows.Forms.AnchorStyles)( (
          AnchorStyles.Top
          | AnchorStyles.Left
      )
        | AnchorStyles.Right
      )
      ;
      this.AutoScroll = true;
      BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.Parent = _parent ;
      if( this.Parent != null )
        this.RightToLeft = this.Parent.RightToLeft ;

      this.ppi = 96 ;

      pctrls = new System.Windows.Forms.Panel();
      pctrls.Parent = this;
      pctrls.BorderStyle = System.Windows.Forms.BorderStyle.None;

      pctrls.Size = new Size(200, 200);
      pctrls.Left = 0;
      pctrls.Top = 0;

     // The splitter is docked to the same edge as pnames, so that dragging it resizes the caption
     // column.
     splitter = new System.Windows.Forms.Splitter();
      splitter.Parent = pctrls;
      if( splitter.RightToLeft == System.Windows.Forms.RightToLeft.Yes )
        splitter.Dock = System.Windows.Forms.DockStyle.Right;
      else
        splitter.Dock = System.Windows.Forms.DockStyle.Left;
      splitter.SplitPosition = 30 ;
      splitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.Options_SplitterMoved);

      pnames = new System.Windows.Forms.Panel();
      if( this.RightToLeft == System.Windows.Forms.RightToLeft.Yes ) 
        pnames.Dock = System.Windows.Forms.DockStyle.Right ;
      else
        pnames.Dock = System.Windows.Forms.DockStyle.Left ;
      // Right-clicks on the empty caption panel reach Options_MouseDown, where getName finds the
      // row by the Y coordinate.
      pnames.MouseDown += new MouseEventHandler( this.Options_MouseDown  );

      pvalues = new System.Windows.Forms.Panel();
      pvalues.Width = 100;
      pvalues.Dock = System.Windows.Forms.DockStyle.Fill ;


      // pvalues, which fills the space, is added first. Docking is worked through in reverse
      // collection order, so pnames and the splitter claim their edge before pvalues takes the
      // rest.
      pctrls.Controls.Add(pvalues);
      pctrls.Controls.Add(splitter);
      pctrls.Controls.Add(pnames);

      cMenu = new System.Windows.Forms.ContextMenuStrip();
      this.Visible=false;
      SetStyle(ControlStyles.DoubleBuffer, true );
      UpdateStyles();
      LayoutType = DRAROVEL_LayoutType.TwoColumns;
      isEditable  = false ;
      lay = null ;
      shp = null ;
      Zoom = 1 ;
      hlp = null ;
    }


    /// <summary>
    /// Drops the layer and shape and removes every row. Controls.Clear removes the child controls
    /// without disposing them.
    /// </summary>
    public void Clear()
    {
      lay = null ;
      laycaption = "" ;
      shp = null ;

      pnames.Controls.Clear() ;
      pvalues.Controls.Clear() ;
    }
    /// <summary>
    /// Builds a read-only view of one shape. The order of the rows is the header, then the virtual
    /// fields, then the layer fields whose Flags contain bit value 8, then the join columns that
    /// JoinFieldInfo accepts. When rules are honoured, fields in Hidden mode are skipped and
    /// MultiLine fields get tall boxes; with no rule, or when rules are ignored, every flagged
    /// field gets a single-line box.
    /// </summary>
    public void Prepare(
      DRAROVEL_LayerVector _lay,
      DRAROVEL_Shape      _shp,
      int             _zoom
    ) {
      int yy ;
      int i;
      DRAROVEL_FieldInfo _field ;
      DRAROVEL_FieldRule LRule ;
      DRAROVEL_ControlAttributes att;
      bool jd ;

      att = (DRAROVEL_ControlAttributes)Parent;

      if ( _lay.Viewer != null )
        this.viewer_ref = _lay.Viewer.Ref ;
      else
        this.viewer_ref = null ;

      lay = _lay ;
      laycaption = _lay.Name;
      shp = _shp;
      LayoutType = att.LayoutType;
      isEditable = true ;
      Zoom = _zoom ;


      // Layout is suspended while rows are added, and ResumeLayout(false) does not lay them out;
      // adjustHeight positions everything afterwards.
      SuspendLayout();
      
      captionard(   );

      yy = 0;
      addVirts( att, lay, ref   yy );

      int fn = lay.Fields.Count - 1;
      for ( i = 0; i <= fn; i++ ) 
      {
        _field = lay.FieldInfo( i );
        if ( (_field.Flags & 8) == 0 )
          continue ;

        LRule = _field.Rules as DRAROVEL_FieldRule ;
        if ( ! att.IgnoreFldxDefinition && LRule != null ) {
          if ( LRule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine ) {
            this.addText0( i, _field, LRule, true, ref yy ) ;
          }
          else if ( LRule.Values.Mode != DRAROVEL_FieldValuesMode.Hidden ) {
            this.addText0( i, _field, LRule, false, ref yy ) ;
          }
        }
        else {
          LRule = null ;
          this.addText0( i, _field, LRule, false, ref yy ) ;
        }
      }

      jd = false ;
      if(
        ( !jd  )
        && ( lay.JoinNET != null ) 
      ) 
      {
        jd = true ;
        
        DataTable table = lay.JoinNET as DataTable ;

        fn = table.Columns.Count - 1;
        for ( i = 0; i <= fn; i++ ) 
        {
          if( LorlaRel.RENNORIX.__Global.JoinFieldInfo( table.Columns[i].DataType ) ) {
	          this.addTextDBRO(    i, ref   yy ) ;
          }
        }
      }
      this.ResumeLayout( false );

    }

    /// <summary>
    /// Builds the editable view of one shape. With a rule that is honoured, read-only fields get
    /// addText0 regardless of Hidden; other fields are skipped when Hidden, otherwise the rule
    /// chooses MultiLine text, then SelectList combo, then by type a check box for Boolean, a
    /// picker for Date, or a plain text box. Without a rule, read-only fields get addText0 and the
    /// rest are chosen by type. Unlike Prepare, no join columns are added.
    /// </summary>
    public void Prepare0(
      DRAROVEL_LayerVector _lay,
      DRAROVEL_Shape      _shp,
      int                 _zoom
    ) {
      int yy ;
      int i;
      DRAROVEL_FieldInfo _field ;
      DRAROVEL_FieldRule LRule ;
      DRAROVEL_ControlAttributes att;

      att = (DRAROVEL_ControlAttributes)Parent;

      if ( _lay.Viewer != null )
        this.viewer_ref = _lay.Viewer.Ref ;
      else
        this.viewer_ref = null ;

      lay = _lay ;
      laycaption = _lay.Name;
      shp = _shp;
      LayoutType = att.LayoutType;
      isEditable = false ;
      Zoom = _zoom ;


      SuspendLayout();
      
      captionard(   );

      yy = 0;
      addVirts( att, lay, ref   yy );


      int fn = lay.Fields.Count - 1;
      for ( i = 0; i <= fn; i++ ) 
      {
        _field = lay.FieldInfo( i );
        if ( (_field.Flags & 8) == 0 )
          continue ;

        LRule = _field.Rules as DRAROVEL_FieldRule ;
        if ( ! att.IgnoreFldxDefinition && LRule != null ) {
          if ( _field.ReadOnly ) {
            if ( LRule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine ) {
              this.addText0( i, _field, LRule, true, ref yy ) ;
            }
            else {
              this.addText0( i, _field, LRule, false, ref yy ) ;
            }
          }
          else if ( LRule.Values.Mode != DRAROVEL_FieldValuesMode.Hidden ) {
            if ( LRule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine ) {
              this.addText( 
                i, 
                _field, 
                LRule, 
                true, 
                ref yy 
              ) ;
            }
            else if ( LRule.Values.Mode == DRAROVEL_FieldValuesMode.SelectList ) {
              this.addCmb( i, _field, LRule, ref yy ) ;
            }
            else if ( _field.FieldType == DRAROVEL_FieldType.Boolean ) {
              this.addCh( i, _field, LRule, ref yy ) ;
            }
            else if ( _field.FieldType == DRAROVEL_FieldType.Date ) {
              this.addDt( i, _field, LRule, ref yy ) ;
            }
            else {
              this.addText( i, _field, LRule, false, ref yy ) ;
            }
          }
        }
        else {
          LRule = null ;
          if ( _field.ReadOnly ) {
            this.addText0( i, _field, LRule, false, ref yy ) ;
          }
          else if ( _field.FieldType == DRAROVEL_FieldType.Boolean ) {
            this.addCh( i, _field, LRule, ref yy ) ;
          }
          else if ( _field.FieldType == DRAROVEL_FieldType.Date ) {
            this.addDt( i, _field, LRule, ref yy ) ;
          }
          else {
            this.addText( i, _field, LRule, false, ref yy ) ;
          }
        }
      }
      this.ResumeLayout( false );
    }


    /// <summary>
    /// When _init is set, creates a new aggregate box. Otherwise it finds the existing box by its
    /// getNameText name, so Prepare4 can refresh values without rebuilding, and returns null when
    /// no box has that name.
    /// </summary>
    internal TextBox findSumText(
      bool              _init,
      int               _fldnum,
      DRAROVEL_FieldInfo    _field,
      String            _op,
      int               _top
    ) {
      TextBox res = null ;
      Control c ;
      int i ;

      if ( _init ) {
        res = this.addSumText( _fldnum, _field, _op, ref _top ) ;
      }
      else {
        int fn = pvalues.Controls.Count - 1;
        for ( i = 0; i <= fn; i++ )
        {
          c = pvalues.Controls[i] ;
          if ( ( c is TextBox ) && ( c.Name == this.getNameText( _fldnum, _op ) ) ) {
            res = c as TextBox ;
            break ;
          }
        }
      }

      return res ;
    }

    /// <summary>
    /// Shows aggregates for the selected shapes, with shp nulled. It returns before touching the
    /// captions when nothing is selected. The first pass creates or finds one box per slot: four
    /// per Number or Float field (avg, min, max, sum), three per Date field (avg, min, max), and
    /// one per Boolean field (avg). The second pass accumulates values over the selected shapes,
    /// and the last pass formats each slot.
    /// </summary>
    public void Prepare4(
      DRAROVEL_LayerVector _lay,
      bool _init
     ) {
      int yy, i, j, k ;
      int[] tops ;
      double[] vals;

      TextBox[] cts ;
      String[] fmts ;


      DRAROVEL_FieldInfo _field ;
      DRAROVEL_Shape _shp;
      DRAROVEL_ControlAttributes att;
      Object o ;
      String fn;
      bool first ;

      tops = null ;
      vals = null;
      cts = null ;
      fmts = null;


      att = (DRAROVEL_ControlAttributes)Parent;

      if ( _lay.Viewer != null )
        this.viewer_ref = _lay.Viewer.Ref ;
      else
        this.viewer_ref = null ;

      lay = _lay ;
      laycaption = _lay.Name;
      shp = null ;
      if( lay.SelectedList.Count == 0 )
        return ;
      LayoutType = att.LayoutType;


      if ( _init ) {
        this.captionard(   );
      }
      else {
        this.captionVupdate();
      }


      yy = 0;
      j = 0;

      // Sized for the worst case of four slots per field, then trimmed to the real slot count j
      // once the first pass ends.
      Array.Resize<Int32>( ref tops, (int)lay.Fields.Count * 4 );
      Array.Resize<TextBox>( ref cts, (int)lay.Fields.Count * 4 );
      int fn1 = lay.Fields.Count - 1;
      for ( i = 0; i <= fn1; i++ ) 
      {
        _field = lay.FieldInfo( i );
        if ( (_field.Flags & 8) == 0 )
          continue ;

        switch ( _field.FieldType ) {
          case DRAROVEL_FieldType.Number :
          case DRAROVEL_FieldType.Float :
            // tops holds a code for each slot: bit 1 means divide by the selection count (an
            // average), and bit 2 means show the value as a date. So 1 is a numeric average, 0 is
            // raw, 3 is a date average and 2 is a raw date.
            tops[j] = 1;
            cts[j] = this.findSumText( _init, i, _field, "avg", yy ) ;
            j++ ;
            tops[j] = 0;
            cts[j] = this.findSumText( _init, i, _field, "min", yy ) ;
            j++ ;
            tops[j] = 0;
            cts[j] = this.findSumText( _init, i, _field, "max", yy ) ;
            j++ ;
            tops[j] = 0;
            cts[j] = this.findSumText( _init, i, _field, "sum", yy ) ;
            j++ ;
          break;
          case DRAROVEL_FieldType.Date :
            tops[j] = 3;
            cts[j] = this.findSumText( _init, i, _field, "avg", yy ) ;
            j++ ;
            tops[j] = 2;
            cts[j] = this.findSumText( _init, i, _field, "min", yy ) ;
            j++ ;
            tops[j] = 2;
            cts[j] = this.findSumText( _init, i, _field, "max", yy ) ;
            j++ ;
          break;
          case DRAROVEL_FieldType.Boolean :
            tops[j] = 1;
            cts[j] = this.findSumText( _init, i, _field, "avg", yy ) ;
            j++ ;
          break;
        }
      }
      Array.Resize<Int32>( ref tops, j );
      Array.Resize<TextBox>( ref cts, j );

      Array.Resize<Double>( ref vals, j );
      Array.Resize<String>(  ref fmts, j );
      // Marks which min and max slots already hold a value, so they start from the first non-null
      // value rather than from 0.
      bool[] seeded = new bool[j];


      first = true ;
      int fn3 = lay.SelectedList.Count - 1;
      for ( k = 0; k <= fn3; k++ )
      {
        // A selected uid that this layer cannot resolve is looked up in the parent vector layer,
        // if there is one; if it is still not found, the shape is skipped.
        _shp = lay.GetShape( lay.SelectedList[k] );
        if( _shp == null ) {
          if( ( lay.ParentLayer != null) && ( lay.ParentLayer is DRAROVEL_LayerVector ) ) {
            _shp = ( lay.ParentLayer as DRAROVEL_LayerVector ).GetShape( lay.SelectedList[k] );
          }
        }
        if( _shp == null )
          continue ;

        // Restarts the slot index for every shape. Slots are laid out in field order, exactly as
        // in the first pass.
        j = 0 ;
        int fn2 = lay.Fields.Count - 1;
        for ( i = 0; i <= fn2; i++ ) 
        {
          _field = lay.FieldInfo( i );
          if ( (_field.Flags & 8) == 0 )
            continue ;

          o = _shp.GetField( _field.NewName );

          // A null value still advances j by the field's slot count (4, 3 or 1), which keeps later
          // fields aligned with their slots.
          if ( VarIsNull( o ) ) {
            if ( ( _field.FieldType == DRAROVEL_FieldType.Number ) || ( _field.FieldType == DRAROVEL_FieldType.Float ) )
              j = j + 4 ;
            else if ( _field.FieldType == DRAROVEL_FieldType.Date )
              j = j + 3 ;
            else if ( _field.FieldType == DRAROVEL_FieldType.Boolean )
              j = j + 1 ;
            continue ;
          }

          // The rule's ValueFormat, if any, is stored per slot and used when the result is
          // displayed.
          if ( _field.Rules != null )
            fn = ( _field.Rules as DRAROVEL_FieldRule ).ValueFormat ;
          else
            fn = "" ;

          switch ( _field.FieldType ) {
            case DRAROVEL_FieldType.Number :
            case DRAROVEL_FieldType.Float :
              // first is cleared only after a whole shape is processed. Avg and sum slots whose
              // field is null on the first shape start from 0; min and max are seeded from the
              // first non-null value.
              if ( first ) {
                vals[j] = VarToDouble(o);
              }
              else {
                vals[j]  = vals[j] + VarToDouble(o);
              }
              fmts[j] = fn;
              j++ ;

              if ( !seeded[j] ) {
                vals[j] = VarToDouble(o);
                seeded[j] = true ;
              }
              else {
                vals[j] = Math.Min( vals[j], VarToDouble(o) );
              }
              fmts[j] = fn;
              j++ ;

              if ( !seeded[j] ) {
                vals[j] = VarToDouble(o);
                seeded[j] = true ;
              }
              else {
                vals[j] = Math.Max( vals[j], VarToDouble(o));
              }
              fmts[j] = fn;
              j++ ;

              if ( first ) {
                vals[j] = VarToDouble(o);
              }
              else {
                vals[j]  = vals[j] + VarToDouble(o);
              }
              fmts[j] = fn;
              j++ ;
            break;
          
            // Dates are summed and compared as numbers. DateTime.FromOADate turns them back at the
            // end, so the numbers are treated as OLE Automation dates.
            case DRAROVEL_FieldType.Date :

              if ( first ) {
                vals[j] = VarToDouble( o );
              }
              else {
                vals[j] = vals[j] + VarToDouble(o);
              }
              fmts[j] = fn;
              j++ ;

              if ( !seeded[j] ) {
                vals[j] = VarToDouble( o );
                seeded[j] = true ;
              }
              else {
                vals[j] = Math.Min( vals[j], VarToDouble(o) );
              }
              fmts[j] = fn;
              j++ ;
              if ( !seeded[j] ) {
                vals[j] = VarToDouble(o);
                seeded[j] = true ;
              }
              else {
                vals[j] = Math.Max( vals[j], VarToDouble(o) );
              }
              fmts[j] = fn;
              j++ ;            
            break;

            // Booleans count 1 for true and 0 for false, so the average is the share that is true;
            // two true values among four selected shapes show 0.5.
            case DRAROVEL_FieldType.Boolean :
              int icnt;
              if( VarToBoolean( o ) ) {
                icnt = 1;
              }
              else
              {
                icnt = 0;
              }
              if ( first ) {
                vals[j] = Abs(icnt);
              }
              else {
                vals[j] = vals[j] + icnt;
              }
              fmts[j] = fn;
              j++ ;
            break;
          }
        }
        first = false ;
      }

      // j now equals the total slot count: either the last processed shape advanced it through
      // every slot, or no shape was processed and it still holds the first-pass count.
      fn1 = j-1 ;
      for ( i = 0; i <= fn1; i++ ) 
      {
        // Numeric slots: averages divide the accumulated sum by SelectedList.Count. Example:
        // values 2, 5 and 8 over three selected shapes give avg 15 / 3 = 5, min 2, max 8 and sum
        // 15. A slot format, when present, is applied with Format; otherwise FloatToStr is used.
        if ( ( tops[i] & 2 ) == 0 ) {
          if ( ( tops[i] & 1 ) != 0  ) {
            if( fmts[i] == "" )
              cts[i].Text = FloatToStr( vals[i] / lay.SelectedList.Count );
            else
              cts[i].Text = Format( fmts[i], vals[i] / lay.SelectedList.Count);
          }
          else {
            if( fmts[i] == "" )
              cts[i].Text = FloatToStr( vals[i] );
            else
              cts[i].Text = Format( fmts[i], vals[i] );
          }
        }
        // Date slots: the average is the mean of the date numbers and min and max are used as they
        // are; each is converted back through FromOADate and shown as text.
        if ( ( tops[i] & 2 ) != 0 ) {
          if ( ( tops[i] & 1 ) != 0 ) {
            cts[i].Text = VarToString(
                            VarAsType(DateTime.FromOADate(vals[i]/lay.SelectedList.Count), VariantType.DateTime) 
                          )
                          ;
          }
          else {
            cts[i].Text = VarToString(
                            VarAsType(DateTime.FromOADate(vals[i]), VariantType.DateTime) 
                          )
                          ;
          }
        }
      }
    }

    /// <summary>
    /// Switches the shown shape and refreshes the header number only; the value controls keep their
    /// text until readAtts runs.
    /// </summary>
    public void UpdateForShape(
      DRAROVEL_Shape _shp
    )
    {
      shp = _shp;
      this.captionVupdate();
    }

    /// <summary>
    /// Drops the viewer reference; the Viewer property then returns null.
    /// </summary>
    public void Disconnect() 
    {
      this.viewer_ref = null ;
    }


    /// <summary>
    /// Copies the parent's font to the panels, then positions every row and sizes pctrls, returning
    /// true. It returns false and positions nothing when there is neither a shape nor a layer, or
    /// when the panels that the current layout needs are empty.
    /// </summary>
    public bool adjustHeight(
    )
    {
      bool res ;

      res = false ;
      DRAROVEL_ControlAttributes att = (DRAROVEL_ControlAttributes)Parent ;

      if ( this.RightToLeft == RightToLeft.Yes ) {
        pnames.Dock = System.Windows.Forms.DockStyle.Right ;
      }
      else {
        pnames.Dock = System.Windows.Forms.DockStyle.Left ;
      }
      pvalues.Dock = System.Windows.Forms.DockStyle.Fill ;

      Label l ;
      Control c ;
      int j;

      int w, fnw, cw;
      int i;

      this.Font = (Font)att.Font.Clone() ;
      pctrls.Font = (Font)att.Font.Clone() ;
      pnames.Font = (Font)att.Font.Clone() ;
      pvalues.Font = (Font)att.Font.Clone() ;

      if (   ( ( shp != null ) || ( lay != null ) )
          && (    ( ( LayoutType == DRAROVEL_LayoutType.OneColumn) && ( pvalues.Controls.Count > 0 ) )
               || ( ( LayoutType == DRAROVEL_LayoutType.TwoColumns ) && ( pnames.Controls.Count > 0 ) && ( pvalues.Controls.Count > 0 ) )
             )
          )

      {
        // Header controls are made bold and placed 6 pixels in. c ends as pvalues[0], and rows
        // start 4 pixels below it.
        if( LayoutType == DRAROVEL_LayoutType.OneColumn ){
          c = pvalues.Controls[0] as Control ;
          c.Font = new Font( c.Font.Name, c.Font.Size, FontStyle.Bold );
          LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, c, 6, c.Width );
        }
        else {
          c = pnames.Controls[0] as Control ;
          c.Font = new Font( c.Font.Name, c.Font.Size, FontStyle.Bold );
          LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, c, 6, c.Width );
          c = pvalues.Controls[0] as Control ;
          c.Font = new Font( c.Font.Name, c.Font.Size, FontStyle.Bold );
          LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, c, 6, c.Width );
        }

        j = c.Top + c.Height + 4;

        res = true ;
        // Base value column width: 30 times Zoom. With Zoom 1 in OneColumn, cw = 6 + 30 = 36 and
        // the minimum inner width is 36 + 30 + 6 = 72.
        w = 30 * Zoom ;
        
        i = 6 /* space */;
        fnw = att.FieldNameColumnWidth* Zoom ;
        if( LayoutType == DRAROVEL_LayoutType.OneColumn ) {
          cw = i + w ;
        }
        else {
          cw = i + fnw + 6 ;
        }

        if( LayoutType == DRAROVEL_LayoutType.OneColumn ){
          int fn3 = pvalues.Controls.Count - 1;
          // Starts at index 2 to skip the combined header caption and the empty lblV. Each control
          // is stacked below the previous one, with an extra 2 pixels after value controls but not
          // after labels, so each caption sits tight above its value.
          for ( i = 2; i <= fn3; i++ ) 
          {
            c = pvalues.Controls[i] as Control;
            c.Top = j ;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, c, 6, -1 ) ;
            j = j + c.Height;
            if( !( c is Label ) )
              j = j + 2 ;
          }
          if( isEditable )
            j = j + 6;
          // The height is set first; the width becomes the client width or the minimum, whichever
          // is larger.
          pctrls.Size = new Size( 0, j);
          pctrls.Size = new Size(Math.Max( ClientRectangle.Width, cw + w + 6 ), pctrls.Height)   ;
        }
        else {
          int fn4 = pnames.Controls.Count - 1;
          // Walks the rows in pairs: pnames[i] is the caption for pvalues[i], so both panels must
          // hold the same number of rows. A caption is centred against a value control that is
          // taller by more than 1 pixel: with a 40-pixel box and a 15-pixel label, the label sits
          // at j + 12.
          for ( i = 1; i <= fn4; i++ ) 
          {
            l = pnames.Controls[i] as Label ;
            c = pvalues.Controls[i] as Control;
            
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, l, 6, l.Width );
            if(c.Height > (l.Height + 1) )
              l.Location = new Point( l.Left, j + (c.Height - l.Height) / 2 );
            else
              l.Location = new Point( l.Left, j );

            c.Location = new Point( c.Left, j );
            j = j + c.Height;
            LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, c, 0, ( pvalues.ClientRectangle.Width  - 6));

            // Rows are separated by one 96-dpi pixel scaled to ppi.
            j = j + this.Dpi2PxL(1);
          }
          if( isEditable )
            j = j + 6;
          pctrls.Size = new Size(pctrls.Width, j);
          pctrls.Size = new Size(Math.Max( ClientRectangle.Width, Dpi2PxL(cw + w + 6)), pctrls.Height)   ;
          // The caption column takes the scaled cw minus the splitter. Example at ppi 96 with
          // FieldNameColumnWidth 100 and Zoom 1: cw = 6 + 100 + 6 = 112, and a splitter 3 wide
          // leaves 109.
          pnames.Size = new Size(Dpi2PxL(cw) - splitter.Width, pnames.Height);
        }


        // OneColumn hides the caption column and the splitter, since its captions live in pvalues.
        if( LayoutType == DRAROVEL_LayoutType.OneColumn ) {
          this.pnames.Visible = false ;
          splitter.Visible = false ;
        }
        else {
          this.pnames.Visible = true ;
          splitter.Visible = true;
        }
      }


      return res ;
    }

    /// <summary>
    /// Puts a value into a control. A combo box selects the first item whose text equals _text and
    /// keeps its selection when none does. A date picker is reset to the default date and given a
    /// single-space format so that it looks empty, which writeAtts and checkAtts both treat as no
    /// value.
    /// </summary>
    internal void SetControlText( Control _ctrl, String _text )
    {
      int i ;

      if ( _ctrl is ComboBox ) {
        ComboBox cmb = _ctrl as ComboBox ;
        int fn = cmb.Items.Count - 1 ;
        for ( i = 0; i <= fn; i++ )
        {
          if ( cmb.Items[i].ToString() == _text ) {
            cmb.SelectedIndex = i ;
            break ;
          }
        }
      }
      else if ( _ctrl is DateTimePicker ) {
        ( _ctrl as DateTimePicker ).Value = VarToDateTime( LorlaRel.RENNORIX.__Global.GisDefaultField( DRAROVEL_FieldType.Date ) ) ;
        ( _ctrl as DateTimePicker ).CustomFormat = new String( ' ', 1 ) ;
        _ctrl.Text = _text ;
      }
      else {
        _ctrl.Text = _text ;
      }
    }

    /// <summary>
    /// Shows a real date by restoring format1, which SetControlText may have blanked, before
    /// setting Value; other controls receive the value as text.
    /// </summary>
    internal void SetControlDate( Control _ctrl, Object _value )
    {
      if ( _ctrl is DateTimePicker ) {
        ( _ctrl as DateTimePicker ).CustomFormat = format1 ;
        ( _ctrl as DateTimePicker ).Value = VarToDateTime( _value ) ;
      }
      else {
        SetControlText( _ctrl, VarToString( _value ) ) ;
      }
    }

    /// <summary>
    /// Fills every value control from shp, which must not be null. Virtual fields come from
    /// GetField, with area and length converted through the parent's Units when the layer's
    /// coordinate system has a non-zero EPSG code and the value is non-zero; null shows as "-".
    /// Other fields are read through GetFieldEx and fall back to GetField when the result is
    /// Unassigned.
    /// </summary>
    public void readAtts(
    )
    {
      int i;
      Control c;
      DRAROVEL_FieldInfo _field;
      DRAROVEL_ControlAttributes att;
      int fn;
      String nm;
      int j;
      Object o;

      bool bt = false;

      att = (DRAROVEL_ControlAttributes)Parent;
      fn = pvalues.Controls.Count - 1;
      for ( i = 0; i <= fn; i++ ) 
      {
        c = pvalues.Controls[i] as Control;
        if ( c is Label )
          continue ;

        nm = c.Name;
        if( IsSingle( nm ) ) {
          o = shp.GetField( nm );
          if( ( nm == "GIS_AREA" ) && ( shp.Layer.CS.EPSG !=0 ) && ( VarToDouble(o) != 0 )) {
            o = att.Units.AsAreal(VarToDouble( o ),true, "%s2") ;
          } else if( ( nm == "GIS_LENGTH" ) && ( shp.Layer.CS.EPSG !=0 ) && ( VarToDouble(o) != 0 )) {
            o = att.Units.AsLinear(VarToDouble( o ),true) ;
          }
          
          if( VarIsNull( o ) )
            c.Text = new String( '-', 1 );
          else
            c.Text = VarToString( o );
        }
        else {
          String fn1 = findname( nm ) ;
          String fn2 = findformat( nm ) ;

          j = fndn2n( nm , ref bt ) ;
          o = shp.GetFieldEx( fn1,true );
          if ( o == Unassigned() )
            o = shp.GetField( fn1 );
          
          // set value
          if( c is CheckBox ) {
            // A null Boolean value shows as unchecked.
            if ( VarIsNull( o ) ) {
              ( c as CheckBox ).Checked = false;
            }
            else {
              ( c as CheckBox ).Checked = (bool)o;
            }
          }
          else {
            if ( VarIsNull( o ) ) {
              SetControlText( c, "" );
            }
            else if ( ! bt ) {
              _field = lay.FieldInfo( j ) ;
              // A display format is applied only when the parent or the field is read-only and the
              // rule has one. Number and Float fields with Decimal 0 are formatted as Int64, and
              // the others are parsed back to a float first. Editable controls get the raw text,
              // so what is written back matches the stored value.
              if ( ( att.ReadOnly || _field.ReadOnly ) && ( fn2 != "" ) ) {
                if ( _field.FieldType == DRAROVEL_FieldType.String ) {
                  SetControlText( c, Format( fn2, VarToString(o) ) );
                }
                else if ( _field.FieldType == DRAROVEL_FieldType.Number  || ( _field.FieldType == DRAROVEL_FieldType.Float ) ) {
                  if ( _field.Decimal == 0 ) {
                    SetControlText( c, Format( fn2, VarToInt64(o) ) );
                  }
                  else {
                    SetControlText( c, Format( fn2, LorlaRel.RTL.__Global.DotStrToFloat( VarToString(o) ) ) );
                  }
                }
                else {
                    SetControlText( c, Format( fn2, VarToString(o) ) );
                }
              }
              else {
                if ( _field.FieldType == DRAROVEL_FieldType.Date ) {
                  SetControlDate( c, o );
                }
                else {
                  SetControlText( c, VarToString( o ) );
                }
              }
            }
            else {
                // Join columns are always shown as plain text.
                SetControlText( c, VarToString( o ) );
            }
          }
           
          // Clears any invalid colour left by an earlier check from editable text boxes.
          if ( ( c is TextBox ) && ( !( c as TextBox ).ReadOnly ) ) {
            ( c as TextBox ).BackColor = LorlaRel.RENNORIX.WinForms.__Global.clValid() ;
          }
        }  
      }
    }

    /// <summary>
    /// Writes the edited values back to shp. A shape whose Uid is not -1 is first replaced by the
    /// result of MakeEditable and invalidated once all the fields are set. Labels, virtual fields
    /// and read-only fields are skipped.
    /// </summary>
    public void writeAtts( )
    {
      int i ;
      Control c ;
      DRAROVEL_FieldInfo _field ;
      bool jd = false ;

      if ( shp.Uid != -1 )
        shp = shp.MakeEditable() ;

      int fn = pvalues.Controls.Count - 1;
      for ( i = 0; i <= fn; i++ ) 
      {
        c = pvalues.Controls[i] as Control ;
        if ( c is Label )
          continue ;

        if ( this.IsSingle( c.Name ) )
          continue ;


        _field = lay.FieldInfo( this.fndn2n( c.Name, ref jd ) ) ;
        if ( _field.ReadOnly )
          continue ;

        if ( c is TextBox ) {
          // An empty Number or Float box is stored as DBNull rather than as an empty string.
          if( 
            ( ( _field.FieldType == DRAROVEL_FieldType.Number) || ( _field.FieldType == DRAROVEL_FieldType.Float) )
            && IsStringEmpty( (c as TextBox).Text )
          ) {
            shp.SetField( _field.NewName, DBNull.Value );
          }
          else {
            shp.SetField( _field.NewName, (c as TextBox).Text );
          }
        }
        else if ( c is ComboBox ) {
          shp.SetField( _field.NewName, (c as ComboBox).Text );
        }
        else if ( c is CheckBox ) {
          shp.SetField( _field.NewName, (object)( (c as CheckBox).Checked ) );
        }
        else if ( c is DateTimePicker ) {
          // A blanked picker, whose format is a single space, leaves the field unchanged.
          if( (c as DateTimePicker).CustomFormat != new String( ' ', 1 ) )
            shp.SetField( _field.NewName, (c as DateTimePicker).Value ) ;
        }
      }

      if ( shp.Uid != -1 )
        shp.Invalidate();

      return ;
    }

    /// <summary>
    /// Copies the rows as caption, tab, value lines, each ended with a carriage return only. It
    /// starts at index 1 to skip the header, and pairs pnames[i] with pvalues[i]. In OneColumn
    /// layout pnames stays empty, so nothing is copied; date pickers add no value text.
    /// </summary>
    public void ItemCopy() 
    {
      int i ;
      Control c ;

      if ( pnames.Controls.Count <= 1 )
        return ;

      StringBuilder sb = new StringBuilder() ;

      int fn = pnames.Controls.Count - 1;
      for ( i = 1; i <= fn; i++ )
      {
        sb.Append( ( pnames.Controls[i] as Label ).Text ) ;
        sb.Append( '\t' ) ;
        c = pvalues.Controls[i] ;
        if ( c is TextBox ) {
          sb.Append( ( c as TextBox ).Text ) ;
        }
        else if ( c is ComboBox ) {
          sb.Append( ( c as ComboBox ).Text ) ;
        }
        else if ( c is CheckBox ) {
          if ( ( c as CheckBox ).Checked )
            sb.Append( '1' ) ;
          else
            sb.Append( '0' ) ;
        }
        sb.Append( '\r' ) ;
      }
      Clipboard.SetText( sb.ToString() ) ;
    }

    /// <summary>
    /// Layout taken from the parent by the last Prepare method.
    /// </summary>
    public DRAROVEL_LayoutType LType() {
      return LayoutType;
    }

    public String LayerCaption {
      get { return laycaption ; }
    }

    public DRAROVEL_LayerVector Layer {
      get
      {
        return lay ;
      } 
    }
    public DRAROVEL_Shape Shape {
      get { return shp ; }
    }

    public IGIS_Viewer Viewer {
      get { return viewer_ref ; }
    }

    /// <summary>
    /// Set to the display's pixels per inch before adjustHeight so that row gaps and column widths
    /// scale.
    /// </summary>
    public int PPI {
      get { return ppi ; }
      set { ppi = value ;  }
    }

    /// <summary>
    /// Names the row under a right-click. A label returns its own text, except that in OneColumn
    /// the combined header caption is reduced to the bare UID caption. A click on the caption panel
    /// itself is hit-tested by Y: anything above pvalues[1] is the header, and below that heights
    /// are added from that top. Example: with the top at 25 and rows 20 high, Y 30 gives row 1 and
    /// Y 50 gives row 2; past the last row the result is null.
    /// </summary>
    internal String getName( Object _sender, MouseEventArgs _e ) {
      String result = null;
      Label l;
      int yy;
      int i;
      Control c;

      if ( _sender is Label ) {
        result = ( _sender as Label ).Text;
        if( this.LayoutType == DRAROVEL_LayoutType.OneColumn ){  
          if ( this.RightToLeft == RightToLeft.Yes ) {
            if ( result.Contains( " : " + LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ) ) ) {
              result = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ) ;
            }
          }
          else {
            if ( result.Contains( LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ) + " : " ) ) {
              result = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID ) ;
            }
          }
        }
      }
      else {
        yy = this.pvalues.Controls[1].Top;
        if ( _e.Y < yy ) 
        {
          result = LorlaRel.RENNORIX.__Global._rsrc( __Global.GIS_RS_ATTRIBUTES_DLG_UID );
        }
        else
        {

          int fn = this.pnames.Controls.Count - 1;
          for ( i = 1; i <= fn; i++ ) 
          {
            l = this.pnames.Controls[i] as Label ;
            c = this.pvalues.Controls[i] as Control ;
            if ( yy + c.Height >= _e.Y )
            {
              result = l.Text ;
              break;
            }
            yy = yy + c.Height;
          }
        }
      }
      return result;
    }

  }
}
