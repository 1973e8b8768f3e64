/*
 * Fills the scroll box with editable controls for one shape's attributes, lays them out, moves
 * values between the controls and the shape, and copies name/value pairs to the clipboard.
 * InitiateFieldsForEditing builds the controls through the add methods of the field-controls part.
 * Those methods place each caption and its value so that index i of the left panel matches index i
 * of the right panel in the two-column layout. UpdateLayout positions the rows by that pairing,
 * CancelChanges loads values from oShape into the controls, and UpdateLayer writes them back.
 * Controls are found again by their names, which carry the field index.
 */
#pragma warning disable 1591

using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	internal partial class T_ScrollBox : Panel
	{
		/// <summary>
		/// Drops the layer and shape and removes every caption and value control, so the next
		/// Initiate call starts from empty panels. The Initiate methods add controls without
		/// clearing, so calling one twice without this appends a second header and field set and
		/// breaks the index pairing UpdateLayout relies on.
		/// </summary>
		public void ClearFields()
		{
			oLayer     = null;
			oLayerName = "";
			oShape     = null;
			oPanelLeft.Controls.Clear();
			oPanelRight.Controls.Clear();
		}

		/// <summary>
		/// Builds one caption and one value control per field and then the virtual rows, without
		/// positioning them. The parent must be a DRAROVEL_ControlAttributes; its LayoutType,
		/// IgnoreFldxDefinition and ShowVirtualFields settings decide what gets added.
		/// </summary>
		public void InitiateFieldsForEditing( DRAROVEL_LayerVector _layer,
											  DRAROVEL_Shape _shape,
											  int _scaleFactor
											)
		{
			int order;
			int i;
			DRAROVEL_FieldInfo fld;
			DRAROVEL_FieldRule rule;
			DRAROVEL_ControlAttributes parent = Parent as DRAROVEL_ControlAttributes;

			// The viewer reference is taken from the layer again on every call; ResetViewer clears
			// it separately.
			if ( _layer.Viewer != null )
				oViewer = _layer.Viewer.Ref;
			else
				oViewer = null;

			oLayer      = _layer;
			oLayerName  = _layer.Name;
			oShape      = _shape;
			eLayout     = parent.LayoutType;
			bReadOnly   = false;
			scaleFactor = _scaleFactor;

			// Layout is suspended while the controls are added and resumed without an immediate
			// layout pass; their positions are set later by UpdateLayout.
			SuspendLayout();

			// The header must be added before any field so that it takes index 0 of the panels,
			// which UpdateLayout and setHeader rely on.
			addHeader();

			order = 0;
			for ( i = 0; i <= oLayer.Fields.Count - 1; i++ )
			{
				fld = oLayer.FieldInfo(i);

				// Fields whose flag bit 8 is clear get no controls at all.
				if ( ( fld.Flags & 8 ) == 0 )
					continue;

				rule = fld.Rules as DRAROVEL_FieldRule;

				// When a rule exists and the parent does not ignore it, the rule's value mode
				// picks the control; otherwise only the field type does.
				if ( !parent.IgnoreFldxDefinition && ( rule != null ) )
				{
					// Read-only fields become read-only text boxes before the Hidden mode is
					// checked, so a read-only field whose rule mode is Hidden is still shown.
					if ( fld.ReadOnly )
					{
						if ( rule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine )
							addTextBoxStd(i, fld, rule, true, ref order);
						else
							addTextBoxStd(i, fld, rule, false, ref order);
					}
					else if ( rule.Values.Mode != DRAROVEL_FieldValuesMode.Hidden )
					{
						// The order of the tests matters: a MultiLine or SelectList mode wins over
						// the field type, so a Boolean field with a SelectList rule gets a combo
						// box rather than a check box.
						if ( rule.Values.Mode == DRAROVEL_FieldValuesMode.MultiLine )
							addTextBox(i, fld, rule, true, ref order);
						else if ( rule.Values.Mode == DRAROVEL_FieldValuesMode.SelectList )
							addComboBox(i, fld, rule, ref order);
						else if ( fld.FieldType == DRAROVEL_FieldType.Boolean )
							addCheckBox(i, fld, rule, ref order);
						else if ( fld.FieldType == DRAROVEL_FieldType.Date )
							addDateTime(i, fld, rule, ref order);
						else
							addTextBox(i, fld, rule, false, ref order);
					}
				}
				else
				{
					// The rule is dropped so that the caption falls back to the field's NewName
					// and no combo box can be chosen.
					rule = null;

					if ( fld.ReadOnly )
						addTextBoxStd(i, fld, rule, false, ref order);
					else if ( fld.FieldType == DRAROVEL_FieldType.Boolean )
						addCheckBox(i, fld, rule, ref order);
					else if ( fld.FieldType == DRAROVEL_FieldType.Date )
						addDateTime(i, fld, rule, ref order);
					else
						addTextBox(i, fld, rule, false, ref order);
				}
			}

			// The two virtual fields always come after all layer fields.
			if ( parent.ShowVirtualFields )
			{
				addPredefined("GIS_AREA", ref order);
				addPredefined("GIS_LENGTH", ref order);
			}

			ResumeLayout(false);
		}

		public void SetShape( DRAROVEL_Shape _shape )
		{
			// Only the header caption is refreshed; the value controls keep their current text
			// until CancelChanges reloads them from the new shape.
			oShape = _shape;
			setHeader();
		}

		public void ResetViewer()
		{
			oViewer = null;
		}

		/// <summary>
		/// Positions the header and every caption/value pair from the top down and sizes the inner
		/// panel so the scroll box can scroll over it. It returns false and moves nothing when
		/// there is neither a shape nor a layer, or when the panels lack the controls the chosen
		/// layout needs.
		/// </summary>
		public bool UpdateLayout()
		{
			DRAROVEL_ControlAttributes parent;
			int      i;
			Label    lbl;
			Control  ctrl;
			int      left, colWidth, width, baseWidth, top;
			bool     result = false;

			// The caption panel docks on the side where reading starts.
			if ( this.RightToLeft == RightToLeft.Yes )
				oPanelLeft.Dock = DockStyle.Right;
			else
				oPanelLeft.Dock = DockStyle.Left;

			oPanelRight.Dock = DockStyle.Fill;

			parent = Parent as DRAROVEL_ControlAttributes;

			// Each panel gets its own Font clone from the parent, so no two of them share one Font
			// object.
			this.Font        = parent.Font.Clone() as Font;
			oPanel.Font      = parent.Font.Clone() as Font;
			oPanelLeft.Font  = parent.Font.Clone() as Font;
			oPanelRight.Font = parent.Font.Clone() as Font;

			if ( ( ( oShape != null ) || ( oLayer != null ) ) &&
			     ( ( ( eLayout == DRAROVEL_LayoutType.OneColumn ) && ( oPanelRight.Controls.Count > 0 ) ) ||
			       ( ( eLayout == DRAROVEL_LayoutType.TwoColumns ) && ( oPanelLeft.Controls.Count > 0 ) &&
			         ( oPanelRight.Controls.Count > 0 ) )
			     )
			   )
			{
				if ( eLayout == DRAROVEL_LayoutType.OneColumn )
				{
					ctrl = oPanelRight.Controls[0];
					ctrl.Font = new Font( ctrl.Font.Name, ctrl.Font.Size, FontStyle.Bold );
					__Global.PlaceControl( this.RightToLeft, null, ctrl, 6, ctrl.Width );
				}
				else
				{
					ctrl = oPanelLeft.Controls[0];
					ctrl.Font = new Font( ctrl.Font.Name, ctrl.Font.Size, FontStyle.Bold );
					__Global.PlaceControl( this.RightToLeft, null, ctrl, 6, ctrl.Width );

					ctrl = oPanelRight.Controls[0];
					ctrl.Font = new Font( ctrl.Font.Name, ctrl.Font.Size, FontStyle.Bold );
					__Global.PlaceControl( this.RightToLeft, null, ctrl, 6, ctrl.Width );
				}

				// Rows start 4 pixels below the header. width is the right edge of the caption
				// column: one column uses a base of 30 times scaleFactor, and two columns use the
				// parent's column width times scaleFactor. For example, FieldNameColumnWidth 100
				// with scaleFactor 2 gives 6 + 200 + 6 = 212.
				top      = ctrl.Top + ctrl.Height + 4;
				result   = true;
				baseWidth = 30 * scaleFactor;
				left     = 6;
				colWidth = parent.FieldNameColumnWidth * scaleFactor;

				if ( eLayout == DRAROVEL_LayoutType.OneColumn )
					width = left + baseWidth;
				else
					width = left + colWidth + 6;

				if ( eLayout == DRAROVEL_LayoutType.OneColumn )
				{
					// Index 0 is the header caption and index 1 is the empty value label from
					// addHeader, so field rows start at 2 and alternate between caption label and
					// value control. A value control gets 2 extra pixels below it; a label gets
					// none.
					for ( i = 2; i <= oPanelRight.Controls.Count - 1; i++ )
					{
						ctrl = oPanelRight.Controls[i];
						ctrl.Top = top;
						__Global.PlaceControl( this.RightToLeft, null, ctrl, 6, -1 );
						top += ctrl.Height;

						if ( !( ctrl is Label ) )
							top += 2;
					}

					// bReadOnly is set by the viewing path and adds 6 pixels below the last row.
					if ( bReadOnly )
						top += 6;

					// The height is fixed first. The width is then at least the client width, so
					// the panel leaves no gap on the right, and wider when the columns need more
					// room.
					oPanel.Size = new Size( 0, top );
					oPanel.Size = new Size( Math.Max( ClientRectangle.Width, width + baseWidth + 6 ),
					                        oPanel.Height
					                      );
				}
				else
				{
					// Index 0 holds the header in both panels, so the pairs begin at 1 and caption
					// i belongs to value i.
					for ( i = 1; i <= oPanelLeft.Controls.Count - 1; i++ )
					{
						lbl  = oPanelLeft.Controls[i] as Label;
						ctrl = oPanelRight.Controls[i];

						__Global.PlaceControl( this.RightToLeft, null, lbl, 6, lbl.Width );

						// A taller value control gets its caption centred vertically. A control 23
						// high with a label 15 high gives an offset of (23 - 15) / 2 = 4. When the
						// heights differ by one pixel or less, the caption is top-aligned.
						if ( ctrl.Height > lbl.Height + 1 )
							lbl.Location = new Point( lbl.Left, top + ( ctrl.Height - lbl.Height ) / 2 );
						else
							lbl.Location = new Point( lbl.Left, top );

						ctrl.Location = new Point( ctrl.Left, top );
						top += ctrl.Height;

						// Value controls start at the right panel's left edge and stretch to 6
						// pixels short of its right edge.
						__Global.PlaceControl( this.RightToLeft, null, ctrl, 0,
						                       oPanelRight.ClientRectangle.Width - 6
						                     );
						// The gap between rows follows the PPI through apScale; it is 1 pixel at
						// 96 PPI.
						top += apScale(1);
					}

					if ( bReadOnly )
						top += 6;

					oPanel.Size = new Size( oPanel.Width, top );
					oPanel.Size = new Size( Math.Max( ClientRectangle.Width, apScale( width + baseWidth + 6 ) ),
					                        oPanel.Height
					                      );
					// The caption panel is made as wide as the scaled caption column minus the
					// splitter, so the splitter sits where the values begin; doSplitterMoved
					// stores the reverse of this calculation.
					oPanelLeft.Size = new Size( apScale( width ) - oSplitter.Width, oPanelLeft.Height );
				}

				// Only the two-column layout shows the caption panel and splitter; one column
				// keeps everything in the right panel.
				if ( eLayout == DRAROVEL_LayoutType.OneColumn )
				{
					oPanelLeft.Visible = false;
					oSplitter.Visible  = false;
				}
				else
				{
					oPanelLeft.Visible = true;
					oSplitter.Visible  = true;
				}
			}

			return result;
		}

		/// <summary>
		/// A combo box is set by selecting the first item whose ToString matches the caption
		/// exactly; with no match, the current selection stays unchanged. Any other control simply
		/// gets the text.
		/// </summary>
		private void setControlText( Control _cntrl, String _caption )
		{
			int i;
			ComboBox cmb;

			if ( _cntrl is ComboBox )
			{
				cmb = _cntrl as ComboBox;
				for ( i = 0; i <= cmb.Items.Count - 1; i++ )
				{
					if ( cmb.Items[i].ToString() == _caption )
					{
						cmb.SelectedIndex = i;
						break;
					}
				}
			}
			else
				_cntrl.Text = _caption;
		}

		/// <summary>
		/// Works like setControlText but converts the raw value first: a DateTimePicker gets it
		/// through VarToDateTime, a combo box matches its string form, and any other control gets
		/// the string form as text.
		/// </summary>
		private void setControlValue( Control _cntrl, object _value )
		{
			int i;
			ComboBox cmb;
			String str;

			if ( _cntrl is DateTimePicker )
				( _cntrl as DateTimePicker ).Value = LorlaRel.RTL.__Global.VarToDateTime( _value );
			else if ( _cntrl is ComboBox )
			{
				cmb = _cntrl as ComboBox;
				str = LorlaRel.RTL.__Global.VarToString( _value );
				for ( i = 0; i <= cmb.Items.Count - 1; i++ )
				{
					if ( cmb.Items[i].ToString() == str )
					{
						cmb.SelectedIndex = i;
						break;
					}
				}
			}
			else
				_cntrl.Text = LorlaRel.RTL.__Global.VarToString( _value );
		}

		/// <summary>
		/// Reloads every value control from oShape, discarding what the user typed. Labels are
		/// skipped, the two virtual fields get computed text, and every other control is looked up
		/// by the field index in its name.
		/// </summary>
		public void CancelChanges()
		{
			int i;
			Control cntrl;
			object val;
			String name, fmt;
			int id;
			DRAROVEL_FieldInfo fld;
			DRAROVEL_ControlAttributes parent;
			bool join = false;

			parent = Parent as DRAROVEL_ControlAttributes;

			for ( i = 0; i <= oPanelRight.Controls.Count - 1; i++ )
			{
				cntrl = oPanelRight.Controls[i];

				if ( cntrl is Label )
				{ }
				else if ( cntrl.Name == "GIS_AREA" )
				{
					val = oShape.GetField( cntrl.Name );

					// When the layer's coordinate system has a nonzero EPSG code and the value is
					// nonzero, the parent formats the area with units. Otherwise the raw value is
					// shown, and null becomes 0.
					if ( ( oShape.Layer.CS.EPSG != 0 ) && ( LorlaRel.RTL.__Global.VarToDouble( val ) != 0 ) )
						val = parent.Units.AsAreal( LorlaRel.RTL.__Global.VarToDouble( val ), true, "%s2" );

					if ( LorlaRel.RTL.__Global.VarIsNull( val ) )
						cntrl.Text = "0";
					else
						cntrl.Text = LorlaRel.RTL.__Global.VarToString( val );
				}
				else if ( cntrl.Name == "GIS_LENGTH" )
				{
					val = oShape.GetField( cntrl.Name );

					if ( ( oShape.Layer.CS.EPSG != 0 ) && ( LorlaRel.RTL.__Global.VarToDouble( val ) != 0 ) )
						val = parent.Units.AsLinear( LorlaRel.RTL.__Global.VarToDouble( val ), true );

					if ( LorlaRel.RTL.__Global.VarIsNull( val ) )
						cntrl.Text = "0";
					else
						cntrl.Text = LorlaRel.RTL.__Global.VarToString( val );
				}
				else
				{
					name = getFieldName( cntrl.Name );
					fmt  = getFieldFormat( cntrl.Name );
					id   = getFieldId( cntrl.Name, ref join );

					// GetFieldEx is asked first; when it returns Unassigned, the plain GetField
					// result is used instead.
					val = oShape.GetFieldEx( name, true );
					if ( val == LorlaRel.RTL.__Global.Unassigned() )
						val = oShape.GetField( name );

					if ( cntrl is CheckBox )
					{
						if ( LorlaRel.RTL.__Global.VarIsNull( val ) )
							( cntrl as CheckBox ).Checked = false;
						else
							( cntrl as CheckBox ).Checked = (bool)val;
					}
					else if ( LorlaRel.RTL.__Global.VarIsNull( val ) )
						setControlText( cntrl, "" );
					else
					{
						fld = oLayer.FieldInfo( id );

						// A display format is applied only when the value cannot be edited (the
						// parent or the field is read-only) and a format exists, so editable boxes
						// show raw values the user can retype. Numbers with Decimal 0 are
						// formatted as Int64; other numbers are formatted as the float parsed from
						// the value's string form.
						if ( ( parent.ReadOnly || fld.ReadOnly ) && ( fmt != "" ) )
						{
							if ( fld.FieldType == DRAROVEL_FieldType.String )
								setControlText( cntrl, LorlaRel.RTL.__Global.Format( fmt,
								                new object[] { LorlaRel.RTL.__Global.VarToString( val ) } ) );
							else if ( ( fld.FieldType == DRAROVEL_FieldType.Number ) ||
							          ( fld.FieldType == DRAROVEL_FieldType.Float ) )
							{
								if ( fld.Decimal == 0 )
									setControlText( cntrl, LorlaRel.RTL.__Global.Format( fmt,
									                new object[] { LorlaRel.RTL.__Global.VarToInt64( val ) } ) );
								else
									setControlText( cntrl, LorlaRel.RTL.__Global.Format( fmt,
									                new object[] { LorlaRel.RTL.__Global.DotStrToFloat(
									                               LorlaRel.RTL.__Global.VarToString( val ) ) } ) );
							}
							else
								setControlText( cntrl, LorlaRel.RTL.__Global.Format( fmt,
								                new object[] { LorlaRel.RTL.__Global.VarToString( val ) } ) );
						}
						else if ( fld.FieldType == DRAROVEL_FieldType.Date )
							setControlValue( cntrl, val );
						else
							setControlText( cntrl, LorlaRel.RTL.__Global.VarToString( val ) );
					}

					// Editable boxes lose any invalid colour left by validateTextBox, because
					// their value is back to the stored one.
					if ( ( cntrl is TextBox ) && !( cntrl as TextBox ).ReadOnly )
						( cntrl as TextBox ).BackColor = __Global.clValid();
				}
			}
		}

		/// <summary>
		/// Writes the edited controls back to oShape in panel order. Labels, including the header,
		/// virtual fields and read-only fields are skipped.
		/// </summary>
		public void UpdateLayer()
		{
			int i;
			Control cntrl;
			DRAROVEL_FieldInfo fld;
			bool join = false;

			// A shape with Uid -1 is used as it is. Any other shape is replaced by the result of
			// MakeEditable before its fields are set, and invalidated after all fields are
			// written.
			if ( oShape.Uid != -1 )
				oShape = oShape.MakeEditable();

			for ( i = 0; i <= oPanelRight.Controls.Count - 1; i++ )
			{
				cntrl = oPanelRight.Controls[i];

				if ( cntrl is Label )
					continue;

				if ( ( cntrl.Name == "GIS_AREA" ) || ( cntrl.Name == "GIS_LENGTH" ) )
					continue;

				fld = oLayer.FieldInfo( getFieldId( cntrl.Name, ref join ) );

				if ( fld.ReadOnly )
					continue;

				if ( cntrl is TextBox )
				{
					// Empty text in a Number or Float box stores DBNull instead of an empty
					// string; string fields keep the empty string.
					if ( ( ( fld.FieldType == DRAROVEL_FieldType.Number ) ||
					       ( fld.FieldType == DRAROVEL_FieldType.Float ) ) &&
					     LorlaRel.RTL.__Global.IsStringEmpty( ( cntrl as TextBox ).Text ) )
						oShape.SetField( fld.NewName, Convert.DBNull );
					else
						oShape.SetField( fld.NewName, ( cntrl as TextBox ).Text );
				}
				else if ( cntrl is ComboBox )
					oShape.SetField( fld.NewName, ( cntrl as ComboBox ).Text );
				else if ( cntrl is CheckBox )
					oShape.SetField( fld.NewName, ( cntrl as CheckBox ).Checked );
				else if ( cntrl is DateTimePicker )
					oShape.SetField( fld.NewName, ( cntrl as DateTimePicker ).Value );
			}

			if ( oShape.Uid != -1 )
				oShape.Invalidate();
		}

		/// <summary>
		/// Builds one line per field (caption, tab, value), each ending with a carriage return
		/// only, and puts the text on the clipboard. Captions are read from the left panel, so in
		/// the one-column layout, where that panel is empty, nothing is copied. A DateTimePicker
		/// contributes only the tab.
		/// </summary>
		public void CopyToClipboard()
		{
			int i;
			Control ctrl;
			StringBuilder sb;
			object obj;

			if ( oPanelLeft.Controls.Count <= 1 )
				return;

			sb = new StringBuilder();
			try
			{
				for ( i = 1; i <= oPanelLeft.Controls.Count - 1; i++ )
				{
					sb.Append( ( oPanelLeft.Controls[i] as Label ).Text );
					sb.Append( '\t' );

					ctrl = oPanelRight.Controls[i];

					if ( ctrl is TextBox )
						sb.Append( ( ctrl as TextBox ).Text );
					else if ( ctrl is ComboBox )
						sb.Append( ( ctrl as ComboBox ).Text );
					else if ( ctrl is CheckBox )
					{
						if ( ( ctrl as CheckBox ).Checked )
							sb.Append( '1' );
						else
							sb.Append( '0' );
					}

					sb.Append( '\r' );
				}

				Clipboard.SetText( sb.ToString() );
			}
			finally
			{
				// The builder is handed to FreeObject in finally, so this also happens when
				// SetText throws.
				obj = sb;
				LorlaRel.RTL.__Global.FreeObject( ref obj );
			}
		}
	}
}
#pragma warning restore 1591
