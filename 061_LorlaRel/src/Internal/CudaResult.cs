/*
 * Integer status codes matching the CUDA driver API's CUresult values, compared against the
 * cudaError field after driver calls. The class holds only these constants.
 */
namespace Internal {
	internal class CudaResult {
		/// <summary>
		/// Zero is the only success value, so code that tests cudaError against 0 or Success treats
		/// any other code as failure.
		/// </summary>
		public const int Success                          = 0;
		/// <summary>
		/// Codes 1 to 8 cover bad arguments, memory exhaustion, a driver that is not or no longer
		/// initialized, and profiler state.
		/// </summary>
		public const int ErrorInvalidValue                = 1;
		public const int ErrorOutOfMemory                 = 2;
		public const int ErrorNotInitialized              = 3;
		public const int ErrorDeinitialized               = 4;
		public const int ErrorProfilerDisabled            = 5;
		public const int ErrorProfilerNotInitialized      = 6;
		public const int ErrorProfilerAlreadyStarted      = 7;
		public const int ErrorProfilerAlreadyStopped      = 8;
		/// <summary>
		/// Codes in the 100 range concern device availability and selection.
		/// </summary>
		public const int ErrorNoDevice                    = 100;
		public const int ErrorInvalidDevice               = 101;
		/// <summary>
		/// Codes in the 200 range concern module images, contexts, mapped resources and PTX/JIT
		/// compilation.
		/// </summary>
		public const int ErrorInvalidImage                = 200;
		public const int ErrorInvalidContext              = 201;
		public const int ErrorContextAlreadyCurrent       = 202;
		public const int ErrorMapFailed                   = 205;
		public const int ErrorUnmapFailed                 = 206;
		public const int ErrorArrayIsMapped               = 207;
		public const int ErrorAlreadyMapped               = 208;
		public const int ErrorNoBinaryForGpu              = 209;
		public const int ErrorAlreadyAcquired             = 210;
		public const int ErrorNotMapped                   = 211;
		public const int ErrorNotMappedAsArray            = 212;
		public const int ErrorNotMappedAsPointer          = 213;
		public const int ErrorEccUncorrectable            = 214;
		public const int ErrorUnsupportedLimit            = 215;
		public const int ErrorContextAlreadyInUse         = 216;
		public const int ErrorPeerAccessUnsupported       = 217;
		public const int ErrorInvalidPtx                  = 218;
		public const int ErrorInvalidGraphicsContext      = 219;
		public const int ErrorNvlinkUncorrectable         = 220;
		public const int ErrorJitCompilerNotFound         = 221;
		/// <summary>
		/// Codes in the 300 range come from loading sources, files and shared objects.
		/// </summary>
		public const int ErrorInvalidSource               = 300;
		public const int ErrorFileNotFound                = 301;
		public const int ErrorSharedObjectSymbolNotFound  = 302;
		public const int ErrorSharedObjectInitFailed      = 303;
		public const int ErrorOperatingSystem             = 304;
		public const int ErrorInvalidHandle               = 400;
		public const int ErrorNotFound                    = 500;
		/// <summary>
		/// ErrorNotReady means asynchronous work has not finished yet, not that it failed.
		/// </summary>
		public const int ErrorNotReady                    = 600;
		/// <summary>
		/// Codes in the 700 range come from kernel launch and execution. Several of them, such as
		/// ErrorIllegalAddress, leave the context unusable, so later calls in the same context fail
		/// as well.
		/// </summary>
		public const int ErrorIllegalAddress              = 700;
		public const int ErrorLaunchOutOfResources        = 701;
		public const int ErrorLaunchTimeout               = 702;
		public const int ErrorLaunchIncompatibleTexturing = 703;
		public const int ErrorPeerAccessAlreadyEnabled    = 704;
		public const int ErrorPeerAccessNotEnabled        = 705;
		public const int ErrorPrimaryContextActive        = 708;
		public const int ErrorContextIsDestroyed          = 709;
		public const int ErrorAssert                      = 710;
		public const int ErrorTooManyPeers                = 711;
		public const int ErrorHostMemoryAlreadyRegistered = 712;
		public const int ErrorHostMemoryNotRegistered     = 713;
		public const int ErrorHardwareStackError          = 714;
		public const int ErrorIllegalInstruction          = 715;
		public const int ErrorMisalignedAddress           = 716;
		public const int ErrorInvalidAddressSpace         = 717;
		public const int ErrorInvalidPc                   = 718;
		public const int ErrorLaunchFailed                = 719;
		public const int ErrorCooperativeLaunchTooLarge   = 720;
		/// <summary>
		/// Codes in the 800 range mean the operation is not permitted or not supported on this
		/// system.
		/// </summary>
		public const int ErrorNotPermitted                = 800;
		public const int ErrorNotSupported                = 801;
		/// <summary>
		/// Catch-all for failures the driver cannot classify.
		/// </summary>
		public const int ErrorUnknown                     = 999;

        public CudaResult() {
            //class init///
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
            //enf of class init///

        }
    }
}
