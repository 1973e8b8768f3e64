/*
 * Adapts a WinForms ListView in large-icon view to the DRAROVEL_PvlSVGList contract, showing one
 * preview image per SVG symbol. Item names are the symbol keys and item captions come from the
 * symbol library. The images sit in imageList, and each item points at its image by index.
 * ItemsAdd appends to both in step and ItemsClear empties both, so the two stay aligned. Clicks
 * reach FOnClick through edth and hdt6.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX;

namespace Internal
{
	#region zPV (class)

	internal class zPV : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSVGList
	{
		#region Variables

			/// <summary>
			/// Comes from DRAROVEL_SymbolLibrarySVG.Handle in the constructor and supplies both the
			/// preview bitmaps and the captions.
			/// </summary>
			private LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG symbolLibrary;
			private System.Windows.Forms.ImageList imageList;

		#endregion fields

		protected internal override void doDestroy()
		{
			// The ListView and the ImageList are freed here before the base teardown runs.
			object __o_0 = oControl;
			LorlaRel.RTL.__Global.FreeObject(ref __o_0);
			oControl = (object)__o_0;
			__o_0 = imageList;
			LorlaRel.RTL.__Global.FreeObject(ref __o_0);
			imageList = (System.Windows.Forms.ImageList)__o_0;
			base.doDestroy();
		}

		protected internal override LorlaRel.RTL.TList<string> fget_ItemList()
		{
			LorlaRel.RTL.TList<string> __result;
			int __constant1;
			var _list = new LorlaRel.RTL.TList<string>();
			// Count minus one bounds the loop, so an empty ListView skips it and returns an empty
			// list. Each entry is an item's Name, which is the key given to ItemsAdd.
			__constant1 = ((System.Windows.Forms.ListView)(oControl)).Items.Count - 1;
			int i = 0;
			if(i <= __constant1)
			{
				__constant1++;
				do
				{
					_list.Add(((System.Windows.Forms.ListView)(oControl)).Items[i].Name);
				}
				while(++i < __constant1);
			}

			__result = _list;
			return __result;
		}

		protected internal override int fget_ItemsCount()
		{
			int __result;
			__result = ((System.Windows.Forms.ListView)(oControl)).Items.Count;
			return __result;
		}

		protected internal override string fget_Item(int _index)
		{
			string __result = default(string);
			var _self = this;
			// A negative index returns null, while an index at or past Count throws in the Items
			// indexer.
			if(_index >= 0)
			{
				__result = ((System.Windows.Forms.ListView)(oControl)).Items[_index].Name;
			}

			return __result;
		}

		/// <summary>
		/// Reads the first selected item, or -1 when nothing is selected.
		/// </summary>
		protected internal override int fget_ItemIndex()
		{
			int __result;
			__result = ((System.Windows.Forms.ListView)(oControl)).SelectedItems.Count > 0 ? ((System.Windows.Forms.ListView)(oControl)).SelectedItems[0].Index : -1;
			return __result;
		}

		/// <summary>
		/// Selects and focuses the item, and an out of range value throws.
		/// </summary>
		protected internal override void fset_ItemIndex(int _value)
		{
			((System.Windows.Forms.ListView)(oControl)).Items[_value].Selected = true;
			((System.Windows.Forms.ListView)(oControl)).FocusedItem = ((System.Windows.Forms.ListView)(oControl)).Items[_value];
		}

		public override void BeginUpdate()
		{
			((System.Windows.Forms.ListView)(oControl)).BeginUpdate();
		}

		public override void EndUpdate()
		{
			((System.Windows.Forms.ListView)(oControl)).EndUpdate();
		}

		public override void ItemsClear()
		{
			((System.Windows.Forms.ListView)(oControl)).Items.Clear();
			imageList.Images.Clear();
			oContext.Refresh();
			// The icon side is 64 scaled by CanvasScale, PPIFix and GUIScale, then rounded; with
			// values of 1, 1.5 and 1 it is 96. The constructor's size leaves PPIFix out.
			var _size = (int)(LorlaRel.RTL.__Global.RoundS((float)(64.0 * (double)oContext.CanvasScale * (double)oContext.PPIFix * LorlaRel.RENNORIX.__Global.GUIScale)));
			// ImageSize is a Size struct, so each dimension is set on a copy that is then written
			// back.
			System.Drawing.Size _wfi_vallocal0 = imageList.ImageSize;
			_wfi_vallocal0.Height = (int)(LorlaRel.RTL.__Global.RoundS(_size));
			imageList.ImageSize = _wfi_vallocal0;
			System.Drawing.Size _wfi_vallocal1 = imageList.ImageSize;
			_wfi_vallocal1.Width = (int)(LorlaRel.RTL.__Global.RoundS(_size));
			imageList.ImageSize = _wfi_vallocal1;
		}

		public override void ItemsAdd(string _value)
		{
			oContext.Refresh();
			// Refresh runs first, and then the preview is rendered at the current icon height and
			// the context PPI.
			var _bmp = symbolLibrary.GetPreview(_value, oContext.PPI, imageList.ImageSize.Height).NativeBitmap as System.Drawing.Bitmap;
			// The new image lands at index Count minus one, and the item added next refers to that
			// index, so images and items stay aligned.
			imageList.Images.Add(_bmp);
			imageList.Images[imageList.Images.Count - 1].ToString();
			((System.Windows.Forms.ListView)(oControl)).Items.Add(_value, symbolLibrary.GetCaption(_value), imageList.Images.Count - 1);
		}

		public override void SetFocus()
		{
			((System.Windows.Forms.ListView)(oControl)).Focus();
		}

		public void hdt6( object _sender )
		{
			if(FOnClick != null)
				FOnClick(this);
		}

		public void edth(object _sender, EventArgs _e)
		{
			var _self = this;
			_self.hdt6(_sender);
		}

		public zPV( PvlContextWinForms _base) : base (_base)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
			var _self = this;
			_base.controlHost.AddControl(this);
			oControl = new System.Windows.Forms.ListView();
			(oControl as System.Windows.Forms.ListView).Click += new System.EventHandler(edth);
			(oControl as System.Windows.Forms.ListView).BorderStyle = System.Windows.Forms.BorderStyle.None;
			(oControl as System.Windows.Forms.ListView).MultiSelect = false;
			(oControl as System.Windows.Forms.Control).Parent = _base.oParent as System.Windows.Forms.Control;
			// The library is opened for browsing before any preview or caption is requested from
			// it.
			symbolLibrary = LorlaRel.RENNORIX.DRAROVEL_SymbolLibrarySVG.Handle;
			symbolLibrary.OpenForBrowsing();
			imageList = new System.Windows.Forms.ImageList();
			System.Drawing.Size _wfi_vallocal0 = imageList.ImageSize;
			// This uses the same 64-pixel base as ItemsClear, scaled by CanvasScale and GUIScale
			// only.
			_wfi_vallocal0.Height = (int)(LorlaRel.RTL.__Global.RoundS((float)(64.0 * (double)oContext.CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale)));
			imageList.ImageSize = _wfi_vallocal0;
			System.Drawing.Size _wfi_vallocal1 = imageList.ImageSize;
			_wfi_vallocal1.Width = (int)(LorlaRel.RTL.__Global.RoundS((float)(64.0 * (double)oContext.CanvasScale * LorlaRel.RENNORIX.__Global.GUIScale)));
			imageList.ImageSize = _wfi_vallocal1;
			(oControl as System.Windows.Forms.Control).Parent = _base.oParent as System.Windows.Forms.Control;
			base.initControl();
			(oControl as System.Windows.Forms.ListView).LargeImageList = imageList;
			(oControl as System.Windows.Forms.ListView).View = System.Windows.Forms.View.LargeIcon;
			(oControl as System.Windows.Forms.ListView).Width = Width;
			(oControl as System.Windows.Forms.ListView).Height = Height;
		}

	}
	#endregion zPV (class)
}
