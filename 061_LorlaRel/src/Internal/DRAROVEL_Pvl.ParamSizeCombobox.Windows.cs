/*
 * Provides a Windows Forms drop-down for choosing a size parameter, showing preset sizes followed
 * by action items for "by renderer", "custom" and "by field". The Fill methods rebuild the list
 * and count the trailing action items in FItemIndex. Picking an item raises SelectedValueChanged,
 * which runs doValueChange; for the custom and field actions it opens a dialog and turns a
 * confirmed result into a new item. fset_Value and doValueChange insert new entries just above the
 * action items and select them. Every row is painted by onDrawItem, which splits the stored item
 * string to choose the text shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;
using RennorixGlobal = LorlaRel.RENNORIX.__Global;
using Container = System.Windows.Forms.Control.ControlCollection;

namespace Internal
{
	/// <summary>
	/// Class responsible for sizes combo box.
	/// </summary>
	internal class PvlParamSizeComboBox : DRAROVEL_PvlCustomComboBoxWinForms, IGIS_PvlSizeComboBox
	{
		/// <summary>
		/// Only passes context and parent to the base; the native ComboBox is built later in
		/// doCreate, so oControl is not usable before that runs.
		/// </summary>
		public PvlParamSizeComboBox( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
			: base( _context, _parent )
		{
		}

		/// <summary>
		/// DropDownList stops free typing, so values enter only as items. OwnerDrawFixed hands
		/// every row to onDrawItem at one height, which fset_Height sets. The native parent is
		/// attached last, after the handlers are wired.
		/// </summary>
		protected internal override void doCreate( DRAROVEL_PvlContext a )
		{
			oControl = new ComboBox(  ) ;
			( ( ComboBox )oControl ).IntegralHeight = false ;
			( ( ComboBox )oControl ).DropDownStyle = ComboBoxStyle.DropDownList ;
			( ( ComboBox )oControl ).DrawMode = DrawMode.OwnerDrawFixed ;
			( ( ComboBox )oControl ).MaxDropDownItems = 5 ;
			( ( ComboBox )oControl ).DrawItem += new DrawItemEventHandler( onDrawItem ) ;
			( ( ComboBox )oControl ).SelectedValueChanged += new EventHandler( onSelectionChanged ) ;
			( oControl as Control ).Parent = a.NativeParent as Control ;
		}

		/// <summary>
		/// Forwards the change with the owning oParent, not the native control, as the sender that
		/// base.doValueChange receives.
		/// </summary>
		protected internal void onSelectionChanged( Object _sender, EventArgs _e )
		{
			doValueChange( ( Object )this.oParent ) ;
		}

		/// <summary>
		/// Reacts to a new selection. The custom and field action items open a dialog, and a
		/// confirmed dialog yields a parameter string that is wrapped as a list item and inserted.
		/// Any other selection only reaches the base call.
		/// </summary>
		protected internal override void doValueChange( Object _sender )
		{
			string val ;
			string header = null, desc = null, p = null ;
			DRAROVEL_ControlFieldFactor frmf ;
			DRAROVEL_ControlSizeForm frms ;

			// val stays null unless a dialog callback receives an OK result, so a cancelled dialog
			// leaves nothing to insert.
			val = null ;
			if ( fget_Value(  ) == "FIELD" )
			{
				// The field-factor dialog is created before the field check below, so an empty
				// field list throws after construction but before the dialog is shown.
				frmf = new DRAROVEL_ControlFieldFactor( oContext.NativeParent ) ;
				if ( FFields == null || FFields.Count == 0 )
					throw new LorlaRel.RENNORIX.EGIS_Exception( RennorixGlobal._rsrcna( RennorixGlobal.GIS_RS_ERR_FIELDFACTOR_NOFIELDS ), "", 0 ) ;

				// The dialog's field list and its size units are loaded before Execute so the user
				// can pick from them.
				frmf.FillFields( FFields ) ;
				frmf.FillUnits( DRAROVEL_FieldFactorUnitsType.Size ) ;

				// The callback receives the modal result; any result other than OK returns without
				// touching val.
				frmf.		Execute    ( (_modal_result) =>
				{
					if ( _modal_result != DRAROVEL_PvlModalResult.OK )
						return ;
					// Joins the chosen field name, factor text and unit text into one parameter
					// string through ConstructNumberAsText.
					val = RennorixGlobal.ConstructNumberAsText( frmf.cmbFields.Text,
																									frmf.spnFactor.Text,
																									frmf.cmbUnits.Text ) ;
				} ) ;
			}
			else if ( fget_Value(  ) == "CUSTOM" )
			{
				// FillUnits receives false here; its meaning lies inside the size form.
				frms = new DRAROVEL_ControlSizeForm( oContext.NativeParent ) ;
				frms.FillUnits( false ) ;

				frms.		Execute    ( (_modal_result) =>
				{
					if ( _modal_result != DRAROVEL_PvlModalResult.OK )
						return ;
					// The form's rotation flag picks the header, giving "ANGLE:<factor> <unit>" or
					// "SIZE:<factor> <unit>", for example "SIZE:5 pt".
					if ( frms.isRotation )
						val = "ANGLE:" + frms.spnFactor.Text + " " +
								frms.cmbUnits.Text ;
					else
						val = "SIZE:" + frms.spnFactor.Text + " " +
								frms.cmbUnits.Text ;
				} ) ;
			}

			// Splits the new parameter into header, description and remaining part; only the
			// header and description are used below.
			RennorixGlobal.SplitParamAsText( val, ref header, ref desc, ref p ) ;
			// The header selects the item letter and list position: SIZE gives 's' with Lru,
			// RENDERER gives 'r' with Top, FIELD gives 'f' with Lru. Any other header, ANGLE
			// included, leaves val empty, so nothing is inserted.
			if ( header == "SIZE" )
				val = __Global.PrepareComboBoxItem(
							false, 's', DRAROVEL_PvlComboBoxHelperPosition.Lru, desc, val
						) ;
			else if ( header == "RENDERER" )
				val = __Global.PrepareComboBoxItem(
							false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Top, desc, val
						) ;
			else if ( header == "FIELD" )
				val = __Global.PrepareComboBoxItem(
						false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, desc, val
					) ;
			else
				val = "" ;

			// The new entry goes in just ahead of the trailing action items, which FItemIndex counts,
			// and becomes the selection. With six presets plus renderer, custom and field items
			// (FItemIndex = 3, Count = 9), it is inserted at index 6, Count becomes 10, and 10 - 1 - 3 =
			// 6 selects it.
			if ( !String.IsNullOrEmpty( val ) )
			{
				( ( ComboBox )oControl ).Items.Insert( ( ( ComboBox )oControl ).Items.Count - FItemIndex, val ) ;
				( ( ComboBox )oControl ).SelectedIndex = ( ( ComboBox )oControl ).Items.Count - 1 - FItemIndex ;
			}

			// The base handler runs on every path, including cancelled dialogs and plain preset
			// picks.
			base.doValueChange( _sender ) ;
		}

		/// <summary>
		/// Paints one row. The stored item text is split into fields: the type letter, taken from
		/// the first field after its first character, decides whether the row shows the raw
		/// parameter or text derived from it.
		/// </summary>
		protected internal void onDrawItem ( Object _sender, DrawItemEventArgs _e )
		{
			string[] vals ;
			string type, val, val2 ;
			StringFormat sf ;
			string dd2 = null, dummy1 = null, dummy2 = null ;

			// An index of -1 comes with no item to draw; returning here avoids Items[-1].
			if ( _e.Index == -1 )
				return ;

			// Splits on the separator character 124. At least three fields are required, or
			// vals[2] throws.
			vals = ( ( ComboBox )oControl ).Items[ _e.Index ].ToString(  ).Split( ( char )124 ) ;

			type = vals[0].Substring( 1 ) ;
			val = vals[1] ;
			val2 = vals[2] ;

			sf = new StringFormat(  ) ;
			// Right-to-left controls align the text to the far edge so it starts from the reading
			// side.
			if ( ( ( ComboBox )oControl ).RightToLeft == RightToLeft.Yes )
				sf.Alignment = StringAlignment.Far ;
			else
				sf.Alignment = StringAlignment.Near ;

			var g = _e.Graphics ;
			// Fills the row with the event's BackColor first, which carries the highlight when the
			// row is selected, so the old text is cleared.
			g.FillRectangle( new SolidBrush( _e.BackColor ), _e.Bounds ) ;
			// dd2 is reused here as the header output; the switch below overwrites it in every
			// case.
			RennorixGlobal.SplitParamAsText( val, ref dd2, ref dummy1, ref dummy2 ) ;

			switch( type )
			{
				// Field items show description and remaining part joined by " * ", such as a field
				// name times its factor.
				case "f":
					dd2 = dummy1 + " * " + dummy2 ;
					break ;
				// Renderer and action items show the second field unchanged.
				case "r" :
				case "C" :
					dd2 = val ;
					break ;
				// Size items show the description when one was parsed, otherwise the raw second
				// field.
				default :
					if ( !String.IsNullOrEmpty( dummy1 ) )
						dd2 = dummy1 ;
					else
						dd2 = val ;
					break ;
			}
			// The text rectangle is inset by 2 pixels on the left and right and 1 pixel on the top
			// and bottom.
			g.DrawString( dd2, _e.Font, new SolidBrush( _e.ForeColor ),
						  new RectangleF( _e.Bounds.Left + 2, _e.Bounds.Top + 1,
								  _e.Bounds.Width - 4, _e.Bounds.Height - 2),
						  sf ) ;
		}

		/// <summary>
		/// Adds an externally set parameter as a new list item above the action items and selects
		/// it. A header other than RENDERER, FIELD or SIZE leaves item null, so the list is left
		/// unchanged.
		/// </summary>
		protected internal override void fset_Value( string a )
		{
			string header = null, desc = null, p = null ;
			string item = null ;

			try
			{
				// Unlike doValueChange, RENDERER comes first here and is given position Top.
				RennorixGlobal.SplitParamAsText( a, ref header, ref desc, ref p ) ;
				if ( header == "RENDERER" )
					item = __Global.PrepareComboBoxItem(
							false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Top, desc, a
						) ;
				else if ( header == "FIELD" )
					item = __Global.PrepareComboBoxItem(
						false, 'f', DRAROVEL_PvlComboBoxHelperPosition.Lru, desc, a
					) ;
				else if ( header == "SIZE" )
					item = __Global.PrepareComboBoxItem(
							false, 's', DRAROVEL_PvlComboBoxHelperPosition.Lru, desc, a
						) ;
			}
			catch( Exception  )
			{
				// Any exception from splitting or building the item is swallowed, leaving an empty
				// item, so a malformed value changes nothing.
				item = "" ;
			}

			// This uses the same placement as in doValueChange: the value goes ahead of the FItemIndex trailing
			// action items and is then selected.
			if ( !String.IsNullOrEmpty( item ) )
			{
				( ( ComboBox )oControl ).Items.Insert( ( ( ComboBox )oControl ).Items.Count - FItemIndex, item ) ;
				( ( ComboBox )oControl ).SelectedIndex = ( ( ComboBox )oControl ).Items.Count - 1 - FItemIndex ;
			}
		}

		/// <summary>
		/// The base height is always applied. Only a positive value reaches ItemHeight, which
		/// governs every owner-drawn row.
		/// </summary>
		protected internal override void fset_Height( int a )
		{
			base.fset_Height( a );

			if ( a > 0 )
				( ( ComboBox )oControl ).ItemHeight = a ;
		}

		/// <summary>
		/// Fill a list of sizes with default items.
		/// </summary>
		/// <param name="_text">
		/// text
		/// </param>
		/// <param name="_vector">
		/// if true a vector sizes is meant otherwise point table items
		/// </param>
		/// <param name="_field">
		/// if true add 'By field' option
		/// </param>
		/// <param name="_renderer">
		/// if true add 'By renderer' option
		/// </param>
		public void Fill( bool _text, bool _vector, bool _field, bool _renderer )
		{
			( ( ComboBox )oControl ).Items.Clear(  ) ;
			// FItemIndex is reset with the list so it counts only the action items added in this
			// call.
			FItemIndex = 0 ;
			( ( ComboBox )oControl ).BeginUpdate(  ) ;
			// Text presets take precedence: when _text is true, _vector is ignored.
			if ( _text )
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "8 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "8pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "10 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "10pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "12 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "12pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "16 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "16pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "24 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "24pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "32 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "32pt", "" )
										   ) ) ;
			}
			else if ( _vector )
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "HAIR", RennorixGlobal.ConstructParamAsText( "SIZE", "HAIR", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "1 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "1pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "2 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "2pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "4 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "4pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "6 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "6pt", "" )
										   ) ) ;
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "10 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "10pt", "" )
										   ) ) ;
			}
			else
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
										false, 's',DRAROVEL_PvlComboBoxHelperPosition.Top,
										"0 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "0pt", "" )
									  ) ) ;
				// The list was cleared above and holds only the "0 pt" item here, so the count is
				// 1 and the five remaining presets are added.
				if ( ( ( ComboBox )oControl ).Items.Count == 1 )
				{
					( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "1 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "1pt", "" )
										   ) ) ;
					( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "2 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "2pt", "" )
										   ) ) ;
					( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "3 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "3pt", "" )
										   ) ) ;
					( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "4 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "4pt", "" )
										   ) ) ;
					( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											 false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
											 "5 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "5pt", "" )
										   ) ) ;
				}
			}

			// With both renderer and field enabled FItemIndex ends at 3; with neither it ends at 1
			// for the custom item alone.
			if ( _renderer )
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											false, 'r', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
											RennorixGlobal.GIS_RS_GENERAL_BYRENDERER, "RENDERER"
										  ) ) ;
				// FItemIndex counts the fixed items at the bottom of the list; doValueChange and fset_Value use
				// it to insert new values above them.
				FItemIndex++;
			}
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
											RennorixGlobal.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"
										  ) ) ;
			// The custom action item is always present, so FItemIndex is at least 1 after Fill.
			FItemIndex++;
			// The by-field entry sits last, so it is the bottom action item.
			if ( _field )
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
											true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
											RennorixGlobal.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"
										  ) ) ;
				// Selecting index 0 afterwards chooses the first preset; changing the index raises
				// SelectedValueChanged and so runs doValueChange.
				FItemIndex++;
			}
			( ( ComboBox )oControl ).SelectedIndex = 0 ;
			( ( ComboBox )oControl ).EndUpdate(  ) ;
		}

		/// <summary>
		/// Fill a list of aggregation sizes with default items.
		/// </summary>
		public void FillAggregation(  )
		{
			( ( ComboBox )oControl ).Items.Clear(  ) ;
			// The aggregation list has four presets, with a space inside the size text ("20 pt"),
			// and the custom action item only, so FItemIndex ends at 1.
			FItemIndex = 0 ;
			( ( ComboBox )oControl ).BeginUpdate(  ) ;

			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
					"20 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "20 pt", "" )
				) ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
					"40 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "40 pt", "" )
				) ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
					"60 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "60 pt", "" )
				) ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
					"80 pt", RennorixGlobal.ConstructParamAsText( "SIZE", "80 pt", "" )
				) ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
					RennorixGlobal.GIS_RS_GENERAL_CUSTOM + "...", "CUSTOM"
				) ) ;
			// Counts the custom item so later inserts land above it, at index Count - 1.
			FItemIndex++;

			( ( ComboBox )oControl ).SelectedIndex = 0 ;
			( ( ComboBox )oControl ).EndUpdate(  ) ;
		}

		/// <summary>
		/// Fill a list of real world sizes with default items.
		/// </summary>
		/// <param name="_field">
		/// if true add 'By field' option
		/// </param>
		public void FillRealWorldUnits( bool _field)
		{
			( ( ComboBox )oControl ).Items.Clear(  ) ;
			// Real-world sizes start with a single "0 m" preset; the action items follow it.
			FItemIndex = 0 ;
			( ( ComboBox )oControl ).BeginUpdate(  ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					false, 's', DRAROVEL_PvlComboBoxHelperPosition.Top,
					"0 m", RennorixGlobal.ConstructParamAsText( "SIZE", "0m", "" )
				) ) ;
			( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
					true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
					RennorixGlobal.GIS_RS_GENERAL_CUSTOM + "...","CUSTOM"
				) ) ;
			// After the custom item FItemIndex is 1, so with no field option a new value is
			// inserted at index 1.
			FItemIndex++;

			// With the field option FItemIndex becomes 2 and new values go in between "0 m" and
			// the custom item.
			if ( _field )
			{
				( ( ComboBox )oControl ).Items.Add( __Global.PrepareComboBoxItem(
						true, 'C', DRAROVEL_PvlComboBoxHelperPosition.Bottom,
						RennorixGlobal.GIS_RS_GENERAL_BYFIELD + "...", "FIELD"
					) ) ;
				FItemIndex++;
			}
			( ( ComboBox )oControl ).SelectedIndex = 0 ;
			( ( ComboBox )oControl ).EndUpdate(  ) ;
		}

		/// <summary>
		/// Set focus.
		/// </summary>
		public override void SetFocus(  )
		{
			( ( ComboBox )oControl ).Focus();
		}

		/// <summary>
		/// Returns the shared MetaClass instance rather than creating a new one on each call.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass(  )
		{
			return MetaClass.Instance ;
		}

		public class MetaClass : DRAROVEL_PvlCustomComboBoxWinForms.MetaClass
		{
			/// <summary>
			/// Assigned once in the static constructor, so every caller gets the same instance.
			/// </summary>
			public static readonly MetaClass Instance ;

			/// <summary>
			/// Protected internal so outside code uses Instance, while derived meta classes can
			/// still call it.
			/// </summary>
			protected internal MetaClass(  )
			{
			}

			static MetaClass(  )
			{
				Instance = new MetaClass(  ) ;
			}

			public override Type ActualType(  )
			{
				return typeof( PvlParamSizeComboBox ) ;
			}

			/// <summary>
			/// Builds the control with the given context and parent; the native ComboBox appears
			/// only once doCreate runs.
			/// </summary>
			public override object @new( DRAROVEL_PvlContext _context, IGIS_PvlBase _parent )
			{
				return new PvlParamSizeComboBox( _context, _parent ) ;
			}
		}
}
}
