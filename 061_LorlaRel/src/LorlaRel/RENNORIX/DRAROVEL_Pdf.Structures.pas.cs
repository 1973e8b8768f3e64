using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Dynamic;
using System.Drawing;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Structure representing a shared bitmap.
	/// </summary>
	public struct DRAROVEL_PdfSharedBitmap
	{
		internal DRAROVEL_Bitmap fBitmap;
		internal System.Guid fGuid;

		/// <summary>
		///   Creates a new instance of DRAROVEL_PdfSharedBitmap.
		/// </summary>
		/// <param name="_bmp">
		///   Bitmap object.
		/// </param>
		public DRAROVEL_PdfSharedBitmap(
			DRAROVEL_Bitmap _bmp
		)
		{
			fBitmap = _bmp;
			// A new Guid is made for every wrapper, and images are shared by Guid rather than by
			// bitmap; copies of one struct share the same identity.
			fGuid = System.Guid.NewGuid() ;
		}
		/// <summary>
		///   Bitmap object.
		/// </summary>
		public DRAROVEL_Bitmap Bitmap
		{
			get
			{
				return fBitmap;
			}
		}

		/// <summary>
		///   Bitmap shared identification.
		/// </summary>
		public Guid Guid
		{
			get
			{
				return fGuid;
			}
		}
	}

}
