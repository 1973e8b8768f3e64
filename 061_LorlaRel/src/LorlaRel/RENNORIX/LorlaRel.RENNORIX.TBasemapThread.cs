/*
 * Renders the window's basemap layers on a background thread and hands the finished bitmap back to
 * the helper. The queued request and the layer list are read under the helper's critical section.
 * Drawing runs with the lock released. The lock is then taken again to publish the result. A
 * repaint of the window is requested only after the lock is released.
 */
using System;
using System.Linq;

namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;

	internal class T_threadBasemap : LorlaRel.RTL.TThread 
	{
		internal DRAROVEL_BasemapHelper oParent;

		protected internal override void Execute()
		{
			try
			{
				oParent.bBusy = true;
				oParent.oBmp.CS = oParent.oWnd.CS;
				oParent.oBmp.CustomPPI = oParent.oWnd.PPI;
				
				DRAROVEL_BasemapHelperRequest _req;
				bool _boo;
				// The queue is cleared right after the pop, so only the most recent request is
				// drawn and any older pending ones are discarded.
				oParent.criticalSection.Enter();
				try
				{
					_req = oParent.oLst.Pop();
					oParent.oLst.Clear();
					for (int i = 0; i <= oParent.oWnd.Items.Count - 1; i++)
					{
						{
						DRAROVEL_Layer _ting_17 = oParent.oWnd.Items[i] as DRAROVEL_Layer;
						// Only leading basemap layers are taken. The loop stops at the first
						// non-basemap layer, or at once when incremental painting is off. Inactive
						// basemap layers are skipped but do not end the loop.
						if (oParent.oWnd.IncrementalPaint && _ting_17.Basemap)
						{
							if (_ting_17.Active)
							{
								oParent.oBmp.Add(oParent.oWnd.Items[i]);
								oParent.oBmp.AttachLayer(_ting_17);
							}
						}
						else
						{
							break;
						}
						}
					}
				}
				finally
				{
					oParent.criticalSection.Leave();
				}
				oParent.oBmp.Color = DRAROVEL_Color.None;
				oParent.oBmp.SetSize(_req.Width, _req.Height);
				oParent.oBmp.RecalcExtent();
				oParent.oBmp.VisibleExtent = _req.Extent;
				// Drawing happens outside the lock, so the shared state is held only for the layer
				// copy and for publishing the result.
				oParent.oBmp.Draw();
				oParent.criticalSection.Enter();
				try
				{
					oParent.FExtent = oParent.oBmp.VisibleExtent;
					if ((!(oParent.oBmp.IsEmpty)) && (!(__Global.GisIsEmptyExtent(oParent.FExtent))))
					{
						oParent.FBitmap.LoadFromBitmap(oParent.oBmp.Bitmap, "");
					}
					else if (oParent.FBitmap.Width > 0)
					{
						object _obj_17 = oParent.FBitmap;
						LorlaRel.RTL.__Global.FreeObject(ref _obj_17);
						oParent.FBitmap = (DRAROVEL_Bitmap)_obj_17;
						oParent.FBitmap = new DRAROVEL_Bitmap();
					}
					// A repaint is needed when a bitmap exists or when the basemap layer count
					// changed since the last run. For example, going from 2 layers to 0 still
					// repaints so the old image is cleared.
					_boo = (oParent.FBitmap.Width > 0) || (!(oParent.iLastCount == (int)(oParent.oBmp.Items.Count)));
					oParent.iLastCount = (int)(oParent.oBmp.Items.Count);
					for (int i = 0; i <= oParent.oBmp.Items.Count - 1; i++)
					{
						oParent.oWnd.AttachLayer(oParent.oBmp.Items[i]);
					}
					oParent.oBmp.Close();
				}
				finally
				{
					oParent.criticalSection.Leave();
				}
				if (_boo)
				{
					oParent.oWnd.ControlRepaint();
				}
			}
			finally
			{
				// Cleared in a finally block so that an exception while drawing does not leave the
				// helper marked busy.
				oParent.bBusy = false;
			}
		}

		public T_threadBasemap(bool _boo)
			:
			base(_boo)
		{
		}
	}
}
