/*
 * Keeps a list of aa7 entries, each built from a daY value and a string, and looks entries up by
 * comparing the given string with each entry's mUN() result in list order. Find and Remove both go
 * through indexOf, so the first match is the one returned or removed. Add does not check for an
 * existing name, and doDestroy frees the list.
 */
using System .Collections .Generic ;
using System .Text ;
using LorlaRel .RENNORIX .OpenCL ;
using System .Runtime .InteropServices ;


namespace Internal {    using LorlaRel.RTL;
     internal class T_OpenCLNamedList : LorlaRel .RTL .DRAROVEL_ObjectDisposable     {
        private LorlaRel.RTL.TList<aa7> FItems ;
         /// <summary>
         /// Linear scan that returns the first matching index, or -1 for an empty list or no match.
         /// </summary>
         internal int indexOf( string a )
         {
            int b ;
            int c ;
            
            c = -1 ;
            int d;
            d = ( FItems .Count - 1 ) ;
            b = 0 ;
            if ( b  <= d  )   {
                d = ( d + 1 ) ;
                do {
                 if ( FItems[ b ].mUN()  == a )                    {
                    c = b ;
                    break;
                    }
                ++b ;
                } while( b != d )  ;
            }
            return c ;
         }
         public T_OpenCLNamedList()     {
             avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi ();
             cc6.VTki();

            FItems = new LorlaRel.RTL.TList<aa7>() ;
         }

        protected internal override void doDestroy() {
            object __temp_obj = FItems ;
            LorlaRel.RTL.__Global.FreeObject( ref __temp_obj ) ;
            FItems = (LorlaRel.RTL.TList<Internal.aa7 > )__temp_obj;
            base .doDestroy() ;
        } // doDestroy

         public aa7 Find( string a )
         {
            T_OpenCLNamedList d = this;

            int b;
            aa7 c;
            
            c = null;
            b = d .indexOf( a ) ;
            if ( b >= 0 )
                c = d.FItems[ b ] ;
            return c;
         }
        /// <summary>
        /// Adding a name that already exists leaves both entries in the list, and Find and Remove
        /// reach only the earlier one.
        /// </summary>
        public void Add( daY a , string b ) {
        aa7 c= new  aa7( a, b );
            FItems .Add( c );   }
         public void Remove( string a )
         {
            T_OpenCLNamedList b = this;

            int c;
            c = b .indexOf( a ) ;
            if ( c >= 0 )
                b.FItems .RemoveAt( c ) ;
         }

        public void Clear() {
            FItems .Clear();
        }
     }
}
