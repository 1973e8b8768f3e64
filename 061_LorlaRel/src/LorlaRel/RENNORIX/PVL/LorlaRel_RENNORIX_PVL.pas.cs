/*
 * Holds per-column and per-row settings for a PVL grid, and the validators that colour an edit
 * control according to whether its text passes. A column stores display and editing settings.
 * Setting its FieldType, FieldWidth or FieldDecimal rebuilds the column's format string and
 * validation regex through fixFormat, and several setters ask the owning grid to realign. A row
 * keeps one value per column, addressed from 1. For validation, a TValidatorControl wraps a
 * control and saves its original change and key handlers; a TValidator built on it installs its
 * own change handler, which revalidates, recolours the control and then calls the saved handler.
 * TTextValidator checks emptiness, whitespace and an optional method, while TValueValidator parses
 * a number, checks decimals and range, and filters keystrokes.
 */
namespace LorlaRel.RENNORIX.PVL
{
	using System;
	using System.Drawing.Drawing2D;
	using System.Drawing.Imaging;
	using System.Linq;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Forms;
	using Internal;

	using System.Text.RegularExpressions;

	using LorlaRel.RTL;

	
	/// <summary>
	/// Class containing information about single PVL grid column settings. Used as
	///  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGrid component property.
	/// </summary>
	public class DRAROVEL_PvlGridColumn : DRAROVEL_BaseObjectDisposable
	{
		/// <summary>
		/// Owning grid. Several setters call its RealignControl and the constructor reads its
		/// default column width, so it must be non-null when the column is built.
		/// </summary>
		internal DRAROVEL_PvlGrid fGrid ;

		/// <summary>
		/// No initial value is assigned, so the caption stays null until Caption is set.
		/// </summary>
		internal string fsCaption ;

		internal DRAROVEL_PvlGridCellAlignment fAlign ;

		internal bool fAllowNulls ;

		/// <summary>
		/// Changing this through FieldType resets format, regex, width and decimals, as traced in
		/// fset_FieldType.
		/// </summary>
		internal DRAROVEL_PvlGridColumnType fFieldType ;
		/// <summary>
		/// Zero means no length limit; for String columns a positive value becomes a length regex
		/// in fixFormat.
		/// </summary>
		internal int fFieldWidth ;

		internal int fFieldDecimal ;

		internal bool fReadOnly ;

		internal bool fVisible ;

		internal int fWidth ;

		internal bool fFitWidth ;

		/// <summary>
		/// Rebuilt by fixFormat whenever FieldWidth or FieldDecimal changes, so a string set
		/// through Format can be overwritten by a later width or decimal change.
		/// </summary>
		internal string fFormat ;

		/// <summary>
		/// Pattern tested by Validate; an empty string turns the check off.
		/// </summary>
		internal string fsRegex ;

		/// <summary>
		/// Owned by the column: created in the constructor and freed in doDestroy.
		/// </summary>
		internal TStringList fsEnums ;
		/// <summary>
		/// Optional editor handler exposed as CustomEditEvent; it is null until assigned.
		/// </summary>
		internal DRAROVEL_PvlEditEvent fsEditEvent;

		internal object fTag ;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_parent">
		/// parent control
		/// </param>
		public DRAROVEL_PvlGridColumn(DRAROVEL_PvlGrid _parent
        ) : base (
        )
        {
			// The defaults give a visible, editable, nullable, centred String column with no width
			// or decimal limit and no regex. Fields are assigned directly, so fixFormat does not
			// run and the grid is not realigned during construction.
			fGrid         = _parent ;


			fVisible      = true ;
			fReadOnly     = false ;
			fFitWidth    = false ;
			fAllowNulls   = true  ;

			fFieldType    = DRAROVEL_PvlGridColumnType.String ;
			fFieldWidth   = 0 ;
			fFieldDecimal = 0 ;

			fAlign        = DRAROVEL_PvlGridCellAlignment.Center ;

			fFormat       = "" ;
			fsRegex       = "" ;
			// The grid's default width is copied once; later changes to that default do not reach
			// columns that already exist.
			fWidth        = fGrid.DefaultColumnsWidth ;

			fsEnums        = new TStringList ()
                ;
        }

		/// <summary>
		/// The enum list is freed through an object variable because FreeObject takes a ref object;
		/// whatever FreeObject leaves in that variable is stored back before the base teardown
		/// runs.
		/// </summary>
		protected internal override void doDestroy(
        )
		{
			object obj = fsEnums ;
			LorlaRel.RTL.__Global.FreeObject ( ref obj ) ;
			fsEnums = (TStringList) obj ;

			base.doDestroy () ;
        }

		/// <summary>
		/// Internal use only.
		/// </summary>
		/// <returns>
		/// True if visible.
		/// </returns>
		protected internal bool fget_Visible(
        )
		{
			return fVisible ;
		}

