namespace LorlaRel.RENNORIX.CUDA
{

	using System;
	using System.Runtime.CompilerServices;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using Internal;

	#region DRAROVEL_ProviderCUDAEngine

	/// <summary>
	/// CUDA managment.
	/// </summary>
	public class DRAROVEL_CUDAEngine : DRAROVEL_ObjectDisposable
	{
		internal TList<DRAROVEL_CUDADeviceInfo> FDevices ;

		internal int cu_GetDriverVersion(
							)
		{
			int ver;
			// The result code is stored globally, so it replaces the one read by the program error
			// properties.
			__Global.cudaError = __Global.cuDriverGetVersion( out ver ) ;
			return ver ;
		}


		internal bool cu_IsAvailable(
											  )
		{
			int count ;
			IntPtr dev ;
			LorlaRel.CUDA.T_cuDevice dev_cu ;
			DRAROVEL_CUDADeviceInfo dev_info ;
			int i ;

			// CUDA is reported unavailable while OpenCL is initialized; the two engines are not
			// used together.
			if( LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Initialized )
				return false ;

			// is it already loaded?
			if( __Global.cudaAvailable )
				return true ;

			// no, load lib
			__Global.loadNVCUDA() ;

			// check lib
			if ( !__Global.cudaAvailable ) {
				// Each failure path unloads the library and clears the flag, so a later call
				// retries from scratch.
				__Global.freeNVCUDA() ;
				return false ;
			}

			// lib loaded, check API
			try {
				__Global.initNVCUDA() ;
			}
			catch( Exception ) {
				__Global.freeNVCUDA() ;
				__Global.cudaAvailable = false ;
				return false ;
			}

			// initial
			__Global.cudaError = __Global.cuInit( 0 ) ;
			if ( __Global.cudaError != 0 ) {
				__Global.freeNVCUDA() ;
				__Global.cudaAvailable = false ;
				return false ;
			}

			// number of devices
			__Global.cudaError = __Global.cuDeviceGetCount( out count ) ;
			// A driver with no devices counts as unavailable.
			if ( ( __Global.cudaError != 0 ) || ( count == 0 ) ) {
				__Global.freeNVCUDA() ;
				__Global.cudaAvailable = false ;
				return false ;
			}

			// list of devices
			__Global.cudaDevices = new TList<LorlaRel.CUDA.T_cuDevice>() ;
			FDevices = new TList<DRAROVEL_CUDADeviceInfo>() ;

			for( i = 0 ; i < count; i++ )
			{
				// query device
				__Global.cuDeviceGet( out dev, i ) ;

				dev_cu = new LorlaRel.CUDA.T_cuDevice( dev ) ;

				// query extra info
				dev_info = new DRAROVEL_CUDADeviceInfo() ;
				dev_info.FCuDev = dev_cu ;

				// Device and info objects refer to each other.
				dev_cu.oDeviceInfo = dev_info ;

				// store device
				__Global.cudaDevices.Add( dev_cu ) ;

				// store all devices
				FDevices.Add( dev_info ) ;
			}

			// Initialized is set only after every device is listed.
			__Global.cudaInitialized = true;
			return true ;
		}


		internal bool cu_IsInitialized(
											)
		{
			return __Global.cudaInitialized ;
		}


		internal bool cu_IsEnabled(
											)
		{
			// Initializing OpenCL turns CUDA off permanently, until enabled again.
			if ( LorlaRel.RENNORIX.OpenCL.__Global.GisOpenCLEngine().Initialized)
				__Global.cudaEnabled = false ;

			return __Global.cudaEnabled ;
		}


		internal void cu_SetEnabled(
										  bool _value
										 )
		{
			// Enabling only takes effect when Available succeeds, which may load the driver.
			if ( Available)
				__Global.cudaEnabled = _value ;
		}


		internal uint cu_GetDeviceCount(
												)
		{
			uint I ;

			if ( __Global.cudaDevices == null)
				// no devices
				I = 0 ;
			else
				// return no of devices
				I = (uint)__Global.cudaDevices.Count ;

			return I ;
		}


		internal DRAROVEL_CUDADeviceInfo cu_GetDevices(
												int _idx
											  )
		{
			DRAROVEL_CUDADeviceInfo I ;

			// Out-of-range indices return null instead of throwing.
			if( ( _idx < 0 ) || ( _idx >= DeviceCount) )
			{
				I = null ;
			}
			else
			{
				I = FDevices[_idx] ;
			}

			return I ;
		}


		//==============================================================================
		// Constructors/destructors
		//==============================================================================

		/// <summary>
		/// <para>Constructor.
		/// </para>
		/// </summary>
		public DRAROVEL_CUDAEngine(
							  )
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			global::Internal.cc6.VTki();
		}

		#region Destructor

		/// <summary>
		/// Dispose local objects.
		/// </summary>
		protected internal override void doDestroy()
		{	
			object tmp ;

			tmp = FDevices ;
			LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			FDevices = (TList<DRAROVEL_CUDADeviceInfo>)tmp;

			base.doDestroy();

		}
		#endregion Destructor

		#region PublicFunctions

		/// <summary>
		/// CUDA driver version.
		/// </summary>
		public int DriverVersion {
			get {
				return cu_GetDriverVersion();
			}
		}

		/// <summary>
		/// Determine if CUDA API is available.
		/// </summary>
		public bool Available {
			get {
				return cu_IsAvailable();
			}
		}

		/// <summary>
		/// Determine if CUDA API was already initialized.
		/// </summary>
		public bool Initialized {
			get {
				return cu_IsInitialized();
			}
			}

		/// <summary>
		/// Determine if CUDA API is enabled.
		/// <para>
		/// If Enabled = false will disable CUDA API.
		/// </para>
		/// </summary>
		public bool Enabled {
			get {
				return cu_IsEnabled();
			}
			set {
				cu_SetEnabled( value );
			}
		}

		/// <summary>
		/// Determine a number of detected devices.
		/// </summary>
		public uint DeviceCount {
			get {
				return cu_GetDeviceCount();
			}
		}

		/// <summary>
		/// List of all detected CUDA devices.
		/// </summary>
		/// <param name="_idx">
		/// device index</param>
		/// <returns>
		/// pointer to DRAROVEL_CUDADeviceInfo class
		/// </returns>
		[IndexerName("Devices")]
		public DRAROVEL_CUDADeviceInfo this[int _idx]
		{
			get {
				return cu_GetDevices( _idx );
			}
		}
		#endregion PublicFunctions
	}
	#endregion DRAROVEL_ProviderCUDAEngine
}
