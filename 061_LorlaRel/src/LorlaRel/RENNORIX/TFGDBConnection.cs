/*
 * Wraps one instance of the native library behind the generic connection type and keeps its handle
 * in FDB from Open until Close. Open creates the native instance and rejects a library whose
 * reported version does not format the same as 1.2. It then connects with the Server text while
 * the working directory is switched to the Config parameter. Native status codes pass through
 * check, which turns any nonzero value into an EGIS_Exception carrying the native error text.
 * Close and doDestroy release the instance, and MetaClass lets the framework create this class
 * without naming it.
 */
using System;
using System.Text;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    //:-------------------------------------------------------------------------
    internal class TFGDBConnection : DRAROVEL_AnyConnection {

        #region metaclass

        //:---------------------------------------------------------------------
        public new class MetaClass : DRAROVEL_AnyConnection.MetaClass {

            /// <summary>
            /// One shared metaclass object, which GetMetaClass returns for every connection.
            /// </summary>
            public static readonly
              MetaClass             Instance              = new MetaClass() ;
            //:-------------------------------------------------------------------------

            /// <summary>
            /// MetaClass constructor.
            /// </summary>
            //:---------------------------------------------------------------------
            internal protected MetaClass(
            ) {

            }//constructor

            //:---------------------------------------------------------------------
            public override Type ActualType(
            ) {
                return typeof(TFGDBConnection);
            } //ActualType

            //:---------------------------------------------------------------------
            public override object @new() {
                return new TFGDBConnection();
            } //new

        }//MetaClass

        #endregion // metaclass

        #region private

        /// <summary>
        /// Native instance handle. IntPtr.Zero means the connection is not opened or is already
        /// closed, and Close tests for that before releasing anything.
        /// </summary>
        internal IntPtr FDB;

        //:---------------------------------------------------------------------
        internal void check(
          Int32 _status
        ) {
          // Zero is success. For any other value, the error text is read from the same native
          // instance and converted from UTF-8.
          if( _status != 0 ) {
            String _errmsg = __Global.PtrToUtf8String(
                         T_FGDBLib.FGDB_errmsg(this.FDB)
                        ) ;
            throw new EGIS_Exception(
                    __Global._rsrc( __Global.GIS_RS_ERR_FILEREAD )
                    + "\r\n"
                    + LorlaRel.RTL.__Global.Format( "%s", _errmsg ),
                    "",
                    0 ) ;
          }
        }

        //:---------------------------------------------------------------------
        protected internal override void doDestroy(
        ) {
            // Close runs first so the native instance is disconnected and finalized before base
            // teardown. Close already zeroes FDB on its own.
            Close() ;
            FDB = IntPtr.Zero ;
            base.doDestroy();
        }

        #endregion // private

        #region public

        //:---------------------------------------------------------------------
        public TFGDBConnection() {
          this.FDB  = IntPtr.Zero ;
        }

        //:---------------------------------------------------------------------
        public override void Open(
        ) {
            // FDB is assigned before the version check. If that check throws, the handle stays
            // stored, so a later Close or doDestroy still disconnects and finalizes it.
            FDB = T_FGDBLib.FGDB_initialize();
            Double version = T_FGDBLib.FGDB_version(this.FDB);
            // Compares the text that DotFloatToStr produces for both numbers rather than the
            // doubles themselves. Any difference in that text makes Open throw.
            if (LorlaRel.RTL.__Global.DotFloatToStr(version) != LorlaRel.RTL.__Global.DotFloatToStr(1.2))
            {
                throw new EGIS_Exception(__Global.GIS_RS_ERR_FILEMAPPING,
                                        @"ttkFileGDB.dll",
                                        30
                                       );
            }

            // ChangeDir returns the previous directory. The finally block restores it even when
            // connect or check throws.
            String _savedir = __Global.ChangeDir( Params.get_Values( @"Config" ) ) ;
            try {
              Byte[] data = Encoding.UTF8.GetBytes( Server ) ;
              check( T_FGDBLib.FGDB_connect( this.FDB, data ) ) ;
            }
            finally {
              __Global.RestoreDir( _savedir ) ;
            }

        }//Open()

        //:---------------------------------------------------------------------
        public override void Close(
        ) {
            if( FDB != IntPtr.Zero ) {
              // Failures in disconnect or finalize are swallowed. The handle is then still
              // cleared, and this step never lets an exception out of Close.
              try {
                T_FGDBLib.FGDB_disconnect(this.FDB);
                T_FGDBLib.FGDB_finalize(this.FDB);
              } catch(Exception) {
                // do nothing
              }
              FDB = IntPtr.Zero ;
            }
        }//Close()

        //:---------------------------------------------------------------------
        public IntPtr DB {
            // Raw native handle for code issuing FGDB_ calls directly. It is zero before Open and
            // after Close.
            get {
                return this.FDB;
            }
        }

        //:---------------------------------------------------------------------
        public override DRAROVEL_AnyConnection.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }
        #endregion // public
    }//TFGDBConnection
}//namespace
