/*
 * Renders basemap layers on a worker thread into an off-screen viewer and hands the result back to
 * the parent viewer. Execute takes the newest request from helper.fStack under rCriticalSection,
 * then copies the leading active basemap layers of the parent into helper.oViewer under
 * sCriticalSection. It draws at the request's size and extent, and under sCriticalSection again
 * publishes extent, rotation and bitmap into helper fields and reattaches the layers to the
 * parent. A failed draw sets nextTryTick, so later runs return early until that tick passes.
 */
namespace Internal
{
	using System;
	using System.Drawing;
	using System.Threading;
	using System.Runtime.InteropServices;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Thread rendering basemap layers.
	/// </summary>
	internal class BasemapThread : LorlaRel.RTL.TThread
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_proc">thread creation flag</param>
		public BasemapThread(bool _proc) : base(_proc)
        {
        }

		internal LorlaRel.RENNORIX.DRAROVEL_BasemapHelper helper;

		/// <summary>
        /// <inheritdoc/>
        /// </summary>
		protected internal override void Execute()
        {
			try
			{
				// This return happens inside the try, so the finally still clears bRunning.
				if (LorlaRel.RTL.__Global.GetTickCount() < helper.nextTryTick)
					return;

                helper.bRunning = true;

				helper.oViewer.CS    = helper.oParent.CS ;
				helper.oViewer.CustomPPI = helper.oParent.PPI ;

			    // The angle is reset first, so a RotationFast request draws unrotated.
			    helper.oViewer .RotationAngle = 0 ;

            // copy input queue to local queue
				helper.rCriticalSection.Enter();
			    LorlaRel.RENNORIX.DRAROVEL_BasemapHelperRequest request ;
			    try
			    {
						  // Only the most recently pushed request is drawn; Clear discards any
						  // older queued ones.
						  request = helper.fStack.Pop() ;
					  helper.fStack.Clear() ;
				}
			    finally { helper.rCriticalSection.Leave(); }

            // fill local viewer
				helper.sCriticalSection.Enter();
				try
				{
					bool incremental = helper.oParent.IncrementalPaint;
					for ( int i = 0; i < helper.oParent.Items.Count; i++ )
					{
						LorlaRel.RENNORIX.DRAROVEL_Layer LayerIdentifier = helper.oParent.Items[ i ] as LorlaRel.RENNORIX.DRAROVEL_Layer ;
						// The loop stops at the first layer that is not a basemap. With
						// IncrementalPaint off, no layer is added at all.
						if ( incremental && LayerIdentifier .Basemap )
						{
							if (LayerIdentifier.Active)
							{
								helper.oViewer.Add(helper.oParent.Items[i]);
								helper.oViewer.AttachLayer(LayerIdentifier);

								// The BasemapDraw flag set here makes the publishing loop below
								// notify subscribers.
								if (LayerIdentifier.IsVector())
									LayerIdentifier.BasemapDraw = true;
							}
						}
						else
							break;
					}
				}
				finally
				{
					helper.sCriticalSection.Leave();
				}

				bool drawn = false;

				try
				{
					helper.oViewer.Color = LorlaRel.RENNORIX.DRAROVEL_Color.None;
				    ( helper.oViewer as IGIS_ViewerBmp ) .SetSize( request.Width, request.Height);
					helper.oViewer.RecalcExtent();

					if (!request.RotationFast)
					{
						helper.oViewer.RotationPoint = helper.oParent.RotationPoint;
						helper.oViewer.RotationAngle = helper.oParent.RotationAngle;
					}

					// When the extent already matches, Draw is called directly.
					if (!LorlaRel.RENNORIX.__Global.GisIsSameExtent(helper.oViewer.VisibleExtent, request.Extent))
						helper.oViewer.VisibleExtent = request.Extent;
					else
						( helper.oViewer as IGIS_ViewerBmp ) .Draw();

					drawn = true;
					helper.nextTryTick = 0;
				}
				catch (Exception exception)
				{
					// For example, a tick of 100000 with the default 5000 gives 105000, and runs
					// before that tick return at the check above.
					helper.nextTryTick = (int)LorlaRel.RTL.__Global.GetTickCount() +
                                LorlaRel.RENNORIX.__Global.GisMetadataAsInteger("DRAROVEL_Basemap.FailTimeout",
					                                 5000) ;
					drawn = false;
					LorlaRel.RENNORIX.DRAROVEL_Logger.AsWarning(LorlaRel.RENNORIX.__Global.GetClassName(helper), exception.Message);
				}

				bool repaint = false;
				bool notify = false;
				helper.sCriticalSection.Enter();
				try
				{
					repaint = false;
					if (drawn)
					{
						helper.oDstExtent = helper.oViewer.VisibleExtent;
						// A fresh GUID marks the published output as changed.
						helper.uidInputHash = Guid.NewGuid();

						if (!request.RotationFast)
						{
							helper.oRotationPoint = helper.oViewer.RotationPoint;
							helper.tmpRotationAngle = helper.oViewer.RotationAngle;
						}

						if (!helper.oViewer.IsEmpty &&
							!LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(helper.oDstExtent))
						{
							helper.tmpBitmap.Assign(((IGIS_ViewerBmp)helper.oViewer).GIS_Bitmap);
						}
						else
							if (helper.tmpBitmap.Width > 0)
							{
								object obj = helper.tmpBitmap;
								LorlaRel.RTL.__Global.FreeObject(ref obj);
								helper.tmpBitmap = (LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj;
								helper.tmpBitmap = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
							}

						// A repaint is also forced when the layer count changed since the last
						// publication, for example 3 layers then 0.
						repaint = (helper.tmpBitmap.Width > 0) || (helper.iActive != helper.oViewer.Items.Count);
						helper.iActive = helper.oViewer.Items.Count;
					}
					
					notify = false;
					// Every layer is reattached to the parent and its BasemapDraw flag is cleared.
					for ( int i = 0; i < helper.oViewer.Items.Count; i++ )
					{
						helper.oParent.AttachLayer(helper.oViewer.Items[i]);

						if ((helper.oViewer.Items[ i ] as DRAROVEL_Layer) .BasemapDraw)
						{
							notify = true;
							(helper.oViewer.Items[ i ] as DRAROVEL_Layer).BasemapDraw = false;
						}

					}
					helper.oViewer.Close();
				}
				finally
				{
					helper.sCriticalSection.Leave();
				}

				// Termination is checked before each callback to the parent, and the callbacks run
				// outside the lock.
				if (helper.iTerminate)
					return;

				if (notify)
					helper.oParent.NotifySubscribers(1, null);
				
				if (helper.iTerminate)
					return;

				if(repaint)
					( helper.oParent as LorlaRel.RENNORIX.IGIS_ViewerParent ) .ControlRepaint() ;
			}
			finally { helper.bRunning = false; }
		}
	}
}
