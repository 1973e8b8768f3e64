namespace LorlaRel.RENNORIX.CUDA
{

	using System ;
	using LorlaRel.RTL ;
	using LorlaRel.RENNORIX ;
	using Internal ;

	/// <summary>
	/// CUDA device information.
	/// </summary>
	public class DRAROVEL_CUDADeviceInfo : DRAROVEL_Object
	{
			/// <summary>
			/// Set by DRAROVEL_CUDAEngine when devices are listed; the property getters assume it is
			/// set.
			/// </summary>
			internal Object FCuDev ;



		internal String cu_GetName(
							)
		{
			String sname ;

			sname = (FCuDev as LorlaRel.CUDA.T_cuDevice).Name;

			return sname ;

		}


		internal nuint cu_GetTotalMem(
							)
		{
			nuint imem ;

			imem = (FCuDev as LorlaRel.CUDA.T_cuDevice).TotalMemory;

			return imem ;

		}


		internal uint cu_GetApiVersion(
							)
		{
			uint iver ;

			// The version comes from the device's context.
			iver = (FCuDev as LorlaRel.CUDA.T_cuDevice).Context.APIVersion;

			return iver ;

		}


		/// <summary>
		/// <para>Constructor.
		/// </para>
		/// </summary>
		public DRAROVEL_CUDADeviceInfo(
							  )
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			global::Internal.cc6.VTki();
		}


		/// <summary>
		/// Dispose local objects.
		/// </summary>
		protected internal override void doDestroy()
		{	
			base.doDestroy();
		}

		/// <summary>
		/// Name of the device.
		/// </summary>
		public String Name
		{
			get {
				return cu_GetName();
			}
		}

		/// <summary>
		/// Total memory in bytes.
		/// </summary>
		public nuint TotalMemory
			{
				get {
					return cu_GetTotalMem();
				}
			}

		/// <summary>
		/// Version of CUDA API supported by the device.
		/// </summary>
		public uint APIVersion
			{
				get {
					return cu_GetApiVersion();
				}
			}
	}
}
