/*
 * Holds a name string, an int, a list of qAp items and a jagged double array. FNQ9 appends items,
 * and doDestroy frees each item, then the list, then drops the array.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Windows;
using System.Windows.Controls;

namespace Internal
{
	internal class bAU : LorlaRel.RTL.DRAROVEL_ObjectDisposable
	{
		public string ONQM;
		public int tNQs;
		public LorlaRel.RTL.TList<qAp> jNQH;
		public double[][] CNQp;
		/// <summary>
		/// Frees every item in the list, so items added through FNQ9 are freed along with this
		/// object.
		/// </summary>
		protected internal override void doDestroy()
		{
			if (this.jNQH != null)
			{
				foreach (qAp item in this.jNQH)
				{
					LorlaRel.RTL.__Global.FreeObjectNotNil(item);
				}
			}
			object items = this.jNQH;
			LorlaRel.RTL.__Global.FreeObject(ref items);
			this.jNQH = (LorlaRel.RTL.TList<qAp>)items;
			this.CNQp = null;
			base.doDestroy();
		}
		public bAU()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.ONQM = "";
			this.tNQs = 0;
			this.jNQH = new LorlaRel.RTL.TList<qAp>();
		}
		public bAU(string name, int value)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.ONQM = name;
			this.tNQs = value;
			this.jNQH = new LorlaRel.RTL.TList<qAp>();
		}
		public void FNQ9(qAp item)
		{
			this.jNQH.Add(item);
		}
	}
}
