/*
 * Pairs a GDI+ Graphics surface with pen, brush and font wrapper objects. A Graphics is either
 * passed in, in which case the canvas does not own it, or created from an image, in which case the
 * canvas owns it and frees it on teardown. Both constructors set m_graphics before calling
 * initObjects. doDestroy frees the objects in the reverse order of their creation.
 */
using System;

namespace LorlaRel.RENNORIX.GdiPlus
{
public class DRAROVEL_CanvasInternal : LorlaRel.RTL.DRAROVEL_ObjectDisposable
{
  
	internal System.Drawing.Image basemap;
	/// <summary>
	/// Set only when the graphics was created from basemap here; doDestroy frees m_graphics only in
	/// that case, so a caller's graphics is left for its owner.
	/// </summary>
	internal bool ownsGraphics;
	internal void initObjects()
	{
		m_pen = new DRAROVEL_Pen();
		m_brush = new DRAROVEL_Brush();
		m_font = new DRAROVEL_Font();
		m_penobject = new T_Pen();
		m_brushobject = new T_Brush();
		// Must run after m_graphics is assigned: the font object takes the horizontal DPI rounded
		// to a whole number, so every constructor sets m_graphics before calling initObjects.
		m_fontobject = new T_Font((int)LorlaRel.RTL.__Global.TruncS(System.Math.Round((double)m_graphics.DpiX, 0)));
		m_region = null;
		wasTM = null;
		// Starts fully opaque; clipping and the saved transform start unset.
		m_transparency = 100;
		m_penused = true;
		m_brushused = true;
	}
	internal System.Drawing.Graphics m_graphics;
	internal DRAROVEL_Pen m_pen;
	internal DRAROVEL_Brush m_brush;
	internal DRAROVEL_Font m_font;
	internal object m_penobject;
	internal object m_brushobject;
	internal object m_fontobject;
	internal System.Drawing.Region m_region;
	internal System.Drawing.Drawing2D.Matrix wasTM;
	internal int m_transparency;
	internal bool m_penused;
	internal bool m_brushused;
	protected override internal void doDestroy()
	{
		// Each field goes through this local because FreeObject takes an object by ref; the result
		// is then written back with a cast to the field's type.
		object tmpObj;
		tmpObj = m_fontobject;
		RTL.__Global.FreeObject(ref tmpObj);
		m_fontobject = (object)tmpObj;
		tmpObj = m_brushobject;
		RTL.__Global.FreeObject(ref tmpObj);
		m_brushobject = (object)tmpObj;
		tmpObj = m_penobject;
		RTL.__Global.FreeObject(ref tmpObj);
		m_penobject = (object)tmpObj;
		tmpObj = m_font;
		RTL.__Global.FreeObject(ref tmpObj);
		m_font = (DRAROVEL_Font)tmpObj;
		tmpObj = m_brush;
		RTL.__Global.FreeObject(ref tmpObj);
		m_brush = (DRAROVEL_Brush)tmpObj;
		tmpObj = m_pen;
		RTL.__Global.FreeObject(ref tmpObj);
		m_pen = (DRAROVEL_Pen)tmpObj;
		if (ownsGraphics)
		{
			tmpObj = m_graphics;
			RTL.__Global.FreeObject(ref tmpObj);
			m_graphics = (System.Drawing.Graphics)tmpObj;
		}
		// The image is only dropped here, not freed, because it came from the caller.
		basemap = null;
		base.doDestroy();
	}
	public DRAROVEL_CanvasInternal(System.Drawing.Graphics _canvas)
	{
		global::Internal.cc6.VTki();
		basemap = null;
		m_graphics = _canvas;
		ownsGraphics = false;
		initObjects();
	}
	public DRAROVEL_CanvasInternal(System.Drawing.Image _basemap)
	{
		global::Internal.cc6.VTki();
		basemap = _basemap;
		// Drawing through this graphics changes the image that was passed in.
		m_graphics = System.Drawing.Graphics.FromImage(basemap);
		ownsGraphics = true;
		initObjects();
	}
}

}
