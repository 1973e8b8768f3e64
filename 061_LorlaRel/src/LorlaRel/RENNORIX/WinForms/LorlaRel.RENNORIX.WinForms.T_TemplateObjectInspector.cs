/*
 * Builds a scrollable panel of caption labels and editor controls for one print-layout element,
 * and keeps those editors sized to the panel. ShowElement clears the old children, then adds a
 * name editor, type-specific index, text or path editors, four location editors, and type-specific
 * style editors, under a global settings lock when that lock object exists. A T_ShowContext value,
 * passed by reference, carries the owner, the scaled label column width and the element through
 * the Add* helpers. Resize drives AutoAlignItems, and one shared ToolTip serves every editor.
 */
namespace LorlaRel.RENNORIX.WinForms
{
	using __primitive = System.Int32;
	using LorlaRel.RTL;

	#region Namespaces

		using System;
		using System.IO;
		using System.Drawing;
		using System.Windows.Forms;
		using System.ComponentModel;

	#endregion

	///
	///  <summary>
	///    Panel control for inspecting the selected element
	///  </summary>
	///
	[ToolboxItem(false)]
	public partial class T_TemplateObjectInspector : Panel
	{
		#region Events

			/// <summary>
			///   Must be fired when the new element is shown in the control.
			/// </summary>
			public event LorlaRel.RENNORIX.WinForms.T_ElementEvent InitEvent
			{
				// Delegate.Combine and Remove return a new multicast delegate, and the 'as' cast
				// keeps the field strongly typed. Removing the last handler leaves the field null,
				// so any code raising the event must check for null first.
				add { __InitEvent = System.Delegate.Combine( __InitEvent, value ) as LorlaRel.RENNORIX.WinForms.T_ElementEvent; }
				remove { __InitEvent = System.Delegate.Remove( __InitEvent, value ) as LorlaRel.RENNORIX.WinForms.T_ElementEvent; }
			}
			/// <summary>
			/// Backing delegate for InitEvent; it is internal so that other code in the assembly
			/// can invoke it directly, and null means nobody has subscribed.
			/// </summary>
			internal LorlaRel.RENNORIX.WinForms.T_ElementEvent __InitEvent = null ;

			/// <summary>
			///   Must be fired when any of the attributes has been changed.
			/// </summary>
			public event System.EventHandler ChangeEvent
			{
				add { __ChangeEvent = System.Delegate.Combine( __ChangeEvent, value ) as System.EventHandler; }
				remove { __ChangeEvent = System.Delegate.Remove( __ChangeEvent, value ) as System.EventHandler; }
			}
			/// <summary>
			/// Raised from the editors when an attribute value changes; it uses the same
			/// Combine/Remove pattern and null-for-empty rule as __InitEvent.
			/// </summary>
			internal System.EventHandler __ChangeEvent = null ;

			/// <summary>
			///   Must be fired when any of the attributes editor is clicked.
			/// </summary>
			public event System.EventHandler ClickEvent
			{
				add { __ClickEvent = System.Delegate.Combine( __ClickEvent, value ) as System.EventHandler; }
				remove { __ClickEvent = System.Delegate.Remove( __ClickEvent, value ) as System.EventHandler; }
			}
			/// <summary>
			/// Backing delegate for ClickEvent; null until the first handler is added.
			/// </summary>
			internal System.EventHandler __ClickEvent = null ;

			/// <summary>
			///   Must be fired when any of the attributes editor got keypress.
			/// </summary>
			public event System.Windows.Forms.KeyPressEventHandler KeyPressEvent
			{
				add { __KeyPressEvent = System.Delegate.Combine( __KeyPressEvent, value ) as System.Windows.Forms.KeyPressEventHandler; }
				remove { __KeyPressEvent = System.Delegate.Remove( __KeyPressEvent, value ) as System.Windows.Forms.KeyPressEventHandler; }
			}
			/// <summary>
			/// Backing delegate for KeyPressEvent; its KeyPressEventHandler type lets subscribers
			/// see and handle the pressed character.
			/// </summary>
			internal System.Windows.Forms.KeyPressEventHandler __KeyPressEvent = null ;

