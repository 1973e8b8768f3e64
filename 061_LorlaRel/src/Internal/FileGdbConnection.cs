/*
 * Wraps one native handle from FileGdbNative as a connection object. Open creates the handle,
 * requires the library's reported version to format the same as 1.3, and connects to Server
 * resolved against the Config file's folder. Any nonzero native result becomes an EGIS_Exception
 * through fFgdb_error. Close and doDestroy disconnect, finalize and zero the handle, and GDB()
 * lends the raw handle to other code. The nested MetaClass singleton reports the type and builds
 * new instances.
 */
using System;
using System.Security.Cryptography;
using System.Text;

using LorlaRel.RENNORIX;

namespace Internal
{
    internal class FileGdbConnection : DRAROVEL_AnyConnection
    {
        #region private

        /// <summary>
        /// Native handle from FgdbInitialize, or IntPtr.Zero while closed. Close tests this value,
        /// so it must be zeroed after finalizing.
        /// </summary>
        IntPtr fileGDB;
        /// <summary>
        /// Zero means success. Any other code fetches this handle's message text, converts it with
        /// QNp and throws the file-read resource text, then CRLF, then that message.
        /// </summary>
        internal void fFgdb_error(int code)
        {
            if (code != 0)
            {
                String errmsg = LorlaRel.RENNORIX.__Global.QNp(FileGdbNative.FgdbErrMsg(fileGDB));

                throw new EGIS_Exception(
                    LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEREAD) + "\r\n" + LorlaRel.RTL.__Global.Format("%s", errmsg), "", 0);
            }
        }

        #endregion private

        #region public

        /// <summary>
        /// Close runs before the base teardown so the native handle is released while this object
        /// is still intact.
        /// </summary>
        protected internal override void doDestroy()
        {
            Close();
            fileGDB = IntPtr.Zero;
            base.doDestroy();
        }

        #region Constructors

        public FileGdbConnection()
        {
            fileGDB = IntPtr.Zero;
        }

        /// <inheritdoc/>
        public override void Open()
        {
            // The handle is stored before the version check, so if that check throws, a later
            // Close still finalizes it.
            fileGDB = FileGdbNative.FgdbInitialize();
            double ver = FileGdbNative.FgdbVersion(fileGDB);

            // Both sides go through DotFloatToStr, so the versions are compared as text rather
            // than as doubles.
            if (LorlaRel.RTL.__Global.DotFloatToStr(ver) != LorlaRel.RTL.__Global.DotFloatToStr(1.3))
                throw new EGIS_Exception(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_FILEMAPPING, "ttkFileGDB.dll", 30);

            string path = LorlaRel.RENNORIX.__Global.GetPathAbsolute(LorlaRel.RENNORIX.__Global.GetFileDir(Params.Values["Config"]), Server);
            Byte[] bytes = System.Text.Encoding.UTF8.GetBytes(path);
            // A nonzero result from connecting throws through fFgdb_error and leaves the handle
            // set for Close to release.
            fFgdb_error(FileGdbNative.FgdbConnect(fileGDB, bytes));
        }

        /// <inheritdoc/>
        public override void Close()
        {
            // A second Close finds IntPtr.Zero and does nothing.
            if (fileGDB != IntPtr.Zero)
            {
                try
                {
                    // Disconnect comes before finalize. Exceptions from either are swallowed so
                    // the handle is still cleared.
                    FileGdbNative.FgdbDisconnect(fileGDB);
                    FileGdbNative.FgdbFinalize(fileGDB);
                }
                catch (Exception) {/*dummy*/}

                fileGDB = IntPtr.Zero;
            }
        }

        public IntPtr GDB()
        {
            return fileGDB;
        }
        #endregion Constructors

        #region MetaObject

#pragma warning disable 109 // supress keyword new

        public new class MetaClass : DRAROVEL_AnyConnection.MetaClass
        {
            public new static readonly MetaClass Instance;

            #region Constructors

            protected internal MetaClass()
            {
            }
            /// <summary>
            /// The static constructor creates the one Instance that GetMetaClass returns.
            /// </summary>
            static MetaClass()
            {
                Instance = new MetaClass();
            }
            #endregion Constructors

            #region Object members

            public override Type ActualType()
            {
                return typeof(FileGdbConnection);
            }

            public override Object @new()
            {
                return new FileGdbConnection();
            }
            #endregion Object members

        }
#pragma warning restore 109 // supress keyword new

        public override DRAROVEL_AnyConnection.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
        #endregion MetaObject

        #endregion public

    }


} // namespace Internal
