/*
 * Provides an owner-drawn Windows Forms drop-down for picking a size value. Each fill method
 * clears the list, adds preset point or metre entries, then appends helper entries at the bottom
 * for a custom size, optionally a size by field, and in Fill optionally a size by renderer. Each
 * helper is counted in injected, so later inserts land above the helpers. Choosing a helper raises
 * SelectedValueChanged, which runs doShow to open a modal dialog and insert its result as a new
 * item; fset_Value selects a matching item or inserts one the same way. doCreate has to run before
 * any fill method, because all of them cast and use the control it creates.
 */
using System;

#pragma warning disable 1591

namespace Internal
{
  using LorlaRel.RENNORIX;
  using LorlaRel.RENNORIX.PVL;


  /// <summary>
  /// Items are plain strings whose $01-separated segments carry a prefix, a display text and a
  /// stored value; presets come first and helper entries are kept at the end of the list.
  /// </summary>
  internal class DRAROVEL_PvlSizeComboBox : DRAROVEL_PvlComboBox, LorlaRel.RENNORIX.PVL.IGIS_PvlSizeComboBox
  {
    
	/// <summary>
	/// Creates the native control and wires its events; every other method casts oControl back to
	/// ComboBox, so they rely on this having run.
	/// </summary>
	protected internal override void doCreate ( 
	  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context
	)
	{
		oControl = new System.Windows.Forms.ComboBox();
		(oControl as System.Windows.Forms.ComboBox).IntegralHeight = false;
		(oControl as System.Windows.Forms.ComboBox).DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		(oControl as System.Windows.Forms.ComboBox).DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		(oControl as System.Windows.Forms.ComboBox).MaxDropDownItems = 5;
		(oControl as System.Windows.Forms.ComboBox).DrawItem += new System.Windows.Forms.DrawItemEventHandler(proc_Draw);
		(oControl as System.Windows.Forms.ComboBox).SelectedValueChanged += new System.EventHandler(proc_SelectedValueChanged);
		(oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
	}

	/// <summary>
	/// Runs on each selection change; when the current value is one of the helper values CUSTOM or
	/// FIELD it opens the matching dialog, turns an OK result into a new item above the helpers,
	/// selects it, and then calls the base implementation.
	/// </summary>
	protected internal override void doShow(
	  object _sender
	)
	{
		// Stays null unless a dialog is confirmed with OK; a cancelled dialog leaves it unset.
		System.String val = null;

	  // FIELD is the stored value of the by-field helper added by Fill and FillRealWorldUnits.
	  if ((System.String)(fget_Value()) == (System.String)("FIELD"))  {
		DRAROVEL_ControlFieldFactor frmf = new DRAROVEL_ControlFieldFactor(oContext.NativeParent);
		// The by-field dialog needs at least one field to offer, so a null or empty field list
		// raises an error instead of opening it.
		if ((fields == null) || (fields.Count == 0))
		  throw new EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrcna(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FIELDFACTOR_NOFIELDS), "", 0);
		frmf.FillFields(fields);
		// FillRealWorldUnits sets this flag, so a metre list offers measure units here while the
		// point lists offer size units.
		if (isRealWorldUnits)
		  frmf.FillUnits(DRAROVEL_FieldFactorUnitsType.Measure);
		else
		  frmf.FillUnits(DRAROVEL_FieldFactorUnitsType.Size);
		frmf
		  .Execute
			(
			  delegate(DRAROVEL_PvlModalResult _modal_result)
			  {
					if (_modal_result != DRAROVEL_PvlModalResult.OK)
				  return;
			
					// Builds the value from the chosen field, the factor text and the unit text
					// shown in the dialog.
					val = LorlaRel.RENNORIX.__Global.ConstructNumberAsText(frmf.cmbFields.Text, frmf.spnFactor.Text, frmf.cmbUnits.Text);
			  }
			);
	  }
	  else if ((System.String)(fget_Value()) == (System.String)("CUSTOM"))  {
		// CUSTOM is the value of the custom helper that every fill method appends.
		DRAROVEL_ControlSizeForm frms = new DRAROVEL_ControlSizeForm(oContext.NativeParent);
		frms.FillUnits(false);
		frms
		  .Execute
			(
			  delegate(DRAROVEL_PvlModalResult _modal_result)
			  {
					if (_modal_result != DRAROVEL_PvlModalResult.OK)
				  return;
			
					// The size form yields either a rotation or a size; either way the result is
					// the kind, a colon, the factor, a space and the unit.
					if ( frms.isRotation )
					val = "ANGLE:" + frms.spnFactor.Text + " " + frms.cmbUnits.Text;
			else
					val = "SIZE:" + frms.spnFactor.Text + " " + frms.cmbUnits.Text;
			  }
			);
	  };

  System.String v = null, p = null, i = null;
  // Splits the dialog result into kind v, parameter p and remaining part i; only the kind decides
  // how the new item is encoded.
  LorlaRel.RENNORIX.__Global.SplitParamAsText(val, ref v, ref p, ref i);
  // Each known kind gets its own code for proc_Draw; SIZE and FIELD results use the Lru position
  // and RENDERER uses Top.
  if (v == "SIZE") {
    val = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 's', DRAROVEL_PvlComboBoxHelperPosition.Lru, p, val);
  } else if (v == "RENDERER") {
    val = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Top, p, val);
  } else if (v == "FIELD") {
    val = LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem(false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, p, val);
  } else {
    // Any other kind leaves val empty, so nothing is inserted and the selection stays on the
    // helper.
    val = "";
  };

