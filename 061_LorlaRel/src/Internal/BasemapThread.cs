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
				if (LorlaRel.RTL.__Global.GetTickCount() < helper.nextTryTick)
					return;

                helper.isBusy = true;

				helper.localViewer.CS    = helper.parentViewer.CS ;
				helper.localViewer.CustomPPI = helper.parentViewer.PPI ;

			    // Rotation is copied from the parent only for requests without RotationFast;
			    // otherwise the view renders unrotated.
			    helper.localViewer .RotationAngle = 0 ;

            // copy input queue to local queue
				helper.queueLock.Enter();
			    LorlaRel.RENNORIX.DRAROVEL_BasemapHelperRequest request ;
			    try
			    {
						  // One request is taken and the rest are discarded, so each pass renders
						  // a single request.
						  request = helper.requestQueue.Pop() ;
					  helper.requestQueue.Clear() ;
				}
			    finally { helper.queueLock.Leave(); }

            // fill local viewer
				helper.viewerLock.Enter();
				try
				{
					bool incremental = helper.parentViewer.IncrementalPaint;
					// Copying stops at the first layer that is not a basemap, or at once when
					// incremental paint is off, so only the leading run of basemap layers is
					// rendered; inactive basemap layers are skipped without ending the run.
					for ( int i = 0; i < helper.parentViewer.Items.Count; i++ )
					{
						LorlaRel.RENNORIX.DRAROVEL_Layer LayerIdentifier = helper.parentViewer.Items[ i ] as LorlaRel.RENNORIX.DRAROVEL_Layer ;
						if ( incremental && LayerIdentifier .Basemap )
						{
							if (LayerIdentifier.Active)
							{
								helper.localViewer.Add(helper.parentViewer.Items[i]);
								helper.localViewer.AttachLayer(LayerIdentifier);

								// Vector layers are flagged so that subscribers are notified once
								// the pass ends.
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
					helper.viewerLock.Leave();
				}

				bool drawn = false;

				try
				{
					helper.localViewer.Color = LorlaRel.RENNORIX.DRAROVEL_Color.None;
				    ( helper .localViewer as IGIS_ViewerBmp ) .SetSize( request.Width, request.Height);
					helper.localViewer.RecalcExtent();

					if (!request.RotationFast)
					{
						helper.localViewer.RotationPoint = helper.parentViewer.RotationPoint;
						helper.localViewer.RotationAngle = helper.parentViewer.RotationAngle;
					}

					if (!LorlaRel.RENNORIX.__Global.GisIsSameExtent(helper.localViewer.VisibleExtent, request.Extent))
						helper.localViewer.VisibleExtent = request.Extent;
					else
						( helper .localViewer as IGIS_ViewerBmp ) .Draw();

					drawn = true;
					helper.nextTryTick = 0;
				}
				catch (Exception exception)
				{
					// After a failure no render is tried until the FailTimeout metadata in
					// milliseconds has passed, 5000 by default; a failure at tick 20000 blocks
					// retries until tick 25000.
					helper.nextTryTick = (int)LorlaRel.RTL.__Global.GetTickCount() +
                                LorlaRel.RENNORIX.__Global.GisMetadataAsInteger("DRAROVEL_Basemap.FailTimeout",
					                                 5000) ;
					drawn = false;
					LorlaRel.RENNORIX.DRAROVEL_Logger.AsWarning(LorlaRel.RENNORIX.__Global.GetClassName(helper), exception.Message);
				}

				bool repaint = false;
				bool notify = false;
				helper.viewerLock.Enter();
				try
				{
					repaint = false;
					if (drawn)
					{
						helper.lastExtent = helper.localViewer.VisibleExtent;
						helper.lastUid = Guid.NewGuid();

						if (!request.RotationFast)
						{
							helper.lastRotationPoint = helper.localViewer.RotationPoint;
							helper.lastRotationAngle = helper.localViewer.RotationAngle;
						}

						if (!helper.localViewer.IsEmpty &&
							!LorlaRel.RENNORIX.__Global.GisIsEmptyExtent(helper.lastExtent))
						{
							helper.bitmap.Assign(((IGIS_ViewerBmp)helper.localViewer).GIS_Bitmap);
						}
						else
							if (helper.bitmap.Width > 0)
							{
								object obj = helper.bitmap;
								LorlaRel.RTL.__Global.FreeObject(ref obj);
								helper.bitmap = (LorlaRel.RENNORIX.DRAROVEL_Bitmap)obj;
								helper.bitmap = new LorlaRel.RENNORIX.DRAROVEL_Bitmap();
							}

						// A changed layer count forces a repaint even when there is no image, so a
						// basemap that has gone is cleared from the parent.
						repaint = (helper.bitmap.Width > 0) || (helper.lastLayerCount != helper.localViewer.Items.Count);
						helper.lastLayerCount = helper.localViewer.Items.Count;
					}
					
					notify = false;
					for ( int i = 0; i < helper.localViewer.Items.Count; i++ )
					{
						// Layers are attached back to the parent even when drawing failed.
						helper.parentViewer.AttachLayer(helper.localViewer.Items[i]);

						if ((helper.localViewer.Items[ i ] as DRAROVEL_Layer) .BasemapDraw)
						{
							notify = true;
							(helper.localViewer.Items[ i ] as DRAROVEL_Layer).BasemapDraw = false;
						}

					}
					helper.localViewer.Close();
				}
				finally
				{
					helper.viewerLock.Leave();
				}

				// Parent callbacks run after viewerLock is released and are skipped once the
				// helper is terminating.
				if (helper.isTerminating)
					return;

				if (notify)
					helper.parentViewer.NotifySubscribers(1, null);
				
				if (helper.isTerminating)
					return;

				if(repaint)
					( helper .parentViewer as LorlaRel.RENNORIX.IGIS_ViewerParent ) .ControlRepaint() ;
			}
			finally { helper.isBusy = false; }
		}
	}
}