		protected internal void fset_Visible(
		   bool _value
        )
		{
			fVisible = _value ;

			// Visible, ReadOnly, Caption, Width, FitWidth and Format each call RealignControl
			// right after storing the value; Align, Regex, AllowNulls and CustomEditEvent only
			// store it.
			fGrid.RealignControl();
		}

		protected internal bool fget_ReadOnly(
        )
		{
			return fReadOnly ;
		}

		protected internal void fset_ReadOnly(
		   bool _value
        )
		{
			fReadOnly = _value ;

			fGrid.RealignControl();
		}

		protected internal string fget_Caption(
        )
		{
			return fsCaption ;
		}

		protected internal void fset_Caption(
		   string _value
        )
		{
			fsCaption = _value ;

			fGrid.RealignControl();
		}

		protected internal DRAROVEL_PvlGridCellAlignment fget_Align(
        )
		{
			return fAlign ;
		}

		protected internal void fset_Align(
		   DRAROVEL_PvlGridCellAlignment _value
        )
		{
			fAlign = _value ;
		}

		protected internal DRAROVEL_PvlGridColumnType fget_FieldType(
        )
		{
			return fFieldType ;
		}

		protected internal void fset_FieldType(
		   DRAROVEL_PvlGridColumnType _value
        )
		{
			fFieldType = _value ;

			// For String, Integer and Float, the FieldWidth and FieldDecimal property setters
			// below run fixFormat, which replaces the format and regex assigned in the same case.
			// Example for Integer: FieldWidth = 10 runs fixFormat with the old decimals, then
			// FieldDecimal = 0 runs it again, ending with format "0" and regex "^[-+]?[0-9]*$".
			// For String the result is format "", regex "" and for Float format "g".
			switch ( fFieldType )
			{
				case DRAROVEL_PvlGridColumnType.String:
					   {
						   fFormat = String.Format ( "{0}", '$' )
                           ;
						   fsRegex  = "" ;
						   FieldWidth = 0 ;
						   FieldDecimal  = 0 ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Integer:
					   {
						   fFormat   = String.Format ( "{0}", 'n' )
                           ;
						   fsRegex    = "^[-+]?[0-9]*\\.?[0-9]*$" ;
						   FieldWidth = 10 ;
						   FieldDecimal  = 0 ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Float:
					   {
						   fFormat   = String.Format ( "{0}", 'g' )
                           ;
						   fsRegex    = "^[-+]?[0-9]*\\.?[0-9]*$" ;
						   FieldWidth = 0 ;
						   FieldDecimal  = 2 ;
						   break ;
					   }
				// Logical, Date, Guid and Text leave width and decimals unchanged and skip
				// fixFormat, so the format and regex written in their cases are final.
				case DRAROVEL_PvlGridColumnType.Logical:
					   {
						   fFormat  = "" ;
						   fsRegex = "" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Date:
					   {
						   fFormat = "yyyy/MM/dd" ;
						   fsRegex = "" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Guid:
					   {
						   fFormat = "" ;
						   // This pattern stays until a later FieldWidth or FieldDecimal change
						   // runs fixFormat, which clears it. Because the pattern has no anchors,
						   // IsMatch accepts any text that contains eight such characters in a
						   // row.
						   fsRegex = "([A-F]|[0-9]){8}" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Text:
					   {
						   fFormat = "" ;
						   fsRegex = "" ;
						   break ;
					   }
			}

		}

		protected internal int fget_FieldWidth(
        )
		{
			return fFieldWidth ;
		}

		protected internal void fset_FieldWidth(
		   int _value
        )
		{
			// Negative widths are clamped to 0 through Max, which for a String column means no
			// length regex.
			fFieldWidth = LorlaRel.RTL.__Global.Max ( 0, _value ) ;
			fixFormat();
		}

		protected internal int fget_FieldDecimal(
        )
		{
			return fFieldDecimal ;
		}

		protected internal void fset_FieldDecimal(
		   int _value
        )
		{
			// Stored without clamping; for Integer columns fixFormat treats zero and negative
			// values the same way.
			fFieldDecimal = _value ;

			fixFormat();
		}

		protected internal int fget_Width(
        )
		{
			return fWidth ;
		}

		protected internal void fset_Width(
		   int _value
        )
		{
			fWidth = _value ;

			fGrid.RealignControl();
		}

		protected internal bool fget_FitWidth(
        )
		{
			return fFitWidth ;
		}

		protected internal void fset_FitWidth(
		   bool _value
        )
		{
			fFitWidth = _value ;

			fGrid.RealignControl();
		}

		protected internal string fget_Format(
        )
		{
			return fFormat ;
		}

		protected internal void fset_Format(
		   string _value
        )
		{
			fFormat = _value ;

			fGrid.RealignControl();
		}

		protected internal string fget_Regex(
        )
		{
			return fsRegex ;
		}

		protected internal void fset_Regex(
		   string _value
        )
		{
			fsRegex = _value ;
		}

		protected internal TStringList fget_Enums(
        )
		{
			return fsEnums ;
		}

		protected internal DRAROVEL_PvlEditEvent fget_EditEvent(
        )
		{
			return fsEditEvent;
		}

		protected internal void fset_EditEvent(
		   DRAROVEL_PvlEditEvent _value
        )
		{
			fsEditEvent = _value ;
		}

		/// <summary>
		/// Rebuilds format and regex from the current type, width and decimals. It runs after width
		/// or decimal changes and does not realign the grid.
		/// </summary>
		internal void fixFormat (
        )
		{
			switch ( fFieldType )
			{
				case DRAROVEL_PvlGridColumnType.String:
					   {
						   fFieldDecimal = 0 ;
						   fFormat = "" ;
						   // Example: width 5 gives "^.{1,5}$" (the doubled braces are format
						   // escapes). With this, "abcdef" fails Validate, and empty text fails
						   // too unless AllowNulls is on.
						   if ( fFieldWidth > 0 )
							  fsRegex   = String.Format ( "^.{{1,{0}}}$", new Object[]
							  {
									fFieldWidth
							  }
							 ) ;
						 else
							  fsRegex = "" ;
						 break ;
					   }
				case DRAROVEL_PvlGridColumnType.Integer:
					   {
						   // Zero or negative decimals mean whole numbers only, with an optional
						   // sign.
						   if ( fFieldDecimal <= 0 )
						   {
							   fFormat   = String.Format ( "{0}", '0' )
                               ;
							   fsRegex    = "^[-+]?[0-9]*$" ;
						   } else
						   {
							   // Example: FieldDecimal 3 builds "0." plus three zeros, giving
							   // "0.000", and the regex then allows one optional decimal point.
							   fFormat   = "0." ;
							   for (int __iter_0 = 1 ; __iter_0 <= fFieldDecimal ; ++__iter_0 )
							   {
									fFormat   += "0" ;
							   }
							   fsRegex    = "^[-+]?[0-9]*\\.?[0-9]*$" ;
						   }
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Float:
					   {
						   // Float ignores width and decimals here and keeps the general format
						   // "g".
						   fFormat   = String.Format ( "{0}", 'g' )
                           ;
						   fsRegex    = "^[-+]?[0-9]*\\.?[0-9]*$" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Logical:
					   {
						   fFormat  = "" ;
						   fsRegex = "" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Date:
					   {
						   fFormat = "yyyy/MM/dd" ;
						   fsRegex = "" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Guid:
					   {
						   // Clears the Guid pattern that fset_FieldType assigned.
						   fFormat = "" ;
						   fsRegex = "" ;
						   break ;
					   }
				case DRAROVEL_PvlGridColumnType.Text:
					   {
						   fFormat = "" ;
						   fsRegex = "" ;
						   break ;
					   }
			}
		}

		/// <summary>
		/// Validate value against validate settings.
		/// </summary>
		/// <param name="_text">
		/// value to be validated.
		/// </param>
		/// <returns>
		/// True if valid.
		/// </returns>
		public bool Validate(
		   string _text
        )
		{
			Regex  regex;
			Boolean isvalid;

			isvalid = true ;
			// No regex means every value passes.
			if ( LorlaRel.RTL.__Global.IsStringEmpty (fsRegex ) )
			   return isvalid;

			// Empty text passes here only when nulls are allowed. Otherwise it is still matched
			// against the regex, so "^.{1,5}$" rejects it.
			if ( LorlaRel.RTL.__Global.IsStringEmpty (_text ) && AllowNulls )
			   return isvalid;

			// The pattern is compiled on every call. An invalid pattern, or an exception from
			// IsMatch, is caught and counts as a failed validation instead of escaping.
			try
			{
				regex   = new Regex(fsRegex)
                ;

				isvalid = regex.IsMatch ( _text ) ;
			 
		   } catch (Exception )
			{
				isvalid = false ;
			}

			return isvalid;
		}

		#region public properties

		/// <summary>
		/// Gets or sets if column is visible.
		/// </summary>
		public bool Visible
        {
			get { return fget_Visible (); }

			set { fset_Visible (value);
			}
        }

		/// <summary>
		/// Gets or sets if column is read only.
		/// </summary>
		public bool ReadOnly
        {
			get { return fget_ReadOnly (); }

			set { fset_ReadOnly (value);
			}
        }

		/// <summary>
		/// Gets or sets the column caption.
		/// </summary>
		public string Caption
        {
			get { return fget_Caption (); }

			set { fset_Caption (value);
			}
        }

		/// <summary>
		/// Gets or sets the alignment of column caption.
		/// </summary>
		public DRAROVEL_PvlGridCellAlignment Align
        {
			get { return fget_Align (); }

			set { fset_Align (value);
			}
        }

		/// <summary>
		/// Gets or sets value if field allows null or not.
		/// </summary>
		public bool AllowNulls
        {
			get { return fAllowNulls ; }

			set { fAllowNulls = value ;
			}
        }

		/// <summary>
		/// Gets or sets the type of field (type of content).
		/// </summary>
		public DRAROVEL_PvlGridColumnType FieldType
        {
			get { return fget_FieldType (); }

			set { fset_FieldType (value);
			}
        }

		/// <summary>
		/// Gets or sets the field width.
		/// </summary>
		/// <remarks>Fields with non zero value will produce a regex with length information.</remarks>
		public int FieldWidth
        {
			get { return fget_FieldWidth (); }

			set { fset_FieldWidth (value);
			}
        }

		/// <summary>
		/// Gets or sets the maximum number of digits in the fractional part.
		/// </summary>
		public int FieldDecimal
        {
			get { return fget_FieldDecimal (); }

			set { fset_FieldDecimal (value);
			}
        }

		/// <summary>
		/// Gets or sets the column width.
		/// </summary>
		public int Width
        {
			get { return fget_Width (); }

			set { fset_Width (value);
			}
        }

		/// <summary>
		/// Gets or sets if column width should be fit to the other resizable columns.
		/// </summary>
		public bool FitWidth
        {
			get { return fget_FitWidth (); }

			set { fset_FitWidth (value);
			}
        }

		/// <summary>
		/// Gets or sets the column format.
		/// </summary>
		public string Format
        {
			get { return fget_Format (); }

			set { fset_Format (value);
			}
        }

		/// <summary>
		/// Gets or sets the column regex. It is used to validate cell values.
		/// </summary>
		public string Regex
        {
			get { return fget_Regex (); }

			set { fset_Regex (value);
			}
        }

		/// <summary>
		/// Get an enum value define for display.
		/// </summary>
		public TStringList Enums
        {
			get { return fget_Enums (); }
        }

		/// <summary>
		/// Custom event for editor overriden destination drawing (OnGridEditCell).
		/// </summary>
		public DRAROVEL_PvlEditEvent CustomEditEvent
        {
            get { return fsEditEvent; }
            set { fsEditEvent = value; }
		}

		#endregion public properties
	}

	/// <summary>
	/// Class containing information about single PVL grid row. Used as 
	///  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGrid property.
	/// </summary>
	public class DRAROVEL_PvlGridRow : DRAROVEL_BaseObjectDisposable
	{
		/// <summary>
		/// Owning grid: read for the column count and the update counter, and asked to repaint.
		/// </summary>
		internal DRAROVEL_PvlGrid arGrid ;

		/// <summary>
		/// One slot per column, stored 0-based while the indexer is 1-based.
		/// </summary>
		internal object[] arColumns ;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_parent">
		/// parent control
		/// </param>
		public DRAROVEL_PvlGridRow(DRAROVEL_PvlGrid _parent
        ) : base (
        )
        {
			arGrid = _parent ;

			int CC = arGrid.ColumnsCount;
            // Array.Resize on the still-null field allocates CC null slots. The length is fixed
            // here, so columns added to the grid later have no slot in this row.
            System.Array.Resize(ref arColumns, CC);
		}

		protected internal override void doDestroy(
        )
		{
			base.doDestroy () ;
        }

		/// <summary>
		/// Get the value of column on given index.
		/// </summary>
		/// <param name="_index">
		/// column index in the row
		/// </param>
		/// <returns>
		/// Column value
		/// </returns>
		 [System.Runtime.CompilerServices.IndexerName("Column")]
		 public object this[int _index]
		 {
			get { return get_Object(_index); }
			set { set_Object(_index, value); }
		 }

		internal object get_Object(int _index)
		{
			object result;
			// Example: this[1] reads arColumns[0]; an index of 0, or above the column count at
			// construction, throws IndexOutOfRangeException.
			result = arColumns[_index - 1];
			return result;
		}

		 internal void set_Object(int _index, object _value)
		{
			// Writes the 0-based slot with the same bounds as get_Object.
			arColumns[_index - 1] = _value;
			// Repaint is triggered only outside an update block. While iUpdateCount is above zero,
			// callers rely on the grid to repaint when the block ends.
			if (arGrid.iUpdateCount <= 0)
				arGrid.InvalidateControl();
		}
	}
}

namespace Internal
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	abstract internal partial class TValidator<T> : LorlaRel.RENNORIX.PVL.IGIS_Validator<T>  {
		/// <summary>
		/// Wrapped control whose text is checked and whose font and background are switched.
		/// </summary>
		private IValidatorControl fOwner ;
        /// <summary>
        /// Optional extra check on a value of type T; null means none, and each subclass decides
        /// what it is given.
        /// </summary>
        private LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> fValidationMethod;

		/// <summary>
		/// True when the owner's text is valid; each validator kind decides.
		/// </summary>
		protected internal abstract Boolean fget_IsValid();
		/// <summary>
		/// Explicit interface members forward to the protected accessors, so the interface and the
		/// properties share one path.
		/// </summary>
		Boolean LorlaRel.RENNORIX.PVL.IGIS_Validator<T>.fget_IsValid() { return fget_IsValid(); }
		/// <summary>
		/// Installed as the control's change handler by the constructor. It revalidates first, so
		/// the colours match the new text, then forwards to the handler the wrapper saved, via
		/// DoChange.
		/// </summary>
		internal void doOwnerChange(Object _sender) {
			Validate();
			Owner.DoChange();
		}

		public string fget_Text() {
			string result = Owner.getText();
			return result;
		}

		public void fset_Text(string value) {
			Owner.setText(value);
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> fget_ValidationMethod() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> result = fValidationMethod;
			return result;
		}

		public void fset_ValidationMethod(LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> value) {
			// A new method takes effect immediately, because Validate recolours the control with
			// it.
			fValidationMethod = value;
			Validate();
		}

		/// <summary>
		/// Three outcomes. Invalid and blank (null, empty or whitespace only) alarms only the
		/// background; invalid with visible text alarms only the font; valid resets both. Example:
		/// a text validator with AllowEmpty off shows an alarm background for "", and a value
		/// validator shows an alarm font for "abc".
		/// </summary>
		public void Validate() {
			if (!IsValid) {
				string text = Text;
				Boolean empty = string.IsNullOrWhiteSpace(text);
				if (empty) {
					Owner.setBackgroundAlarm();
					Owner.setFontDefault();
				}
				else {
					Owner.setFontAlarm();
					Owner.setBackgroundDefault();
				}
			}
			else {
				Owner.setFontDefault();
				Owner.setBackgroundDefault();
			}
		}

		public bool IsValid {
			get { return fget_IsValid(); }
		}

		public String Text {
			get { return fget_Text(); }
			set { fset_Text(value); }
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_ValidationMethod<T> ValidationMethod {
			get { return fget_ValidationMethod(); }
			set { fset_ValidationMethod(value); }
		}

		public TValidator(IValidatorControl _owner) : base() {
			fOwner = _owner;
			// The control's OnChange is replaced here, so the wrapper must already hold the
			// original handler; TComboEditValidatorControl saves it in its constructor.
			Owner.OnChange = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent(doOwnerChange);
			// This runs before the subclass constructor body, so subclass fields still hold their
			// default values in this first pass; subclasses call Validate again after setting
			// them.
			Validate();
		}

		public IValidatorControl Owner {
			get { return fOwner; }
		}
	}
}

namespace Internal
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	abstract internal partial class TValidatorControl : IValidatorControl  {
		/// <summary>
		/// Wrapped control, passed as the sender to the saved handlers.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl fControl ;
		/// <summary>
		/// Change handler saved from the control, kept apart from the control's live OnChange,
		/// which the validator replaces.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fChangeEvent ;
		/// <summary>
		/// Key handler saved from the control, kept apart from the live OnKeyPress, which
		/// TValueValidator replaces.
		/// </summary>
		private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fKeyPressEvent ;

		// What each kind of validated control does with its events, text and alarm colours.
		protected internal abstract LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange();
		protected internal abstract void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value);
		protected internal abstract LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress();
		protected internal abstract void fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value);
		protected internal abstract String getText();
		protected internal abstract void setText(String value);
		protected internal abstract void setFontAlarm();
		protected internal abstract void setFontDefault();
		protected internal abstract void setBackgroundAlarm();
		protected internal abstract void setBackgroundDefault();

		/// <summary>
		/// Interface members forward to the abstract or internal accessors.
		/// </summary>
		void IValidatorControl.fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value) { fset_OnKeyPress(value); }
		String IValidatorControl.getText() { return getText(); }
		void IValidatorControl.setText(String value) { setText(value); }
		void IValidatorControl.setFontAlarm() { setFontAlarm(); }
		void IValidatorControl.setFontDefault() { setFontDefault(); }
		void IValidatorControl.setBackgroundAlarm() { setBackgroundAlarm(); }
		void IValidatorControl.setBackgroundDefault() { setBackgroundDefault(); }
		internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl getControl() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl result = fControl;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl IValidatorControl.getControl() {
			return getControl();
		}

		internal void setChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value) {
			fChangeEvent = value;
		}

		void IValidatorControl.setChangeEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value) {
			setChangeEvent(value);
		}

		internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent getChangeEvent() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = fChangeEvent;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent IValidatorControl.getChangeEvent() {
			return getChangeEvent();
		}

		internal void setKeyPressEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value) {
			fKeyPressEvent = value;
		}

		void IValidatorControl.setKeyPressEvent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value) {
			setKeyPressEvent(value);
		}

		internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent getKeyPressEvent() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent result = fKeyPressEvent;
			return result;
		}

		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent IValidatorControl.getKeyPressEvent() {
			return getKeyPressEvent();
		}

