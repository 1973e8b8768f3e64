/*
 * Hosts a list of WPF Visuals as children of one FrameworkElement. WPF finds the children only
 * through VisualChildrenCount and GetVisualChild, which both read the visuals list. For that
 * reason, each add or remove changes the list and the visual and logical trees together.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	#region iPU (class)

	internal class iPU : System.Windows.FrameworkElement
	{
		#region Variables

			private System.Collections.Generic.List<System.Windows.Media.Visual> visuals;

		#endregion fields

		#region Private

			internal int U3CI()
			{
				int __result;
				var _self = this;
				__result = visuals.Count;

				return __result;
			}

		#endregion Private
		protected override System.Windows.Media.Visual GetVisualChild(int _index)
		{
			System.Windows.Media.Visual __result;
			var _self = this;
			// An index outside 0 to Count minus one throws from the list indexer.
			__result = visuals[_index];

			return __result;
		}

		public iPU() : base()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.J9HqykjO3O3kTS04fa();v4J.C3EQ();
			var _self = this;
			visuals = new System.Collections.Generic.List<System.Windows.Media.Visual>();
		}

		public void V3C9(System.Windows.Media.Visual _item)
		{
			var _self = this;
			visuals.Add(_item);
			_self.AddVisualChild(_item);
			AddLogicalChild(_item);
		}

		public void A3Ck(System.Windows.Media.Visual _item)
		{
			var _self = this;
			// A visual not in the list is ignored rather than removed from the trees.
			if(visuals.IndexOf(_item) < 0)
				return;
			visuals.Remove(_item);
			_self.RemoveVisualChild(_item);
			RemoveLogicalChild(_item);
		}

		public System.Windows.Media.Visual C3CO(int _index)
		{
			System.Windows.Media.Visual __result;
			var _self = this;
			__result = visuals[_index];

			return __result;
		}

		public void S3Cc()
		{
			var _self = this;
			// With an empty list there is nothing to remove; otherwise the last visual added is
			// removed.
			if(visuals.Count <= 0)
				return;
			System.Windows.Media.Visual _item = visuals[visuals.Count - 1];
			_self.RemoveVisualChild(_item);
			RemoveLogicalChild(_item);
			visuals.Remove(_item);
		}

		public void v3Cu()
		{
			var _self = this;
			// Walking from the end keeps earlier indices valid while items are removed. Each
			// visual is also passed to FreeObject after it leaves the trees.
			for(int i = visuals.Count - 1; i >= 0; i--)
			{
				System.Windows.Media.Visual _item = visuals[i];
				_self.RemoveVisualChild(_item);
				RemoveLogicalChild(_item);
				visuals.Remove(_item);
				object __o_0 = _item;
				LorlaRel.RTL.__Global.FreeObject(ref __o_0);
				_item = (System.Windows.Media.Visual)__o_0;
			}
		}

		protected override int VisualChildrenCount
		{
			get
			{
				iPU _self = this;

				return _self.U3CI();
			}
		}

	}
	#endregion iPU (class)
}
