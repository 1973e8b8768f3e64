/*
 * Modal dialog that picks a symbol and shows a scaled preview of it. The symbol can come from a
 * library dialog filtered by OnlyCategory, from a file, or from a font-character dialog, and each
 * accepted choice goes through loadSymbol and then CalculateImage. loadSymbol enables the
 * transparency checkbox only for picture symbols. Toggling the checkbox reloads the current symbol
 * name with or without a "?TRUE" suffix. _symbol and the _image bitmap are shared by these paths,
 * and _image is freed when replaced and when the form is destroyed.
 */
using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	public
		class DRAROVEL_ControlSymbology : DRAROVEL_PvlModalForm
	{
		#region Private

		DRAROVEL_PvlButton btnSymbolChar;
		DRAROVEL_PvlButton btnFile;
		DRAROVEL_PvlPreviewPanel imgView;
		/// <summary>
		/// Unscaled preview size, copied from imgView at the end of DoInitControls.
		/// </summary>
		int iWidth;
		int iHeight;
		DRAROVEL_PvlCheckBox cbxUseTransparency;
		DRAROVEL_PvlOpenDialog openSymbol;
		DRAROVEL_PvlButton btnSymbol;

		DRAROVEL_SymbolAbstract _symbol;
		DRAROVEL_Bitmap _image;
		/// <summary>
		/// Reset in DoAfterCreate, so OnlySVG must be set after creation and before Execute to take
		/// effect.
		/// </summary>
		bool _svg_only;
		string _category;
		private void doSymbolClick(object _sender)
		{
			var frm = new DRAROVEL_ControlFont(this);
			DRAROVEL_SymbolFont sf;

			// The font dialog is seeded with the current symbol only when that symbol is a font
			// symbol; otherwise it gets null.
			if (_symbol is DRAROVEL_SymbolFont)
				sf = _symbol as DRAROVEL_SymbolFont;
			else
				sf = null;

			frm.Execute(sf, 
				OnHelpEvent, 
				(_modal_result) =>
				{
					if (_modal_result == DRAROVEL_PvlModalResult.OK)
					{
						// On OK the font dialog's symbol replaces the current one. CalculateImage
						// is called explicitly because the Symbol setter does not redraw.
						Symbol = frm.Symbol;
						CalculateImage();
					}
				}
			);
		}

		void doBtnFileClick(object _sender)
		{
			// With no symbol, or a font symbol, there is no file to suggest, so the file name is
			// cleared.
			if ((_symbol == null) || (_symbol is DRAROVEL_SymbolFont))
				openSymbol.FileName = "";
			else
				openSymbol.FileName = getFileName(_symbol.Name);
			// The file name is reloaded as a symbol only when the open dialog returns OK.
			if (openSymbol.Execute() == DRAROVEL_PvlModalResult.OK)
				loadFromFile(openSymbol.FileName);
		}

		void doCbxUseTransparencyClick(object _sender)
		{
			// The checkbox is enabled only when _symbol is a picture symbol, as set in loadSymbol.
			// Reloading by name rebuilds the symbol with the new transparency choice.
			loadFromFile(_symbol.Name);
		}

		void doBtnSymbolClick(object _sender)
		{
			var frm = new DRAROVEL_ControlSymbologyLibrary(this);
			// Restricts the library to the category set through OnlyCategory; it is empty unless a
			// caller set one.
			frm.OnlyCategory = _category;
			frm.Execute(
				(_modal_result) =>
				{
					if (_modal_result == DRAROVEL_PvlModalResult.OK)
					{
						Symbol = frm.Symbol;
						CalculateImage();
					}
				}
			);
		}

		private void loadSymbol(DRAROVEL_SymbolAbstract _symbol)
		{
			this._symbol = _symbol;

			// A null or non-picture symbol disables the checkbox and also unchecks it, so a stale
			// "?TRUE" is not applied on a later file load.
			cbxUseTransparency.Enabled = (_symbol != null) && (_symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture);

			if (!cbxUseTransparency.Enabled)
				cbxUseTransparency.Checked = false;
		}

		private string getFileName
			(
				string _filename
			)
		{
			// Keeps the leading p characters when Pos reports a positive position for the first
			// '?', and otherwise returns the whole name.
			int p = LorlaRel.RTL.__Global.Pos(new string('?', 1), _filename);

			string fn;

			if (p > 0)
				fn = LorlaRel.RTL.__Global.Copy(_filename, 0, p - 0);
			else
				fn = _filename;

			return fn;
		}

		private void CalculateImage()
		{
			// With no symbol the previous preview is left unchanged.
			if (_symbol == null)
				return;

			// Pixel size is the base size times three scale factors, rounded. For example, 150 *
			// 1.5 * 1 * 1 gives 225.
			int ii = (int)LorlaRel.RTL.__Global.RoundS(iWidth* CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale *PPIFix);
			int jj = (int)LorlaRel.RTL.__Global.RoundS(iHeight * CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale*PPIFix);

			if (_image != null)
			{
				// FreeObject takes a ref object, so the bitmap goes through a temporary and the
				// result is cast back. The old bitmap is released before the new one is created.
				object tmpObj = _image;
				LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
				_image = (DRAROVEL_Bitmap)tmpObj;
			}

			_image = new DRAROVEL_Bitmap(
				ii,
				jj
			);

			// A styled panel draws the symbol with the panel's styled area colour and Silver;
			// otherwise only the name and PPI are passed.
			if (imgView.IsStyled)
				_image.DrawSymbol(
					_symbol.Name,
					PPI,
					imgView.StyledAreaColor,
					DRAROVEL_Color.Silver
				);
			else
				_image.DrawSymbol(
					_symbol.Name,
					PPI
					); 
			imgView.Bitmap = _image;
			imgView.Invalidate();
		}

		private void loadFromFile(string _filename)
		{
			string name = getFileName(_filename);
			// A checked box appends "?TRUE" to the stripped name, so the suffix is never added
			// twice.
			if (cbxUseTransparency.Checked)
				loadSymbol(
					LorlaRel.RENNORIX.__Global.SymbolList().Prepare(name + "?TRUE")
				);
			else
				loadSymbol(
					LorlaRel.RENNORIX.__Global.SymbolList().Prepare(name)
				);

			CalculateImage();
		}
		#endregion

		protected internal override
		void DoInitForm()
		{
			Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL);
			ClientHeight = 231;
			ClientWidth = 260;
			Name = "DRAROVEL_ControlSymbology";

		}
		protected internal override
		void DoInitControls()
		{
			// Buttons are stacked in the left column, and the preview and checkbox go in the right
			// column starting again at the top margin.
			int top = Context.VMargin;

			btnSymbol = new DRAROVEL_PvlButton(Context);
			btnSymbol.Place(75, 25,
				null,
				Context.HMargin,
				null,
				top
			);
			btnSymbol.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_LIB);
			btnSymbol.OnClick = doBtnSymbolClick;
			btnSymbol.TabOrder = 0;


			top = top + btnSymbol.Height + Context.VSpace;

			btnFile = new DRAROVEL_PvlButton(Context);
			btnFile.Place(75, 25,
				null,
				Context.HMargin,
				null,
				top
			);
			btnFile.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILE);
			btnFile.OnClick = doBtnFileClick;
			btnFile.TabOrder = 1;

			top = top + btnFile.Height + Context.VSpace;

			btnSymbolChar = new DRAROVEL_PvlButton(Context);
			btnSymbolChar.Place(75, 25,
				null,
				Context.HMargin,
				null,
				top
			);
			btnSymbolChar.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FONT);
			btnSymbolChar.OnClick = doSymbolClick;
			btnSymbolChar.TabOrder = 2;

			//right part
			top = Context.VMargin;

			imgView = new DRAROVEL_PvlPreviewPanel(Context);
			imgView.Place(150, 150,
				null,
				- Context.HMargin,
				null,
				top
			);
			imgView.Border = true;
			imgView.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_NONE);
			imgView.TabOrder = 3;

			top = top + imgView.Height + Context.VSpace;

			cbxUseTransparency = new DRAROVEL_PvlCheckBox(Context);
			cbxUseTransparency.Place(150, 17,
				null,
				- Context.HMargin,
				null,
				top
			);
			cbxUseTransparency.Caption = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_TRANSPARENT);
			cbxUseTransparency.OnClick = doCbxUseTransparencyClick;
			cbxUseTransparency.TabOrder = 4;

			BtnHelp.Visible = (OnHelpEvent != null);
			BtnHelp.TabOrder = 5;
			BtnCancel.TabOrder = 7;
			BtnOK.TabOrder = 6;

			openSymbol = new DRAROVEL_PvlOpenDialog(Context);

			// Captured after placement and before any scaling; CalculateImage multiplies these by
			// the scale factors.
			iWidth = imgView.Width;
			iHeight = imgView.Height;
		}

		protected internal override void DoRedraw()
		{
			// The preview is rebuilt on every redraw so that it follows the current scale factors.
			imgView.DoRedraw();
			CalculateImage();
			base.DoRedraw();
		}

		protected internal override
		void DoAfterCreate()
		{
			_svg_only = false;
			_category = "";
			base.DoAfterCreate();
		}

		public new DRAROVEL_PvlModalResult Execute(
			string _name
		)
		{
			Action<DRAROVEL_PvlModalResult> proc = null;
			return Execute(_name, proc);
		}
		public new DRAROVEL_PvlModalResult Execute(
			string _name,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			DRAROVEL_HelpEvent help = null;
			return Execute(_name, help, _proc);
		}
		public new DRAROVEL_PvlModalResult Execute(
			string            _name,
			DRAROVEL_HelpEvent    _onhelp,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			this.OnHelpEvent = _onhelp;
			BtnHelp.Visible = (OnHelpEvent != null);
			// Preparing the name may yield any symbol type; the checkbox state below depends on
			// it.
			loadSymbol(
				LorlaRel.RENNORIX.__Global.SymbolList().Prepare(_name)
			);
			CalculateImage();

			// The box starts checked only for a picture symbol whose name contains '?'.
			cbxUseTransparency.Checked = (_symbol is LorlaRel.RENNORIX.DRAROVEL_SymbolPicture) &&
				(LorlaRel.RTL.__Global.Pos(new string('?', 1), _name) > 0);

			// The filter and the font button's visibility follow _svg_only at each Execute, so
			// changes made afterwards only apply on the next Execute.
			if (_svg_only)
				openSymbol.Filter = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILTER_SVG);
			else
				openSymbol.Filter = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILTER);

			btnSymbolChar.Visible = !_svg_only;

			DRAROVEL_PvlModalResult mr = ShowModal(_proc, _proc != null);
			return mr;
		}

		protected internal override
		void doDestroy()
		{
			// Releases the preview bitmap before the base class tears down the form.
			object tmpObj = _image;
			LorlaRel.RTL.__Global.FreeObject(ref tmpObj);
			_image = (DRAROVEL_Bitmap)tmpObj;
			base.doDestroy();
		}
		public DRAROVEL_SymbolAbstract Symbol 
		{ 
			get
			{
				return _symbol;
			}
			// Goes through loadSymbol so the checkbox state follows the symbol type, but the
			// preview is not redrawn.
			set
			{
				loadSymbol(value);
			}
		}
		public bool OnlySVG 
		{ 
			get
			{
				return _svg_only;
			}
			set
			{
				_svg_only = value;
			}
			}

		public string OnlyCategory 
		{ 
			get
			{
				return _category;
			}
			set
			{
				_category = value;
			}
		}

        #region MetaFactory

        public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm.MetaClass
		{
			public static readonly MetaClass Instance;
			protected internal MetaClass()
			{
			}
			static MetaClass()
			{
				Instance = new MetaClass();
			}
			public override Type ActualType()
			{
				return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSymbology);
			}
			public override object @new(object _parent)
			{
				return new LorlaRel.RENNORIX.PVL.DRAROVEL_ControlSymbology(_parent);
			}
		}
		#endregion

		public override
		DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}
		public DRAROVEL_ControlSymbology(object _parent) : base(_parent) { }


	}
}
