using System ;

namespace LorlaRel.OpenCL
{
    /// <summary>
    /// Binaries cache
    /// </summary>
    internal class T_clBinariesCache : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        internal LorlaRel.RTL.TList<T_clBinaries> oBinaries;

        /// <summary>
        /// Linear search by exact, case-sensitive string equality; returns the first match, or -1
        /// when the cache is empty or the name is absent.
        /// </summary>
        internal int indexOf( String _kern )
        {
            int i ;
            int res ;

            res = -1;
            for (i = 0; i <= ( oBinaries.Count - 1 ); i++)
            {
                // If the same kernel name was added twice, only the earlier entry is ever found
                // here.
                if( oBinaries[i].Kernel == _kern ) {
                    res = i;
                    break;
                }
            }
            return res;
        }

        public  T_clBinariesCache() : base()
        {
            oBinaries = new LorlaRel.RTL.TList<T_clBinaries>() ;
        }

        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the list is boxed to object and the result
            // (presumably cleared) is assigned back to the field.
            var o = (object)oBinaries ;
            LorlaRel.RTL.__Global.FreeObject( ref o ) ;
            oBinaries = (LorlaRel.RTL.TList<T_clBinaries>) o ;
            base.doDestroy();
        }

        /// <summary>
        /// Find binaries for given parameters
        /// </summary>
        /// <param name="_kern">
        /// DLL kernel name
        /// </param>
        /// <returns>
        /// T_clBinaries object
        /// </returns>
        public  T_clBinaries Find( String _kern )
        {
            int idx ;
            T_clBinaries res;
            res = null ;
            // A null return means the caller must build the program and call Add.
            idx = indexOf( _kern ) ;
            if (idx >= 0)
            {
                res = oBinaries[idx] ;
            }

            return res;
        }

        /// <summary>
        /// Add binaries to cache
        /// </summary>
        /// <param name="_prog">
        /// cl_program object
        /// </param>
        /// <param name="_kern">
        /// DLL kernel name
        /// </param>
        public  void Add( T_clProgram _prog,  String _kern )
        {
            // Add does not check for an existing entry with the same name, so callers should use
            // Find first to avoid duplicates.
            var b = new T_clBinaries( _prog, _kern ) ;
            oBinaries.Add( b ) ;
        }

        /// <summary>
        /// Delete binaries from cache
        /// </summary>
        /// <param name="_kern">
        /// DLL kernel name
        /// </param>
        public  void Delete( String _kern )
        {
            int idx ;
            idx = indexOf( _kern ) ;
            // Removes only the first entry with that name; an absent name is silently ignored.
            if( idx >= 0 ) {
                oBinaries.RemoveAt( idx ) ;
            }
        }

        /// <summary>
        /// Clear binaries cache
        /// </summary>
        public  void Clear(  )
        {
            oBinaries.Clear() ;
        }
    }
}
