/*
 * Adapts a WinForms ListBox to the DRAROVEL_PvlListBox contract. The constructor creates the
 * ListBox in oControl, and each getter and action casts oControl back to ListBox and reads or
 * changes it directly. Clicks on the ListBox reach FOnClick through tdtg and then kdtX.
 */
using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX;

namespace Internal
{
	#region JPX (class)

	internal class JPX : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlListBox
	{
		protected internal override LorlaRel.RTL.TList<string> fget_ItemList()
		{
			LorlaRel.RTL.TList<string> __result;
			int __constant1;
			var _list = new LorlaRel.RTL.TList<string>();
			// Count minus one is the last index. With an empty ListBox it is -1, so the loop is
			// skipped and an empty list is returned. With three items it becomes 3 after the
			// increment, and the loop copies the ToString of items 0, 1 and 2.
			__constant1 = ((System.Windows.Forms.ListBox)(oControl)).Items.Count - 1;
			int i = 0;
			if(i <= __constant1)
			{
				__constant1++;
				do
				{
					_list.Add(((System.Windows.Forms.ListBox)(oControl)).Items[i].ToString());
				}
				while(++i < __constant1);
			}

			__result = _list;
			return __result;
		}

		protected internal override int fget_ItemsCount()
		{
			int __result;
			__result = ((System.Windows.Forms.ListBox)(oControl)).Items.Count;
			return __result;
		}

		protected internal override string fget_Item(int _index)
		{
			string __result = default(string);
			var _self = this;
			// A negative index returns null, while an index at or past Count goes to Items and
			// throws there.
			if(_index >= 0)
			{
				__result = ((System.Windows.Forms.ListBox)(oControl)).Items[_index].ToString();
			}

			return __result;
		}

		protected internal override int fget_ItemIndex()
		{
			int __result;
			__result = ((System.Windows.Forms.ListBox)(oControl)).SelectedIndex;
			return __result;
		}

		protected internal override void fset_ItemIndex(int _value)
		{
			((System.Windows.Forms.ListBox)(oControl)).SelectedIndex = _value;
		}

		public override void BeginUpdate()
		{
			((System.Windows.Forms.ListBox)(oControl)).BeginUpdate();
		}

		public override void EndUpdate()
		{
			((System.Windows.Forms.ListBox)(oControl)).EndUpdate();
		}

		public override void ItemsClear()
		{
			((System.Windows.Forms.ListBox)(oControl)).Items.Clear();
		}

		public override void ItemsAdd(string _value)
		{
			((System.Windows.Forms.ListBox)(oControl)).Items.Add(_value);
		}

		public override void SetFocus()
		{
			((System.Windows.Forms.ListBox)(oControl)).Focus();
		}

		public void kdtX( object _sender )
		{
			// With no handler set, the click is dropped.
			if(FOnClick != null)
				FOnClick(this);
		}

		public void tdtg(object _sender, EventArgs _e)
		{
			var _self = this;
			_self.kdtX(_sender);
		}

		public JPX( PvlContextWinForms _base) : base (_base)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
			var _self = this;
			_base.controlHost.AddControl(this);
			oControl = new System.Windows.Forms.ListBox();
			(oControl as System.Windows.Forms.ListBox).Click += new System.EventHandler(tdtg);
			(oControl as System.Windows.Forms.ListBox).BorderStyle = System.Windows.Forms.BorderStyle.None;
			(oControl as System.Windows.Forms.ListBox).IntegralHeight = false;
			// Margin is a Padding struct, so it is copied, changed and written back; changing the
			// copy alone would not reach the ListBox.
			System.Windows.Forms.ListBox _wfi_vallocal0 = (oControl as System.Windows.Forms.ListBox);
			System.Windows.Forms.Padding _wfi_vallocal1 = _wfi_vallocal0.Margin;
			_wfi_vallocal1.All = 0;
			_wfi_vallocal0.Margin = _wfi_vallocal1;
			(oControl as System.Windows.Forms.Control).Parent = _base.oParent as System.Windows.Forms.Control;
			base.initControl();
		}

	}
	#endregion JPX (class)
}