  // Inserting at Count - injected puts the item just above the helpers. Example: six presets plus
  // three helpers give nine items and injected 3; the item goes to index 6, Count becomes 10, and
  // 10 - 1 - 3 selects index 6, the new item. Setting SelectedIndex raises SelectedValueChanged
  // again, which re-enters doShow.
  if (!LorlaRel.RTL.__Global.IsStringEmpty(val)) {
    (oControl as System.Windows.Forms.ComboBox).Items.Insert(
      (oControl as System.Windows.Forms.ComboBox).Items.Count - injected,
      val
    );
    (oControl as System.Windows.Forms.ComboBox).SelectedIndex =
      (oControl as System.Windows.Forms.ComboBox).Items.Count-1-injected;
  };
  
  // The base step runs on every call, whether or not a dialog was shown.
  base.doShow(_sender);
	}

	/// <summary>
	/// Passes oParent on to doShow, not the sender of the event.
	/// </summary>
	protected internal void proc_SelectedValueChanged(Object _sender, EventArgs _e)
	{
		doShow(oParent);
	}

	/// <summary>
	/// Paints one list item by decoding its string and choosing a short label by its code, so the
	/// raw encoded value is never drawn.
	/// </summary>
	protected internal void proc_Draw(object _sender, System.Windows.Forms.DrawItemEventArgs _e)
	{
		System.Windows.Forms.ComboBox control = oControl as System.Windows.Forms.ComboBox;
		System.String[] lines;
		System.String prefix, desc, val;
		System.String Sv = null, Sp = null, Si = null;

		// Index -1 means there is no item to paint, so there is nothing to decode.
		if (_e.Index == -1) return;

		// Each item must hold at least three $01-separated segments (prefix, display text, value);
		// with fewer, the index reads below throw.
		lines = control.Items[_e.Index].ToString().Split(new String[] { "$01" }, StringSplitOptions.None);
    // The first character of the first segment is skipped, so prefix[0] below is its second
    // character, which the switch compares with the codes the fill methods pass in.
    prefix = lines[0].Substring(1);
		desc   = lines[1];
    val    = lines[2];
    // The whole item string is also split as a parameter, giving Sp and Si for the field and size
    // labels.
    LorlaRel.RENNORIX.__Global.SplitParamAsText( control.Items[_e.Index].ToString(), ref Sv, ref Sp, ref Si );

   	System.Drawing.StringFormat style = new System.Drawing.StringFormat();
		// Right-to-left controls get far alignment, so the label starts on the reading side.
		if (control.RightToLeft == System.Windows.Forms.RightToLeft.Yes)
		  style.Alignment = System.Drawing.StringAlignment.Far;
		else
				style.Alignment = System.Drawing.StringAlignment.Near;

		  // The background is filled first with the colour supplied by the event, so selected
		  // items show their highlight.
		  _e.Graphics.FillRectangle
			  (
				new System.Drawing.SolidBrush(_e.BackColor),
				_e.Bounds
			  );

		  System.String s;
		  switch (prefix[0])
		  {
			// Field items show Sp and Si joined by " * ".
			case 'f':
			  s = Sp + " * " + Si;
			  break;
			// Renderer items and the custom and by-field helpers show their display text.
			case 'r':
			  s = desc;
			  break;
			case 'C':
			  s = desc;
			  break;
			// Size items and any other code show Sp, falling back to the display text when Sp is
			// empty.
			default:
		    if ( LorlaRel.RTL.__Global.IsStringEmpty (  Sp ) )
					s = desc;
				else
					s = Sp;
			  break;
		  };

		  // The text rectangle is inset by 2 pixels on the left and right and 1 pixel at the top
		  // and bottom.
		  _e.Graphics.DrawString(
			s,
			_e.Font,
			new System.Drawing.SolidBrush( _e.ForeColor ),
			new System.Drawing.RectangleF(_e.Bounds.Left + 2, _e.Bounds.Top + 1, _e.Bounds.Width - 4, _e.Bounds.Height - 2),
			style
		  );
		// The tooltip is reset on every item paint and shows the current value, not the item being
		// painted.
		toolTip.SetToolTip(
			(oControl as System.Windows.Forms.ComboBox),
			(System.String)(fget_Value())
		);
	}

	/// <summary>
	/// Selects the item matching an encoded value, or adds it above the helpers when no item
	/// matches.
	/// </summary>
	protected internal override void fset_Value(
	  System.String _value
	)
	{
    System.String t = null, p = null, i = null;
    System.String val = null;
			try
			{
			  // Any exception while splitting or encoding is caught and treated as no value, so a
			  // value that fails to parse changes nothing.
			  LorlaRel.RENNORIX.__Global.SplitParamAsText( _value, ref t, ref p, ref i );
			  // Each kind gets its own code; here SIZE values use the Lru position, while the
			  // presets in the fill methods use Top.
			  if ( t == "RENDERER" )
				val =  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Top, p, _value )  ;
			  else if ( t == "FIELD" )
				val =  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, p, _value )  ;
			  else if ( t == "SIZE" )
				val =  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Lru, p, _value)  ;
			}
			catch (Exception)
			{
				val = "";
			}
		
		if ( !LorlaRel.RTL.__Global.IsStringEmpty( val ) )
		{ 
		  System.String item;
		  // The third segment, the stored value, is the key used to look for an existing item.
		  String s2 = val.Split(new String[] { "$01" }, StringSplitOptions.None)[2];
		  int i0;
		  bool _found = false;
		  for( i0 = 0; i0 <= (oControl as System.Windows.Forms.ComboBox).Items.Count- 1; i0++ )
		  {
			  item = (oControl as System.Windows.Forms.ComboBox).Items[i0].ToString();
		   // The match is by substring on the whole item string, and the first item containing the
		   // key wins.
		   if ( item.Contains(s2) )
			{
					_found = true;
					break;
			}
		  }
		  // i0 points at the matching item only when the loop broke early.
		  if (_found)
				(oControl as System.Windows.Forms.ComboBox).SelectedIndex = i0;
		  else
			{
		(oControl as System.Windows.Forms.ComboBox).Items.Insert(
			(oControl as System.Windows.Forms.ComboBox).Items.Count - injected,
			val
		  );
		(oControl as System.Windows.Forms.ComboBox).SelectedIndex =
		  (oControl as System.Windows.Forms.ComboBox).Items.Count - 1 - injected;
			}
		}
	}

	/// <summary>
	/// Rebuilds the list with point presets: 8 to 32 pt when _sizeAsSize is set, HAIR to 10 pt when
	/// only _sizeAsLine is set, otherwise 0 to 5 pt; helper entries follow, and index 0 is selected
	/// at the end.
	/// </summary>
	public void Fill(
	  bool _sizeAsSize,
	  bool _sizeAsLine,
	  bool _placement,
    bool _renderer
	)
	{
		// Resets the state doShow reads: point units for the field dialog, and a helper count of
		// zero because Items.Clear removes the old helpers.
		isRealWorldUnits = false;
		injected = 0;
		(oControl as System.Windows.Forms.ComboBox).BeginUpdate();
		(oControl as System.Windows.Forms.ComboBox).Items.Clear();
		// _sizeAsSize takes precedence; _sizeAsLine is only checked when _sizeAsSize is false.
		if ( _sizeAsSize )
		{
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "8 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "8pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "10 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "10pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "12 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "12pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "16 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "16pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "24 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "24pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "32 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "32pt", "" ) )
			);
		}
		else if ( _sizeAsLine )
		{
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "HAIR",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "HAIR", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "1 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "1pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "2 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "2pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "4 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "4pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "6 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "6pt", "" ) )
			);
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "10 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "10pt", "" ) )
			);
		}
		else
		{
			(oControl as System.Windows.Forms.ComboBox).Items.Add(
				LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "0 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "0pt", "" ) )
			);
			// The list was cleared and holds only the 0 pt entry here, so the count is 1 and the
			// five further sizes are added.
			if ( (oControl as System.Windows.Forms.ComboBox).Items.Count == 1 )
			{
				(oControl as System.Windows.Forms.ComboBox).Items.Add(
					LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "1 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "1pt", "" ) )
				);
				(oControl as System.Windows.Forms.ComboBox).Items.Add(
					LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "2 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "2pt", "" ) )
				);
				(oControl as System.Windows.Forms.ComboBox).Items.Add(
					LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "3 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "3pt", "" ) )
				);
				(oControl as System.Windows.Forms.ComboBox).Items.Add(
					LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "4 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "4pt", "" ) )
				);
				(oControl as System.Windows.Forms.ComboBox).Items.Add(
					LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "5 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "5pt", "" ) )
				);
			};
		};

		// Helpers are appended after all presets so that inserts at Count - injected stay above
		// them; the order is renderer, then custom, then by-field.
		if ( _renderer )
		{
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYRENDERER,  "RENDERER"   )
		);
			// injected counts the helper entries added by the current fill; each fill method
			// resets it first.
			injected++;
		};

    (oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM" )
		);
		// The custom helper is added on every call, so injected is at least 1 after Fill.
		injected++;
		if ( _placement )
		{
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD" )
		);
			// With both _renderer and _placement set, injected ends at 3.
			injected++;
		};

		(oControl as System.Windows.Forms.ComboBox).SelectedIndex = 0;
		(oControl as System.Windows.Forms.ComboBox).EndUpdate();
	}

	/// <summary>
	/// Fills four aggregation sizes from 20 to 80 pt plus only the custom helper, so injected ends
	/// at 1; the parameter text passed here keeps the space, as in "20 pt".
	/// </summary>
	public void FillAggregation()
	{
		isRealWorldUnits = false;
		injected = 0;
		(oControl as System.Windows.Forms.ComboBox).BeginUpdate();
		(oControl as System.Windows.Forms.ComboBox).Items.Clear();
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "20 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "20 pt", "" ) )
		);
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "40 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "40 pt", "" ) )
		);
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "60 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "60 pt", "" ) )
		);
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
			LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "80 pt",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "80 pt", "" ) )
		);

		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
		    LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM" )
		);
		injected++;

		(oControl as System.Windows.Forms.ComboBox).SelectedIndex = 0;
		(oControl as System.Windows.Forms.ComboBox).EndUpdate();
	}

  /// <summary>
  /// Fills a metre list with a single 0 m preset and the custom helper, plus the by-field helper
  /// when _field is set, so injected ends at 1 or 2.
  /// </summary>
  public void FillRealWorldUnits(bool _field)
	{
	  // Makes the by-field dialog in doShow offer measure units for this list.
	  isRealWorldUnits = true;
	  injected = 0;
		(oControl as System.Windows.Forms.ComboBox).BeginUpdate();
		(oControl as System.Windows.Forms.ComboBox).Items.Clear();
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top, "0 m",  LorlaRel.RENNORIX.__Global.ConstructParamAsText( "SIZE", "0m", "" ) )
		);
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM" )
		);
		injected++;
		if (_field)
		{
		(oControl as System.Windows.Forms.ComboBox).Items.Add(
		  LorlaRel.RENNORIX.PVL.__Global.PrepareComboBoxItem( true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom, LorlaRel.RENNORIX.__Global.GIS_RS_GENERAL_BYFIELD + "...", "FIELD" )
		);
		  injected++;
		};

		(oControl as System.Windows.Forms.ComboBox).SelectedIndex = 0;
		(oControl as System.Windows.Forms.ComboBox).EndUpdate();
	}

	public override void SetFocus()
	{
		(oControl as System.Windows.Forms.ComboBox).Focus();
	}

	#region Interface

	/// <summary>
	/// Returns the shared MetaClass instance that describes this control type.
	/// </summary>
	public override DRAROVEL_PvlControl.MetaClass GetMetaClass()
	{
	  return  MetaClass.Instance;
	}
	#endregion


	#region Fields

	/// <summary>
	/// True only after FillRealWorldUnits; Fill and FillAggregation set it to false, and doShow
	/// reads it to choose the unit list.
	/// </summary>
	private bool isRealWorldUnits;
	#endregion 


	#region Constructors

	/// <summary>
	/// The constructor adds nothing beyond the base setup.
	/// </summary>
	public DRAROVEL_PvlSizeComboBox(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext ctx, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
	 : base(ctx, _parent)
	{
	   }
	#endregion

	#region MetaClass

	/// <summary>
	/// Type descriptor that lets other code get this control's type and create instances through a
	/// shared object.
	/// </summary>
	public new class MetaClass : DRAROVEL_PvlComboBox.MetaClass
	{

	  /// <summary>
	  /// One shared instance, returned by GetMetaClass.
	  /// </summary>
	  public static readonly MetaClass Instance = new MetaClass();


	  protected internal MetaClass()
		: base()
	  {
	  }


	  public override System.Type ActualType()
	  {
		return typeof( DRAROVEL_PvlSizeComboBox );
	  }

	  /// <summary>
	  /// Factory called through the descriptor; it builds a new control for the given context and
	  /// parent.
	  /// </summary>
	  public override Object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
	  {
		return new DRAROVEL_PvlSizeComboBox( _context, _parent );
	  }
	}
	#endregion
  }
}
