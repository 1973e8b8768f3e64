using System;

namespace LorlaRel.RENNORIX.GdiPlus
{
public class DRAROVEL_CanvasInternal : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
  
	internal System.Drawing.Image basemap;
	internal bool ownsGraphics;
	internal void initObjects()
	{
		pen = new DRAROVEL_Pen();
		brush = new DRAROVEL_Brush();
		font = new DRAROVEL_Font();
		auxObject1 = new Internal.OPt();
		auxObject2 = new Internal.BP0();
		// Must run after graphics is assigned: the helper is sized from the horizontal DPI rounded
		// to a whole number, so every constructor sets graphics before calling initObjects.
		dpiObject = new Internal.QPX((int)LorlaRel.RTL.__Global.TruncS(System.Math.Round((double)graphics.DpiX, 0)));
		clipRegion = null;
		transform = null;
		// Starts fully opaque; clipping and transform start unset.
		transparency = 100;
		settingA = true;
		settingB = true;
	}
	internal System.Drawing.Graphics graphics;
	internal DRAROVEL_Pen pen;
	internal DRAROVEL_Brush brush;
	internal DRAROVEL_Font font;
	internal object auxObject1;
	internal object auxObject2;
	internal object dpiObject;
	internal System.Drawing.Region clipRegion;
	internal System.Drawing.Drawing2D.Matrix transform;
	internal int transparency;
	internal bool settingA;
	internal bool settingB;
	/// <summary>
	/// Frees owned objects in reverse order of creation, then lets the base class finish.
	/// </summary>
	protected override internal void doDestroy()
	{
		object tmpObj;
		tmpObj = dpiObject;
		RTL.__Global.FreeObject(ref tmpObj);
		dpiObject = (object)tmpObj;
		tmpObj = auxObject2;
		RTL.__Global.FreeObject(ref tmpObj);
		auxObject2 = (object)tmpObj;
		tmpObj = auxObject1;
		RTL.__Global.FreeObject(ref tmpObj);
		auxObject1 = (object)tmpObj;
		tmpObj = font;
		RTL.__Global.FreeObject(ref tmpObj);
		font = (DRAROVEL_Font)tmpObj;
		tmpObj = brush;
		RTL.__Global.FreeObject(ref tmpObj);
		brush = (DRAROVEL_Brush)tmpObj;
		tmpObj = pen;
		RTL.__Global.FreeObject(ref tmpObj);
		pen = (DRAROVEL_Pen)tmpObj;
		// Graphics passed in by the caller stays theirs; only the one made from the image in the
		// second constructor is freed here.
		if (ownsGraphics)
		{
			tmpObj = graphics;
			RTL.__Global.FreeObject(ref tmpObj);
			graphics = (System.Drawing.Graphics)tmpObj;
		}
		// The image is only dropped, never freed, since the caller still owns it.
		basemap = null;
		base.doDestroy();
	}
	public DRAROVEL_CanvasInternal(System.Drawing.Graphics _canvas)
	{
		global::Internal.cc6.VTki();
		basemap = null;
		graphics = _canvas;
		ownsGraphics = false;
		initObjects();
	}
	public DRAROVEL_CanvasInternal(System.Drawing.Image _basemap)
	{
		global::Internal.cc6.VTki();
		basemap = _basemap;
		graphics = System.Drawing.Graphics.FromImage(basemap);
		ownsGraphics = true;
		initObjects();
	}
}

}
