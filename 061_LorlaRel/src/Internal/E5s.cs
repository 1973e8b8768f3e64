/*
 * Implements a search box as a borderless TextBox laid over a drop-down-list ComboBox: the text
 * box takes the typing and the combo shows suggestions. On each key release, the word before the
 * caret is taken from the text box. The full entry list is then filtered by a case-insensitive
 * substring match on display names, with the matching names put in the combo and their insert
 * values kept in a parallel list. When the list closes with a selection, that word in the text is
 * replaced by the chosen value, unless Escape was pressed inside the combo. Two flags pass state
 * between the key handlers and the combo's open and close events. The geometry setters scale
 * logical units by the context's PPI factor and re-align the text box over the combo.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RTL;
namespace Internal{internal class E5s :
DRAROVEL_PvlControlWinForms,
IGIS_PvlSearchBox{public E5s
(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context,
LorlaRel.RENNORIX.PVL.IGIS_PvlBase parent): base(
context,
parent)
{}

#region MetaClass

	/// <summary>
	///   MetaClass.
	/// </summary>
	public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
	{

	    /// <summary>
		///   Static instance.
		/// </summary>
		public static readonly MetaClass Instance ;

		#region Constructors

		/// <summary>
		///   MetaClass.
        /// </summary>
		protected internal MetaClass(
		) : base(
		)
		{ }

		/// <summary>
		///   Standard's class constructor.
		/// </summary>
		static MetaClass(
        ) {
            // Created once in the static constructor and returned by GetMetaClass for every
            // instance.
            Instance = new MetaClass();
        }

		#endregion Constructors

		#region Methods

		/// <inheritdoc/>
		public override Type ActualType() 
		{
			// Reports E5s rather than the base control type, so the meta class identifies this
			// search box.
			return typeof( E5s );
		}

		/// <summary>
		///   New instance.
		/// </summary>
		/// <param name="_context">
		///   context
        /// </param>
		/// <param name="_parent">
		///   parent
	    ///  </param>
		/// <returns>
		///   E5s instance
		/// </returns>
		public override Object @new(
			DRAROVEL_PvlContext _context,
			IGIS_PvlBase _parent
		) {
			// Factory used through the meta class; it passes the context and parent straight to
			// the E5s constructor.
			return new E5s( _context, _parent ) ;
		}

		#endregion Methods
	} // class E5s.MetaClass

#endregion MetaClass
#region Private

		/// <summary>
		/// Win32 combo box message that sets the minimum number of rows the drop-down list shows
		/// before scrolling.
		/// </summary>
		private const int CB_SETMINVISIBLE = 0x1701;

		private int P = 0;

		/// <summary>
		/// Handler assigned through fset_OnKeyPress; fKeyPress calls it with oParent for each
		/// character typed in the text box.
		/// </summary>
		private DRAROVEL_PvlKeyPressEvent FOnKeyPress;
		/// <summary>
		/// Handler assigned through fset_OnChange; fTextChanged raises it on text edits and
		/// fset_ItemIndex raises it on selection changes.
		/// </summary>
		private DRAROVEL_PvlEvent FOnChange;

		/// <summary>
		/// Holds the suggestion list and also defines the geometry: the text box is laid over its
		/// window by fResize.
		/// </summary>
		System.Windows.Forms.ComboBox DropDown;
		/// <summary>
		///   Items (values) for Drop Down.
		/// </summary>
		internal LorlaRel.RTL.TStringList Items2;
		/// <summary>
		///   Text (names/keys) for Drop Down.
		/// </summary>
		internal System.Collections.Generic.List<string> FilterNames;
		/// <summary>
		/// Upper bound on visible list rows, set to 5 in doCreate; a new value takes effect only at
		/// the next filter or open, when CB_SETMINVISIBLE is sent.
		/// </summary>
		private  int FDropDownCount;

		/// <summary>
		/// Word that produced the current filtered list; ItemsFilter compares against it to skip
		/// rebuilding, and fDropDownClose uses its length to choose the text to replace.
		/// </summary>
		private string lastWord ;
		/// <summary>
		/// Set when Escape is pressed inside the combo so that the next close does not insert the
		/// selected value into the text.
		/// </summary>
		private bool HasChangedByDropDownControl;
		/// <summary>
		/// True while the list is being opened by ItemsFilter, telling fDropDownOpen to keep the
		/// filtered items instead of reloading every entry.
		/// </summary>
		private bool dontShowDropDown;
		/// <summary>
		/// Only stored and returned by the DropDownParent accessors; doCreate sets it to the
		/// context's parent.
		/// </summary>
		private  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase FDropDownParent;
      
      /// <summary>
      /// Places the text box at the combo's top-left and sizes it to the combo's full window
      /// rectangle, so the text box covers the combo's edit area. It runs on combo Resize and after
      /// the Left and Top setters.
      /// </summary>
      internal  void fResize(
           object  _param0 ,
           EventArgs   _param1)
      {
         // rcWindow is in screen coordinates, so only the differences right - left and bottom -
         // top are used, as width and height.
         var R  = new WINDOWINFO();
         R.cbSize = Marshal.SizeOf(R);
        	LorlaRel.RENNORIX.PVL.__Global.GetWindowInfo(
					DropDown.Handle, ref R);

         (oControl as System.Windows.Forms.TextBox).Left = DropDown.Left;
         (oControl as System.Windows.Forms.TextBox).Top = DropDown.Top;
         (oControl as System.Windows.Forms.TextBox).Width = (R.rcWindow.right - R.rcWindow.left);
         (oControl as System.Windows.Forms.TextBox).Height = (R.rcWindow.bottom - R.rcWindow.top);
      }

      internal  void fTextChanged(
           object  _param0 ,
           EventArgs   _param1)
      {
         // Raises OnChange with Parent() as the sender; with no handler assigned, text changes are
         // ignored.
         if (FOnChange != null)
            FOnChange(Parent());
      }

      internal  void fKeyPress(
           object  _param0 ,
           System.Windows.Forms.KeyPressEventArgs   _param1)
      {
         // The handler receives a local copy of the character by reference; _param1.KeyChar itself
         // is not reassigned here.
         char key = _param1.KeyChar;
         if (FOnKeyPress != null) {
            FOnKeyPress(oParent as object, ref key);
         }
      }

      /// <summary>
      /// Dispatches key releases in the text box: Escape closes the list, Down opens it and moves
      /// focus into it, and any other key refilters.
      /// </summary>
      internal  void fKeyUp(
           object  _param0 ,
           System.Windows.Forms.KeyEventArgs   _param1)
      {
         // Any key released with Ctrl held is ignored, so shortcuts such as Ctrl+C do not rebuild
         // the list.
         if (_param1.Control == true)
				return;
         switch (_param1.KeyCode)
         {
            case System.Windows.Forms.Keys.ControlKey:
               return;
            case System.Windows.Forms.Keys.Escape:
            {
               DropDown.DroppedDown = false;
               _param1.Handled = true;
					_param1.SuppressKeyPress = true;
               break;
            }
            case System.Windows.Forms.Keys.Down:
            {
               // Clearing dontShowDropDown before opening makes fDropDownOpen reload the
               // unfiltered list; if the list is already open, its current items stay.
               if (DropDown.DroppedDown == false)
               {
                  dontShowDropDown = false;
                  DropDown.DroppedDown = true;
               }
               // Index 0 is selected only when the list holds at least one item.
               if (DropDown.Items.Count > 0)
                  DropDown.SelectedIndex = 0;
               // Focus moves to the combo so further arrow keys move through the list instead of
               // the text box caret.
               DropDown.Focus();
               _param1.Handled = true;
					_param1.SuppressKeyPress = true;
               break;
            }
            default:
            {
               // Letters, digits, Backspace, Delete, arrows other than Down, and so on all end
               // here; ItemsFilter itself returns early if the word before the caret did not
               // change.
               ItemsFilter();
               break;
            }
         }
      }

      /// <summary>
      /// Runs when the combo opens. Unless ItemsFilter caused the opening, it rebuilds the combo
      /// and Items2 from every entry in FilterNames with no filtering.
      /// </summary>
      internal  void fDropDownOpen(
           object  _param0 ,
           EventArgs   _param1)
      {
         int i;
         string name;
         string value;
         string[]   tmp  = null  ;
         int fdrops;

         if (dontShowDropDown == false) {
              DropDown.Items.Clear();
              Items2.Clear();
         for (
             i = 0;
             i <= (FilterNames.Count - 1);
             ++i)
         { 
            // An entry that splits into three or more parts on "$01" shows part 1 and inserts part
            // 2. Anything else shows and inserts part 0: "a$01b" splits into ["a","b"], so both
            // name and value are "a", and a plain "Road" gives "Road" for both.
            tmp = FilterNames[i].Split(new string[] { "$01" },StringSplitOptions.None);
            if (tmp != null && tmp.Length >= 3 )
				{
					name  = tmp[1];
               value = tmp[2];
            }
				else
				{
					name  = tmp[0];
               value = tmp[0];
				}

				DropDown.Items.Add(name);
				// Items2 is filled in the same order as DropDown.Items, so one index addresses a
				// display name and its insert value.
				Items2.Add(value);
             }
           }
			// Row count is clamped to at least 1 and at most FDropDownCount. With FDropDownCount
			// 5, 12 items send 5, 2 items send 2, and 0 items send 1.
			fdrops = LorlaRel.RTL.__Global.Max(1, LorlaRel.RTL.__Global.Min(FDropDownCount, DropDown.Items.Count));
			LorlaRel.RTL.__Global.SendMessage(DropDown.Handle, CB_SETMINVISIBLE, fdrops, 0);

         // Reset here so any later opening not made by ItemsFilter shows the full list again.
         dontShowDropDown = false;
         HasChangedByDropDownControl = false;
         (oControl as System.Windows.Forms.TextBox).Tag = 0;
      }

      /// <summary>
      /// Runs when the combo closes. It inserts the selected value in place of the word before the
      /// caret and returns focus to the text box.
      /// </summary>
      internal  void fDropDownClose(
           object  _param0 ,
           EventArgs   _param1)
      {
         #region check if value changed

        int pos, ln;
        // Insertion needs three things: the close was not marked by Escape, an item is selected,
        // and there are values to read.
        if ((HasChangedByDropDownControl == false) && (DropDown.SelectedIndex >= 0) &&
            (Items2.Count > 0))
        {
            // Example: text "go to ro", caret 8, lastWord "ro" of length 2. The selection becomes
            // start 6, length 2, and assigning SelectedText replaces "ro" with Items2 at the
            // selected index.
            pos = (oControl as System.Windows.Forms.TextBox).SelectionStart;
			   ln = (lastWord != null) ? lastWord.Length : 0;
			   (oControl as System.Windows.Forms.TextBox).SelectionStart = LorlaRel.RTL.__Global.Max(0, pos - ln);
            (oControl as System.Windows.Forms.TextBox).SelectionLength = (lastWord != null) ? lastWord.Length : 0;
            (oControl as System.Windows.Forms.TextBox).SelectedText = Items2[DropDown.SelectedIndex];
        }
        #endregion check if value changed
        #region set focus

        (oControl as System.Windows.Forms.TextBox).Focus();
        #endregion
      
         // Cleared so one Escape affects only this close.
         HasChangedByDropDownControl = false;
         (oControl as System.Windows.Forms.TextBox).Tag = 0 ;
      }

      internal  void fDropDownKeyDown(
           object  _param0 ,
           System.Windows.Forms.KeyEventArgs   _param1)
      {
         // Only Escape matters here; it marks the pending close as a cancel for fDropDownClose.
         Keys keycode = _param1.KeyCode;
			if (keycode == Keys.Escape)
				HasChangedByDropDownControl = true;
      }

      /// <summary>
      /// Rebuilds the suggestion list for the word before the caret, then opens or closes the combo
      /// to match.
      /// </summary>
      internal  void ItemsFilter()
      {
         int i;
         int found;
         string name;
         string value;
         string[]   tmp  = null  ;
         int fdrops;
         // GetLastWord returns null when the caret sits directly before a word character, and null
         // then also counts as a word for the comparison below.
         string word = GetLastWord();

         // Both null, or the same text as last time, leaves the list and its open state untouched.
         if (word == lastWord)
            return;
         lastWord = word;

         DropDown.Items.Clear();
         Items2.Clear();
         for (
             i = 0;
             i <= (FilterNames.Count - 1);
             ++i)
         {
            tmp = FilterNames[i].Split(new string[] { "$01" },StringSplitOptions.None);
            if (tmp != null && tmp.Length >= 3 )
            {
               name  = tmp[1];
               value = tmp[2];
            }
            else
            {
               name  = tmp[0];
               value = tmp[0];
            }

            // The comparison upper-cases both strings, so "ro" matches "Road" and "ROUTE"; a Pos
            // result of zero or more counts as a match.
            found = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.UpperCase(lastWord), LorlaRel.RTL.__Global.UpperCase(name));
            if (found >= 0)
            {
               DropDown.Items.Add(name);
               Items2.Add(value);
            }
         }
         fdrops = LorlaRel.RTL.__Global.Max(1, LorlaRel.RTL.__Global.Min(FDropDownCount, DropDown.Items.Count));
         LorlaRel.RTL.__Global.SendMessage(DropDown.Handle, CB_SETMINVISIBLE, fdrops, 0);

         // With no match, an open list is closed, which runs fDropDownClose; since SelectedIndex
         // is then below zero, nothing is inserted.
         if (DropDown.Items.Count == 0)
         {
            if (DropDown.DroppedDown)
               DropDown.DroppedDown = false;
         }
         else
         {
            // Set before DroppedDown so the DropDown event raised by opening reaches fDropDownOpen
            // with the flag on and keeps these filtered items.
            dontShowDropDown = true;
            DropDown.DroppedDown = true;
         }
      }

      /// <summary>
      /// Returns the run of word characters that ends at the caret. Word characters are ASCII
      /// letters, digits, '_', any character above 127, and also '{' while scanning back.
      /// </summary>
      internal  string GetLastWord()
      {
         // i starts at the character just before the caret, -1 when the caret is at position 0.
         int i = (oControl as System.Windows.Forms.TextBox).SelectionStart - 1;
         string text = (oControl as System.Windows.Forms.TextBox).Text;
         int len = (text != null) ? text.Length : 0;
         char c;
         string result = null;

         // True when a character follows the caret. If that character is a word character or '}',
         // the caret is inside a word and null is returned.
         if (i < len - 1)
         {
            c = (oControl as System.Windows.Forms.TextBox).Text[i + 1];
            if (((c >= '0') && (c <= '9')) || ((c >= 'a') && (c <= 'z')) ||
                ((c >= 'A') && (c <= 'Z')) || (c > 127) || (c == '_') || (c == '}'))
               return result;
         }

         // Walks left while characters are word characters. Example: "x = foo" with caret 7 stops
         // at i = 3, the space, giving start 4 and length 3, that is "foo".
         while (i >= 0)
         {
            c = (oControl as System.Windows.Forms.TextBox).Text[i];
            if (!(((c >= '0') && (c <= '9')) || ((c >= 'a') && (c <= 'z')) ||
                  ((c >= 'A') && (c <= 'Z')) || (c > 127) || (c == '_') || (c == '{')))
               break;
            i--;
         }

         // At this point i is the index of the first non-word character before the word, or -1,
         // and the length passed is SelectionStart - i - 1.
         result = LorlaRel.RTL.__Global.Copy((oControl as System.Windows.Forms.TextBox).Text, i + 1,
                    (oControl as System.Windows.Forms.TextBox).SelectionStart - i - 1);
         // With the caret at 0, or right after a non-word character, the length passed to Copy is
         // 0.
         return result;
      }
		#endregion PrivateInterface

		#region 'protected'for'visible'environment

	/// <inheritdoc/>
	protected internal override void doCreate(
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext context
	)
	 {
        // The text box must exist before the combo's handlers run, because each of them works
        // through oControl.
        oControl = new System.Windows.Forms.TextBox();
        (oControl as System.Windows.Forms.Control).Parent = context.NativeParent as System.Windows.Forms.Control;

         (oControl as System.Windows.Forms.TextBox).BorderStyle = System.Windows.Forms.BorderStyle.None;
         (oControl as System.Windows.Forms.TextBox).KeyUp += fKeyUp;
         (oControl as System.Windows.Forms.TextBox).KeyPress += fKeyPress;
         (oControl as System.Windows.Forms.TextBox).TextChanged += fTextChanged;

         DropDown = new System.Windows.Forms.ComboBox();
         DropDown.Parent = context.NativeParent as System.Windows.Forms.Control;

         // DropDownList style gives the combo no edit field of its own; all typing goes to the
         // overlaid text box.
         DropDown.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
         DropDown.DropDown += fDropDownOpen;
         DropDown.DropDownClosed += fDropDownClose;
         DropDown.KeyDown += fDropDownKeyDown;
         DropDown.Resize += fResize;
         // Items2 and FilterNames are created here, so ItemsAdd, ItemsClear and the filter
         // handlers need doCreate to have run first.
         Items2 = new LorlaRel.RTL.TStringList();
         fset_DropDownParent(context.Parent);
         FilterNames = new System.Collections.Generic.List<string>();

         // Default row limit used by the CB_SETMINVISIBLE clamp.
         FDropDownCount = 5;
	}

	/// <inheritdoc/>
	protected internal override void doDestroy(
	) {
          // Combo handlers are detached before Dispose so no open, close or resize event reaches
          // this object while it is torn down.
          DropDown.DropDown -= fDropDownOpen;
          DropDown.DropDownClosed -= fDropDownClose;
          DropDown.KeyDown -= fDropDownKeyDown;
          DropDown.Resize -= fResize;
          DropDown.Dispose();
          // FreeObject takes an object by reference, so each list goes through a temporary
          // variable and the result is cast back into the field.
          object __temp_disposable29=Items2 ; LorlaRel.RTL.__Global.FreeObject(ref __temp_disposable29) ; Items2=(LorlaRel.RTL.TStringList)(__temp_disposable29); 
		__temp_disposable29=FilterNames ; LorlaRel.RTL.__Global.FreeObject(ref __temp_disposable29) ; FilterNames=(System.Collections.Generic.List<string>)(__temp_disposable29); 
	    // Base teardown runs last, after the combo and both lists are released.
	    base.doDestroy() ;
	}
    #endregion

		#region 'protected internal'environment

/// <inheritdoc/>
protected internal void fset_DropDownParent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase value) 
{
	FDropDownParent = value ;
}


/// <inheritdoc/>
protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase fget_DropDownParent() 
{LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase result__ = FDropDownParent;return result__;
}

/// <summary>
/// Each explicit IGIS_PvlSearchBox member in this class forwards to the protected internal method
/// of the same name.
/// </summary>
LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_DropDownParent()
{return fget_DropDownParent();}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_DropDownParent(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase p0)
{fset_DropDownParent(p0);}


/// <inheritdoc/>
protected internal int fget_FontSize() 
{var result__ = (int)((LorlaRel.RTL.__Global.RoundS((oControl as System.Windows.Forms.TextBox).Font.Size)));return result__;
}

int LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_FontSize()
{return fget_FontSize();}

/// <inheritdoc/>
protected internal void fset_FontSize(
			int value
		) {
            (oControl as System.Windows.Forms.TextBox).Font = new System.Drawing.Font((oControl as System.Windows.Forms.TextBox).Font.Name, (float)value, (oControl as System.Windows.Forms.TextBox).Font.Style);
            // The combo gets a new font built from the text box's name and style, so both controls
            // show the same font.
            DropDown.Font = new System.Drawing.Font((oControl as System.Windows.Forms.TextBox).Font.Name, (float)value, (oControl as System.Windows.Forms.TextBox).Font.Style);
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_FontSize(int p0)
{fset_FontSize(p0);}

/// <inheritdoc/>
protected internal LorlaRel.RENNORIX.DRAROVEL_FontStyle fget_FontStyle() 
{
         LorlaRel.RENNORIX.DRAROVEL_FontStyle result;
         LorlaRel.RENNORIX.DRAROVEL_FontStyle v1 = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Regular;
         result = v1;
         // Each System.Drawing style bit found on the text box font is ORed into the result; a
         // bold italic font gives Bold | Italic, and a plain font stays Regular.
         if (((int)(oControl as System.Windows.Forms.TextBox).Font.Style &
             (int)(System.Drawing.FontStyle.Bold)) != 0 )
         {
             v1 = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold;
             LorlaRel.RENNORIX.DRAROVEL_FontStyle tmp__2 = result | v1;
             result = tmp__2;
         }
         if (((int)(oControl as System.Windows.Forms.TextBox).Font.Style &
             (int)(System.Drawing.FontStyle.Italic)) != 0 )
         {
             v1 = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic;
             LorlaRel.RENNORIX.DRAROVEL_FontStyle tmp__3 = result | v1;
             result = tmp__3;
         }
         if (((int)(oControl as System.Windows.Forms.TextBox).Font.Style &
             (int)(System.Drawing.FontStyle.Underline)) != 0 )
         {
             v1 = LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline;
             LorlaRel.RENNORIX.DRAROVEL_FontStyle tmp__4 = result | v1;
             result = tmp__4;
         }
         if (((int)(oControl as System.Windows.Forms.TextBox).Font.Style &
             (int)(System.Drawing.FontStyle.Strikeout)) != 0 )
         {
             v1 = LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut;
             LorlaRel.RENNORIX.DRAROVEL_FontStyle tmp__5 = result | v1;
             result = tmp__5;
         }
         LorlaRel.RENNORIX.DRAROVEL_FontStyle result__ = result;return result__;
}

LorlaRel.RENNORIX.DRAROVEL_FontStyle LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_FontStyle()
{return fget_FontStyle();}

/// <inheritdoc/>
protected internal void fset_FontStyle(
			LorlaRel.RENNORIX.DRAROVEL_FontStyle value
		) {
         System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
         if (((int)(value) &
            (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold)) != 0 )
         {
             // The System.Drawing bits are distinct and each is added at most once, so the sum
             // equals an OR: Bold (1) plus Underline (4) gives 5.
             style += (int)(System.Drawing.FontStyle.Bold);
         }
         if (((int)(value) &
            (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic)) != 0 )
         {
             style += (int)(System.Drawing.FontStyle.Italic);
         }
         if (((int)(value) &
            (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline)) != 0 )
         {
             style += (int)(System.Drawing.FontStyle.Underline);
         }
         if (((int)(value) &
            (int)(LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut)) != 0 )
         {
             style += (int)(System.Drawing.FontStyle.Strikeout);
         }
         (oControl as System.Windows.Forms.TextBox).Font = new System.Drawing.Font(
         (oControl as System.Windows.Forms.TextBox).Font.Name,
         (oControl as System.Windows.Forms.TextBox).Font.Size,
         style);
         // Built from the text box font just replaced above, so the size and name already match
         // it.
         DropDown.Font = new System.Drawing.Font(
         (oControl as System.Windows.Forms.TextBox).Font.Name,
         (oControl as System.Windows.Forms.TextBox).Font.Size,
         style);
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_FontStyle(LorlaRel.RENNORIX.DRAROVEL_FontStyle p0)
{fset_FontStyle(p0);}

/// <inheritdoc/>
protected internal string fget_FontFamily() 
{var result__ = (oControl as System.Windows.Forms.TextBox).Font.Name;return result__;
}

string LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_FontFamily()
{return fget_FontFamily();}

/// <inheritdoc/>
protected internal void fset_FontFamily(
			string value
		) {
         (oControl as System.Windows.Forms.TextBox).Font = new System.Drawing.Font(
         value,
         (oControl as System.Windows.Forms.TextBox).Font.Size,
         (oControl as System.Windows.Forms.TextBox).Font.Style);
            // The size and style come from the text box font that was just set to the new family.
            DropDown.Font = new System.Drawing.Font(
         value,
         (oControl as System.Windows.Forms.TextBox).Font.Size,
         (oControl as System.Windows.Forms.TextBox).Font.Style);
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_FontFamily(string p0)
{fset_FontFamily(p0);}

/// <inheritdoc/>
protected internal int fget_ItemsCount() 
{var result__ = (int)((DropDown.Items.Count));return result__;
}

/// <summary>
/// Counts the combo's current, possibly filtered items, not the entries in FilterNames.
/// </summary>
int LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_ItemsCount()
{return fget_ItemsCount();}

/// <inheritdoc/>
protected internal string fget_Item(
	int index
) {
	 {var result__ = DropDown.Items[index].ToString();return result__;}
}

/// <summary>
/// Returns the display name, not the insert value; an index outside the current list throws from
/// the combo's item collection.
/// </summary>
string LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_Item(int p0)
{return fget_Item(p0);}

/// <inheritdoc/>
protected internal int fget_ItemIndex() 
{var result__ = (int)((DropDown.SelectedIndex));return result__;
}

int LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_ItemIndex()
{return fget_ItemIndex();}

/// <inheritdoc/>
protected internal void fset_ItemIndex(
			int value
		) {
			// Only the combo selection changes; the text box text stays as it is.
			DropDown.SelectedIndex = value;
			// Raises OnChange directly, because a programmatic selection change does not pass
			// through the text box's TextChanged event.
			fTextChanged(Parent(),new EventArgs());
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_ItemIndex(int p0)
{fset_ItemIndex(p0);}

/// <inheritdoc/>
protected internal string fget_Text() 
{var result__ = (oControl as System.Windows.Forms.TextBox).Text;return result__;
}

string LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_Text()
{return fget_Text();}

/// <inheritdoc/>
protected internal void fset_Text(
			string value
		) {
            (oControl as System.Windows.Forms.TextBox).Text = value;
}

/// <summary>
/// Setting Text raises the TextBox TextChanged event and so OnChange, but it does not refilter,
/// because filtering runs only on key release.
/// </summary>
void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_Text(string p0)
{fset_Text(p0);}

/// <inheritdoc/>
protected internal bool fget_Sorted() 
{var result__ = (bool)((DropDown.Sorted ? (bool)(true) : (bool)(false)));return result__;
}

bool LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_Sorted()
{return fget_Sorted();}

/// <inheritdoc/>
protected internal void fset_Sorted(
			bool value
		) {
			// Sorting reorders only DropDown.Items; Items2 is filled in insertion order by the
			// filter and open handlers.
			DropDown.Sorted = value;
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_Sorted(bool p0)
{fset_Sorted(p0);}

/// <inheritdoc/>
protected internal int fget_DropDownCount() 
{var result__ = (int)((FDropDownCount));return result__;
}

int LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_DropDownCount()
{return fget_DropDownCount();}

/// <inheritdoc/>
protected internal void fset_DropDownCount(
			int value
		) {
			// Only stored here; the combo's visible row count changes at the next ItemsFilter or
			// fDropDownOpen.
			FDropDownCount = value;
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_DropDownCount(int p0)
{fset_DropDownCount(p0);}

	/// <inheritdoc/>
	protected internal override void fset_Width(
		int value
	)
	{
		// Logical units are scaled to pixels by PPIFix: with PPIFix 1.5, a width of 100 becomes
		// 150 pixels, and fget_Width turns 150 back into 100.
		DropDown.Width = LorlaRel.RTL.__Global.RoundS((value * oContext.PPIFix));
	}

	/// <inheritdoc/>
	protected internal override int fget_Width()
	{
		return (int)LorlaRel.RTL.__Global.RoundS( ((double)(DropDown.Width)) / oContext.PPIFix );
	}

	/// <inheritdoc/>
	protected internal override void fset_Visible(
		bool value
	) {
		// The combo is shown or hidden together with the base control, so the text box is never
		// left without the combo under it.
		base.fset_Visible( value );
		DropDown.Visible = value;
	}

	/// <inheritdoc/>
	protected internal override void fset_Height(
		int value
	)
	{
		// The combo's Resize event then runs fResize, so the text box height follows the combo.
		DropDown.Height = LorlaRel.RTL.__Global.RoundS((value * oContext.PPIFix));
	}

	/// <inheritdoc/>
	protected internal override int fget_Height()
	{
		return (int)LorlaRel.RTL.__Global.RoundS( ((double)(DropDown.Height)) / oContext.PPIFix );
	}

	/// <inheritdoc/>
	protected internal override void fset_Left(
		int value
	)
	{
		DropDown.Left = LorlaRel.RTL.__Global.RoundS((value * oContext.PPIFix));
      // Moving the combo does not raise Resize, so the text box is re-aligned here explicitly.
      fResize(this, new System.EventArgs());
	}

	/// <inheritdoc/>
	protected internal override int fget_Left()
	{
		return (int)LorlaRel.RTL.__Global.RoundS( ((double)(DropDown.Left)) / oContext.PPIFix );
	}

	/// <inheritdoc/>
	protected internal override void fset_Top(
		int value
	)
	{
		DropDown.Top = LorlaRel.RTL.__Global.RoundS((value * oContext.PPIFix));
      // Same re-alignment as in fset_Left, for a vertical move.
      fResize(this, new System.EventArgs());
	}

	/// <inheritdoc/>
	protected internal override int fget_Top()
	{
		return (int)LorlaRel.RTL.__Global.RoundS( ((double)(DropDown.Top)) / oContext.PPIFix );
	}

/// <inheritdoc/>
protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange() 
{LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result__ = FOnChange;return result__;
}

LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_OnChange()
{return fget_OnChange();}

/// <inheritdoc/>
protected internal void fset_OnChange(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value
		) {
			FOnChange = value;
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_OnChange(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent p0)
{fset_OnChange(p0);}

/// <inheritdoc/>
protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent fget_OnKeyPress() 
{LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent result__ = FOnKeyPress;return result__;
}

LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fget_OnKeyPress()
{return fget_OnKeyPress();}

/// <inheritdoc/>
protected internal void fset_OnKeyPress(
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent value
		) {
			FOnKeyPress = value;
}

void LorlaRel.RENNORIX.PVL.IGIS_PvlSearchBox.fset_OnKeyPress(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlKeyPressEvent p0)
{fset_OnKeyPress(p0);}

	#endregion 'protected internal'environment

	#region public

    /// <summary>
    /// Clears the source entries and the visible list; Items2 is rebuilt with them at the next
    /// filter or open.
    /// </summary>
    public void ItemsClear(
    ){
            DropDown.Items.Clear();
				FilterNames.Clear();
    } 

    public void ItemsAdd(
         String  t
    ){
        // The new entry appears only after the list is rebuilt by ItemsFilter or by opening the
        // list.
        FilterNames.Add(t);
    }

    /// <summary>
    /// Searches the combo's current display names, so an entry filtered out, or one whose display
    /// name differs from t, gives -1.
    /// </summary>
    public int IndexOf(
		 String  t
    ){var result__ = (int)((DropDown.Items.IndexOf(t)));return result__;
    }

    /// <summary>
    /// Marks the text in red, for example to flag an invalid entry; SetFontDefault restores the
    /// system text color.
    /// </summary>
    public void SetFontAlarm(
    ){
      (oControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.Color.FromArgb(198,
      31,
      31);
    }

    public void SetFontDefault(
    ){
      (oControl as System.Windows.Forms.TextBox).ForeColor = System.Drawing.SystemColors.ControlText;
        }

    /// <summary>
    /// Light red background that pairs with SetFontAlarm; SetBackgroundDefault restores the system
    /// control color.
    /// </summary>
    public void SetBackgroundAlarm(
    ){
      (oControl as System.Windows.Forms.TextBox).BackColor = System.Drawing.Color.FromArgb(250,
      224,
      224);
    }

    public void SetBackgroundDefault(
    ){
      (oControl as System.Windows.Forms.TextBox).BackColor = System.Drawing.SystemColors.Control;
    }

/// <inheritdoc/>
public override void SetFocus(
	) {
      (oControl as System.Windows.Forms.TextBox).Focus();
}

/// <inheritdoc/>
public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass(
	) {
      // Returns the shared singleton rather than a new meta class per call.
      return E5s.MetaClass.Instance;
}
	#endregion public

}   // class E5s

} // namespace