		/// <summary>
		/// Invokes the saved change handler with the control as sender; it does nothing when no
		/// handler was saved.
		/// </summary>
		public void DoChange() {
			if (ChangeEvent != null) {
				ChangeEvent.Invoke(Control);
			}
		}

		/// <summary>
		/// The key is passed by ref, so the saved handler can change or drop it.
		/// </summary>
		public void DoKeyPress(ref char key) {
			if (KeyPressEvent != null) {
				KeyPressEvent.Invoke(Control, ref key);
			}
		}

		public TValidatorControl(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl _parent) : base() {
			fControl = _parent;
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl Control {
			get { return getControl(); }
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent ChangeEvent {
			get { return getChangeEvent(); }
			set { setChangeEvent(value); }
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent KeyPressEvent {
			get { return getKeyPressEvent(); }
			set { setKeyPressEvent(value); }
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent OnChange {
			get { return fget_OnChange(); }
			set { fset_OnChange(value); }
		}

		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent OnKeyPress {
			get { return fget_OnKeyPress(); }
			set { fset_OnKeyPress(value); }
		}
	}
}

namespace Internal
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	internal class TComboEditValidatorControl : TValidatorControl  {
		internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit getComboEdit() {
			// The as cast yields null when the control is not a combo edit, and the overrides
			// below would then throw NullReferenceException.
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit result = Control as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit;
			return result;
		}

		protected internal override void fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value) {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.OnChange = value;
		}

		protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = _combo.OnChange;
			return result;
		}

		protected internal override void fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value) {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.OnKeyPress = value;
		}

