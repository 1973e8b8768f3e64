/*
 * Returns the GDI+ bitmap factory. It prefers the shared native factory when that one is a
 * DRAROVEL_BitmapFactoryCLR, and otherwise uses a local instance that is created on the first call
 * and reused afterwards.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;



namespace LorlaRel.RENNORIX.GdiPlus
{
	public static class __Global
	{

		public static string GdiPlusRendererClassName;

		public const int GDI_MAXPOINT_COUNT = 20000000;

		internal static DRAROVEL_BitmapFactoryCLR oBitmapFactoryGdiPlus;

		static __Global()
		{
			oBitmapFactoryGdiPlus = null;
		}
		internal static DRAROVEL_BitmapFactoryCLR BitmapFactoryGdiPlus()
		{
			DRAROVEL_BitmapFactoryCLR result;
			// The shared native factory wins whenever it matches, even after the local instance
			// exists, so the local one is used only as a fallback.
			if (LorlaRel.RENNORIX.__Global.NativeBitmapFactory is DRAROVEL_BitmapFactoryCLR) {
				result = ((DRAROVEL_BitmapFactoryCLR)(LorlaRel.RENNORIX.__Global.NativeBitmapFactory));
			}
			else if ((oBitmapFactoryGdiPlus == null)) {
				oBitmapFactoryGdiPlus = new DRAROVEL_BitmapFactoryCLR();
				result = oBitmapFactoryGdiPlus;
			}
			else {
				result = oBitmapFactoryGdiPlus;
			}
			return result;
		}
	}
}
