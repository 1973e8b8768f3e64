/*
 * Wraps a native IFC reader for a layer. InitializeProvider gets the native handle into FHandle
 * and checks the library version. Open passes a file name and the static IfcProgress.DoProgress
 * callback to the reader, Read copies the two result buffers into managed streams, and Close and
 * FinalizeProvider release the handle. Each native call returns an int code, which assert turns
 * into an EGIS_Exception carrying the reader's last error text.
 */
namespace LorlaRel.RENNORIX {
    using System;
    using System.Linq;
    using System.IO;
    using System.Runtime.InteropServices;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;

    /// <summary>
    ///   Driver for raw IFC files.
    /// </summary>
    public  class DRAROVEL_FileIFC : DRAROVEL_BaseObjectDisposable {

        /// <summary>
        /// Native reader handle. ifc_initialize fills it, it is passed to the open, read, close,
        /// finalize and error calls, and Close and doDestroy set it to null.
        /// </summary>
        internal   LorlaRel.IFC.Reader.DRAROVEL_IfcReader FHandle ;

        internal LorlaRel.RENNORIX.DRAROVEL_Layer FLayer ;

        /// <summary>
        /// Returns true every time, so each call it guards goes ahead whatever the state of
        /// FHandle.
        /// </summary>
        internal bool initializeCheck(
           ) {
            bool result ;

            result = true ;
            return result ;
        }

        internal void assert(
           int _code
        ) {
            if ( _code == 0 )
                 return ;

            // GetLastErrorMessage ignores the return code of its own native query, so a failing
            // error query cannot lead back into this call.
            throw new EGIS_Exception( __Global.GIS_RS_ERR_SERVER_ERROR, GetLastErrorMessage(), 0 ) ;
        }

        /// <inheritdoc/>
        protected internal  override void doDestroy(
           ) {
            // Finalizing comes before FHandle is dropped, because ifc_finalize is given the
            // handle.
            if ( initializeCheck(  ) )
                 FinalizeProvider(  ) ;

            FHandle = null ;

            base.doDestroy(  ) ;
        }

        /// <summary>
        ///   Constructs the object.
        /// </summary>
        /// <param name="_owner">
        ///   layer the object belongs to
        /// </param>
        public  DRAROVEL_FileIFC(
            DRAROVEL_Layer     _owner
        ) {
            FHandle = null ;

            FLayer  = _owner ;
        }

        /// <summary>
        ///   Initialize IFC dll.
        /// </summary>
        /// <returns>
        ///   True if IFC dll was initialized.
        /// </returns>
        public  bool InitializeProvider(
           ) {
            // ifc_initialize writes the new handle into FHandle through the ref argument.
            assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_initialize( ref FHandle ) ) ;

            double ver = 0 ;
            assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_version( ref ver ) ) ;
            // A reported version below 1, such as 0.9, is rejected with a file-mapping error that
            // names the reader library.
            if ( ver < ( 1 ) )
                 throw new LorlaRel.RENNORIX.EGIS_Exception( __Global.GIS_RS_ERR_FILEMAPPING, "ttkIFCReader.dll", 35 ) ;

            // Failures leave by exception, so reaching this line means every check passed and
            // false is never returned.
            bool result = true ;
            return result ;
        }

        /// <summary>
        /// Release IFC dll.
        /// </summary>
        public  void FinalizeProvider(
        ) {           
            if ( initializeCheck(  ) )
                 assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_finalize( FHandle ) ) ;
        }
   
        /// <summary>
        /// Get last error message.
        /// </summary>
        /// <returns>
        ///   Error message.
        /// </returns>
        public  String GetLastErrorMessage(
           ) {
            // Stays null unless ifc_errmsg fills it.
            string result = null ;

            if ( initializeCheck(  ) )
                 LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_errmsg( FHandle, ref result ) ;

           return result  ;
        }

        /// <summary>
        /// Open IFC file and build Wex and Json streams.
        /// </summary>
        /// <param name="_file">Name of IFC file.</param>
        public  void Open(
            String _file
        ) {
            // Must be set before ifc_open, because the static DoProgress callback reads Current to
            // reach this file's layer.
            global::Internal.IfcProgress.Current = this ;
            assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_open( FHandle, _file, global::Internal.IfcProgress.DoProgress ) ) ;
        }

        /// <summary>
        /// Close the file.
        /// </summary>
        public  void Close(
            ) {
            assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_close( FHandle ) ) ;
            // Cleared only after a successful close; a failing close throws first and leaves the
            // handle set.
            FHandle = null;
        }

        /// <summary>
        /// Get Wex and Json streams from Reader.
        /// </summary>
        /// <param name="_wexbuf">Wex stream.</param>
        /// <param name="_jsonbuf">Json stream.</param>
        public  void Read(
            ref System.IO.Stream _wexbuf    , 
            ref System.IO.Stream _jsonbuf 
            ) {

            long wex_size  = 0;    
            long json_size = 0;
            IntPtr wex_buffer  = new IntPtr (  );    
            IntPtr json_buffer = new IntPtr (  );  

            // The reader returns each result as a native pointer plus a byte count.
            assert( LorlaRel.IFC.Reader.DRAROVEL_IfcWrapper.ifc_read (
                        FHandle     ,   
                        ref wex_size    ,  
                        ref wex_buffer  , 
                        ref json_size   , 
                        ref json_buffer 
                     ) ) ;
            _wexbuf  = null ;
            _jsonbuf = null ;

            _wexbuf = new MemoryStream (  );

            // Each native buffer is copied into a managed array of its reported size, then into a
            // new MemoryStream; a size of 0 gives an empty stream.
            byte[] temp_buf = new byte [ (int)wex_size ];
            Marshal.Copy(wex_buffer, temp_buf, 0 , (int)wex_size);
            _wexbuf.Write( temp_buf, (int)wex_size );
            // Rewound so callers read from the start.
            _wexbuf.Position = 0 ;

            _jsonbuf = new MemoryStream (  );
            
            temp_buf = new byte [(int)json_size];
            Marshal.Copy(json_buffer, temp_buf, 0 , (int)json_size);
            _jsonbuf.Write( temp_buf, (int)json_size );
            _jsonbuf.Position = 0 ;
            
        }
    }
}

namespace Internal {

    using System;
    using System.Linq;
    using System.IO;

    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    
    /// <summary>
    /// Static bridge between the native progress callback and the busy events of the current file's
    /// layer; Current and Message are shared by all callers.
    /// </summary>
    internal class IfcProgress {
      internal static DRAROVEL_FileIFC Current;
      internal static String Message;
      public static void DoProgress(
         int _progress,
         object _data
      ) {
         // Progress is ignored when the current file has no layer.
         if ( Current.FLayer == null )
              return ;

         // A -1 progress, or any call while no message is held, takes _data as the new message and
         // restarts the busy state: release first, then prepare with the text. Once Message holds
         // text, only -1 replaces it here.
         if ( ( _progress == -1 ) || LorlaRel.RTL.__Global.IsStringEmpty( Message ) ) {
              Message = LorlaRel.RTL.__Global.VarToString( _data ) ;
              Current.FLayer.RaiseBusyRelease( Current.FLayer ) ;
              Current.FLayer.RaiseBusyPrepare( Current.FLayer, Message ) ;
         }
         // Percentages are capped at 100, so 130 is reported as 100 of 100; a -1 call only changes
         // the message.
         if ( _progress != -1 )
              Current.FLayer.RaiseBusyShake( Current.FLayer, LorlaRel.RTL.__Global.Min( _progress, 100 ), 100 ) ;
         
      }
   }

}
