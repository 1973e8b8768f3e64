using System;
using System.IO;
using System.Runtime.InteropServices.ComTypes;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
			/// <summary>
			/// MicroStation DGN file reader helper class.
			/// </summary>
			internal partial class
					DgnStorageReader : LorlaRel.RTL.DRAROVEL_ObjectDisposable
			{
				/// <summary>
				/// HRESULT returned by StgOpenStorage that makes the open end quietly, leaving the
				/// root storage unopened instead of raising a format error.
				/// </summary>
				private const int STG_E_FILEALREADYEXISTS = unchecked( (int)0x80030050 ) ;

				internal System.String sWBJ;
				internal Internal.DgnStorageHandle kWBm;
				internal Internal.DgnStorageHandle iWBZ;
				internal Internal.DgnStorageHandle iWBj;
				internal LorlaRel.RTL.TObjectList<object> fWB2;
				private Internal.DgnStorageHandle oWBq;

				  /// <inheritdoc/>
				   protected internal override void doDestroy()
                   {
                        object tmpOb;

                        tmpOb = kWBm;
                        LorlaRel.RTL.__Global.FreeObject( ref tmpOb ) ;
                        kWBm = (Internal.DgnStorageHandle)tmpOb;

                        tmpOb = iWBZ;
                        LorlaRel.RTL.__Global.FreeObject( ref tmpOb ) ;
                        iWBZ = (Internal.DgnStorageHandle)tmpOb;

                        // The list owns the storages opened by eWBY and IWBB, so freeing it
                        // releases them.
                        tmpOb = fWB2;
                        LorlaRel.RTL.__Global.FreeObject( ref tmpOb ) ;
                        fWB2 = (LorlaRel.RTL.TObjectList<object>)tmpOb;

				     	base.doDestroy();
				    }
	/// <summary>
		///   Constructor
		///   Public constructor.
		/// </summary>
			public                 DgnStorageReader(                               )
			{
			        kWBm = new Internal.DgnStorageHandle                    (                                     );
				fWB2            = new LorlaRel.RTL.TObjectList<object>();
			}

 /// <summary>
		///   Open DGN document.
		///   </summary>
	       /// <param name="path">
		///   path to the file
		///   </param>
		public                    void
		   cWBS                          ( System.String  path
		   )  {
			int res;
			LorlaRel.RTL.STGM dwFlags;
			System.String stgFileName;
			System.String filename ;
			sWBJ = path;
            if (LorlaRel.RTL.__Global.IsStringEmpty(path))
                 return;
			filename = path ;
			stgFileName = filename;
			dwFlags = LorlaRel.RTL.STGM.STGM_SHARE_DENY_WRITE;
			try {
				res = LorlaRel.RTL.__Global.StgIsStorageFile(stgFileName);
				// A nonzero result means the file is not a compound document; Abort raises an
				// exception that the catch below turns into a bad-format error.
				if ( res != 0 )
				  LorlaRel.RTL.__Global.Abort();
				res = LorlaRel.RTL.__Global.StgOpenStorage(stgFileName,  null, 
					dwFlags, System.IntPtr.Zero, (uint)0, 
					out kWBm.nWBr);
				// This code makes the method return without error and with no root storage opened;
				// later storage lookups on kWBm then have nothing to open from.
				if ( res == STG_E_FILEALREADYEXISTS )
				  return;
				if ( res != 0 )
				  LorlaRel.RTL.__Global.Abort();
			}
			catch ( System.Exception ) {
			  throw new
			      LorlaRel.RENNORIX.EGIS_Exception(LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEBADFORMAT),
			      sWBJ, 0
		    );
			}
			finally {
			}
		}
		/// <summary>
		///   Open DGN storage.
		/// </summary>
		/// <param name="path">
		///   path to the storage
		/// </param>
		/// <param name="storage">
		///   MS Structured Storage object
		/// </param>
		public                   Internal.DgnStorageHandle
		   AWBf                          ( System.String  path,
                        Internal.DgnStorageHandle storage
		   )  {
			        System.String stgFileName;
			LorlaRel.RTL.STGM dwFlags;
			int res;
			Internal.DgnStorageHandle result;
			// An empty wrapper is returned for null storage or empty path, so callers always get
			// an object, possibly with no storage inside.
			result = new Internal.DgnStorageHandle( ) ;
			if ( (storage == null)  || LorlaRel.RTL.__Global.IsStringEmpty(path) ) {
			  return result;
			}
			dwFlags = (LorlaRel.RTL.STGM.STGM_SHARE_EXCLUSIVE);
		        stgFileName = path;
			try {
				// Nested storages need exclusive sharing; the root file in cWBS is opened with
				// deny-write sharing instead.
				res = storage.nWBr.OpenStorage(stgFileName,  null, 
					dwFlags, System.IntPtr.Zero, 0, out result.nWBr);
				if ( LorlaRel.RTL.__Global.Failed(res) ) {
				  LorlaRel.RTL.__Global.OleError(res);
				}
			}
			finally {
			}
		        return result;
		}
		/// <summary>
		///   Open DGN stream.
		/// </summary>
		/// <param name="path">
		///   path to the stream
		/// </param>
		/// <param name="storage">
		///   MS Structured Storage object
		/// </param>
		public                   System.IO.Stream
		   JWBc                          ( System.String  path,
                        Internal.DgnStorageHandle storage
		   )  {
			int res;
			LorlaRel.RTL.STGM dwFlags;
			System.String stgFileName;
			IStream istream;
			System.String path_ ;
			System.IO.Stream result;
			result = null;
			// Returns null for null storage or empty path, unlike AWBf, which returns an empty
			// wrapper.
			if ( (storage == null)  || LorlaRel.RTL.__Global.IsStringEmpty(path) ) {
			  return result;
			}
			path_ = path ;
			dwFlags = LorlaRel.RTL.STGM.STGM_SHARE_EXCLUSIVE;
			stgFileName = path_;
			try {
				res = storage.nWBr.OpenStream(stgFileName, System.IntPtr.Zero, dwFlags, 0, out istream);
				if ( LorlaRel.RTL.__Global.Failed(res) ) {
				  LorlaRel.RTL.__Global.OleError(res);
				}
				result = new LorlaRel.RENNORIX.DRAROVEL_OleStream(istream);
			}
			finally {
			}
		        return result;
		}
		/// <summary>
		///   Decompress deflate stream.
		/// </summary>
		/// <param name="input">
		///   compressed stream
		/// </param>
		public                   System.IO.Stream
		   uWBI                          ( System.IO.Stream  input
		   )  {
			System.IO.Stream result;
			result = LorlaRel.RENNORIX.__Global.DecompressDeflateStream(input);
		    return result;
		}
		/// <summary>
		///   Read content of the graphic storage of the model.
		/// </summary>
		public                   LorlaRel.RTL.TStrings
		   eWBY                          (
	     )  {
			        Internal.DgnStorageReader extern_obj;
			int i;
			LorlaRel.RTL.TStrings result;
			result = new LorlaRel.RTL.TStringList() ;
			extern_obj = this;
			// The storages opened here are kept in fWB2 so they live until doDestroy frees the
			// list; each Add returns the index the next lookup uses.
			i = fWB2.Add(extern_obj.AWBf("Dgn-Md",                 kWBm));
			// The second storage is opened inside the first one, found by the index just returned.
			i = fWB2.Add(extern_obj.AWBf("#000000",                 fWB2[i] as Internal.DgnStorageHandle));
			oWBq = fWB2[i] as Internal.DgnStorageHandle;
                        iWBZ = extern_obj.AWBf("Dgn^G",                fWB2[i] as Internal.DgnStorageHandle);
			// AWBf never returns null, so this test always passes; an unopened storage still
			// reaches fWB4.
			if ( iWBZ != null )
			  extern_obj.fWB4(result,  iWBZ);
			return result;
		}

					/// <summary>
					/// Return Dgn~Mh stream
					/// </summary>
					/// <returns>
                    /// Dgn~Mh stream
				    /// </returns>
					public                   System.IO.Stream
                       DWB1                                   (
                       )  {
			        Internal.DgnStorageReader extern_obj;
			System.IO.Stream result;
			extern_obj = this;
			// The model storage is the one kept by eWBY, so eWBY must run first; otherwise
			// no storage is set and the result is null.
			result = extern_obj.JWBc("Dgn~Mh",                 oWBq);
			return result;
		}

					/// <summary>
					/// Read content of the Dgn^Nm storage
					/// </summary>
					/// <returns>
                    /// list of storage content
				    /// </returns>
					public                   LorlaRel.RTL.TStrings
					    IWBB                                   (
	)  {
			        Internal.DgnStorageReader extern_obj;
			int i;
			LorlaRel.RTL.TStrings result;
			result = new LorlaRel.RTL.TStringList() ;
			extern_obj = this;
			// Each call appends another storage to fWB2, so repeated calls grow the list and
			// change the indexes later entries get.
			i = fWB2.Add(extern_obj.AWBf("Dgn^Nm",                 kWBm));
			 // iWBj is not released in doDestroy; the same object is freed through fWB2.
			 iWBj = fWB2[i] as Internal.DgnStorageHandle;
			extern_obj.fWB4(result,  fWB2[i] as Internal.DgnStorageHandle);
			return result;
		}
			}
}
