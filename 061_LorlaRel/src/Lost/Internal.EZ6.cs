// The stream order step of the hydrology front end (EZ6) is lost from the tree; it is written
// here from its caller (DRAROVEL_Hydrology.StreamOrder) in the manner of the other steps
// (src/Internal/_KFx_RayGrid.cs), on the processors that HydrologyStreamProcessorFactory picks
// for each method.
namespace Internal
{
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Stream order of a river network given by flow direction and flow accumulation.
	/// </summary>
	internal class EZ6 : HydrologyOperation
	{
		/// <summary>
		/// Ordering method.
		/// </summary>
		internal DRAROVEL_HydrologyStreamOrderMethod Method;

		public EZ6()
		{
			FThreshold = 0;
			Method = DRAROVEL_HydrologyStreamOrderMethod.Strahler;
		}

		/// <summary>
		/// Writes the stream order of every stream cell (accumulation above Threshold) into
		/// _streams: Hack and Topological through HydrologyStreamProcessor, Shreve (magnitude)
		/// and Strahler (order) through oFo.
		/// </summary>
		public void ywR(
			DRAROVEL_LayerPixel _flowDir,
			DRAROVEL_LayerPixel _flowAcc,
			DRAROVEL_Extent _extent,
			DRAROVEL_LayerPixel _streams
		)
		{
			checkLayers( _flowDir, _flowAcc );
			checkLayers( _flowDir, _streams );
			_flowDir.Open();
			_flowAcc.Open();
			_streams.Open();
			_streams.MinHeight = 3.4e+38f;
			_streams.MaxHeight = -3.4e+38f;

			DRAROVEL_LayerPixelLock dirLock    = _flowDir.LockPixels( _extent, _flowDir.CS, false );
			DRAROVEL_LayerPixelLock accLock    = _flowAcc.LockPixels( _extent, _flowDir.CS, false );
			DRAROVEL_LayerPixelLock streamLock = _streams.LockPixels( _extent, _flowDir.CS, true );
			HydrologyGrid dirGrid    = new HydrologyGrid( dirLock );
			HydrologyGrid accGrid    = new HydrologyGrid( accLock );
			HydrologyGrid streamGrid = new HydrologyGrid( streamLock );
			pFO tool = HydrologyStreamProcessorFactory.Create( FBusyManager, Method );
			try {
				switch ( Method ) {
					case DRAROVEL_HydrologyStreamOrderMethod.Hack:
						( tool as HydrologyStreamProcessor ).StreamOrderELF( dirGrid, accGrid, streamGrid, FThreshold );
						break;
					case DRAROVEL_HydrologyStreamOrderMethod.Topological:
						( tool as HydrologyStreamProcessor ).StreamOrderS3( dirGrid, accGrid, streamGrid, FThreshold );
						break;
					case DRAROVEL_HydrologyStreamOrderMethod.Shreve:
						( tool as oFo ).aF6( dirGrid, accGrid, streamGrid, FThreshold );
						break;
					case DRAROVEL_HydrologyStreamOrderMethod.Strahler:
						( tool as oFo ).KFl( dirGrid, accGrid, streamGrid, FThreshold );
						break;
				}
			}
			finally {
				object __o = dirGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); dirGrid = (HydrologyGrid)__o;
				__o = accGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); accGrid = (HydrologyGrid)__o;
				__o = streamGrid; LorlaRel.RTL.__Global.FreeObject( ref __o ); streamGrid = (HydrologyGrid)__o;

				_flowDir.UnlockPixels( ref dirLock );
				_flowAcc.UnlockPixels( ref accLock );
				_streams.UnlockPixels( ref streamLock );
				__o = tool; LorlaRel.RTL.__Global.FreeObject( ref __o ); tool = (pFO)__o;
			}
		}

		public int Threshold
		{
			get => FThreshold; set => FThreshold = value;
		}
	}
}