		protected internal override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent result = _combo.OnKeyPress;
			return result;
		}

		protected internal override void setText(String value) {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.Text = value;
		}

		protected internal override String getText() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			string result = _combo.Text;
			return result;
		}

		protected internal override void setFontAlarm() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.SetFontAlarm();
		}

		protected internal override void setFontDefault() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.SetFontDefault();
		}

		protected internal override void setBackgroundAlarm() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.SetBackgroundAlarm();
		}

		protected internal override void setBackgroundDefault() {
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _combo = ComboEdit;
			_combo.SetBackgroundDefault();
		}

		protected internal TComboEditValidatorControl(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit _owner) : base(_owner) {
			// With a null owner the saved handlers stay null, so DoChange and DoKeyPress do
			// nothing.
			if (_owner == null) {
				return;
			}

			// Copies the control's current handlers before a validator replaces them; DoChange and
			// DoKeyPress later call these copies.
			ChangeEvent = _owner.OnChange;
			KeyPressEvent = _owner.OnKeyPress;
		}

		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlComboEdit ComboEdit {
			get { return getComboEdit(); }
		}
	}
}

namespace Internal
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	internal class TTextValidator : TValidator<string>  , LorlaRel.RENNORIX.PVL.IGIS_TextValidator {
		/// <summary>
		/// Both flags start false while the base constructor validates, then the constructor sets
		/// them to true, so a new validator accepts any text that ValidationMethod does not reject.
		/// </summary>
		private Boolean fAllowEmpty ;

		private Boolean fAllowWhiteSpace ;
		/// <summary>
		/// Checks run in order and stop at the first failure: emptiness when AllowEmpty is off,
		/// whitespace through HasStringWhiteSpace when AllowWhiteSpace is off, then
		/// ValidationMethod on the raw text. Example: with AllowEmpty off, "" fails before the
		/// method is called.
		/// </summary>
		protected internal override Boolean fget_IsValid() {
			TTextValidator self_ = this;
			Boolean result = true;
			if (!fAllowEmpty) {
				result = !LorlaRel.RTL.__Global.IsStringEmpty(self_.Text);
				if (!result) {
					return result;
				}
			}

			if (!fAllowWhiteSpace) {
				result = !LorlaRel.RTL.__Global.HasStringWhiteSpace(self_.Text);
				if (!result) {
					return result;
				}
			}

			if (self_.ValidationMethod != null) {
				result = self_.ValidationMethod(self_.Text);
			}

			return result;
		}

		protected internal Boolean fget_AllowEmpty() {
			Boolean result = fAllowEmpty;
			return result;
		}

		Boolean LorlaRel.RENNORIX.PVL.IGIS_TextValidator.fget_AllowEmpty() {
			Boolean result = fget_AllowEmpty();
			return result;
		}

		protected internal virtual void fset_AllowEmpty(Boolean value) {
			// Setting an unchanged value returns early and skips revalidation.
			if (value == fAllowEmpty) {
				return;
			}

			fAllowEmpty = value;
			Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_TextValidator.fset_AllowEmpty(Boolean value) {
			fset_AllowEmpty(value);
		}

		protected internal Boolean fget_AllowWhiteSpace() {
			Boolean result = fAllowWhiteSpace;
			return result;
		}

		Boolean LorlaRel.RENNORIX.PVL.IGIS_TextValidator.fget_AllowWhiteSpace() {
			Boolean result = fget_AllowWhiteSpace();
			return result;
		}

		protected internal virtual void fset_AllowWhiteSpace(Boolean value) {
			if (value == fAllowWhiteSpace) {
				return;
			}

			fAllowWhiteSpace = value;
			Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_TextValidator.fset_AllowWhiteSpace(Boolean value) {
			fset_AllowWhiteSpace(value);
		}

		public TTextValidator(IValidatorControl _owner) : base(_owner) {
			fAllowEmpty = true;
			fAllowWhiteSpace = true;
			// Repeats the check now that both flags are true; the base constructor's pass saw them
			// false.
			Validate();
		}

		public Boolean AllowEmpty {
			get { return fget_AllowEmpty(); }
			set { fset_AllowEmpty(value); }
		}

		public Boolean AllowWhiteSpace {
			get { return fget_AllowWhiteSpace(); }
			set { fset_AllowWhiteSpace(value); }
		}

		/// <summary>
		/// Pass-through that hides the base Text with identical behaviour.
		/// </summary>
		public new String Text {
			get { return base.Text; }
			set { base.Text = value; }
		}
	}
}

namespace Internal
{
	using System;
	using System.Linq;
	using System.Runtime.InteropServices;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	internal partial class TValueValidator : TValidator<double> , LorlaRel.RENNORIX.PVL.IGIS_ValueValidator {
		/// <summary>
		/// Lower bound, inclusive, compared against the parsed value.
		/// </summary>
		private double fMinValue ;

		private double fMaxValue ;

		/// <summary>
		/// Maximum digits after the decimal separator. Zero disables the digit-count check, and it
		/// also makes isKeyAllowed refuse the keys in its first set.
		/// </summary>
		private Byte fPrecision ;

		internal virtual void fset_MinValue(Double value) {
			// Unchanged values skip revalidation; a real change recolours at once.
			if (value == fMinValue) {
				return;
			}

			fMinValue = value;
			Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fset_MinValue(Double value) {
			fset_MinValue(value);
		}

		internal Double fget_MinValue() {
			Double result = fMinValue;
			return result;
		}

		Double LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fget_MinValue() {
			Double result = fget_MinValue();
			return result;
		}

		internal virtual void fset_MaxValue(Double value) {
			if (value == fMaxValue) {
				return;
			}

			fMaxValue = value;
			Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fset_MaxValue(Double value) {
			fset_MaxValue(value);
		}

		internal Double fget_MaxValue() {
			Double result = fMaxValue;
			return result;
		}

		Double LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fget_MaxValue() {
			Double result = fget_MaxValue();
			return result;
		}

		/// <summary>
		/// Blank text reads as 0. Other text goes through DotStrToFloat, and any exception it
		/// raises reaches the caller unless the read happens through TryGetValue.
		/// </summary>
		internal Double fget_Value() {
			TValueValidator self_ = this;
			string text = self_.Text;
			Boolean empty = string.IsNullOrWhiteSpace(text);
			Double result;
			if (!empty) {
				result = LorlaRel.RTL.__Global.DotStrToFloat(self_.Text);
			}
			else {
				result = 0d;
			}

			return result;
		}

		Double LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fget_Value() {
			Double result = fget_Value();
			return result;
		}

		internal void fset_Value(Double value) {
			TValueValidator self_ = this;
			// Writes the value to the control as text through DotFloatToStr, then recolours.
			self_.Text = LorlaRel.RTL.__Global.DotFloatToStr(value);
			self_.Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fset_Value(Double value) {
			fset_Value(value);
		}

		internal virtual void fset_Precision(Byte value) {
			if (value == fPrecision) {
				return;
			}

			fPrecision = value;
			Validate();
		}

		void LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fset_Precision(Byte value) {
			fset_Precision(value);
		}

		internal Byte fget_Precision() {
			Byte result = fPrecision;
			return result;
		}

		Byte LorlaRel.RENNORIX.PVL.IGIS_ValueValidator.fget_Precision() {
			Byte result = fget_Precision();
			return result;
		}

		/// <summary>
		/// Checks in order: nonblank, parseable, fractional digit count, range, then
		/// ValidationMethod with the parsed value; the first failure returns false.
		/// </summary>
		protected internal override Boolean fget_IsValid() {
			Boolean result = true;
			TValueValidator self_ = this;
			Double val;
			string str;
			Int32 exppos, comapos;
			string sign, exponent;
			Int32 expval = 0;
			string[] @parts;
			// The trimmed text is written back to the control, so reading IsValid can change the
			// control's text.
			self_.Text = LorlaRel.RTL.__Global.Trim(self_.Text);
			str = self_.Text;
			Boolean empty = string.IsNullOrWhiteSpace(str);
			result = !empty;
			if (!result) {
				return result;
			}

			result = self_.TryGetValue(out val);
			if (!result) {
				return result;
			}

			// Takes the later of '.' and ',' as the separator position; it is -1 when neither
			// appears.
			comapos = LorlaRel.RTL.__Global.Max(self_.Text.IndexOf('.'), self_.Text.IndexOf(','));
			if (comapos != -1 && fPrecision > 0) {
				exppos = LorlaRel.RTL.__Global.LowerCase(self_.Text).IndexOf('e');
				if (exppos == -1) {
					// Example: "3.145" with precision 2 gives 5 - 1 - 1 = 3 fractional digits,
					// which is more than 2, so the text is invalid; "3.14" gives 2 and passes.
					result = ((self_.Text != null) ? self_.Text.Length : 0) - comapos - 1 <= fPrecision;
				}
				else {
					// The lowered text is split at 'e'. The mantissa may carry as many extra
					// fractional digits as the exponent. Example: "1.2345e2" with precision 2
					// gives mantissa "1.2345", 6 - 1 - 1 = 4 digits, allowed up to 2 + 2 = 4, so
					// it is valid.
					parts = LorlaRel.RTL.__Global.LowerCase(self_.Text).Split(new char[] { 'e' });

					sign = parts[0];
					exponent = parts[1];

					if (!LorlaRel.RTL.__Global.TryStrToInt(exponent, out expval)) {
						// If the exponent does not convert, the method returns here with result
						// still true from the parse.
						return result;
					}
					result = ((sign != null) ? sign.Length : 0) - comapos - 1 <= fPrecision + expval;
				}

				if (!result) {
					return result;
				}
			}

			// Both bounds are inclusive. Example: with MinValue 0 and MaxValue 10, "10" passes and
			// "10.5" fails.
			result = val >= fMinValue && val <= fMaxValue;
			if (!result) {
				return result;
			}

			if (self_.ValidationMethod != null) {
				result = self_.ValidationMethod(val);
			}

			return result;
		}

		public TValueValidator(IValidatorControl owner) : base(owner) {
			// The defaults span nearly the whole double range with no decimal limit, so at first
			// only parsing and ValidationMethod can fail.
			fMinValue = -1.7e+308;
			fMaxValue = 1.7e+308;
			fPrecision = 0;

			// Replaces the control's key handler with doKeyPress; the original handler, saved by
			// the wrapper, is still called from doKeyPress.
			Owner.fset_OnKeyPress(new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent(doKeyPress));
			Validate();
		}

		/// <summary>
		/// Does not throw: any exception from reading Value yields false with value 0.
		/// </summary>
		public Boolean TryGetValue(out Double value) {
			Boolean result = true;
			value = 0d;
			try {
				value = Value;
			}
			catch(Exception ) {
				result = false;
			}

			return result;
		}

		public Double Value {
			get { return fget_Value(); }
			set { fset_Value(value); }
		}

		public Byte Precision {
			get { return fget_Precision(); }
			set { fset_Precision(value); }
		}

		public Double MinValue {
			get { return fget_MinValue(); }
			set { fset_MinValue(value); }
		}

		public Double MaxValue {
			get { return fget_MaxValue(); }
			set { fset_MaxValue(value); }
		}

		internal Boolean isKeyAllowed(char key) {
			Boolean result = true;
			// Two character sets built from byte tables are used. With precision 0, a key in the
			// first set is refused; any other key is allowed only if it belongs to the second set.
			if ((fPrecision <= 0) && LorlaRel.RTL.__Global.CharInSet(key, new BranoMex.Elements.System.Set<Char>(new Byte[]{0, 0, 0, 0, 0, 80}))) {
				result = false;
			}
			else if (!LorlaRel.RTL.__Global.CharInSet(key, new BranoMex.Elements.System.Set<Char>(new Byte[]{0, 1, 0, 0, 0, 112, 255, 3}))) {
				result = false;
			}

			return result;
		}

		/// <summary>
		/// Key filter installed on the control: a key the value cannot hold is dropped (set to
		/// #0), then the control's original key handler, if any, gets the key.
		/// </summary>
		internal void doKeyPress(Object _sender, ref char _key) {
			if (!isKeyAllowed(_key)) {
				_key = '\0';
			}

			// This is the handler saved from the control before the validator replaced OnKeyPress.
			// The original handler therefore still runs, and it sees a dropped key as '\0'.
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent ev = Owner.getKeyPressEvent();
			if (ev != null) {
				ev.Invoke(Owner.getControl(), ref _key);
			}
		}
	}
}
