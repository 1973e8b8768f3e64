/*
 * Wraps WinForms controls in the DRAROVEL Pvl control types: an editable combo box, a check box,
 * an open-file dialog, tree nodes, a panel, a group box, an image-or-text preview panel and a list
 * of SVG symbol previews. Most constructors follow the same order: register the wrapper in the
 * context's PvlControls list, create the native control in oControl, parent it to the context's
 * oParent and call initControl. Property getters and setters forward to that native object through
 * casts of oControl. Native events are routed to the base class's FOnChange or FOnClick callbacks,
 * with the wrapper, not the native control, as the sender.
 */
using System ;
using System.Drawing ;
using System.Windows.Forms ;

using LorlaRel.RENNORIX ;
using LorlaRel.RENNORIX.PVL ;
using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	/// Editable ComboBox wrapper in which typing and list selection both reach FOnChange, because
	/// TextChanged and SelectedValueChanged share the doValueChanged handler.
	/// </summary>
	internal class T_PvlComboEdit : DRAROVEL_PvlComboEdit
	{
		#region .ctor

		public T_PvlComboEdit( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			// IntegralHeight off stops the drop-down from being resized to whole items; Append
			// autocomplete completes typed text from the entries in Items.
			oControl = new ComboBox();
			( oControl as ComboBox ).IntegralHeight = false ;
			( oControl as ComboBox ).DropDownStyle = ComboBoxStyle.DropDown ;
			( oControl as ComboBox ).MaxDropDownItems = 5 ;
			( oControl as ComboBox ).TextChanged += doValueChanged ;
			( oControl as ComboBox ).AutoCompleteMode = AutoCompleteMode.Append ;
			( oControl as ComboBox ).AutoCompleteSource = AutoCompleteSource.ListItems ;
			( oControl as ComboBox ).SelectedValueChanged += doValueChanged ;
			( oControl as Control ).Parent = context.oParent as Control ;
			initControl();
		}
		#endregion .ctor

		#region properties

		#region ItemsCount
		///<inheritdoc/>
		override protected internal int fget_ItemsCount()
		{
			int iVal = ( oControl as ComboBox ).Items.Count;
			return iVal;
		}
		#endregion ItemsCount

		#region Item
		///<inheritdoc/>
		override protected internal string fget_Item( int value )
		{
			// Items[value] throws ArgumentOutOfRangeException outside 0..Count-1; items come from
			// ItemsAdd as strings, so ToString returns them unchanged.
			string sVal = ( oControl as ComboBox ).Items[value].ToString();
			return sVal;
		}
		#endregion Item

		#region ItemIndex
		///<inheritdoc/>
		override protected internal int fget_ItemIndex()
		{
			// SelectedIndex is -1 when nothing is selected, which includes text typed into the
			// edit part that matches no item.
			int iVal = ( oControl as ComboBox ).SelectedIndex;
			return iVal;
		}
		///<inheritdoc/>
		override protected internal void fset_ItemIndex( int value )
		{
			// On an empty list the call is ignored, because setting a non-negative index there
			// would throw; with items present, an index past the end still throws.
			if ( ( oControl as ComboBox ).Items.Count > 0 )
			{
				( oControl as ComboBox ).SelectedIndex = value;
			}
		}
		#endregion ItemIndex

		#region Text
		///<inheritdoc/>
		override protected internal string fget_Text()
		{
			string sVal = ( oControl as ComboBox ).Text;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Text( string value )
		{
			( oControl as ComboBox ).Text = value;
		}
		#endregion Text

		#region Sorted
		///<inheritdoc/>
		override protected internal bool fget_Sorted()
		{
			// Turning Sorted on reorders the existing items, so indices obtained earlier through
			// IndexOf or ItemIndex can point to different entries afterwards.
			bool bVal = ( oControl as ComboBox ).Sorted;
			return bVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Sorted( bool value )
		{
			( oControl as ComboBox ).Sorted = value;
		}
		#endregion Sorted

		#region DropDownCount
		///<inheritdoc/>
		override protected internal int fget_DropDownCount()
		{
			// MaxDropDownItems accepts only 1 to 100, so the setter throws
			// ArgumentOutOfRangeException for values outside that range; the constructor starts it
			// at 5.
			int iVal = ( oControl as ComboBox ).MaxDropDownItems;
			return iVal;
		}
		///<inheritdoc/>
		override protected internal void fset_DropDownCount( int value )
		{
			( oControl as ComboBox ).MaxDropDownItems = value;
		}
		#endregion DropDownCount
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void BeginUpdate()
		{
			( oControl as ComboBox ).BeginUpdate();
		}
		///<inheritdoc/>
		override public void EndUpdate()
		{
			( oControl as ComboBox ).EndUpdate();
		}
		///<inheritdoc/>
		override public void ItemsClear()
		{
			( oControl as ComboBox ).Items.Clear();
		}
		///<inheritdoc/>
		override public void ItemsAdd( string value )
		{
			( oControl as ComboBox ).Items.Add( value );
		}
		///<inheritdoc/>
		override public int IndexOf( string value )
		{
			// IndexOf uses Equals, so a string must match an item exactly, including case; it
			// returns -1 when there is no match.
			int iIndex = ( oControl as ComboBox ).Items.IndexOf( value );
			return iIndex;
		}
		///<inheritdoc/>
		override public void SetFocus()
		{
			(oControl as ComboBox).Focus();
		}
		#endregion methods

		#region eventhandlers
		#pragma warning disable IDE0044
		/// <summary>
		/// The sender argument is ignored; FOnChange always receives this wrapper.
		/// </summary>
		internal void doOnChange( object sender
					)
		{
			if ( FOnChange != null ) FOnChange( this );
		}
		#pragma warning restore IDE0044
		#pragma warning disable IDE1006
		/// <summary>
		/// Shared by both ComboBox events, so a selection that changes the text and the selected
		/// value can raise FOnChange twice.
		/// </summary>
		internal void doValueChanged(
					object    sender ,
					EventArgs e
				  )
		{
			T_PvlComboEdit combo = this ;
			combo.doOnChange( sender );
		}
		#pragma warning restore IDE1006
		#endregion eventhandlers
	}

	/// <summary>
	/// CheckBox wrapper whose Click event raises FOnClick and whose font is rebuilt whenever the
	/// size, style or family changes.
	/// </summary>
	internal class T_PvlCheckBox : DRAROVEL_PvlCheckBox
	{
		#region .ctor

		public T_PvlCheckBox( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new CheckBox();
			( oControl as CheckBox ).AutoSize = true ;
			// AutoSize is turned on briefly so the control measures its natural height for the
			// current font; that height is kept after AutoSize goes off, which leaves the width
			// free for layout.
			int iHeight = ( oControl as CheckBox ).Height ;
			( oControl as CheckBox ).AutoSize = false ;
			( oControl as CheckBox ).Height = iHeight ;
			( oControl as CheckBox ).Click += doClick ;
			( oControl as Control ).Parent = context.oParent as Control ;
			initControl();
		}
		#endregion .ctor

		#region properties

		#region Checked
		///<inheritdoc/>
		override protected internal bool fget_Checked()
		{
			bool bVal = ( oControl as CheckBox ).Checked;
			return bVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Checked( bool value )
		{
			( oControl as CheckBox ).Checked = value;
		}
		#endregion Checked

		#region Caption
		///<inheritdoc/>
		override protected internal string fget_Caption()
		{
			string sVal = ( oControl as CheckBox ).Text;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Caption( string value )
		{
			( oControl as CheckBox ).Text = value;
		}
		#endregion Caption

		#region FontSize
		///<inheritdoc/>
		override protected internal int fget_FontSize()
		{
			// Math.Round rounds halves to even, so a size of 8.25 gives 8 and 8.5 also gives 8;
			// the setter then builds a new Font with the exact integer size.
			int iVal = (int) Math.Round( (oControl as CheckBox).Font.Size );
			return iVal;
		}
		///<inheritdoc/>
		override protected internal void fset_FontSize( int value )
		{
			(oControl as CheckBox).Font = new Font( (oControl as CheckBox).Font.Name ,
													 (float) value                    ,
													 (oControl as CheckBox).Font.Style
												   );
		}
		#endregion FontSize

		#region FontStyle
		///<inheritdoc/>
		override protected internal DRAROVEL_FontStyle fget_FontStyle()
		{
			// Starts from zero and ORs in one DRAROVEL flag for each GDI+ flag present, so Regular
			// maps to 0 and Bold|Underline to Bold|Underline; buf only holds the flag being added.
			DRAROVEL_FontStyle FontStyle;
			DRAROVEL_FontStyle buf = (DRAROVEL_FontStyle)0 ;
			FontStyle = buf;
			System.Drawing.FontStyle style = (oControl as CheckBox).Font.Style;
			if ( ( style & System.Drawing.FontStyle.Bold ) != 0 ) {
				buf = DRAROVEL_FontStyle.Bold;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Italic ) != 0 ) {
				buf = DRAROVEL_FontStyle.Italic;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Underline ) != 0 ) {
				buf = DRAROVEL_FontStyle.Underline;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Strikeout ) != 0 ) {
				buf = DRAROVEL_FontStyle.StrikeOut;
				FontStyle = FontStyle | buf ;
			}

			return FontStyle;
		}
		///<inheritdoc/>
		override protected internal void fset_FontStyle( DRAROVEL_FontStyle value )
		{
			// Reverse mapping starting from Regular; DRAROVEL flags other than the four tested
			// here do not affect the result.
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if ( ( value & DRAROVEL_FontStyle.Bold ) != 0 )
				style = style | System.Drawing.FontStyle.Bold;
			if ( ( value & DRAROVEL_FontStyle.Italic ) != 0 )
				style = style | System.Drawing.FontStyle.Italic;
			if ( ( value & DRAROVEL_FontStyle.Underline ) != 0 )
				style = style | System.Drawing.FontStyle.Underline;
			if ( ( value & DRAROVEL_FontStyle.StrikeOut ) != 0 )
				style = style | System.Drawing.FontStyle.Strikeout;
			(oControl as CheckBox).Font = new Font( (oControl as CheckBox).Font.Name ,
													 (oControl as CheckBox).Font.Size ,
													 style
												   );
		}
		#endregion FontStyle

		#region FontFamily
		///<inheritdoc/>
		override protected internal string fget_FontFamily()
		{
			string sVal = (oControl as CheckBox).Font.Name;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_FontFamily( string value )
		{
			(oControl as CheckBox).Font = new Font( value                            ,
													 (oControl as CheckBox).Font.Size ,
													 (oControl as CheckBox).Font.Style
												   );
		}
		#endregion FontFamily
		#endregion properties

		#region methods

		///<inheritdoc/>
		override public void SetFocus()
		{
				(oControl as CheckBox).Focus();
		}
		#endregion methods

		#region internal routines
		#pragma warning disable IDE0044
		/// <summary>
		/// Identity mapping: returns the name it is given.
		/// </summary>
		internal string translatePropertyName( string name )
		{
			string Result = name ;
			return Result;
		}
		#pragma warning restore IDE0044
		#endregion internal routines

		#region eventhandlers
		#pragma warning disable IDE0044
		/// <summary>
		/// Like doClick, it passes the wrapper, not sender, to FOnClick.
		/// </summary>
		internal void doOnClick( object sender
					)
		{
			if ( FOnClick != null ) FOnClick( this );
		}
		#pragma warning restore IDE0044
		#pragma warning disable IDE1006
		/// <summary>
		/// Attached to the CheckBox's Click event in the constructor.
		/// </summary>
		internal void doClick(
					object    sender ,
					EventArgs e
				  )
		{
			if ( FOnClick != null ) FOnClick( this );
		}
		#pragma warning restore IDE1006
		#endregion eventhandlers
	}

	/// <summary>
	/// OpenFileDialog is not a Control, so it is neither parented nor sized; the parent is kept
	/// only to act as the dialog's owner in Execute.
	/// </summary>
	internal class T_PvlOpenDialog : DRAROVEL_PvlOpenDialog
	{
		#region .ctor
		internal Control oParentControl ;

		public T_PvlOpenDialog( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new OpenFileDialog();
			oParentControl = context.oParent as Control ;
			initControl();
		}

		#endregion .ctor

		#region properties

		#region Filter
		///<inheritdoc/>
		override protected internal string fget_Filter()
		{
			string sVal = ( oControl as OpenFileDialog ).Filter;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Filter( string value )
		{
			(oControl as OpenFileDialog).Filter = value ;
		}
		#endregion Filter

		#region FileName
		///<inheritdoc/>
		override protected internal string fget_FileName()
		{
			string sVal = ( oControl as OpenFileDialog ).FileName;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_FileName( string value )
		{
			(oControl as OpenFileDialog).FileName = value ;
		}
		#endregion FileName
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void SetFocus()
		{
		}
		///<inheritdoc/>
		override public DRAROVEL_PvlModalResult Execute()
		{
			DRAROVEL_PvlModalResult Result ;
			// Every result other than OK, including closing the dialog window, is reported as
			// Cancel.
			if(( oControl as OpenFileDialog ).ShowDialog( oParentControl ) == DialogResult.OK)
				Result = DRAROVEL_PvlModalResult.OK ;
			else
				Result = DRAROVEL_PvlModalResult.Cancel ;
			return Result ;
		}
		#endregion methods
	}

	/// <summary>
	/// Wraps a TreeNode without registering it in PvlControls or calling initControl. Parent and
	/// Children build new wrappers on every call, so wrapper identity does not identify a node;
	/// compare NativeNode values instead.
	/// </summary>
	internal class T_PvlTreeViewNode : DRAROVEL_PvlTreeViewNode
	{
		#region fields
		/// <summary>
		/// Expanded is written to this field and to the native TreeNode, and is read from the
		/// native TreeNode.
		/// </summary>
		internal bool bExpanded ;
		#endregion fields

		#region .ctor

		public T_PvlTreeViewNode( T_PvlContext context )
		{
			oContext = context ;
			oControl = new TreeNode();
		}

		public T_PvlTreeViewNode( T_PvlContext context ,
								  object       native
								)
		{
			oContext = context ;
			// The cast throws InvalidCastException when native is not a TreeNode.
			oControl = ( TreeNode )native ;
		}
		#endregion .ctor

		#region properties

		#region Caption
		///<inheritdoc/>
		override protected internal string fget_Caption()
		{
			string sVal = ( oControl as TreeNode ).Text;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Caption( string value )
		{
			( oControl as TreeNode ).Text = value;
		}
		#endregion Caption

		#region Expanded
		///<inheritdoc/>
		override protected internal bool fget_Expanded()
		{
			bool bVal = ( oControl as TreeNode ).IsExpanded;
			return bVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Expanded( bool value )
		{
			bExpanded = value;
			if ( value ) ( oControl as TreeNode ).Expand();
			else ( oControl as TreeNode ).Collapse();
		}
		#endregion Expanded

		#region Parent
		///<inheritdoc/>
		override protected internal DRAROVEL_PvlTreeViewNode fget_Parent()
		{
			// Builds a fresh wrapper around the native parent node on every read.
			DRAROVEL_PvlTreeViewNode val = new T_PvlTreeViewNode((object)oContext as T_PvlContext, (object)((oControl as TreeNode).Parent));
			return val;
		}
		#endregion Parent

		#region Children
		///<inheritdoc/>
		override protected internal TList<DRAROVEL_PvlTreeViewNode> fget_Children()
		{
			int i;
			TList<DRAROVEL_PvlTreeViewNode> val = new TList<DRAROVEL_PvlTreeViewNode>();
			// Walks Nodes from 0 to Count-1, so the list follows native order, and a node without
			// children gives an empty list.
			for(i = 0; i <= (oControl as TreeNode).Nodes.Count - 1; i ++)
			{
				val.Add((DRAROVEL_PvlTreeViewNode) new T_PvlTreeViewNode((object)oContext as T_PvlContext, (object)(( oControl as TreeNode ).Nodes[i])));
			}
			return val;
		}
		#endregion Children

		#region NativeNode
		///<inheritdoc/>
		override protected internal object fget_NativeNode()
		{
			object val = oControl;
			return val;
		}
		///<inheritdoc/>
		override protected internal void fset_NativeNode( object value )
		{
			// Values that are not TreeNodes, including null, are ignored and the current node is
			// kept.
			if(value is TreeNode) oControl = value;
		}
		#endregion NativeNode
		#endregion properties
	}

	/// <summary>
	/// Panel wrapper that can scroll its content and adopt other Pvl controls as children.
	/// </summary>
	internal class T_PvlPanel : DRAROVEL_PvlPanel
	{
		#region .ctor

		public T_PvlPanel( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new Panel();
			(oControl as Control).Parent = context.oParent as Control;
			initControl();
		}
		#endregion .ctor

		#region properties

		#region Scrollable
		///<inheritdoc/>
		override protected internal bool fget_Scrollable()
		{
			bool val = (oControl as Panel).AutoScroll;
			return val;
		}
		///<inheritdoc/>
		override protected internal void fset_Scrollable( bool value )
		{
			(oControl as Panel).AutoScroll = value;
		}
		#endregion Scrollable
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void AddComponent( DRAROVEL_PvlControl value )
		{
			(value.NativeControl as Control).Parent = (oControl as Control);
			// ListView children are sized to the panel's size once, when they are added; this code
			// sets no Dock or Anchor, so later panel resizes are not passed on.
			// value.NativeControl must be a Control for the parent assignment above to work.
			if(value.NativeControl is ListView)
			 {
				(value.NativeControl as Control).Width  = (oControl as Panel).Width;
				(value.NativeControl as Control).Height = (oControl as Panel).Height;
			}
		}
		///<inheritdoc/>
		override public void SetFocus()
		{
			(oControl as Panel).Focus();
		}
		#endregion methods
	}

	internal class T_PvlGroupBox : DRAROVEL_PvlGroupBox
	{
		#region .ctor

		public T_PvlGroupBox( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new GroupBox();

			// Here initControl runs before the GroupBox is parented, the reverse of the order the
			// other wrappers use.
			initControl();
			(oControl as Control).Parent = context.oParent as Control ;
		}
		#endregion .ctor

		#region properties

		#region Title
		///<inheritdoc/>
		override protected internal string fget_Title()
		{
			string sVal = ( oControl as GroupBox ).Text;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Title( string value )
		{
			( oControl as GroupBox ).Text = value;
		}
		#endregion Title
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void SetFocus()
		{
			(oControl as GroupBox).Focus() ;
		}
		///<inheritdoc/>
		override public void AddComponent( DRAROVEL_PvlControl value )
		{
			(value.NativeControl as Control).Parent = (oControl as Control);
		}
		#endregion methods
	}

	/// <summary>
	/// Panel holding a Label and a PictureBox that cover the whole panel; Invalidate shows exactly
	/// one of them, chosen by bHasBitmap.
	/// </summary>
	internal class T_PvlPreviewPanel : DRAROVEL_PvlPreviewPanel
	{
		#region fields
		/// <summary>
		/// Set only by the Bitmap setter; it decides which child Invalidate shows.
		/// </summary>
		internal bool        bHasBitmap ;
		internal Label       oLabel ;
		internal PictureBox  oPicture ;
		#endregion fields

		#region .ctor
		public T_PvlPreviewPanel( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new Panel();

			oLabel = new Label();
			oLabel.Parent = ( oControl as Panel );
			// Both children start hidden and are sized after initControl, once the wrapper's Width
			// and Height are known.
			oLabel.Visible = false;
			oLabel.AutoSize = false;
			oLabel.TextAlign = ContentAlignment.MiddleCenter ;

			oPicture = new PictureBox();
			oPicture.Parent = ( oControl as Panel );
			oPicture.SizeMode = PictureBoxSizeMode.StretchImage ;
			oPicture.Visible = false;

			( oControl as Control ).Parent = context.oParent as Control ;
			initControl();

			oLabel.Width  = Width ;
			oLabel.Height = Height;
			oPicture.Width  = Width  ;
			oPicture.Height = Height ;
			// The picture is shown here even though bHasBitmap is still false; the first
			// Invalidate switches to the label.
			oPicture.Visible = true  ;
		}
		#endregion .ctor

		#region properties

		#region Caption
		///<inheritdoc/>
		override protected internal string fget_Caption()
		{
			string sVal = oLabel.Text;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_Caption( string value )
		{
			// After the text changes, the label is resized to the panel and Invalidate runs; while
			// a bitmap is present, the label stays hidden.
			T_PvlPreviewPanel pnl = this;
			oLabel.Text = value;
			oLabel.Width  = pnl.Width ;
			oLabel.Height = pnl.Height;
			Invalidate();
		}
		#endregion Caption

		#region FontSize
		///<inheritdoc/>
		override protected internal int fget_FontSize()
		{
			// Uses the same rounding as the check box: 10.5 gives 10.
			int iVal = (int) Math.Round( oLabel.Font.Size );
			return iVal;
		}
		///<inheritdoc/>
		override protected internal void fset_FontSize( int value )
		{
			oLabel.Font = new Font( oLabel.Font.Name, (float) value, oLabel.Font.Style );
		}
		#endregion FontSize

		#region FontStyle
		///<inheritdoc/>
		override protected internal DRAROVEL_FontStyle fget_FontStyle()
		{
			DRAROVEL_FontStyle FontStyle;
			DRAROVEL_FontStyle buf = (DRAROVEL_FontStyle)0 ;
			FontStyle = buf;
			System.Drawing.FontStyle style = oLabel.Font.Style;
			if ( ( style & System.Drawing.FontStyle.Bold ) != 0 ) {
				buf = DRAROVEL_FontStyle.Bold;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Italic ) != 0 ) {
				buf = DRAROVEL_FontStyle.Italic;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Underline ) != 0 ) {
				buf = DRAROVEL_FontStyle.Underline;
				FontStyle = FontStyle | buf ;
			}
			if ( ( style & System.Drawing.FontStyle.Strikeout ) != 0 ) {
				buf = DRAROVEL_FontStyle.StrikeOut;
				FontStyle = FontStyle | buf ;
			}

			return FontStyle;
		}
		///<inheritdoc/>
		override protected internal void fset_FontStyle( DRAROVEL_FontStyle value )
		{
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if ( ( value & DRAROVEL_FontStyle.Bold ) != 0 )
				style = style | System.Drawing.FontStyle.Bold;
			if ( ( value & DRAROVEL_FontStyle.Italic ) != 0 )
				style = style | System.Drawing.FontStyle.Italic;
			if ( ( value & DRAROVEL_FontStyle.Underline ) != 0 )
				style = style | System.Drawing.FontStyle.Underline;
			if ( ( value & DRAROVEL_FontStyle.StrikeOut ) != 0 )
				style = style | System.Drawing.FontStyle.Strikeout;
			oLabel.Font = new Font( oLabel.Font.Name, oLabel.Font.Size, style );
		}
		#endregion FontStyle

		#region FontFamily
		///<inheritdoc/>
		override protected internal string fget_FontFamily()
		{
			string sVal = oLabel.Font.Name;
			return sVal;
		}
		///<inheritdoc/>
		override protected internal void fset_FontFamily( string value )
		{
			oLabel.Font = new Font( value, oLabel.Font.Size, oLabel.Font.Style );
		}
		#endregion FontFamily

		#region Border
		///<inheritdoc/>
		override protected internal bool fget_Border()
		{
			// True only for FixedSingle; a panel set to Fixed3D elsewhere reads as false.
			bool bVal = (oControl as Panel).BorderStyle == BorderStyle.FixedSingle ;
			return bVal ;
		}
		///<inheritdoc/>
		override protected internal void fset_Border( bool value )
		{
			if ( value ) (oControl as Panel).BorderStyle = BorderStyle.FixedSingle ;
			else (oControl as Panel).BorderStyle = BorderStyle.None ;
		}
		#endregion Border

		#region Bitmap
		///<inheritdoc/>
		override protected internal DRAROVEL_Bitmap fget_Bitmap()
		{
			// Wraps the PictureBox's current image in a new DRAROVEL_Bitmap on every read.
			DRAROVEL_Bitmap tgs = new DRAROVEL_Bitmap();
			tgs.LoadFromBitmap(oPicture.Image, "");
			DRAROVEL_Bitmap Result = tgs ;
			return Result;
		}
		///<inheritdoc/>
		override protected internal void fset_Bitmap( DRAROVEL_Bitmap value )
		{
			T_PvlPreviewPanel pnl = this;
			// A null value leaves everything unchanged. A value whose NativeBitmap is not a Bitmap
			// clears bHasBitmap but leaves the old image in the PictureBox, and Invalidate then
			// hides it.
			if ( value != null ) {
				oPicture.Width  = pnl.Width ;
				oPicture.Height = pnl.Height;
				bHasBitmap = false;
				if (value.NativeBitmap is Bitmap)
				{
					oPicture.Image = (Image)(value.NativeBitmap as Bitmap);
					bHasBitmap = true;
				}
				Invalidate() ;
			}
		}
		#endregion Bitmap

		#region Color
		///<inheritdoc/>
		override protected internal DRAROVEL_Color fget_Color()
		{
			// Converts the panel's WinForms BackColor with GISColor; the setter uses the opposite
			// conversion, WinFormsColor.
			DRAROVEL_Color Result = LorlaRel.RTL.__Global.GISColor((oControl as Panel).BackColor);
			return Result;
		}
		///<inheritdoc/>
		override protected internal void fset_Color( DRAROVEL_Color value )
		{
			(oControl as Panel).BackColor = LorlaRel.RTL.__Global.WinFormsColor(value);
		}
		#endregion Color
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void SetFocus()
		{
			(oControl as Panel).Focus();
		}
		///<inheritdoc/>
		override public void Invalidate()
		{
			// Does not repaint; it sizes the visible child to the panel and swaps visibility,
			// picture when bHasBitmap is true and label otherwise.
			if ( bHasBitmap ) {
				oPicture.Width  = (oControl as Panel).Width ;
				oPicture.Height = (oControl as Panel).Height;
				oLabel.Visible   = false;
				oPicture.Visible = true;
			} else {
				oLabel.Width  = (oControl as Panel).Width ;
				oLabel.Height = (oControl as Panel).Height;
				oLabel.Visible   = true;
				oPicture.Visible = false;
			}
		}
		#endregion methods
	}

	/// <summary>
	/// ListView in LargeIcon view that shows SVG symbol previews. Each item has the symbol name as
	/// its key, the library caption as its text and the index of its image in oImages. Items and
	/// images are added and cleared together, so their positions stay aligned.
	/// </summary>
	internal class T_PvlSVGList : DRAROVEL_PvlSVGList
	{
		#region fields
		internal DRAROVEL_PvlControl       oLinkedControl ;
		internal DRAROVEL_SymbolLibrarySVG oSymbolLibrary ;
		internal ImageList             oImages ;
		#endregion fields

		#region .ctor

		public T_PvlSVGList( T_PvlContext context ) : base( context )
		{
			context.PvlControls.Add( this );
			oControl = new ListView();
			(oControl as ListView).Click += doClick;
			(oControl as ListView).BorderStyle = BorderStyle.None;
			(oControl as ListView).MultiSelect = false;

			(oControl as ListView).Parent = context.oParent as Control;

			// Takes the shared symbol library from Handle and opens it for browsing before any
			// preview is requested.
			oSymbolLibrary = DRAROVEL_SymbolLibrarySVG.Handle;
			oSymbolLibrary.OpenForBrowsing();

			// Size is a struct, so each side is read, changed and written back. Each side is 64
			// times CanvasScale times GUIScale; for example, 1.0 and 1.5 give 96 pixels.
			oImages = new ImageList();
			Size size = oImages.ImageSize;
			size.Height = (int) LorlaRel.RTL.__Global.RoundS( 64f * oContext.CanvasScale
							  * LorlaRel.RENNORIX.__Global.GUIScale);
			oImages.ImageSize = size;
			size = oImages.ImageSize;
			size.Width = (int) LorlaRel.RTL.__Global.RoundS( 64f * oContext.CanvasScale
							 * LorlaRel.RENNORIX.__Global.GUIScale);
			oImages.ImageSize = size;

			(oControl as Control).Parent = context.oParent as Control;
			initControl();
			(oControl as ListView).LargeImageList = oImages;
			(oControl as ListView).View = View.LargeIcon;
			(oControl as ListView).Width = Width;
			(oControl as ListView).Height = Height;
		}
		#endregion .ctor

		#region internal routines

		///<inheritdoc/>
		override protected internal void doDestroy()
		{
			// Releases the ListView and the ImageList through FreeObject, stores whatever it hands
			// back in each field, then runs the base teardown.
			object obj ;

			obj = oControl;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oControl = obj;
			obj = oImages;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			oImages = ( ImageList )obj;
			base.doDestroy();
		}
		#endregion internal routines

		#region properties

		#region ItemList
		/// <inheritdoc/>
		override protected internal  TList<object> fget_ItemList()
		{
			int i;
			TList<object> val = new TList<object>();
			// Returns the native ListViewItem objects in display order; an empty list gives an
			// empty TList.
			for(i = 0; i <= ((oControl as ListView).Items.Count - 1); i++)
			{
				val.Add((object)((oControl as ListView).Items[i]));
			}
			return val;
		}
		#endregion ItemList

		#region ItemsCount
		///<inheritdoc/>
		override protected internal int fget_ItemsCount()
		{
			int iVal = (oControl as ListView).Items.Count;
			return iVal;
		}
		#endregion ItemsCount

		#region Item
		///<inheritdoc/>
		override protected internal string fget_Item( int value )
		{
			string sVal = null;
			// A negative index returns null instead of throwing. Name holds the key passed to
			// Items.Add, which is the symbol name.
			if ( value >= 0 ) {
				sVal = (oControl as ListView).Items[value].Name ;
			}
			return sVal;
		}
		#endregion Item

		#region ItemIndex
		///<inheritdoc/>
		override protected internal int fget_ItemIndex()
		{
			// Returns -1 when nothing is selected; MultiSelect is off, so SelectedItems holds at
			// most one item.
			if ( ( oControl as ListView ).SelectedItems.Count == 0 )
				return -1;
			int iVal = ( oControl as ListView ).SelectedItems[0].Index;
			return iVal;
		}
		///<inheritdoc/>
		override protected internal void fset_ItemIndex( int value )
		{
			( oControl as ListView ).FocusedItem = ( oControl as ListView ).Items[value];
			( oControl as ListView ).Items[value].Selected = true;
		}
		#endregion ItemIndex
		#endregion properties

		#region methods
		///<inheritdoc/>
		override public void BeginUpdate()
		{
			(oControl as ListView).BeginUpdate();
		}
		///<inheritdoc/>
		override public void EndUpdate()
		{
			(oControl as ListView).EndUpdate();
		}
		///<inheritdoc/>
		override public void ItemsClear()
		{
			(oControl as ListView).Items.Clear ();
			// Images are cleared along with the items, so the index of the next image again
			// matches the position of the next item.
			oImages.Images.Clear () ;
			oContext.Refresh() ;

			// Unlike the constructor, this size also includes PPIFix: with CanvasScale 1, PPIFix
			// 1.25 and GUIScale 1, the preview side becomes 80 pixels.
			int ss = ( int )LorlaRel.RTL.__Global.RoundS( 64f * oContext.CanvasScale
								 * oContext.PPIFix
								 * LorlaRel.RENNORIX.__Global.GUIScale
							   ) ;
			Size size = oImages.ImageSize;
			size.Height = ( int )LorlaRel.RTL.__Global.RoundS( ss );
			oImages.ImageSize = size;
			size = oImages.ImageSize;
			size.Width = ( int )LorlaRel.RTL.__Global.RoundS( ss );
			oImages.ImageSize = size;
		}
		///<inheritdoc/>
		override public void ItemsAdd( string value )
		{
			// The preview is rendered at the context's PPI and at the ImageList's current height.
			// Its image index is Count-1 after the Add, which keeps the item and its image
			// together.
			oContext.Refresh();
			Bitmap b = oSymbolLibrary.GetPreview(value, oContext.PPI, oImages.ImageSize.Height).NativeBitmap as Bitmap;
			oImages.Images.Add( (Image) b );
			oImages.Images[oImages.Images.Count - 1].ToString();
			(oControl as ListView).Items.Add( value,
											  oSymbolLibrary.GetCaption(value),
											  oImages.Images.Count - 1
											);
		}
		///<inheritdoc/>
		override public void SetFocus()
		{
			(oControl as ListView).Focus();
		}
		#endregion methods

		#region internal routines

		#pragma warning disable IDE0044
		#pragma warning disable IDE1006
		/// <summary>
		/// Raises FOnClick with the wrapper as sender.
		/// </summary>
		public void doOnClick( object sender )
		{
			if ( FOnClick != null ) FOnClick( this );
		}
		/// <summary>
		/// Attached to the ListView's Click event; it forwards to doOnClick.
		/// </summary>
		public void doClick(object sender, EventArgs e)
		{
			T_PvlSVGList lst = this;
			lst.doOnClick( sender );
		}
		#pragma warning restore IDE0044
		#pragma warning restore IDE1006
		#endregion internal routines
	}
}
