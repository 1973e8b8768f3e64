namespace LorlaRel.RENNORIX.CUDA
{


	using System;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using LorlaRel.RTL;
	using LorlaRel.RENNORIX;
	using Internal;

	#region DRAROVEL_CUDAProgram

	/// <summary>
	/// CUDA program loader.
	/// </summary>
	public class DRAROVEL_CUDAProgram : DRAROVEL_ObjectDisposable
	{
		internal Object FCudaProgram ;
		internal Object FGisProgram ;
		internal TList<Object> FKernels ;
		internal String FKernelStr ;
		internal int FKernelIdx ;

		internal int cu_GetKernelCount(
											)
		{
			int I ;

			I = FKernels.Count;

			return I ;
		}


		internal int cu_GetKernelIdx(
								 )
		{
			int I ;

			I = FKernelIdx;

			return I ;
		}


		internal void cu_SetKernelIdx(
										int _value
									)
		{
			// Out-of-range values are ignored and the index stays as it was.
			if ((_value >= 0 ) && ( _value < FKernels.Count))
				FKernelIdx = _value;
		}


		internal String cu_GetKernelStr(
								 )
		{
			QNw kernel;
				String I ;

			// With no kernel loaded FKernelIdx is -1, so this indexing fails.
			kernel = FKernels[FKernelIdx] as QNw;

			I = kernel.Name;

			return I ;
		}


		internal nuint cu_GetKernelGridDim(
													 int _idx
												 )
		{
			QNw kernel ;
			nuint I = 0 ;

			kernel = FKernels[FKernelIdx] as QNw;
			// Dimensions outside 0..2 read as 0 and writes there are ignored.
			if ( ( _idx >= 0 ) && ( _idx < 3 ) )
				I = kernel.GIE[_idx];

			return I ;
		}


		internal void cu_SetKernelGridDim(
													 int _idx ,
													 nuint _value
													)
		{
			QNw kernel;

			kernel = FKernels[FKernelIdx] as QNw;
			if ( ( _idx >= 0 ) && ( _idx < 3 ) )
				kernel.GIE[_idx] = _value;
		}


		internal nuint cu_GetKernelBlockDim(
													 int _idx
												  )
		{
			QNw kernel ;
			nuint I = 0 ;

			kernel = FKernels[FKernelIdx] as QNw;
			if ( ( _idx >= 0 ) && ( _idx < 3 ) )
				I = kernel.FIY[_idx];

			return I ;
		}


		internal void cu_SetKernelBlockDim(
													 int _idx ,
													 nuint _value
													)
		{
			QNw kernel;

			kernel = FKernels[FKernelIdx] as QNw;
			if ( ( _idx >= 0 ) && ( _idx < 3 ) )
				kernel.FIY[_idx] = _value;
		}


		internal int cu_GetError(
								 )
		{
			int I ;

			I = __Global.cudaError;

			return I ;
		}


		internal String cu_GetErrorName(
									)
		{
			String name = null ;

			// Name and text describe the last global CUDA error, which may come from any CUDA
			// call, not only this program.
			__Global.cuGetErrorName( __Global.cudaError, ref name ) ;
			String I = name;

			return I ;
		}


		internal String cu_GetErrorString(
									)
		{
			String str = null ;

			__Global.cuGetErrorString( __Global.cudaError, ref str ) ;
			String I = str;

			return I ;
		}


		internal bool cu_LoadFromStr(
									  String _source,
									  String _kernel
									 )
		{
			bool I = false ;
			QNw kernel ;
			object tmp ;

			// Compile errors are reported through the global error code, not an exception.
			FGisProgram = new tNz( _source ) ;
			if ( __Global.cudaError != 0 ) {
				tmp = FGisProgram ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				FGisProgram = tmp ;
				return I ;
			}

			kernel = (FGisProgram as tNz).LIC(_kernel);
			if ( __Global.cudaError != 0 ) {
				tmp = FGisProgram ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				FGisProgram = tmp ;
				tmp = kernel ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				kernel = (QNw)tmp ;
				return I ;
			}

			// Each successful load appends the kernel and makes index 0 current, even if kernels
			// were loaded earlier.
			FKernels.Add(kernel);
			FKernelIdx = 0;
			FKernelStr = _kernel;
			I = true ;

			return I ;
		}


		internal bool cu_EnqueueKernel(
										 String _kernel
										)
		{
			bool I = false ;
			QNw kernel ;
			object tmp ;

			if ( FGisProgram == null )
				return I ;

			// Kernels are taken from the last loaded program; nothing can be queued before a load.
			kernel = (FGisProgram as tNz).LIC(_kernel);
			if ( __Global.cudaError != 0 ) {
				tmp = kernel ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				kernel = (QNw)tmp ;
				return I ;
			}

			FKernels.Add(kernel);
			// The queued kernel becomes current, so following argument calls apply to it.
			FKernelIdx = FKernels.Count - 1;

			I = true ;

			return I ;
		}


		/// <summary>
		/// <para>Constructor.
		/// </para>
		/// </summary>
		public DRAROVEL_CUDAProgram(
							  )
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			global::Internal.cc6.VTki();

			// Creating a program requires a working driver; it throws otherwise.
			if ( !__Global.GisCUDAEngine().Available)
				throw new EGIS_Exception( LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_ERR_NVCUDA_NOT_AVAILABLE), "", 0 );

			FKernels = new TList<Object>();
			FKernelIdx = -1;
		}

		#region Destructor

		/// <summary>
		/// Dispose local objects.
		/// </summary>
		protected internal override void doDestroy()
		{	
			object tmp ;

				// Kernels are freed before the program they came from.
				tmp = FKernels ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				FKernels = (TList<Object>)tmp;
				// free source
					tmp = FGisProgram ;
					LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
					FGisProgram = (Object)tmp;

			base.doDestroy();
		}
		#endregion Destructor

		#region PublicFunctions

		/// <summary>
		/// Load CUDA kernel from string.
		/// </summary>
		/// <param name="_source">
		/// source text</param>
		/// <param name="_kernel">
		/// kernel name to load</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool LoadFromString(
							String _source,
							String _kernel
							 )
		{
			bool Result = cu_LoadFromStr(  _source,   _kernel );
			return Result ;
		}

		/// <summary>
		/// Load CUDA kernels from file.
		/// </summary>
		/// <param name="_path">
		/// path to a source file</param>
		/// <param name="_kernel">
		/// kernel name to load</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool LoadFromFile(
							 String _path,
							 String _kernel
							 )
		{
			bool Result = false ;
			String file_txt ;

			if ( !LorlaRel.RTL.__Global.FileExists(  _path ) )
				return Result;

			// The whole file is read into memory as text.
			file_txt = System.IO.File.ReadAllText(  _path );
			Result = cu_LoadFromStr(  file_txt  ,  _kernel );

			return Result ;
		}

		/// <summary>
		/// Add new CUDA kernel to the program queue.
		/// </summary>
		/// <param name="_kernel">
		/// kernel name to load</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool EnqueueKernel(
						   String _kernel
							  )
		{
			bool Result = cu_EnqueueKernel(  _kernel );
			return Result ;
		}

		/// <summary>
		/// Set kernel CUDA argument.
		/// </summary>
		/// <param name="_idx">
		/// index of argument</param>
		/// <param name="_size">
		/// argument size (bytes)</param>
		/// <param name="_data">
		/// argument address</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool SetArgument(
						 int _idx ,
						 int _size,
						 Object _data
						 )
		{
			bool Result ;
			GCHandle _dataH;

			QNw kernel=FKernels[FKernelIdx] as QNw;
			// _data is pinned only for the call, so nIA must copy what it needs before the handle
			// is freed.
			_dataH = GCHandle.Alloc( _data, GCHandleType.Pinned ) ;
			Result = kernel.nIA( _idx, _size, _dataH.AddrOfPinnedObject() );
			_dataH.Free() ;
			return Result ;
		}

		/// <summary>
		/// Share a CUDA argument between two kernels.
		/// </summary>
		/// <param name="_idx">
		/// index of argument</param>
		/// <param name="_keridx">
		/// sharing kernel index</param>
		/// <param name="_argidx">
		/// sharing kernel argument index</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool ShareArgument(
						   int _idx,
						   int _keridx,
						   int _argidx
						   )
		{
			bool Result ;

			QNw kernel=FKernels[FKernelIdx] as QNw;
			QNw shared =FKernels[_keridx] as QNw;
			// The argument of another kernel is linked rather than copied; _keridx must be a valid
			// kernel index.
			kernel.XIL(_idx, shared.dIJ(_argidx));
			Result = true;

			return Result ;
		}

		/// <summary>
		/// Check if argument was succesfuly set and linked to a kernel.
		/// </summary>
		/// <param name="_idx">
		/// index of argument</param>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool CheckArgument(
							int _idx
							)
		{
			bool Result ;

			QNw kernel=FKernels[FKernelIdx] as QNw;
			Result = kernel.MII[_idx];

			return Result ;
		}

		/// <summary>
		/// Execute CUDA queue.
		/// </summary>
		/// <returns>
		/// True if OK, False otherwise
		/// </returns>
		public bool Execute()
		{
			bool Result = false ;

			int i ;
			QNw ker;
			// Kernels run in queue order and execution stops at the first failure.
			for ( i = 0; i <= FKernels.Count-1; i++)
			{
				ker = FKernels[i] as QNw;
				if ( !ker.SI6())
					return Result;
			}

			Result = true ;
			return Result ;
		}

		/// <summary>
		/// Get CUDA argument.
		/// </summary>
		/// <param name="_idx">
		/// index of argument</param>
		/// <param name="_size">
		/// argument size (bytes)</param>
		/// <param name="_data">
		/// argument address</param>
		/// <returns>
		/// True if OK False otherwise
		/// </returns>
		public bool ReadArgument(
						  int _idx,
						  int _size,
						  Object _data
						  )
		{
			bool Result ;
			GCHandle _dataH;

			QNw kernel = FKernels[FKernelIdx] as QNw;
			nN5 arg = kernel.dIJ(_idx);
			_dataH = GCHandle.Alloc( _data, GCHandleType.Pinned ) ;
			// The result is always true; read failures are only visible through the error code.
			arg.SI1( (uint)_size, _dataH.AddrOfPinnedObject() );
			_dataH.Free() ;

			Result = true ;
			return Result ;
		}
		#endregion PublicFunctions



		/// <summary>
		/// Total no of kernels in the programm.
		/// </summary>
		public int KernelCount
		{
			get
			{
					return cu_GetKernelCount();
			}
		}

		/// <summary>
		/// Index of the current kernel.
		/// </summary>
		public int KernelIndex
		{
			get
			{
					return cu_GetKernelIdx();
			}
			set
			{
					cu_SetKernelIdx( value );
			}
		}

		/// <summary>
		/// Name of the current kernel.
		/// </summary>
		public String KernelName
		{
			get
			{
					return cu_GetKernelStr();
			}
		}

		/// <summary>
		/// CUDA grid dimentions.
		/// </summary>
		/// <param name="_idx">
		/// a device dimention index
		/// </param>
		[IndexerName("GridDimensions")]
		public nuint this[int _idx]
		{
			get
			{
					return cu_GetKernelGridDim(_idx);
			}
			set
			{
					cu_SetKernelGridDim(_idx, value);
			}
		}

		/// <summary>
		/// CUDA block dimentions.
		/// </summary>
		/// <param name="_idx">
		/// a device dimention index
		/// </param>
		[SpecialName]
		public nuint get_BlockDimensions( int _idx )
		{
					return cu_GetKernelBlockDim(_idx);
		}

		/// <summary>
		/// CUDA block dimentions.
		/// </summary>
		/// <param name="_idx">
		/// a device dimention index
		/// </param>
		/// <param name="value">
		/// dimension value
		/// </param>
		[SpecialName]
		public void set_BlockDimensions( int _idx, nuint value )
		{
					cu_SetKernelBlockDim(_idx, value);
		}

		/// <summary>
		/// CUDA error code.
		/// </summary>
		public int ErrorCode
		{
			get
			{
					return cu_GetError();
			}
		}

		/// <summary>
		/// CUDA error constant name.
		/// </summary>
		public String ErrorName
		{
			get
			{
					return cu_GetErrorName();
			}
		}

		/// <summary>
		/// CUDA error explanation.
		/// </summary>
		public String ErrorString
		{
			get
			{
					return cu_GetErrorString();
			}
		}
	}
	#endregion DRAROVEL_CUDAProgram
}
