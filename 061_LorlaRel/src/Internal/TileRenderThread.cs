/*
 * Execute loops until termination, polling Tiler.requests under Tiler.requestLock. It sleeps 100
 * ms whenever the queue is empty, labelsBusy is set or no request for this Segment is found. Each
 * request is handled in three stages: under the lock the main viewer's layers move into this
 * thread's Viewer; outside the lock the Viewer draws; under the lock again the result is stored
 * and the layers go back to Tiler.viewer with their tiled mode reset. Tiler.activeCount counts the
 * renders between the first and last stages.
 */
using System;
using System.Linq;
using System.Threading;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Worker that takes requests for its own Segment from Tiler.requests and renders them into Viewer.
	/// Mode 0 renders one tile subtile and mode 1 renders the cached-layer image.
	/// </summary>
	internal class TileRenderThread : LorlaRel.RTL.TThread
	{
		#region protected
		protected internal override void Execute()
		{
			LorlaRel.RENNORIX.DRAROVEL_TilerRequest request = default(LorlaRel.RENNORIX.DRAROVEL_TilerRequest);
			LorlaRel.RENNORIX.DRAROVEL_TilerTile tile;
			int firstLayer = 0;
			int lastLayer = 0;
			int limit;
			LorlaRel.RENNORIX.DRAROVEL_Layer layer;
			LorlaRel.RENNORIX.DRAROVEL_LayerVector tempLayer;
			object parent;
			LorlaRel.RENNORIX.DRAROVEL_Extent extent;
			LorlaRel.RENNORIX.DRAROVEL_Bitmap bitmap;
			int start, last;
			System.Random random;
			int lastCached;
			bool requeued;
			object obj;
			LorlaRel.RENNORIX.DRAROVEL_TilerContext context = null;
			IsRunning = true;
			random = new System.Random();
			try
			{
				while (!Terminated)
				{
					Tiler.requestLock.Enter();
					if ((Tiler.requests.Count <= 0) || Tiler.labelsBusy)
					{
						Tiler.requestLock.Leave();
						LorlaRel.RTL.__Global.Sleep(100);
						continue;
					}
					// request is reused across iterations, so its Segment is reset to -1 to mark
					// that nothing has been taken yet.
					request.Segment = -1;
					last = -1;
					limit = Tiler.requests.Count - 1;
					// Only the leading run of Primary requests is searched when there is one; if
					// the first request is not Primary, the whole queue is searched.
					for (int idx = 0; idx <= limit; idx++)
					{
						if (Tiler.requests[idx].Primary)
							last = idx;
						else
							break;
					}
					if (last < 0)
						last = Tiler.requests.Count - 1;
					// random.Next(last) stays below last and is then halved: with last 5 the
					// search starts at 0, 1 or 2, which spreads workers over the queue. A matching
					// request before start waits for a later pass.
					if (last < 0)
						start = 0;
					else
						start = random.Next(last) / 2;
					for (int idx = start; idx <= last; idx++)
					{
						if (Tiler.requests[idx].Segment == Segment)
						{
							request = Tiler.requests[idx];
							Tiler.requests.RemoveAt(idx);
							break;
						}
					}
					Tiler.requestLock.Leave();
					if (request.Segment < 0)
					{
						LorlaRel.RTL.__Global.Sleep(100);
						continue;
					}
					if (request.Mode == 0)
					{
						// The tile stays locked for the whole mode 0 pass. Its Unlock sits in a
						// finally, so each continue below still releases it, just as the inner
						// finally blocks release requestLock.
						tile = Tiler.LockTile(request.Scale, request.XPos, request.YPos, true);
						try
						{
							if ((tile.Subtiles[Segment].Bitmap != null) && !tile.Subtiles[Segment].Obsolate)
								continue;
							Tiler.requestLock.Enter();
							try
							{
								Tiler.GetSegment(Segment, ref firstLayer, ref lastLayer);
								// An empty layer range for this segment lowers tile.Count to at
								// most Segment.
								if (lastLayer < firstLayer)
								{
									tile.Count = LorlaRel.RTL.__Global.Min(tile.Count, Segment);
									continue;
								}
								extent = tile.Extent;
								Viewer.CS = Tiler.viewer.CS;
								Viewer.CustomPPI = Tiler.viewer.PPI;
								// Only layers up to both the last CachedPaint layer and lastLayer
								// are drawn, and only those whose viewer parent is Tiler.viewer.
								// With no CachedPaint layer nothing is added and the request ends.
								lastCached = -1;
								limit = Tiler.viewer.Items.Count - 1;
								for (int idx = 0; idx <= limit; idx++)
								{
									if ((Tiler.viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer).CachedPaint)
										lastCached = idx;
								}
								parent = Tiler.viewer;
								limit = LorlaRel.RTL.__Global.Min(lastLayer, lastCached);
								for (int idx = firstLayer; idx <= limit; idx++)
								{
									layer = Tiler.viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer;
									if (layer.Viewer.Ref.ViewerParent != parent)
										continue;
									Viewer.Add(Tiler.viewer.Items[idx]);
									Viewer.AttachLayer(layer);
									layer.TiledDrawMode = LorlaRel.RENNORIX.DRAROVEL_LayerTiledMode.Tiles;
								}
								if (Viewer.Items.Count == 0)
									continue;
								// The temporary layer carries the main viewer's extent and is
								// deleted right after RecalcExtent, so it only takes part in that
								// recalculation.
								tempLayer = new LorlaRel.RENNORIX.DRAROVEL_LayerVector();
								tempLayer.CS = Viewer.CS;
								tempLayer.Extent = Tiler.viewer.Extent;
								Viewer.Add(tempLayer);
								Tiler.activeCount = Tiler.activeCount + 1;
							}
							finally
							{
								Tiler.requestLock.Leave();
							}
							// Drawing runs without requestLock and swallows exceptions, so a
							// failed draw still reaches the code that hands the layers back.
							try
							{
								Viewer.fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color.None);
								((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).SetSize(Tiler.TileSize, Tiler.TileSize);
								Viewer.RecalcExtent();
								Viewer.Delete(tempLayer.Name);
								obj = tempLayer;
								LorlaRel.RTL.__Global.FreeObject(ref obj);
								tempLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector) obj;
								// 720 twips is half an inch, converted with the main viewer's
								// pixel scale.
								Viewer.OverlappedExtentMargin = Tiler.viewer.TwipsToPixels(720);
								// Draw is called directly only when the visible extent already
								// equals the tile extent.
								if (!LorlaRel.RENNORIX.__Global.GisIsSameExtent(Viewer.VisibleExtent, extent))
									Viewer.VisibleExtent = extent;
								else
									((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).Draw();
							}
							catch (System.Exception)
							{
							}
							Tiler.requestLock.Enter();
							try
							{
								// Under the subtile lock, the previous subtile bitmap is freed and
								// replaced by a copy of the rendered one. If copying fails, the
								// subtile is left with its bitmap freed.
								if (!Viewer.IsEmpty)
								{
									tile.Subtiles[request.Segment].Lock();
									try
									{
										try
										{
											obj = tile.Subtiles[request.Segment].bitmap;
											LorlaRel.RTL.__Global.FreeObject(ref obj);
											tile.Subtiles[request.Segment].bitmap = (LorlaRel.RENNORIX.DRAROVEL_Bitmap) obj;
											bitmap = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
											bitmap.Assign(((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).GIS_Bitmap);
											tile.Subtiles[request.Segment].bitmap = bitmap;
											tile.Subtiles[request.Segment].obsolete = false;
										}
										catch (System.Exception)
										{
											obj = tile.Subtiles[request.Segment].bitmap;
											LorlaRel.RTL.__Global.FreeObject(ref obj);
											tile.Subtiles[request.Segment].bitmap = (LorlaRel.RENNORIX.DRAROVEL_Bitmap) obj;
										}
									}
									finally
									{
										tile.Subtiles[request.Segment].Unlock();
									}
								}
								// Every layer taken by this Viewer is reattached to Tiler.viewer
								// with TiledDrawMode None, whether or not anything was drawn.
								limit = Viewer.Items.Count - 1;
								for (int idx = 0; idx <= limit; idx++)
								{
									layer = Viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer;
									Tiler.viewer.AttachLayer(layer);
									layer.TiledDrawMode = LorlaRel.RENNORIX.DRAROVEL_LayerTiledMode.None;
								}
								Viewer.Close();
								Tiler.activeCount = Tiler.activeCount - 1;
							}
							finally
							{
								Tiler.requestLock.Leave();
							}
						}
						finally
						{
							tile.Unlock();
						}
					}
					else if (request.Mode == 1)
					{
						Tiler.requestLock.Enter();
						try
						{
							extent = request.Extent;
							Viewer.CS = Tiler.viewer.CS;
							Viewer.CustomPPI = Tiler.viewer.PPI;
							parent = Tiler.viewer;
							requeued = false;
							limit = Tiler.viewer.Items.Count - 1;
							for (int idx = 0; idx <= limit; idx++)
							{
								layer = Tiler.viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer;
								if (!layer.CachedPaint)
									continue;
								// A single CachedPaint layer with a different viewer parent puts
								// the request back at the end of the queue and skips it for now.
								if (layer.Viewer.Ref.ViewerParent != parent)
								{
									Tiler.requests.Add(request);
									requeued = true;
									break;
								}
							}
							if (requeued)
								continue;
							limit = Tiler.viewer.Items.Count - 1;
							for (int idx = 0; idx <= limit; idx++)
							{
								layer = Tiler.viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer;
								if (!layer.CachedPaint)
									continue;
								Viewer.Add(Tiler.viewer.Items[idx]);
								Viewer.AttachLayer(layer);
								layer.TiledDrawMode = LorlaRel.RENNORIX.DRAROVEL_LayerTiledMode.Complete;
							}
							if (Viewer.Items.Count == 0)
								continue;
							tempLayer = new LorlaRel.RENNORIX.DRAROVEL_LayerVector();
							tempLayer.CS = Viewer.CS;
							tempLayer.Extent = Tiler.viewer.Extent;
							Viewer.Add(tempLayer);
							Tiler.activeCount = Tiler.activeCount + 1;
							// While labelsBusy is set, no worker takes a new request; this thread
							// clears it below.
							Tiler.labelsBusy = true;
						}
						finally
						{
							Tiler.requestLock.Leave();
						}
						try
						{
							((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).SetSize(request.Width, request.Height);
							Viewer.fset_Color(LorlaRel.RENNORIX.DRAROVEL_Color.None);
							((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).fset_KeepContextInternal(true);
							Viewer.RecalcExtent();
							Viewer.Delete(tempLayer.Name);
							obj = tempLayer;
							LorlaRel.RTL.__Global.FreeObject(ref obj);
							tempLayer = (LorlaRel.RENNORIX.DRAROVEL_LayerVector) obj;
							if (!LorlaRel.RENNORIX.__Global.GisIsSameExtent(Viewer.VisibleExtent, extent))
								Viewer.VisibleExtent = extent;
							else
								((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).Draw();
						}
						catch (System.Exception)
						{
						}
						// Tiler.CachedBmp is freed and replaced by a copy of the rendered bitmap,
						// then a TilerContext pairs the kept renderer context with the request
						// extent; exceptions in this step are swallowed.
						Tiler.requestLock.Enter();
						try
						{
							context = null;
							if (!Viewer.IsEmpty)
							{
								try
								{
									bitmap = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
									bitmap.Assign(((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).GIS_Bitmap);
									obj = Tiler.CachedBmp;
									LorlaRel.RTL.__Global.FreeObject(ref obj);
									Tiler.CachedBmp = (LorlaRel.RENNORIX.DRAROVEL_Bitmap) obj;
									Tiler.CachedBmp = bitmap;
									context = new LorlaRel.RENNORIX.DRAROVEL_TilerContext();
									context.context = ((LorlaRel.RENNORIX.IGIS_ViewerBmp) Viewer).fget_ContextInternal() as LorlaRel.RENNORIX.DRAROVEL_RendererContext;
									context.extent = extent;
								}
								catch (System.Exception)
								{
								}
							}
							limit = Viewer.Items.Count - 1;
							for (int idx = 0; idx <= limit; idx++)
							{
								layer = Viewer.Items[idx] as LorlaRel.RENNORIX.DRAROVEL_Layer;
								Tiler.viewer.AttachLayer(layer);
								layer.TiledDrawMode = LorlaRel.RENNORIX.DRAROVEL_LayerTiledMode.None;
							}
							Viewer.Close();
							Tiler.activeCount = Tiler.activeCount - 1;
							// Contexts not marked inUse are freed and removed, walking backwards
							// so removals do not shift entries still to be checked.
							for (int idx = Tiler.contexts.Count - 1; idx >= 0; idx--)
							{
								if (Tiler.contexts[idx].inUse)
									continue;
								LorlaRel.RTL.__Global.FreeObjectNotNil(Tiler.contexts[idx]);
								Tiler.contexts.RemoveAt(idx);
							}
							// If the render produced nothing, context is null and nothing is added.
							if (context != null)
								Tiler.contexts.Add(context);
							Tiler.labelsBusy = false;
						}
						finally
						{
							Tiler.requestLock.Leave();
						}
					}
					else if (request.Mode == 2)
					{
					}
					((LorlaRel.RENNORIX.IGIS_ViewerParent) Tiler.viewer).ControlRepaint();
				}
			}
			finally
			{
				// Runs when the loop ends or throws, so IsRunning returns to false either way.
				obj = random;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				random = (System.Random) obj;
				IsRunning = false;
			}
		}
		#endregion

		#region public
		public TileRenderThread(bool createSuspended) : base(createSuspended)
		{
			mbd.rbKt();
		}
		/// <summary>
		/// Clears Viewer and frees ViewerObject.
		/// </summary>
		public void ReleaseViewer()
		{
			Viewer = null;
			object obj = ViewerObject;
			LorlaRel.RTL.__Global.FreeObject(ref obj);
			ViewerObject = obj;
		}
		public LorlaRel.RENNORIX.DRAROVEL_TilerHelper Tiler;
		/// <summary>
		/// Selects which requests this thread takes and which entry of each tile's Subtiles it
		/// fills.
		/// </summary>
		public int Segment;
		#endregion
		#region internal
		internal object ViewerObject;
		internal LorlaRel.RENNORIX.IGIS_Viewer Viewer;
		/// <summary>
		/// True from the start of Execute until its finally block runs.
		/// </summary>
		internal bool IsRunning;
		#endregion
	}
}
