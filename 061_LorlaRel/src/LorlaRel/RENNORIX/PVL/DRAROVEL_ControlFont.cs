/*
 * Shows a modal dialog for choosing a font, its styles and a single character as a symbol, with a
 * preview panel. The character can be typed directly or entered as four hex digits of its UTF-16
 * code, and the two edit boxes update each other through their change handlers, each detaching the
 * other box's handler while it writes there. symbolChar carries the current character across the
 * handlers, and OK is enabled only while it is not '\0'. Execute loads a symbol or defaults into
 * the controls and shows the form; on OK, doModalResult turns the preview's family, the character
 * and the styles into a parameter string and stores the prepared symbol in fSymbol, which Symbol
 * exposes.
 */
using System;
using System.Drawing;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	// Select font.
	public partial class DRAROVEL_ControlFont : DRAROVEL_PvlModalForm
	{
		internal DRAROVEL_PvlLabel lblFont;

		internal DRAROVEL_PvlComboBox cmbFonts;

		internal DRAROVEL_PvlLabel lblLetter;

		internal DRAROVEL_PvlEdit edtLetter;

		internal DRAROVEL_PvlLabel lblCode;

		internal DRAROVEL_PvlLabel lblUnicodePrefix;

		internal DRAROVEL_PvlEdit edtCode;

		internal DRAROVEL_PvlPreviewPanel pnlPreview;

		internal DRAROVEL_PvlCheckBox chkStrikeOut;

		internal DRAROVEL_PvlCheckBox chkBold;

		internal DRAROVEL_PvlCheckBox chkItalic;

		internal DRAROVEL_PvlCheckBox chkUnderline;

		/// <summary>
		/// Callback given to Execute; doModalResult forwards the dialog result to it after storing
		/// the chosen symbol.
		/// </summary>
		internal Action<DRAROVEL_PvlModalResult> procResult;

		/// <summary>
		/// Backing field of Symbol: set to a default in DoInitControls, replaced by a non-null
		/// argument to Execute and rebuilt on OK. The as casts leave it null if Prepare returns
		/// another kind of symbol.
		/// </summary>
		internal DRAROVEL_SymbolFont fSymbol;

		/// <summary>
		/// Current character; '\0' means none, which keeps OK disabled.
		/// </summary>
		internal char symbolChar;

		// fires after font combo box has changed
		internal void actFontChange(object _sender)
		{
			// ItemIndex is below zero when nothing is selected, and then the preview is left
			// unchanged.
			if (this.cmbFonts.ItemIndex < 0)
			{
				return;
			}
			this.pnlPreview.FontFamily = this.cmbFonts[this.cmbFonts.ItemIndex];
			// Size is set to 100 on every font change, replacing the 24 set in DoInitControls.
			this.pnlPreview.FontSize = 100;
		}

		// fires after symbol character has changed
		internal void actLetterChange(object _sender)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			// Only the first character of the box is used; an empty or null text gives '\0'.
			if ((draroVelControlFont.edtLetter.Text != null ? draroVelControlFont.edtLetter.Text.Length : 0) <= 0)
			{
				draroVelControlFont.symbolChar = '\0';
			}
			else
			{
				draroVelControlFont.symbolChar = draroVelControlFont.edtLetter.Text[0];
			}
			draroVelControlFont.prepareSymbol(draroVelControlFont.symbolChar);
			draroVelControlFont.actControlChange(null);
			// edtCode's handler is detached while its text is written, so actCodeChange does not
			// run and write edtLetter back; it is attached again at the end.
			draroVelControlFont.edtCode.OnChange = null;
			if ((draroVelControlFont.edtLetter.Text != null ? draroVelControlFont.edtLetter.Text.Length : 0) <= 0)
			{
				// An empty letter empties the code box.
				draroVelControlFont.edtCode.Text = "";
			}
			else
			{
				// Encoding.Unicode is UTF-16 little-endian, so bytes[0] is the low byte and
				// bytes[1] the high one; printing high then low gives four hex digits. For example
				// 'A' gives bytes 0x41, 0x00 and the text 0041.
				byte[] bytes = Encoding.Unicode.GetBytes(draroVelControlFont.edtLetter.Text);
				draroVelControlFont.edtCode.Text = string.Concat(LorlaRel.RTL.__Global.Format("%.2x", new object[] { bytes[1] }), LorlaRel.RTL.__Global.Format("%.2x", new object[] { bytes[0] }));
			}
			draroVelControlFont.edtCode.OnChange = new DRAROVEL_PvlEvent(draroVelControlFont.actCodeChange);
		}

		// fires after unicode edit box has changed
		internal void actCodeChange(object _sender)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			byte[] numArray = new byte[2];
			char[] chars = new char[1];
			string str = draroVelControlFont.edtCode.Text;
			int length = str != null ? str.Length : 0;
			// Left-pads the text with zeros to four characters, adding 4 - length of them. For
			// example "41" gets two and becomes "0041"; an empty box becomes "0000".
			for (int i = 3; i >= length; i--)
			{
				str = string.Concat("0", str);
			}
			// Digits 2 and 3 form the low byte and digits 0 and 1 the high byte, the little-endian
			// order Encoding.Unicode expects; the "$" prefix marks hex for StrToInt. Only the
			// first four characters are read.
			numArray[0] = (byte)LorlaRel.RTL.__Global.StrToInt("$" + new string(str[2], 1) + new string(str[3], 1));
			numArray[1] = (byte)LorlaRel.RTL.__Global.StrToInt("$" + new string(str[0], 1) + new string(str[1], 1));
			// Decodes the two bytes to one char; "0000" yields '\0', so symbolChar becomes '\0'
			// and OK is disabled.
			chars = Encoding.Unicode.GetChars(numArray);
			// The letter box handler is detached while writing, so actLetterChange does not run
			// and rewrite edtCode while the user is typing in it.
			draroVelControlFont.edtLetter.OnChange = null;
			draroVelControlFont.edtLetter.Text = new string(chars[0], 1);
			draroVelControlFont.edtLetter.OnChange = new DRAROVEL_PvlEvent(draroVelControlFont.actLetterChange);
			if ((draroVelControlFont.edtLetter.Text != null ? draroVelControlFont.edtLetter.Text.Length : 0) <= 0)
			{
				draroVelControlFont.symbolChar = '\0';
			}
			else
			{
				draroVelControlFont.symbolChar = draroVelControlFont.edtLetter.Text[0];
			}
			draroVelControlFont.prepareSymbol(draroVelControlFont.symbolChar);
			draroVelControlFont.actControlChange(null);
		}

		// fires on a key in the symbol character box: a printable key first clears the box, so
		// the typed character replaces the old one and the box keeps a single character
		internal void actLetterKeyPress(object _sender, ref char _char)
		{
			// Keys below space, such as Backspace, are left to the box.
			if (_char < ' ')
			{
				return;
			}
			this.edtLetter.Text = "";
		}

		// fires on a key in the unicode box: only hex digits are taken, at most four of them;
		// control keys such as Backspace pass
		internal void actCodeKeyPress(object _sender, ref char _char)
		{
			if (_char < ' ')
			{
				return;
			}
			if (!((_char >= '0' && _char <= '9') || (_char >= 'a' && _char <= 'f') || (_char >= 'A' && _char <= 'F')))
			{
				// Setting the ref argument to '\0' drops the key.
				_char = '\0';
			}
			// With four digits and no selection the key is dropped; with a selection the typed
			// digit replaces it, so the key is allowed.
			if ((this.edtCode.Text != null ? this.edtCode.Text.Length : 0) == 4 && this.edtCode.SelectionLength == 0)
			{
				_char = '\0';
			}
		}

		// fires after any checkbox has changed (style choose)
		internal void actStyleClick(object _sender)
		{
			// Each of the four style bits in the preview is set or cleared from its own checkbox,
			// so the result does not depend on which box was clicked; Execute also calls this with
			// a null sender to apply loaded styles.
			if (!this.chkBold.Checked)
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle & ~DRAROVEL_FontStyle.Bold);
			}
			else
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle | DRAROVEL_FontStyle.Bold);
			}
			if (!this.chkItalic.Checked)
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle & ~DRAROVEL_FontStyle.Italic);
			}
			else
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle | DRAROVEL_FontStyle.Italic);
			}
			if (!this.chkUnderline.Checked)
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle & ~DRAROVEL_FontStyle.Underline);
			}
			else
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle | DRAROVEL_FontStyle.Underline);
			}
			if (!this.chkStrikeOut.Checked)
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle & ~DRAROVEL_FontStyle.StrikeOut);
			}
			else
			{
				this.pnlPreview.FontStyle = (this.pnlPreview.FontStyle | DRAROVEL_FontStyle.StrikeOut);
			}
			// Repaints the preview with the new style.
			this.pnlPreview.Invalidate();
		}

		// fires after any control has changed (check symbol allowance)
		internal void actControlChange(object _sender)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			// Every path that changes symbolChar calls this afterwards, so OK tracks the current
			// character.
			draroVelControlFont.BtnOK.Enabled = draroVelControlFont.symbolChar != '\0';
		}

		// fills font combo box list
		internal void fillFonts()
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			TStringList allFonts = null;
			try
			{
				// The list returned by GetAllFonts is freed in the finally block even if adding
				// fails. Items are appended without clearing, and since cmbFonts is sorted the
				// combo order may differ from the list.
				allFonts = draroVelControlFont.Context.GetAllFonts();
				int num = 0;
				int num1 = allFonts.Count - 1;
				if (num <= num1)
				{
					do
					{
						string item = allFonts[num];
						draroVelControlFont.cmbFonts.ItemsAdd(item);
						num++;
					}
					while (num != num1 + 1);
				}
			}
			finally
			{
				// FreeObject takes an object by ref, so the list passes through an object variable
				// and the result is copied back.
				object fontsObject = allFonts;
				LorlaRel.RTL.__Global.FreeObject(ref fontsObject);
				allFonts = (TStringList)fontsObject;
			}
		}

		// prepares symbol string
		// 
		// Parameters:
		//   _char - symbol character
		internal void prepareSymbol(char _char)
		{
			this.pnlPreview.Caption = new string(_char, 1);
			// A single '&' in a caption is commonly read as an accelerator marker; doubling it
			// shows the ampersand itself.
			if (_char == '&')
			{
				this.pnlPreview.Caption = this.pnlPreview.Caption + new string(_char, 1);
			}
		}

		// fires after closing form
		// 
		// Parameters:
		//   _result - result of a dialog
		internal void doModalResult(DRAROVEL_PvlModalResult _result)
		{
			if (_result == DRAROVEL_PvlModalResult.OK)
			{
				// Builds "Family:char:styles", or "Family:char" when no styles are set; a '|'
				// character is written as its decimal code instead, giving for example
				// "Arial:124".
				string draroVelFontStyles = LorlaRel.RENNORIX.__Global.ConstructParamFontStyle(this.pnlPreview.FontStyle);
				string str = (this.symbolChar != '|' ? new string(this.symbolChar, 1) : LorlaRel.RTL.__Global.IntToStr((int)this.symbolChar));
				draroVelFontStyles = (!LorlaRel.RTL.__Global.IsStringEmpty(draroVelFontStyles) ? string.Concat(this.pnlPreview.FontFamily, ":", str, ":", draroVelFontStyles) : string.Concat(this.pnlPreview.FontFamily, ":", str));
				this.fSymbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(draroVelFontStyles) as DRAROVEL_SymbolFont;
			}
			// The callback runs for every result, OK or not, after fSymbol has been updated.
			if (this.procResult != null)
			{
				this.procResult(_result);
			}
		}

        protected internal override void DoInitForm()
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			draroVelControlFont.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT);
			draroVelControlFont.ClientHeight = 262;
			draroVelControlFont.ClientWidth = 282;
			draroVelControlFont.Name = "DRAROVEL_ControlFont";
		}

        protected internal override void DoInitControls()
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			// Default symbol, so Symbol already has a value before the first Execute.
			draroVelControlFont.fSymbol = LorlaRel.RENNORIX.__Global.SymbolList().Prepare("Arial:g") as DRAROVEL_SymbolFont;
			int vMargin = draroVelControlFont.Context.VMargin;
			draroVelControlFont.lblFont = new DRAROVEL_PvlLabel(draroVelControlFont.Context);
			draroVelControlFont.lblFont.Place(-1, 0, null, draroVelControlFont.Context.HMargin, null, vMargin);
			draroVelControlFont.lblFont.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_LBLFONT);
			vMargin = vMargin + draroVelControlFont.lblFont.Height + draroVelControlFont.Context.LSpace;
			draroVelControlFont.cmbFonts = new DRAROVEL_PvlComboBox(draroVelControlFont.Context);
			draroVelControlFont.cmbFonts.Place(-draroVelControlFont.Context.HMargin, 0, null, draroVelControlFont.Context.HMargin, null, vMargin);
			draroVelControlFont.cmbFonts.TabOrder = 0;
			// Sorted, so the fallback in Execute picks the first font in sorted order.
			draroVelControlFont.cmbFonts.Sorted = true;
			draroVelControlFont.cmbFonts.Text = "cmbFonts";
			draroVelControlFont.cmbFonts.OnChange = new DRAROVEL_PvlEvent(draroVelControlFont.actFontChange);
			draroVelControlFont.pnlPreview = new DRAROVEL_PvlPreviewPanel(draroVelControlFont.Context);
			// The preview is placed half a button height below the font combo.
			draroVelControlFont.pnlPreview.Place(150, 150, null, -draroVelControlFont.Context.HMargin, null, draroVelControlFont.cmbFonts.Top + draroVelControlFont.cmbFonts.Height + draroVelControlFont.BtnOK.Height / 2);
			draroVelControlFont.pnlPreview.Border = true;
			draroVelControlFont.pnlPreview.TabOrder = 7;
			draroVelControlFont.pnlPreview.FontFamily = "Tahoma";
			draroVelControlFont.pnlPreview.FontSize = 24;
			draroVelControlFont.chkBold = new DRAROVEL_PvlCheckBox(draroVelControlFont.Context);
			// The four style boxes stack downward from the preview's top, each placed under the
			// previous one, and each caption is drawn in its own style.
			draroVelControlFont.chkBold.Place(100, 18, null, draroVelControlFont.Context.HMargin, null, draroVelControlFont.pnlPreview.Top);
			DRAROVEL_PvlCheckBox fontStyle = draroVelControlFont.chkBold;
			fontStyle.FontStyle = (fontStyle.FontStyle | DRAROVEL_FontStyle.Bold);
			draroVelControlFont.chkBold.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKBOLD);
			draroVelControlFont.chkBold.TabOrder = 1;
			draroVelControlFont.chkBold.OnClick = new DRAROVEL_PvlEvent(draroVelControlFont.actStyleClick);
			draroVelControlFont.chkItalic = new DRAROVEL_PvlCheckBox(draroVelControlFont.Context);
			draroVelControlFont.chkItalic.Place(100, 18, null, draroVelControlFont.Context.HMargin, draroVelControlFont.chkBold, 0);
			DRAROVEL_PvlCheckBox draroVelPvlCheckBox = draroVelControlFont.chkItalic;
			draroVelPvlCheckBox.FontStyle = (draroVelPvlCheckBox.FontStyle | DRAROVEL_FontStyle.Italic);
			draroVelControlFont.chkItalic.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKITALIC);
			draroVelControlFont.chkItalic.TabOrder = 2;
			draroVelControlFont.chkItalic.OnClick = new DRAROVEL_PvlEvent(draroVelControlFont.actStyleClick);
			draroVelControlFont.chkStrikeOut = new DRAROVEL_PvlCheckBox(draroVelControlFont.Context);
			draroVelControlFont.chkStrikeOut.Place(100, 18, null, draroVelControlFont.Context.HMargin, draroVelControlFont.chkItalic, 0);
			fontStyle = draroVelControlFont.chkStrikeOut;
			fontStyle.FontStyle = (fontStyle.FontStyle | DRAROVEL_FontStyle.StrikeOut);
			draroVelControlFont.chkStrikeOut.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_STRIKEOUT);
			draroVelControlFont.chkStrikeOut.TabOrder = 3;
			draroVelControlFont.chkStrikeOut.OnClick = new DRAROVEL_PvlEvent(draroVelControlFont.actStyleClick);
			draroVelControlFont.chkUnderline = new DRAROVEL_PvlCheckBox(draroVelControlFont.Context);
			draroVelControlFont.chkUnderline.Place(100, 18, null, draroVelControlFont.Context.HMargin, draroVelControlFont.chkStrikeOut, 0);
			draroVelPvlCheckBox = draroVelControlFont.chkUnderline;
			draroVelPvlCheckBox.FontStyle = (draroVelPvlCheckBox.FontStyle | DRAROVEL_FontStyle.Underline);
			draroVelControlFont.chkUnderline.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CHKUNDERLINE);
			draroVelControlFont.chkUnderline.TabOrder = 4;
			draroVelControlFont.chkUnderline.OnClick = new DRAROVEL_PvlEvent(draroVelControlFont.actStyleClick);
			draroVelControlFont.lblCode = new DRAROVEL_PvlLabel(draroVelControlFont.Context);
			// lblCode's bottom lines up with the preview's bottom, since its top is the preview
			// bottom less its own height of 20.
			draroVelControlFont.lblCode.Place(45, 20, null, draroVelControlFont.Context.HMargin, null, draroVelControlFont.pnlPreview.Top + draroVelControlFont.pnlPreview.Height - 20);
			draroVelControlFont.lblCode.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_CODE);
			draroVelControlFont.edtCode = new DRAROVEL_PvlEdit(draroVelControlFont.Context);
			draroVelControlFont.edtCode.Place(40, 20, draroVelControlFont.pnlPreview, -draroVelControlFont.Context.HSpace, null, draroVelControlFont.lblCode.Top);
			draroVelControlFont.edtCode.TabOrder = 6;
			draroVelControlFont.lblUnicodePrefix = new DRAROVEL_PvlLabel(draroVelControlFont.Context);
			draroVelControlFont.lblUnicodePrefix.Place(20, 20, draroVelControlFont.edtCode, -draroVelControlFont.Context.HSpace, null, draroVelControlFont.lblCode.Top);
			draroVelControlFont.lblUnicodePrefix.Caption = "U+";
			draroVelControlFont.lblLetter = new DRAROVEL_PvlLabel(draroVelControlFont.Context);
			// The letter row sits one label height and a VSpace above the code row.
			draroVelControlFont.lblLetter.Place(45, 20, null, draroVelControlFont.Context.HMargin, null, draroVelControlFont.lblCode.Top - draroVelControlFont.lblCode.Height - draroVelControlFont.Context.VSpace);
			draroVelControlFont.lblLetter.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGFONT_LETTER);
			draroVelControlFont.edtLetter = new DRAROVEL_PvlEdit(draroVelControlFont.Context);
			draroVelControlFont.edtLetter.Place(40, 20, draroVelControlFont.pnlPreview, -draroVelControlFont.Context.HSpace, null, draroVelControlFont.lblLetter.Top);
			draroVelControlFont.edtLetter.TabOrder = 5;
			draroVelControlFont.edtLetter.OnChange = new DRAROVEL_PvlEvent(draroVelControlFont.actLetterChange);
			draroVelControlFont.edtLetter.OnKeyPress = new DRAROVEL_PvlKeyPressEvent(draroVelControlFont.actLetterKeyPress);
			// These handlers are attached only after both edits exist, since each writes to the
			// other box.
			draroVelControlFont.edtCode.OnChange = new DRAROVEL_PvlEvent(draroVelControlFont.actCodeChange);
			draroVelControlFont.edtCode.OnKeyPress = new DRAROVEL_PvlKeyPressEvent(draroVelControlFont.actCodeKeyPress);
			draroVelControlFont.lblFont.FocusControl = draroVelControlFont.cmbFonts;
			draroVelControlFont.lblLetter.FocusControl = draroVelControlFont.edtLetter;
			draroVelControlFont.lblCode.FocusControl = draroVelControlFont.edtCode;
			draroVelControlFont.lblUnicodePrefix.FocusControl = draroVelControlFont.edtCode;
			draroVelControlFont.BtnHelp.Visible = draroVelControlFont.OnHelpEvent != null;
			draroVelControlFont.BtnHelp.TabOrder = 8;
			draroVelControlFont.BtnCancel.TabOrder = 10;
			draroVelControlFont.BtnOK.TabOrder = 9;
			// Fonts are loaded once here; Execute looks up names in this list.
			draroVelControlFont.fillFonts();
		}

		// Show form
		// 
		// Returns:
		//   ModalResult of dialog
		public DRAROVEL_PvlModalResult Execute()
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			return draroVelControlFont.Execute((DRAROVEL_SymbolFont)null, (DRAROVEL_HelpEvent)null, (Action<DRAROVEL_PvlModalResult>)null);
		}

		// Show form
		// 
		// Parameters:
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on
		//   certains platforms
		public DRAROVEL_PvlModalResult Execute(Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			return draroVelControlFont.Execute((DRAROVEL_SymbolFont)null, (DRAROVEL_HelpEvent)null, _proc);
		}

		// Show form
		// 
		// Parameters:
		//   _symbol - symbol to be shown up (if null - value of Symbol property will be used)
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on certain platforms
		public DRAROVEL_PvlModalResult Execute(DRAROVEL_SymbolFont _symbol, Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			return draroVelControlFont.Execute(_symbol, (DRAROVEL_HelpEvent)null, _proc);
		}

		// Show form
		// 
		// Parameters:
		//   _font - font to be shown up
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on certain platforms
		public DRAROVEL_PvlModalResult Execute(DRAROVEL_Font _font, Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			// The string is built as in doModalResult but from the given font's name and style;
			// the character part comes from the current symbolChar field, not from the font.
			string draroVelFontStyles = LorlaRel.RENNORIX.__Global.ConstructParamFontStyle(_font.Style);
			string str = (draroVelControlFont.symbolChar != '|' ? new string(draroVelControlFont.symbolChar, 1) : LorlaRel.RTL.__Global.IntToStr((int)draroVelControlFont.symbolChar));
			draroVelFontStyles = (!LorlaRel.RTL.__Global.IsStringEmpty(draroVelFontStyles) ? string.Concat(_font.Name, ":", str, ":", draroVelFontStyles) : string.Concat(_font.Name, ":", str));
			DRAROVEL_SymbolFont draroVelSymbolFont = LorlaRel.RENNORIX.__Global.SymbolList().Prepare(draroVelFontStyles) as DRAROVEL_SymbolFont;
			// Goes on through the overload that passes no help handler.
			return draroVelControlFont.Execute(draroVelSymbolFont, _proc);
		}

		// Show form
		// 
		// Parameters:
		//   _symbol - symbol to be shown up (if null - value of Symbol property will be used)
		//   _onhelp - bind to DRAROVEL_PvlEvent type event to show Help context
		//   proc - procedural parameter
		//          set to non-null to run execution in non-blocking mode
		// 
		// Returns:
		//   ModalResult of dialog
		//  
		// Remarks:
		//   procedural execution (non-nil proc) may be ignored on certain platforms
		public DRAROVEL_PvlModalResult Execute(DRAROVEL_SymbolFont _symbol, DRAROVEL_HelpEvent _onhelp, Action<DRAROVEL_PvlModalResult> _proc)
		{
			DRAROVEL_ControlFont draroVelControlFont = this;
			draroVelControlFont.OnHelpEvent = _onhelp;
			draroVelControlFont.BtnHelp.Visible = draroVelControlFont.OnHelpEvent != null;
			// Symbol reads fSymbol, so a non-null _symbol replaces the current Symbol.
			// With a null _symbol the current Symbol is kept; if it is also null, the "Arial" and 'A' defaults are used.
			if (_symbol != null)
			{
				draroVelControlFont.fSymbol = _symbol;
			}
			if (draroVelControlFont.Symbol != null)
			{
				// ItemIndex is reset first so that a name not in the list leaves it at -1 for the
				// fallback below.
				draroVelControlFont.cmbFonts.ItemIndex = -1;
				int num = 0;
				int num1 = draroVelControlFont.cmbFonts.ItemsCount - 1;
				if (num <= num1)
				{
					do
					{
						// CompareText matches names without regard to case, and the loop stops at
						// the first match.
						if (LorlaRel.RTL.__Global.CompareText(draroVelControlFont.cmbFonts[num], draroVelControlFont.Symbol.Font.Name) == 0)
						{
							draroVelControlFont.cmbFonts.ItemIndex = num;
							break;
						}
						num++;
					}
					while (num != num1 + 1);
				}
				// Character and style bits are read from the symbol; a style counts as set when
				// its bit is non-zero.
				draroVelControlFont.symbolChar = draroVelControlFont.Symbol.Char;
				draroVelControlFont.chkBold.Checked = ((draroVelControlFont.Symbol.Font.Style & DRAROVEL_FontStyle.Bold) != DRAROVEL_FontStyle.Regular);
				draroVelControlFont.chkItalic.Checked = ((draroVelControlFont.Symbol.Font.Style & DRAROVEL_FontStyle.Italic) != DRAROVEL_FontStyle.Regular);
				draroVelControlFont.chkUnderline.Checked = ((draroVelControlFont.Symbol.Font.Style & DRAROVEL_FontStyle.Underline) != DRAROVEL_FontStyle.Regular);
				draroVelControlFont.chkStrikeOut.Checked = ((draroVelControlFont.Symbol.Font.Style & DRAROVEL_FontStyle.StrikeOut) != DRAROVEL_FontStyle.Regular);
			}
			else
			{
				draroVelControlFont.cmbFonts.ItemIndex = -1;
				int num1 = 0;
				int num2 = draroVelControlFont.cmbFonts.ItemsCount - 1;
				if (num1 <= num2)
				{
					do
					{
						if (LorlaRel.RTL.__Global.CompareText(draroVelControlFont.cmbFonts[num1], "Arial") == 0)
						{
							draroVelControlFont.cmbFonts.ItemIndex = num1;
							break;
						}
						num1++;
					}
					while (num1 != num2 + 1);
				}
				draroVelControlFont.symbolChar = 'A';
			}
			// If no name matched, the first font in the sorted list is selected.
			if (draroVelControlFont.cmbFonts.ItemIndex < 0)
			{
				draroVelControlFont.cmbFonts.ItemIndex = 0;
			}
			// Pushes the loaded state into the preview: family and size first, then the styles
			// from the checkboxes.
			draroVelControlFont.actFontChange(null);
			draroVelControlFont.actStyleClick(null);
			// Writing the letter box before actControlChange sets the code box and preview, and
			// the OK button then matches symbolChar.
			draroVelControlFont.edtLetter.Text = new string(draroVelControlFont.symbolChar, 1);
			draroVelControlFont.actControlChange(null);
			// procResult is stored before showing so doModalResult can forward the result; the
			// lambda given to ShowModal runs doModalResult with the dialog result.
			draroVelControlFont.procResult = _proc;
			return draroVelControlFont.ShowModal((DRAROVEL_PvlModalResult _result) => {
				DRAROVEL_ControlFont controlFont = this;
				controlFont.doModalResult(_result);
			}, _proc != null);
		}

        protected internal override void doDestroy()
		{
			// Only the base teardown runs.
			base.doDestroy();
		}

		/// <summary>
		/// Symbol last loaded or chosen; it changes only through fSymbol.
		/// </summary>
		public DRAROVEL_SymbolFont Symbol
		{
			get
			{
				return this.fSymbol;
			}
		}

        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the single shared MetaClass instance.
			return DRAROVEL_ControlFont.MetaClass.Instance;
		}

		public DRAROVEL_ControlFont(object _parent) : base(_parent)
		{
		}

		public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
		{
			public readonly static DRAROVEL_ControlFont.MetaClass Instance;
			
			protected internal MetaClass()
			{
			}
			
			static MetaClass()
			{
				// The static constructor creates the one Instance before the class is first used.
				DRAROVEL_ControlFont.MetaClass.Instance = new DRAROVEL_ControlFont.MetaClass();
			}
			
			public override Type ActualType()
			{
				return typeof(DRAROVEL_ControlFont);
			}
			
			public override object @new(object _parent)
			{
				return new DRAROVEL_ControlFont(_parent);
			}
		}
	}
}
