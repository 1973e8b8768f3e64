using System;
using System.Text;
using System.Runtime.InteropServices;
using LorlaRel.RENNORIX;
using Internal;

#pragma warning disable
using System.Diagnostics.CodeAnalysis;

#pragma warning disable
#if CS_INCL
namespace Internal
{
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters")]
		internal class SqliteFunction
		{
		    public NPa Owner ;
			public DRAROVEL_DbFunction Function ;
			public int ArgCount ;
			public Object[] Args;
			 
			public void  Execute( IntPtr context, int argCount, IntPtr args ) { Object value = null  ;
				IntPtr argPtr = default(IntPtr) ;
				DateTime date = default(DateTime) ;
				Object result = null  ;
				Object[] values = null  ;
				System.Array.Resize( ref values, argCount );

				for ( int index = 0 ; index < argCount ; index++ ) {
					argPtr = Marshal.ReadIntPtr( args, index * Marshal.SizeOf( typeof( IntPtr ) ) ) ;
					int valueType = __Global.b5n( argPtr ) ;
					switch ( valueType ) { case 1 : { value = __Global.G5h( argPtr ) ;
							break ;
						}
						case 2 : { value = __Global.o5k( argPtr ) ;
							break ;
						}
						case 3 : { value = __Global.f5j( __Global.X5w( argPtr ) ) ;
							break ;
						}
						case 4 : { int blobSize = __Global.a5l( argPtr ) ;
							IntPtr blobPtr = __Global.f5x( argPtr ) ;
							if ( ( blobSize > 0 ) && ( blobPtr != IntPtr.Zero ) ) { value = LorlaRel.RTL.__Global.VarArrayCreate( new int[] {0, blobSize-1}, 5) ;
								LorlaRel.RTL.__Global.VarFromPtr( value , blobPtr , blobSize ) ;
							}
							else  value = LorlaRel.RTL.__Global.Unassigned() ;
			
							break ;
						}
						case 5 : { value = 0 ;
							break ;
						}
						case 6 : { String text = __Global.f5j( __Global.X5w( argPtr ) ) ;
							if ( LorlaRel.RTL.__Global.IsStringEmpty( text ) ) value = LorlaRel.RTL.__Global.Unassigned() ;
							else if ( DateTime.TryParse( text , out date ) ) value = date ;
							else { Object textObj = text  ;
								value = LorlaRel.RTL.__Global.VarAsType( textObj , 7 ) ;
							}
			
							break ;
						}
						case 7 : { String text = __Global.f5j( __Global.X5w( argPtr ) ) ;
							value = LorlaRel.RTL.__Global.VarToBoolean( text ) ;
			
							break ;
						}
					}
			
					values[index] = value ;
				}
				
				result = Function.Invoke( argCount, values ) ;
				switch( (int) LorlaRel.RENNORIX.__Global.GetVariantType( result ) ) { case 2 : { LorlaRel.RENNORIX.__Global.z5Y( context ) ;
						break ;
					}
					case 3 :
					case 4 : { LorlaRel.RENNORIX.__Global.q5W( context,
							LorlaRel.RTL.__Global.VarToInt32( result ) ) ;
						break ;
					}
					case 5 :
					case 6 : { LorlaRel.RENNORIX.__Global.B5E( context,
							LorlaRel.RTL.__Global.VarToInt64( result ) ) ;
						break ;
					}
					case 7 : { LorlaRel.RENNORIX.__Global.v5G( context,
							LorlaRel.RTL.__Global.VarToDouble( result ) ) ;
						break ;
					}
					case 9 : { LorlaRel.RENNORIX.__Global.C5I( context,
							 Encoding.UTF8.GetBytes( LorlaRel.RTL.__Global.VarToString( result ) + "\0" ) , -1, 
							LorlaRel.RENNORIX.__Global.Tte ) ;
						break ;
					}
					case 10 : { if ( LorlaRel.RTL.__Global.VarToBoolean( result ) ) {
							LorlaRel.RENNORIX.__Global.q5W( context,
								1 ) ;
						}
						else {
							LorlaRel.RENNORIX.__Global.q5W( context,
								0 ) ;
						}
				
				
						break ;
					}
					case 11 :
					case 12 : { LorlaRel.RENNORIX.__Global.C5I( context,
							 Encoding.UTF8.GetBytes( LorlaRel.RTL.__Global.VarToString( result ) + "\0" ) , -1, 
							LorlaRel.RENNORIX.__Global.Tte ) ;
						break ;
					}
				}
			} 
		}
		
	
	
}
#pragma warning restore
#endif // CS_INCL~011006