			/// <summary>
			///   Must be fired when any of the attributes editor got enter event.
			/// </summary>
			public event System.EventHandler EnterEvent
			{
				add { __EnterEvent = System.Delegate.Combine( __EnterEvent, value ) as System.EventHandler; }
				remove { __EnterEvent = System.Delegate.Remove( __EnterEvent, value ) as System.EventHandler; }
			}
			internal System.EventHandler __EnterEvent = null ;

			/// <summary>
			///   Must be fired when any of the attributes editor got exit event.
			/// </summary>
			public event System.EventHandler ExitEvent
			{
				add { __ExitEvent = System.Delegate.Combine( __ExitEvent, value ) as System.EventHandler; }
				remove { __ExitEvent = System.Delegate.Remove( __ExitEvent, value ) as System.EventHandler; }
			}
			internal System.EventHandler __ExitEvent = null ;

			/// <summary>
			///   Must be fired when CustomFile button is clicked.
			/// </summary>
			public event DRAROVEL_ComboBoxHelperCustomEvent CustomEvent
			{
				// Custom button clicks use the helper's own delegate type rather than
				// EventHandler, so subscribers receive that type's arguments.
				add { __CustomEvent = System.Delegate.Combine( __CustomEvent, value ) as DRAROVEL_ComboBoxHelperCustomEvent; }
				remove { __CustomEvent = System.Delegate.Remove( __CustomEvent, value ) as DRAROVEL_ComboBoxHelperCustomEvent; }
			}
			internal DRAROVEL_ComboBoxHelperCustomEvent __CustomEvent = null ;

		#endregion

		#region Constructors

			///
			/// <summary>
			///   Default contructor.
			/// </summary>
			///
			public T_TemplateObjectInspector()
				: base()
			{
				// One ToolTip instance is shared by all editor controls; InvalidateToolTip sets
				// text on it and HideToolTip hides it per control.
				__ToolTip = new System.Windows.Forms.ToolTip();
				// The cache is created here and released in Dispose through FreeObject.
				__Cache = new DRAROVEL_AnchorCache();
				// AutoScroll lets the user scroll to editors once the stacked rows grow taller
				// than the panel.
				AutoScroll = true;
				// Every resize re-runs AutoAlignItems so editor widths follow the panel's client
				// width.
				Resize += new System.EventHandler(AutoAlignItems);
			}

		#endregion

		#region Dispose

			///
			/// <summary>
			///   Called when the garbage collector is collecting the object.
			/// </summary>
			///
			protected override void Dispose( bool _disposing )
			{
				// FreeObject takes an object by ref, so the field is copied into a local and
				// whatever FreeObject leaves in it is cast back into the field. This runs whether
				// _disposing is true or false.
				object cache = __Cache ;
				LorlaRel.RTL.__Global.FreeObject( ref cache );
				__Cache = cache as DRAROVEL_AnchorCache ;
				base.Dispose(_disposing);
			}

		#endregion

		#region Private routines
			/// <summary>
			/// Converts a length given at 96 DPI to the panel's current horizontal DPI. For
			/// example, at 192 DPI a value of 1 gives 1 * 192 / 96 = 2.
			/// </summary>
			private int   ScaleToDpi( int   a )
			{
				T_TemplateObjectInspector ___owner=this;

				// A Graphics object is created on each call only to read DpiX, and the finally
				// block disposes it even if the calculation throws.
				System.Drawing.Graphics g = ___owner.CreateGraphics();
				try
				{
					return (int)LorlaRel.RTL.__Global.RoundS( a * g.DpiX / 96f ) ;
				}
				finally { g.Dispose() ; }
			}

			/// <summary>
			/// Walks Controls from the end so that removing an item never shifts the indices of
			/// items not yet visited. Each control is detached from the panel first and then handed
			/// to FreeObject.
			/// </summary>
			private void RemoveAllControls(  )
			{
				T_TemplateObjectInspector ___owner=this;

				int i ;
				System.Windows.Forms.Control control;
				for ( i = ___owner.Controls.Count - 1; i >= 0; i-- )
				{
					control = ___owner.Controls[i] ;
					___owner.Controls.Remove( control );
					object obj = control ;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
				}
			}

