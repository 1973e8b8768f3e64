/*
 * Plain data holder with a name string, two JA4 values and two ints that SNQX and nNQ3 set.
 * Constructors that omit a JA4 leave it at its default, and no constructor sets the ints, so they
 * start at 0.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using System.Windows;
using System.Windows.Controls;

namespace Internal
{
	internal class qAp
	{
		public string rNQK;
		public JA4 CNQ0;
		public JA4 TNQ6;
		public int mNQl;
		public int tNQT;
		public qAp()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.rNQK = "";
			this.CNQ0 = default(JA4);
			this.TNQ6 = default(JA4);
		}
		public qAp(string name, JA4 primary)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.rNQK = name;
			this.CNQ0 = primary;
			this.TNQ6 = default(JA4);
		}
		public qAp(string name, JA4 primary, JA4 secondary)
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			this.rNQK = name;
			this.CNQ0 = primary;
			this.TNQ6 = secondary;
		}
		public void SNQX(int value)
		{
			this.mNQl = value;
		}
		public void nNQ3(int value)
		{
			this.tNQT = value;
		}
	}
}
