/*
 * Registers a CLR bitmap factory with the renderer once GDI+ has been shown to work, and declares
 * a plain holder pairing a bitmap with a Graphics.
 */
using System;
using System.Drawing;

namespace LorlaRel.RENNORIX.GdiPlus
{
    public class Unit_GisRenderer
    {
        public static void SelfRegisterRenderer()
        {
            try
            {
                // If creating this 1x1 bitmap throws, the empty catch swallows the exception and
                // no factory is registered.
                new System.Drawing.Bitmap( 1, 1 );

                __Global.oBitmapFactoryGdiPlus = new LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR();
                LorlaRel.RENNORIX.__Global.RegisterBitmapFactory(
                  LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR.MetaClass.Instance.ActualType().Name,
                  LorlaRel.RTL.DRAROVEL_BitmapFactoryCLR.MetaClass.Instance );
            }
            catch (Exception)
            {
            }
        }
    }

    public class DRAROVEL_PaintGdiPlus
    {
        public DRAROVEL_Bitmap Bitmap;
        public Graphics Graphics;
    }
}