			/// <summary>
			/// Signature matches EventHandler, so the method can be attached to editor events that
			/// should hide that editor's tooltip.
			/// </summary>
			private void HideToolTip( object sender, EventArgs e )
			{
				T_TemplateObjectInspector ___owner=this;


						// Only TextBox and DRAROVEL_FontStylePanel senders are handled, which are the
						// two control kinds InvalidateToolTip sets tips on; any other sender is
						// ignored.
						if ( sender is TextBox)
							__ToolTip.Hide( sender as TextBox ) ;
						else if ( sender is DRAROVEL_FontStylePanel)
							__ToolTip.Hide( sender as DRAROVEL_FontStylePanel ) ;
			}

			/// <summary>
			/// In right-to-left mode, each label is placed at offset 0 with its own width, and each
			/// following non-label control is placed after it. lblW keeps the width of the most
			/// recent label in Controls order, so this relies on every label being added before its
			/// editor; any control ahead of the first label sees lblW = 0.
			/// </summary>
			private void AutoAlignItems( object sender, EventArgs e )
			{
				T_TemplateObjectInspector ___owner=this;

				int i ;
				int lblW = 0 ;
				for ( i = 0; i < ___owner.Controls.Count ; ++i )
				{
					System.Windows.Forms.Control element = ___owner.Controls[i] ;
					if ( RightToLeft == RightToLeft.Yes )
					{
						if ( element is System.Windows.Forms.Label )
						{
							lblW = element.Width ;
							__Global.PlaceControl( RightToLeft, null, element, 0, lblW );
						}
						else
						__Global.PlaceControl( RightToLeft, null, element, lblW, ___owner.ClientRectangle.Width - lblW - 1);
					}
					else
					{
						// In left-to-right mode, labels keep their position and every other
						// control is stretched to the right client edge. For example, Left 94 in a
						// 300-wide client gives Width 206.
						if ( !( element is System.Windows.Forms.Label ) )
							element.Width = ___owner.ClientRectangle.Width - element.Left ;
					}
				}
			}

			/// <summary>
			/// Owner-draw handler for combo box items that right-aligns the text when the panel is
			/// right-to-left.
			/// </summary>
			private void DrawComboItem( object sender, System.Windows.Forms.DrawItemEventArgs e )
			{
				T_TemplateObjectInspector ___owner=this;

				StringFormat sf  = new StringFormat() ;
				if ( RightToLeft == RightToLeft.Yes )
					sf.Alignment = StringAlignment.Far ;
				else
					sf.Alignment = StringAlignment.Near ;
				ComboBox comboBox = sender as ComboBox ;
				// The background is filled and outlined before the index check, so a draw request
				// with Index -1, such as an empty selection, still clears the area.
				e.Graphics.FillRectangle( new SolidBrush( e.BackColor ), e.Bounds ) ;
				e.Graphics.DrawRectangle( new Pen(e.BackColor, 1), e.Bounds ) ;
				if ( e.Index < 0 )
					return ;
				string s = comboBox.Items[e.Index].ToString() ;

				// The text rectangle is inset by one DPI-scaled pixel at the top and bottom. Rect
				// is given left, top, right and bottom edges, and each ScaleToDpi call creates its
				// own Graphics.
				Rectangle rc = LorlaRel.RTL.__Global.Rect( e.Bounds.Left, e.Bounds.Top + ___owner.ScaleToDpi(1), e.Bounds.Right, e.Bounds.Bottom - ___owner.ScaleToDpi(1) ) ;
				e.Graphics.DrawString( s, e.Font, new SolidBrush(e.ForeColor), rc, sf  ) ;
			}

			/// <summary>
			/// Uses the same 96-DPI scaling as ScaleToDpi, but it is static and reads DPI from
			/// _ctx.owner, so static helpers that only hold the context can use it. At 192 DPI, 90
			/// becomes 180.
			/// </summary>
			private static int ScaleFromContext( ref T_ShowContext _ctx, int _value )
			{
				System.Drawing.Graphics g = _ctx.owner.CreateGraphics();
				try
				{
					return (int)LorlaRel.RTL.__Global.RoundS( _value * g.DpiX / 96f ) ;
				}
				finally { g.Dispose() ; }
			}

