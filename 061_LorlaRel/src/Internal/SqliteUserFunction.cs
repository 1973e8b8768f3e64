/*
 * Bridges a native SQLite user-function callback to a managed DRAROVEL_DbFunction: Invoke reads
 * the native argument array, turns each argument into a managed value, calls Function with the
 * count and the values, then writes its result back through the context handle. The kind of each
 * argument is picked by the code that __Global.Iia returns and the kind of result by
 * GetVariantType. Function must be set before Invoke runs, as it is called directly.
 */
namespace Internal
{
   using System ;
   using System.Runtime.InteropServices ;
   using System.Text ;
   using LorlaRel.RTL ;
   using LorlaRel.RENNORIX ;
   using static LorlaRel.RTL.__Global ;
   using __Global = LorlaRel.RENNORIX.__Global ;

   /// <summary>
   ///   SQLite user function
   /// </summary>
   internal class SqliteUserFunction
   {
      public KBM Connection;

      public DRAROVEL_DbFunction Function;

      public Int32 ArgCount;

      public Object[] Args;

      /// <summary>
      ///   Create user function invoke callback
      /// </summary>
      /// <param name="ctx">
      ///  sqlite3_context
      /// </param>
      /// <param name="argc">
      ///  number of arguments
      /// </param>
      /// <param name="arvg">
      ///  Array of arguments
      /// </param>
      public unsafe void Invoke(
         IntPtr ctx, Int32 argc, IntPtr arvg
      )
      {
         Object val = null ;
         Object res ;
         IntPtr arg ;
         Object[] ocols = null ;
         var i = 0 ;
         var j = 0 ;
         byte[] tmp ;

         Array.Resize( ref ocols, argc ) ;

         for( i = 0 ; i <= argc - 1 ; i++ )
         {
            // Arguments are read as packed pointers one IntPtr.Size apart, so argument i sits at
            // offset i times the pointer size, e.g. 16 for i = 2 in a 64-bit process.
            arg = Marshal.ReadIntPtr( arvg, i * IntPtr.Size ) ;
            switch( __Global.Iia( arg ) )
            {
               case 1 : val = __Global.Fin( arg ); break;
               case 2 : val = __Global.oio( arg ); break;
               // Codes 3, 6 and 7 all start from the string that bir returns for yi8 of the
               // argument; code 3 keeps it as is, code 6 turns it into a DateTime and code 7 into
               // a Boolean.
               case 3 : val = __Global.bir( __Global.yi8( arg ) ); break;
               case 4 : {
                  j = __Global.fiG( arg ) ;
                  var buf = __Global.rih( arg ) ;
                  if( (j > 0 ) && ( buf != IntPtr.Zero ) )
                  {
                     // The byte array has bounds 0 to j - 1, so it holds j elements and j
                     // bytes are copied; a blob of 4 bytes gives an array of 4.
                     val = VarArrayCreate( new Int32[]{ 0 ,(Int32)j - 1}, VarType.Byte ) ;
                     VarFromPtr( val, buf, (Int32)j ) ;
                  }
                  else
                  {
                     // A blob of zero length, or one with no data pointer, gives Unassigned
                     // instead of an empty array.
                     val = Unassigned() ;
                  }
               }
               break ;
               case 5 : val = 0; break ;
               case 6 : {
                  var utf8val = __Global.bir( __Global.yi8( arg ) ) ;
                  if( string.IsNullOrEmpty( utf8val ) )
                  {
                     val = Unassigned() ;
                  }
                  else
                  {
                     DateTime tmpval ;
                     // DateTime.TryParse uses the current culture; only when it fails is the text
                     // converted through VarAsType, which then decides what other forms are
                     // accepted.
                     if( !DateTime.TryParse( utf8val, out tmpval ) )
                     {
                        var o = (Object)utf8val ;
                        val = VarAsType( o, VarType.DateTime ) ;
                     }
                     else
                     {
                        val = tmpval ;
                     }
                  }
               }
               break ;
               case 7 : {
                  var utf8val = __Global.bir( __Global.yi8( arg ) ) ;
                  val = VarToBoolean( utf8val ) ;
               }
               break ;
            }
            ocols[ i ] = val ;

         }
         // Function gets argc and the converted values in argument order; the type of its result
         // picks the call below, and a type outside the listed cases sets no result on ctx.
         res = Function( argc, ocols ) ;

         switch( (Int32)LorlaRel.RENNORIX.__Global.GetVariantType( res ) )
         {
            case   2 : __Global.oiw( ctx ) ; break;
            // Cases 3 and 4, and Boolean results as 1 or 0, go through Hik with a 32-bit value,
            // while cases 5 and 6 go through Biq with a 64-bit one.
            case 3 : case 4 : __Global.Hik( ctx, VarToInt32( res ) ) ; break ;
            case 5 : case 6 : __Global.Biq( ctx, VarToInt64( res ) ) ; break ;
            case 7 : __Global.Xiy( ctx, VarToDouble( res ) ) ; break ;
            case 9 :
            {
               tmp = Encoding.UTF8.GetBytes( VarToString( res ) ) ;
               // The byte count of the encoded text is passed, as the array has no terminator.
               __Global.ViE( ctx, tmp, tmp.Length, __Global.g6h ) ;
            }
            break ;
            case 10 : {
               if( VarToBoolean( res ) )
               {
                  __Global.Hik( ctx, 1 ) ;
               }
               else
               {
                  __Global.Hik( ctx, 0 ) ;
               }
            }
            break ;
            case 11 : case 12 :
            {
               // Same text path as case 9: the string is encoded to UTF-8 and passed with its byte
               // length, so a non-ASCII character such as é counts as two bytes.
               tmp = Encoding.UTF8.GetBytes( VarToString( res ) ) ;
               __Global.ViE( ctx, tmp, tmp.Length, __Global.g6h ) ;
            }
            break ;
         }

      }
   }
}
