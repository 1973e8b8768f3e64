/*
 * WL0 holds two parallel arrays with three slots per requested item. oL3 holds a 4 by 4 double
 * matrix and an int.
 */
using LorlaRel.RENNORIX;
using Internal;

namespace Internal {
	internal class WL0 {
		public DRAROVEL_SingleVector[] BAlM;
		public int[] KAls;
		public int YAlH;
		public WL0(int count) {
			// Both arrays get count * 3 slots; a count of 5 gives 15.
			YAlH = count * 3;
			System.Array.Resize(ref BAlM, YAlH);
			System.Array.Resize(ref KAls, YAlH);
		}
		public virtual void Destroy() {
			BAlM = null;
			KAls = null;
		}
	}

	internal struct oL3 {
		internal double[,] pAlp;
		internal int iAl7;
		public oL3() {
			pAlp = new double[4, 4];
		}
	}
}
