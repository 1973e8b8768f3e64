namespace Internal
{
	using System;
	using System.Runtime.InteropServices;
	using System.Security;
	using System.Windows.Forms;
	using LorlaRel.RENNORIX;
	using size_t = System.UIntPtr;
	using Array = System.Array;
	using Math = System.Math;

	/// <summary>
	/// For internal usage only.
	/// </summary>
	internal static class iE9
	{
	#region dll functions dll declaration
		[DllImport("LASzip.dll", EntryPoint = "laszip_get_version", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int QWlR(
			ref byte major,
			ref byte minor,
			ref ushort revision,
			ref uint build
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_create", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int QWln(
			ref IntPtr pointer
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_destroy", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int DWl8(
			IntPtr pointer
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_get_error", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int cWla(
			IntPtr pointer,
			ref IntPtr error
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_open_reader", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int tWlD(
			IntPtr pointer,
			string filename,
			ref int is_compressed
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_close_reader", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int LWlF(
			IntPtr pointer
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_get_header_pointer", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int FWlr(
			IntPtr pointer,
			ref IntPtr _header
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_get_point_pointer", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int AWlS(
			IntPtr pointer,
			ref IntPtr _point
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_read_point", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int LWl4(
			IntPtr pointer
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_seek_point", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int RWlf(
			IntPtr pointer,
			long point_index
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_read_inside_point", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int LWlc(
			IntPtr pointer,
			ref int inside
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_inside_rectangle", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int IWlI(
			IntPtr pointer,
			double min_x,
			double min_y,
			double max_x,
			double max_y,
			ref int intersect
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_exploit_spatial_index", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int JWlY(
			IntPtr pointer,
			int exploit
		);
		[DllImport("LASzip.dll", EntryPoint = "laszip_get_point_count", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
		[SuppressUnmanagedCodeSecurity()]
		public extern static int cWl1(
			IntPtr pointer,
			ref long count
		);
	#endregion

	#region declaration
		private static IntPtr libraryHandle;
		private static bool libraryLoaded;
		private static IntPtr laszipHandle;
		private static IntPtr headerPointer;
		private static IntPtr pointPointer;
		private static int insideResult;
	#endregion

	#region Stuff

		internal static string cWlB(int a)
		{
			IntPtr err;

			err = System.IntPtr.Zero;
			cWla(laszipHandle, ref err);

			return __Global.Sg5(err);
		}
	#endregion

		static iE9()
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
			mbd.rbKt();
			libraryHandle = IntPtr.Zero;
			libraryLoaded = false;
		}

		public static bool XWlJ(string name)
		{
			bool result;
			bool loaded_lcl = libraryLoaded;
			try
			{
				libraryLoaded = false;
				if (libraryLoaded || libraryHandle != IntPtr.Zero)
				{
					result = loaded_lcl;
					return result;
				}

				libraryHandle = __Global.LoadLibraryWithinHinstance(name);
				result = libraryHandle != IntPtr.Zero;

				if(!result)
					throw new LorlaRel.RENNORIX.EGIS_Exception(
						__Global._rsrc(__Global.GIS_RS_ERR_FILEMAPPING),
						name +
				#if COMPACTFRAMEWORK
							"\r\n" + __Global.SystemErrorMessage()
				#else
							String.Concat("\r\n", __Global.SystemErrorMessage())
				#endif
							, 0);
			}
			catch (System.Exception)
			{
			}
			finally
			{
				libraryLoaded = (libraryHandle != IntPtr.Zero);
			}

			result = libraryLoaded;

			return result;
		}

		/// <summary>
		/// For internal usage only.
		/// Unload library LASzip.DLL
		/// </summary>
		public static bool VWlm()
		{
			if (libraryLoaded && (libraryHandle != IntPtr.Zero))
			{
				if (__Global.AssignedPtr(laszipHandle))
				{
					LWlF(laszipHandle);
					DWl8(laszipHandle);
					laszipHandle = IntPtr.Zero;
				}

				LorlaRel.RTL.__Global.FreeLibrary(libraryHandle);
				libraryHandle = IntPtr.Zero;

				__Global.NKd = 0;
			    libraryLoaded = false;
			}

			bool result = true;

			return result;
		}

		/// <summary>
		/// For internal usage only.
		/// Create a new LASzip instance.
		/// </summary>
		public static int mWlZ()
		{
			laszipHandle = IntPtr.Zero;
			int Result = QWln(ref laszipHandle);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Load spatial index if the file has one.
		/// </summary>
		public static int JWlj()
		{
			int use_index = 1;
			int Result = JWlY(laszipHandle, use_index);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Open file for reading.
		/// </summary>
		public static int TWl2(string filename)
		{
			string LfileName = filename;

			int IsCompressed = 0;
			int Result = tWlD(laszipHandle, LfileName, ref IsCompressed);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Return header content.
		/// </summary>
		public static int IWlP(WEE header, LorlaRel.RTL.TObjectList<object> extraVlr)
		{
			headerPointer = IntPtr.Zero;
			int Result = FWlr(laszipHandle, ref headerPointer);
			if (Result != 0) return Result;

			qEs rec = (qEs)Marshal.PtrToStructure(headerPointer, typeof(qEs));

			header.dWKq();

			header.fWKC = LorlaRel.RTL.__Global.ConvertAnsiString("LASF");
			header.FWKh = rec.yW6o;
			header.LWKG = rec.IW6R;
			header.rWKo = rec.oW6n;
			header.LWKR = rec.hW68;
			header.nWKn = rec.EW6a;
			int stop = 7; int i = 0;
			if (i <= stop) { stop++; do {
				header.zWK8[i] = rec.wW6D[i];
				} while(++i != stop); }
			header.wWKa = rec.HW6F;
			header.SWKD = rec.jW6r;
			stop = 31; i = 0;
			if (i <= stop) { stop++; do {
				header.fWKF[i] = rec.XW6S[i];
				} while(++i != stop); }
			stop = 31; i = 0;
			if (i <= stop) { stop++; do {
				header.HWKr[i] = rec.CW64[i];
				} while(++i != stop); }
			header.fWKS = rec.iW6f;
			header.PWK4 = rec.LW6c;
			header.MWKf = rec.HW6I;
			header.RWKc = rec.iW6Y;
			header.jWKI = rec.QW61;
			header.NWKY = rec.bW6B;
			header.JWK1 = rec.fW6J;
			header.KWKB = rec.uW6m;
			stop = 4; i = 0;
			if (i <= stop) { stop++; do {
				header.hWKJ[i] = rec.YW6Z[i];
				} while(++i != stop); }
			header.QWKm = rec.OW6j;
			header.UWKZ = rec.tW62;
			header.cWKj = rec.LW6P;
			header.mWK2 = rec.WW6L;
			header.NWKP = rec.zW65;
			header.YWKL = rec.FW6v;
			header.aWK5 = rec.XW6U;
			header.bWKv = rec.QW6O;
			header.hWKU = rec.uW6z;
			header.DWKO = rec.GWld;
			header.IWKz = rec.BWli;
			header.sW0d = rec.lWlt;

			if (header.jWKI > 0)
			{
				stop = ((int)header.jWKI) - 1; i = 0;
				if (i <= stop) { stop++; do {
					IntPtr pRec = new System.IntPtr((long)(rec.wWle + System.Runtime.InteropServices.Marshal.SizeOf(typeof(NEb)) * i));
					NEb r = (NEb)Marshal.PtrToStructure(pRec, typeof(NEb));
					AEA item = new AEA();
					try {
						item.iW07 = r.sW6w;
						int stop_1 = 15; int r0 = 0;
						if (r0 <= stop_1) { stop_1++; do {
							item.WW0x[r0] = r.tW6E[r0];
							} while(++r0 != stop_1); }
						item.AW0y = r.DW6u;
						item.uW0k = r.RW6C;
						stop_1 = 31; r0 = 0;
						if (r0 <= stop_1) { stop_1++; do {
							item.zW0q[r0] = r.XW6h[r0];
							} while(++r0 != stop_1); }
						if (item.uW0k > 0)
						{
							stop_1 = ((int)item.uW0k);
							Array.Resize(ref item.MW0w, stop_1);
							Marshal.Copy(r.XW6G, item.MW0w, 0, ((int)item.uW0k));
						}
						item.rW0p();
						extraVlr.Add(item);
					} catch (System.Exception) { object obj = item; LorlaRel.RTL.__Global.FreeObject(ref obj); item = (AEA)obj; }
				} while(++i != stop); }
			}

			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Seek position.
		/// </summary>
		public static int bWlL(int index)
		{
			int Result = RWlf(laszipHandle, index);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Read current point position
		/// </summary>
		public static int oWl5()
		{
			pointPointer = IntPtr.Zero;
			int Result = AWlS(laszipHandle, ref pointPointer);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Read current point
		/// </summary>
		public static int CWlv()
		{
			int Result = LWl4(laszipHandle);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Read next point inside the rectangle.
		/// </summary>
		public static int LWlU()
		{
			int Result = LWlc(laszipHandle, ref insideResult);
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// </summary>
		public static bool CWlO()
		{
			bool Result = insideResult == 1;
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Try to inside rectangle
		/// </summary>
		public static int fWlz(LorlaRel.RENNORIX.DRAROVEL_Extent extent)
		{
			int inside = 0;
			int Result = IWlI(laszipHandle,
				extent.XMin, extent.YMin, extent.XMax, extent.YMax, ref inside);
			insideResult = inside;
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// </summary>
		public static IntPtr BWTd()
		{
			IntPtr Result = pointPointer;
			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Get the number of points of the loaded file.
		/// </summary>
		public static long CWTi()
		{
			long Result = 0;

			cWlB(cWl1(laszipHandle, ref Result));

			return Result;
		}

		/// <summary>
		/// For internal usage only.
		/// Get adress of start subroutine.
		/// </summary>
		internal static void gWTt(ref IntPtr address, string name)
		{
			address = LorlaRel.RTL.__Global.GetProcAddress(libraryHandle, name);
		}
	}
}
