/*
 * Declares the managed side of a native Assimp import binding: a fixed-size string struct,
 * P/Invoke entry points for importing and releasing a scene and for reading the error text and
 * extension list, explicit library loading with export lookup, and the post-processing bit flags.
 * Flags and presets are ORed into the flags argument of aiImportFile, and the scene pointer it
 * returns is what aiReleaseImport takes. bindProc resolves exports through the handle stored by
 * LoadDLL, so LoadDLL has to succeed first. The DllImport entries are bound by the name assimp.dll
 * instead.
 */
using System;
using System.Runtime.InteropServices ;
using System.Security;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	#pragma warning disable 1591
	
	#region aiString

	/// <summary>
	/// Laid out as a uint length followed by an inline 1024-byte buffer, so aiGetExtensionList can
	/// fill it by reference. Length gives the count of meaningful bytes in Data.
	/// </summary>
	[CLSCompliant(false)]
	internal struct T_aiString {
		/** Length of text*/
		public uint Length;
		/** UTF-8 coded string */
		[MarshalAs(UnmanagedType.ByValArray, SizeConst=1024)]
		public byte[] Data;
		/// <summary>
		/// Data is allocated with 1024 bytes, matching the marshalled size.
		/// </summary>
		public T_aiString()
		{
			this.Length = 0;
			this.Data = new System.Byte[1024];
		}
	}
	#endregion
	#region  Assimp functions
	internal static class T_AssimpLib
	{
		/// <summary>
		/// Zero until LoadDLL succeeds; bindProc passes it to GetProcAddress.
		/// </summary>
		internal static IntPtr dllHandle;
		
		/// <summary>
		/// Set true only by a successful LoadDLL; together with dllHandle it makes later LoadDLL
		/// calls skip loading.
		/// </summary>
		internal static System.Boolean libraryLoaded = false;
		#region ImportFile
		 [DllImport("assimp.dll",
		   EntryPoint="aiImportFile",
		  CharSet=CharSet.Ansi,
		  CallingConvention=CallingConvention.Cdecl),
		  SuppressUnmanagedCodeSecurity]
		public static extern System.IntPtr aiImportFile(
			[In(),MarshalAs(UnmanagedType.LPStr)] System.String _file,
			System.Int32 _flags
		);
		#endregion
		#region ReleaseImport
		[DllImport("assimp.dll",
		  EntryPoint="aiReleaseImport",
		  CharSet=CharSet.Ansi,
		  CallingConvention=CallingConvention.Cdecl),
		  SuppressUnmanagedCodeSecurity]
		public static extern void aiReleaseImport(
			IntPtr _scene
		);
		#endregion
		#region GetErrorString
		/// <summary>
		/// Returns a raw pointer to native text; no string marshalling happens here, so the caller
		/// has to convert it.
		/// </summary>
		[DllImport("assimp.dll",
		   EntryPoint="aiGetErrorString",
		   CharSet=CharSet.Ansi,
		   CallingConvention=CallingConvention.Cdecl),
		   SuppressUnmanagedCodeSecurity]
		public static extern IntPtr aiGetErrorString(
			
		);
		#endregion
		#region GetExtensionList
		[DllImport("assimp.dll",
		   EntryPoint="aiGetExtensionList",
		   CharSet=CharSet.Ansi,
		   CallingConvention=CallingConvention.Cdecl),
		   SuppressUnmanagedCodeSecurity]
		public static extern void  aiGetExtensionList(
			ref T_aiString  _str
		);
		#endregion
		#region LoadDLL
		/// <summary>
		/// Load library explicitly.
		/// </summary>
		/// <param name="_dllPath">full path to library</param>
		/// <returns>True if loaded, False if not</returns>
		public static bool LoadDLL(String _dllPath)
		{
			// Starts from the current flag, so a second call after success returns true at once.
			// If dllHandle is nonzero while libraryLoaded is false, the guard skips loading and
			// false is returned.
			bool result = libraryLoaded;
				if( !(libraryLoaded || (dllHandle != IntPtr.Zero)))
				{
					dllHandle = __Global.LoadLibraryWithinHinstance(_dllPath);
					bool res = (dllHandle != IntPtr.Zero);
					// Cleared before the check so a failed load leaves the flag false when the
					// exception propagates.
					libraryLoaded = false;
					if( !res )
						throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING)
													, _dllPath + "\r\n" + __Global.SystemErrorMessage(), 0 );
					else
						libraryLoaded = true;
					result = libraryLoaded;
				}
			return result;
		}
		#endregion
		#region Procedures
		/// <summary>
		/// Looks the export up by name in the module loaded by LoadDLL and stores the address in
		/// _fnc.
		/// </summary>
		internal static void bindProc(ref System.IntPtr _fnc, System.String _name)
		{
			_fnc = LorlaRel.RTL.__Global.GetProcAddress(
										 T_AssimpLib.dllHandle,
										 _name
										);
		}
		#endregion
	}
	#endregion

	#region Post Process flags
	/// <summary>
	/// Single-bit values, one per step, combined with bitwise OR; for example
	/// Preset_TargetRealtime_Fast is 0x1|0x20|0x2|0x8|0x40000|0x8000 = 0x4802B.
	/// </summary>
	static class T_aiPostProcessSteps
	{
		public const int CalcTangentSpace  = 0x1;

		public const int JoinIdenticalVertices  = 0x2;

		public const int MakeLeftHanded  = 0x4;

		public const int Triangulate  = 0x8;

		public const int RemoveComponent = 0x10;

		public const int GenNormals = 0x20;

		public const int GenSmoothNormals = 0x40;

		public const int SplitLargeMeshes = 0x80;

		public const int PreTransformVertices = 0x100;

		public const int LimitBoneWeights = 0x200;

		public const int ValidateDataStructure = 0x400;

		public const int ImproveCacheLocality = 0x800;

		public const int RemoveRedundantMaterials = 0x1000;

		public const int FixInfacingNormals = 0x2000;

		public const int PopulateArmatureData = 0x4000;

		public const int SortByPType = 0x8000;

		public const int FindDegenerates = 0x10000;

		public const int FindInvalidData = 0x20000;

		public const int GenUVCoords = 0x40000;

		public const int TransformUVCoords = 0x80000;

		public const int FindInstances = 0x100000;

		public const int OptimizeMeshes = 0x200000;

		public const int OptimizeGraph = 0x400000;

		public const int FlipUVs = 0x800000;

		public const int FlipWindingOrder = 0x1000000;

		public const int SplitByBoneCount = 0x2000000;

		public const int Debone = 0x4000000;

		public const int GlobalScale = 0x8000000;

		public const int EmbedTextures = 0x10000000;

		public const int ForceGenNormals = 0x20000000;

		public const int DropNormals = 0x40000000;

		/// <summary>
		/// Declared uint because 0x80000000 does not fit in int, so it needs an unchecked cast
		/// before being ORed into the Int32 flags argument of aiImportFile.
		/// </summary>
		public const uint GenBoundingBoxes = 0x80000000;

		/// <summary>
		/// Combines MakeLeftHanded, FlipUVs and FlipWindingOrder.
		/// </summary>
		public const int Preset_ConvertToLeftHanded = MakeLeftHanded | FlipUVs | FlipWindingOrder;

		public const int Preset_TargetRealtime_Fast = 
								CalcTangentSpace |
								GenNormals |
								JoinIdenticalVertices |
								Triangulate |
								GenUVCoords |
								SortByPType;

		public const int Preset_TargetRealtime_Quality = 
								CalcTangentSpace | 
								GenSmoothNormals | 
								JoinIdenticalVertices | 
								ImproveCacheLocality | 
								LimitBoneWeights | 
								RemoveRedundantMaterials | 
								SplitLargeMeshes | 
								Triangulate | 
								GenUVCoords | 
								SortByPType | 
								FindDegenerates | 
								FindInvalidData;

		/// <summary>
		/// The Quality preset plus three more steps, so any change to Quality carries over here.
		/// </summary>
		public const int Preset_TargetRealtime_MaxQuality = 
								Preset_TargetRealtime_Quality |
								FindInstances |
								ValidateDataStructure |
								OptimizeMeshes;

	}
	#endregion
	#pragma warning restore 1591
	
}
