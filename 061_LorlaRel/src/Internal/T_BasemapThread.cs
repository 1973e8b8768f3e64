/*
 * Renders the basemap layers of a main viewer into an offscreen viewer on a worker thread and
 * publishes the resulting bitmap back to the helper. Execute takes the newest queued request under
 * one lock. Under a second lock it borrows the leading basemap layers from the main viewer,
 * renders them outside the lock, then re-enters to store extent, rotation, bitmap and layer count
 * and to reattach the layers. After a failure it stays idle until a stored tick deadline. It
 * finishes by notifying subscribers and asking for a repaint when the result calls for it.
 */
using System;
using System.Drawing;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
        // Execute rendering
        internal class T_BasemapThread : TThread
        {
            internal DRAROVEL_BasemapHelper Helper;
            protected internal override void Execute()
            {
                DRAROVEL_BasemapHelperRequest request ;
                int i;
                DRAROVEL_Layer curLayer;
                bool lInct;
                bool isBackground;
                bool lDraw;
                bool rmask;

                try
                {
                    // FiAL holds a tick deadline set after a failed render; until it passes, each
                    // run returns without work. A successful render resets it to 0.
                    if (LorlaRel.RTL.__Global.GetTickCount() < Helper.FiAL)
                    {
                        return;
                    }

                    // hiAS marks a run in progress and is cleared in the outer finally on every
                    // exit path. diA4 is cleared here and checked again before notifying, so if it
                    // is true by then the notification is skipped.
                    Helper.hiAS = true;
                    Helper.diA4 = false;

                    Helper.xiAI.CS = Helper.piAY.CS;
                    Helper.xiAI.CustomPPI = Helper.piAY.PPI;
                    Helper.xiAI.RotationAngle = 0;

                    Helper.kiAr.Enter();
                    try
                    {
                        // Only one request is taken and the rest of the queue is discarded, all
                        // while kiAr is held.
                        request = Helper.qiA1.Pop();
                        Helper.qiA1.Clear();
                    }
                    finally
                    {
                        Helper.kiAr.Leave();
                    }

                    Helper.tiAF.Enter();
                    try
                    {
                        lInct = Helper.piAY.IncrementalPaint;
                        // Collects layers from the front of the main viewer's list while they are
                        // basemap layers, stopping at the first that is not. With incremental
                        // paint off the loop stops at once and nothing is collected. Vector layers
                        // are flagged so the code after rendering can tell that a background layer
                        // was drawn.
                        for (i = 0; i <= Helper.piAY.Items.Count - 1; i++)
                        {
                            curLayer = Helper.piAY.Items[i] as DRAROVEL_Layer;
                            if (lInct && curLayer.Basemap)
                            {
                                if (curLayer.Active)
                                {
                                    Helper.xiAI.Add(Helper.piAY.Items[i]);
                                    Helper.xiAI.AttachLayer(curLayer);
                                    if (curLayer.IsVector())
                                    {
                                        curLayer.BasemapDraw = true;
                                    }
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    finally
                    {
                        Helper.tiAF.Leave();
                    }

                    try
                    {
                        Helper.xiAI.Color = DRAROVEL_Color.None;

                        ((IGIS_ViewerBmp)Helper.xiAI).SetSize(request.Width, request.Height);
                        Helper.xiAI.RecalcExtent();

                        if (!request.RotationFast)
                        {
                            Helper.xiAI.RotationPoint = Helper.piAY.RotationPoint;
                            Helper.xiAI.RotationAngle = Helper.piAY.RotationAngle;
                        }

                        if (!LorlaRel.RENNORIX.__Global.GisIsSameExtent(Helper.xiAI.VisibleExtent, request.Extent))
                        {
                            Helper.xiAI.VisibleExtent = request.Extent;
                        }
                        else
                        {
                            ((IGIS_ViewerBmp)Helper.xiAI).Draw();
                        }

                        lDraw = true;
                        Helper.FiAL = 0;
                    }
                    catch (Exception eeExceptionObj)
                    {
                        // A failure keeps the thread idle for the "DRAROVEL_Basemap.FailTimeout"
                        // metadata value in milliseconds, 5000 by default.
                        Helper.FiAL = (long)LorlaRel.RTL.__Global.GetTickCount() + LorlaRel.RENNORIX.__Global.GisMetadataAsInteger("DRAROVEL_Basemap.FailTimeout", 5000);
                        lDraw = false;
                        DRAROVEL_Logger.AsWarning(LorlaRel.RENNORIX.__Global.GetClassName(Helper), eeExceptionObj.Message);
                    }

                    Helper.tiAF.Enter();
                    try
                    {
                        // This section runs after both success and failure, so borrowed layers are
                        // reattached to the main viewer and the offscreen viewer is closed either
                        // way.
                        rmask = false;

                        if (lDraw)
                        {
                            Helper.SiAJ = Helper.xiAI.VisibleExtent;
                            Helper.JiAm = Guid.NewGuid();
                            if (!request.RotationFast)
                            {
                                Helper.PiAZ = Helper.xiAI.RotationPoint;
                                Helper.kiAj = Helper.xiAI.RotationAngle;
                            }
                            // An empty render replaces a previously filled bitmap with a new empty
                            // one rather than leaving the old image.
                            if (!(Helper.xiAI.IsEmpty) && !LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(Helper.SiAJ))
                            {
                                Helper.MiAB.Assign(((IGIS_ViewerBmp)Helper.xiAI).GIS_Bitmap);
                            }
                            else
                            if (Helper.MiAB.Width > 0)
                            {
                                object oldBitmap = Helper.MiAB;
                                LorlaRel.RTL.__Global.FreeObject(ref oldBitmap);
                                Helper.MiAB = new DRAROVEL_Bitmap();
                            }
                            // A repaint is wanted when there is an image or when the layer count
                            // changed since the last run. For example, removing the only basemap
                            // layer leaves an empty bitmap but a different count.
                            rmask = (Helper.MiAB.Width > 0) || (Helper.QiAP != Helper.xiAI.Items.Count);
                            Helper.QiAP = Helper.xiAI.Items.Count;
                        }

                        isBackground = false;
                        for (i = 0; i <= Helper.xiAI.Items.Count - 1; i++)
                        {
                            Helper.piAY.AttachLayer(Helper.xiAI.Items[i]);
                            if ((Helper.xiAI.Items[i] as DRAROVEL_Layer).BasemapDraw)
                            {
                                isBackground = true;
                                (Helper.xiAI.Items[i] as DRAROVEL_Layer).BasemapDraw = false;
                            }
                        }
                        Helper.xiAI.Close();
                    }
                    finally
                    {
                        Helper.tiAF.Leave();
                    }

                    // FiAf is checked before each outward call, so when it is set the run ends
                    // without notifying or repainting.
                    if (Helper.FiAf)
                        return;

                    if (isBackground && !Helper.diA4)
                    {
                        Helper.piAY.NotifySubscribers(1, null);
                    }

                    if (Helper.FiAf)
                        return;

                    if (rmask)
                    {
                        ((IGIS_ViewerParent)Helper.piAY).ControlRepaint();
                    }
                }
                finally
                {
                    Helper.hiAS = false;
                }
            }

            public T_BasemapThread(bool aSuspended) : base(aSuspended) { }
        }
}