			/// <summary>
			/// The label is added to Controls before its editor, which is the ordering
			/// AutoAlignItems depends on to pair labels with editors. Its name is prefixed with
			/// "lbl", and it is sized to its preferred text size.
			/// </summary>
			private static System.Windows.Forms.Label AddLabel( ref T_ShowContext _ctx, string _name, string _caption )
			{
				System.Windows.Forms.Label lbl = new System.Windows.Forms.Label() ;
				_ctx.owner.Controls.Add( lbl ) ;
				lbl.Name = "lbl" + _name ;
				lbl.Text = _caption ;
				lbl.Size = lbl.PreferredSize ;
				// The label is placed at offset 0 across rc_left - 4, leaving a 4-pixel gap before
				// the editor column.
				__Global.PlaceControl( _ctx.owner.RightToLeft, null, lbl, 0, _ctx.rc_left - 4 ) ;
				return lbl ;
			}
		#endregion

		#region Public routines

			///
			///  <summary>
			///    Remove all attribute editors.
			///  </summary>
			///
			public void Clear(
			   
			)
			{
				T_TemplateObjectInspector ___owner=this;

					// Delegates to RemoveAllControls, so every removed editor is also passed to
					// FreeObject.
					___owner.RemoveAllControls(  );
			}

			///
			///  <summary>
			///    Initialize properties.
			///  </summary>
			///  <param name="_element">DRAROVEL_PrintLayoutElement to be initialized</param>
			///
			public void ShowElement(
			    DRAROVEL_PrintLayoutElement _element
			)
			{
				// Rebuilds the editor list for _element. Each Add* call receives a control name, a
				// localized caption and the current value converted to text where needed, and the
				// call order sets the row order.
				T_TemplateObjectInspector ___owner=this;

				T_TemplateObjectInspector.T_ShowContext m  = new T_TemplateObjectInspector.T_ShowContext();

				m.owner = ___owner ;
				m._element = _element ;

				// The lock is taken only when MTSx exists, and the finally block checks again
				// before unlocking.
				if ( __Global.Settings.MTSx != null ) __Global.Settings.MTSx.Lock();
				try
				{
					// Old editors are removed before the null check, so ShowElement(null) just
					// clears the panel. The early return still runs the finally block that
					// releases the lock.
					___owner.RemoveAllControls(  );
					if ( m._element == null )
						return ;

					m.t = 0 ;
					// The label column is 90 pixels at 96 DPI, scaled to the current DPI, for
					// example 180 at 192 DPI.
					m.rc_left = ScaleFromContext(ref m, 90);
					// The name editor always comes first, for every element type.
					AddTextEdit( ref m, "Name", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_NAME), m._element.Name);

					// Every listed type gets an index editor with its own control name, and Box
					// gets none. The casts to DRAROVEL_PrintLayoutText and
					// DRAROVEL_PrintLayoutGraphic use 'as', so they rely on ElementType matching
					// the element's runtime class.
					switch ( m._element.ElementType )
                    {
						case DRAROVEL_PrintLayoutElementType.Map      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexMap", m._element.Index);
							break;
						case DRAROVEL_PrintLayoutElementType.Legend      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexLegend", m._element.Index);
							break;
						case DRAROVEL_PrintLayoutElementType.Scale      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexScale", m._element.Index);
							break;
						case DRAROVEL_PrintLayoutElementType.NorthArrow      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexNorthArrow", m._element.Index);
							break;
						case DRAROVEL_PrintLayoutElementType.Text      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexText", m._element.Index);
							AddTextEdit( ref m, "Text", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_TEXT), ( m._element as DRAROVEL_PrintLayoutText).Text);
							break;
						case DRAROVEL_PrintLayoutElementType.Graphic      :
							AddIndexEdit(ref m, "Index", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_INDEX), "IndexGraphics", m._element.Index);
							AddPathEdit(ref m, "GraphicsPath", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_PATH), "GraphicsPathBtn", ( m._element as DRAROVEL_PrintLayoutGraphic).Path);
							break;
						default :
							break;
                    }

					// Location editors follow for every element type in Left, Top, Right, Bottom
					// order, each built from the coordinate's AsText form.
					AddLocationEdit(ref m, "Left", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_LEFT), m._element.Location.Left.AsText());
					AddLocationEdit(ref m, "Top", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_TOP), m._element.Location.Top.AsText());
					AddLocationEdit(ref m, "Right", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_RIGHT), m._element.Location.Right.AsText());
					AddLocationEdit(ref m, "Bottom", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_BOTTOM), m._element.Location.Bottom.AsText());

					// Style editors come after location. Map and Graphic get none here, and
					// Legend, Scale and Text repeat the same "FontName", "FontSize" and
					// "TextColor" control names.
					switch ( m._element.ElementType )
                    {
						case DRAROVEL_PrintLayoutElementType.Legend      :
							AddCheckBox(ref m, "CompactView", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COMPACTVIEW), ( m._element as DRAROVEL_PrintLayoutLegend).CompactView);
							AddCheckBox(ref m, "ReverseOrder", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_REVERSEORDER), ( m._element as DRAROVEL_PrintLayoutLegend).ReverseOrder);
							AddIconStyleEdit(ref m, "DrawIconStyle", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_DRAWICONSTYLE), ( m._element as DRAROVEL_PrintLayoutLegend).DrawIconStyle);
							AddFontEdit(ref m, "FontName", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_FONT), ( m._element as DRAROVEL_PrintLayoutLegend).Font);
							// Font sizes go through PointsToText, colors through ColorToText, and
							// the box frame width through WidthToText, so each editor receives
							// text.
							AddSizeEdit(ref m, "FontSize", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_SIZE), DRAROVEL_PrintUtils.PointsToText(( m._element as DRAROVEL_PrintLayoutLegend).FontSize));
							AddColorEdit(ref m, "TextColor", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutLegend).FontColor), false);
							break;
						case DRAROVEL_PrintLayoutElementType.Scale      :
							AddDividersEdit(ref m, "Dividers", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_DIVIDERS), ( m._element as DRAROVEL_PrintLayoutScale).Dividers);
							AddColorEdit(ref m, "DividerColor1", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_DIVIDERCOLOR1), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutScale).DividerColor1), false);
							AddColorEdit(ref m, "DividerColor2", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_DIVIDERCOLOR2), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutScale).DividerColor2), false);
							AddFontEdit(ref m, "FontName", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_FONT), ( m._element as DRAROVEL_PrintLayoutScale).Font);
							AddSizeEdit(ref m, "FontSize", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_SIZE), DRAROVEL_PrintUtils.PointsToText(( m._element as DRAROVEL_PrintLayoutScale).FontSize));
							AddColorEdit(ref m, "TextColor", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutScale).FontColor), false);
							break;
						case DRAROVEL_PrintLayoutElementType.NorthArrow      :
							AddColorEdit(ref m, "Color1", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR1), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutNorthArrow).Color1), false);
							AddColorEdit(ref m, "Color2", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR2), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutNorthArrow).Color2), false);
							AddNorthArrowStyleEdit(ref m, "NarrowStyle", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_STYLE), ( m._element as DRAROVEL_PrintLayoutNorthArrow).Style);
							AddPathEdit(ref m, "NarrowPath", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_PATH), "NarrowPathBtn", ( m._element as DRAROVEL_PrintLayoutNorthArrow).Path);
							break;
						case DRAROVEL_PrintLayoutElementType.Box      :
							// Only the box fill color and the text background color pass true as
							// the last AddColorEdit argument; every other color editor passes
							// false.
							AddColorEdit(ref m, "BoxColor", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutBox).Color), true);
							AddColorEdit(ref m, "BoxFrame", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_FRAME), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutBox).FrameColor), false);
							AddSizeEdit(ref m, "BoxWidth", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_WIDTH), DRAROVEL_PrintUtils.WidthToText(( m._element as DRAROVEL_PrintLayoutBox).FrameWidth));
							break;
						case DRAROVEL_PrintLayoutElementType.Text      :
							AddFontEdit(ref m, "FontName", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_FONT), ( m._element as DRAROVEL_PrintLayoutText).Font);
							AddSizeEdit(ref m, "FontSize", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_SIZE), DRAROVEL_PrintUtils.PointsToText(( m._element as DRAROVEL_PrintLayoutText).Size));
							AddFontStyleEdit(ref m, "FontStyle", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_STYLE), DRAROVEL_PrintUtils.FontStyleToText(( m._element as DRAROVEL_PrintLayoutText).Style));
							AddAlignEdit(ref m, "TextAlign", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_ALIGN), ( m._element as DRAROVEL_PrintLayoutText).Align);
							AddColorEdit(ref m, "TextColor", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_COLOR), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutText).Color), false);
							AddColorEdit(ref m, "TextBgColor", LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_FIELD_BACKGROUND), DRAROVEL_PrintUtils.ColorToText(( m._element as DRAROVEL_PrintLayoutText).BackgroundColor), true);
							break;
						default :
							break;
                    }
				}
				finally
				{
					// Releases the lock taken at the start, on both normal completion and the
					// early return for a null element.
					if ( __Global.Settings.MTSx != null ) __Global.Settings.MTSx.Unlock();
				}
			}

			///
			///  <summary>
			///    Enable/Disable particular attribute.
			///  </summary>
			///  <param name="_attribute">DRAROVEL_PrintLayoutElement attribute to be enabled/disabled</param>
			///  <param name="_enable">
			///    true to enable the attribute
			///  </param>
			///
			public void EnableAttribute(
			    string _attribute ,
				bool _enable
			)
			{
				// Only "Text", "GraphicsPath" and "GraphicsPathBtn" are acted on; any other name
				// is ignored without error. These strings match the control names ShowElement
				// passes for the text edit and for the graphic path edit and its button.
				T_TemplateObjectInspector ___owner=this;

				int i ;

				if ( ( _attribute == "Text") || ( _attribute == "GraphicsPath") || ( _attribute == "GraphicsPathBtn")
				   )
				{
					// Only the first direct child whose Name matches is changed, after which the
					// loop stops.
					for ( i = 0; i < ___owner.Controls.Count; i++ )
					{
						if ( ___owner.Controls[i].Name == _attribute) {
							___owner.Controls[i].Enabled = _enable ;
							break ;
						}
					}
				}
			}

			///
			///  <summary>
			///    Test if one of the controls has a focus.
			///  </summary>
			///  <param name="_activeControl">
			///    a control to be tested
			///  </param>
			///  <returns>
			///    true if one of the controls has focus.
			///  </returns>
			///
			public bool HasActiveControl(
			    System.Windows.Forms.Control _activeControl
			)
			{
				// Only direct children are compared, so a control nested inside one of them does
				// not count. The panel itself also counts as active.
				T_TemplateObjectInspector ___owner=this;

				int i ;
				bool Result = false;

				for ( i = 0; i < ___owner.Controls.Count; i++ )
				{
					if ( ___owner.Controls[i] == _activeControl) {
						Result = true;
						break;
					}
				}

				if ( this == _activeControl) {
					Result = true;
				}
				return Result;
			}

			///
			///  <summary>
			///    Reload tooltip for control.
			///  </summary>
			///  <param name="_control">
			///    control to be invalidated
			///  </param>
			///
			public void InvalidateToolTip(
			    System.Windows.Forms.Control _control
			)
			{
				// DRAROVEL_FontStylePanel is tested before TextBox. Other control kinds get no tooltip
				// change.
				if ( _control is DRAROVEL_FontStylePanel )
					__ToolTip.SetToolTip( _control as DRAROVEL_FontStylePanel, ( _control as DRAROVEL_FontStylePanel).Text ) ;
				else if ( _control is TextBox )
					__ToolTip.SetToolTip( _control as TextBox, ( _control as TextBox).Text ) ;
			}
		#endregion
		/// <summary>
		/// Shared state for one ShowElement pass. It is a struct passed by ref, so changes a helper
		/// makes to its fields carry over to the later Add* calls instead of being lost in a copy.
		/// </summary>
		internal struct T_ShowContext
		{
			/// <summary>
			/// Panel that receives the created controls and whose DPI and RightToLeft setting the
			/// helpers read.
			/// </summary>
			public T_TemplateObjectInspector owner ;
			/// <summary>
			/// DPI-scaled width of the label column; AddLabel places captions within rc_left - 4.
			/// </summary>
			public int rc_left ;
			public int t ;
			/// <summary>
			/// Element being shown; ShowElement sets it before adding editors and returns early
			/// when it is null.
			/// </summary>
			public DRAROVEL_PrintLayoutElement _element ;
		}

			
		#region Class fields
			/// <summary>
			/// Created in the constructor and shared by every editor control on the panel.
			/// </summary>
			private System.Windows.Forms.ToolTip __ToolTip ;
			/// <summary>
			/// Created in the constructor and passed to FreeObject in Dispose.
			/// </summary>
			private DRAROVEL_AnchorCache __Cache ;
		#endregion
	}    //LorlaRel.RENNORIX.WinForms.T_TemplateObjectInspector


}
