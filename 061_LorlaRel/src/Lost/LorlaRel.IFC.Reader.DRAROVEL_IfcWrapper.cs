namespace LorlaRel.IFC.Reader
{
    using System;
    using LorlaRel.RENNORIX;

    /// <summary>
    /// Calls into the native IFC reader (ttkIFCReader). The bindings to that library are lost:
    /// each call raises EGIS_Exception naming itself, except finalizing a reader that was never
    /// initialized, which has nothing to do. Calls return 0 on success.
    /// </summary>
    public static class DRAROVEL_IfcWrapper
    {
        static int lost( string _name )
        {
            throw new EGIS_Exception( "the IFC reader binding DRAROVEL_IfcWrapper." + _name + " is lost", "ttkIFCReader", 0 );
        }

        /// <summary>Creates a reader; fills _handle.</summary>
        public static int ifc_initialize( ref DRAROVEL_IfcReader _handle )
        {
            return lost( "ifc_initialize" );
        }

        /// <summary>Gives the version of the reader library.</summary>
        public static int ifc_version( ref double _version )
        {
            return lost( "ifc_version" );
        }

        /// <summary>Releases the reader.</summary>
        public static int ifc_finalize( DRAROVEL_IfcReader _handle )
        {
            if ( _handle == null )
                return 0; // never initialized: nothing to release
            return lost( "ifc_finalize" );
        }

        /// <summary>Gives the last error message of the reader.</summary>
        public static int ifc_errmsg( DRAROVEL_IfcReader _handle, ref string _message )
        {
            return lost( "ifc_errmsg" );
        }

        /// <summary>Opens an IFC file; _progress is called with the progress and a message.</summary>
        public static int ifc_open( DRAROVEL_IfcReader _handle, string _file, Action<int, object> _progress )
        {
            return lost( "ifc_open" );
        }

        /// <summary>Closes the file.</summary>
        public static int ifc_close( DRAROVEL_IfcReader _handle )
        {
            return lost( "ifc_close" );
        }

        /// <summary>Gives the wexBIM and JSON buffers (pointer and size) built from the file.</summary>
        public static int ifc_read( DRAROVEL_IfcReader _handle, ref long _wexSize, ref IntPtr _wexBuffer,
                                    ref long _jsonSize, ref IntPtr _jsonBuffer )
        {
            return lost( "ifc_read" );
        }
    }
}
