/*
 * Wraps a native SQLite database handle as a connection object. Open turns the Server path and the
 * ReadOnly parameter into sqlite3_open_v2 flags, Close releases the handle, and doDestroy closes
 * it before handing off to the base class. Every native result code goes through check, which
 * turns a nonzero code into an EGIS_Exception. The nested MetaClass lets callers get the type and
 * create instances through a shared singleton.
 */
using System;
using System.Text;

namespace LorlaRel.RENNORIX
{
    class TSqliteConnection : DRAROVEL_AnyConnection
    {
        internal IntPtr  FDB;

        /// <summary>
        /// Zero means success and returns at once. Otherwise the message comes from SQLite for the
        /// open handle, and falls back to _msg when there is no handle or SQLite gives an empty
        /// text.
        /// </summary>
        internal void check( int _code, String _msg )
        {
            String errmsg = null;

            if( _code == 0 ) {
                return;
            }

            if( __Global.AssignedPtr( FDB ) ) {

                IntPtr pM = __Global.sqlite3_errmsg( FDB );
                errmsg = __Global.PtrToUtf8String( pM );
            }

            if( LorlaRel.RTL.__Global.IsStringEmpty( errmsg ) ) {
                errmsg = _msg;
            }

            throw new EGIS_Exception(
                                     __Global._rsrc( __Global.GIS_RS_ERR_LAYERSQLERROR ),
                                     errmsg,
                                     0
                                    );
        }

        protected internal override void doDestroy()
        {
            Close();

            FDB = (IntPtr)0;

            base.doDestroy();
        }

        public TSqliteConnection()
        {
            FDB = (IntPtr)0;
        }

        public override void Open()
        {
            bool bReadOnly;
            int flags ;

            bReadOnly = LorlaRel.RTL.__Global.CompareText(
                                                          Params.get_Values( "ReadOnly" ),
                                                          "TRUE"
                                                         ) == 0 ;

            // A missing file takes the creating branch, so Open makes a new database instead of
            // failing. ReadOnly only affects files that already exist.
            if( __Global.SafeFileExists( Server ) ) {
                if( bReadOnly ) {
                    flags = 0x00010001;
                }
                else {
                    flags = 0x00010002;
                }
            }

            else {
                flags = 0x00000006;
            }

            byte[] pcFilepath = Encoding.UTF8.GetBytes( Server );

            check(
                  __Global.sqlite3_open_v2( pcFilepath, ref FDB, flags, (IntPtr)0 ),
                  LorlaRel.RTL.__Global.Format( "failed to open database %s", new Object[] { Server } )
                );
        }

        public override void Close()
        {
            if( __Global.AssignedPtr( FDB ) ) {
                // If closing fails, check throws before the handle is cleared, so FDB still holds
                // it.
                check(
                      __Global.sqlite3_close( FDB ),
                      "failed to close database"
                     );
                FDB = (IntPtr)0;
            }
        }

        public IntPtr DB
        {
            get
            {
                return FDB;
            }
        }

        public override DRAROVEL_AnyConnection.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public new class MetaClass : DRAROVEL_AnyConnection.MetaClass
        {
            public static readonly TSqliteConnection.MetaClass Instance =
                new TSqliteConnection.MetaClass();

            protected internal MetaClass()
            {
            }

            public override Type ActualType()
            {
                return typeof( TSqliteConnection );
            }

            public override Object @new()
            {
                return new TSqliteConnection();
            }
        }
    }
}
