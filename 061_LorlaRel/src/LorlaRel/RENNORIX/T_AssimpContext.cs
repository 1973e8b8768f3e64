/*
 * Imports a model file through Assimp and returns it as a managed scene, or returns null on any
 * failure.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.IO;
    using System.Windows.Forms;
    using LorlaRel.RTL;

    internal class T_AssimpContext : T_Unmanaged
    {
        public T_Scene ImportFile(String _file, Int32 _flags)
        {
            IntPtr ptr;
            String fileName = __Global.toaiAPI( _file );
            String str;
            T_Scene result;
            try
            {
              ptr = T_AssimpLib.aiImportFile(fileName, _flags);
              if(isValidPtr( ptr ))
              {
                try
                {
                  // T_Scene copies what it keeps while the native scene still exists, and the
                  // finally frees the native import even if that copy throws.
                  result = new T_Scene(ptr);
                  // Path keeps the caller's string, not the converted name passed to Assimp.
                  result.Path = _file;
                }
                finally
                {
                  T_AssimpLib.aiReleaseImport(ptr);
                }
              }
               else
              {
                result = null ;
                str = __Global.asAiString( T_AssimpLib.aiGetErrorString() ) ;
                if(!LorlaRel.RTL.__Global.IsStringEmpty( str ))
                  throw new EGIS_Exception( str, "", 0 ) ;
              }
            }
            catch( System.Exception )
            {
                // Any exception, including the one raised above for a non-empty error string, ends
                // in a null result, so callers do not receive the error text.
                result = null;
            }
            return result;
        }

        public T_AssimpContext()
        :base()
        {
        }

    }
}
