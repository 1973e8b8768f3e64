using System;
using System.Text;
using LorlaRel.RENNORIX;

#if CS_INCL
#pragma warning disable

namespace Internal
{
		internal class SqliteConnection : DRAROVEL_AnyConnection
		{
		  	private IntPtr handle ;

		  	internal void  checkResult( int code, string message ) { string errorMessage = null  ;
				if ( code == 0 ) return ;
				if ( __Global.AssignedPtr( handle ) ) { IntPtr errorPtr  ;
					errorPtr = __Global.mB( handle ) ;
					errorMessage = __Global.f5j( errorPtr ) ;
				}
				
				if ( LorlaRel.RTL.__Global.IsStringEmpty( errorMessage ) )
					errorMessage = message ;
				
				throw new EGIS_Exception( __Global._rsrc( __Global.@GIS_RS_ERR_LAYERSQLERROR ) , errorMessage , 0  ) ;
			}
			
			
		  	protected internal override void  doDestroy(  ) {
				Close() ;
				this.handle = IntPtr.Zero ;
				base.doDestroy() ;
			}
			
			
		  	public  SqliteConnection(  )  {
				this.handle = IntPtr.Zero ;
			}
			
			
		  	/// <summary>
			/// Open the connection.
			/// </summary>
			override public void  Open(  ) {
				int flags = 0;
				bool readOnly  = LorlaRel.RTL.__Global.CompareText( Params.get_Values( "ReadOnly" ) , "TRUE" ) == 0 ; 
				if ( __Global.SafeFileExists( Server ) ) {
					if ( readOnly )
						flags = 65537;
					else
						flags = 65538;
				}
				else  flags = 6 ;

				byte[] serverName = Encoding.UTF8.GetBytes( Server + "\0" ) ;
				
				checkResult( __Global.um( serverName, ref this.handle, flags, 0 ), 
					LorlaRel.RTL.__Global.Format( "failed to open database %s", new object[] {  Server } ) ) ;
			}

			
			/// <summary>
			/// Close the connection.
			/// </summary>
			override public void  Close(  ) {
				if ( __Global.AssignedPtr( handle ) ) {
					checkResult( __Global.H8( handle ), "failed to close database"  ) ;
					this.handle = IntPtr.Zero ;
				}
				
			}

            public IntPtr GetHandle()
            {
                return handle;
            }

			public override DRAROVEL_AnyConnection.MetaClass GetMetaClass() {
				return MetaClass.Instance;
			}
			
		  	public class MetaClass : LorlaRel.RENNORIX.DRAROVEL_AnyConnection.MetaClass
			{
				public readonly static new MetaClass Instance;
				protected internal MetaClass(  )  {
				}
				
				
				static MetaClass()
				{
					Instance = new SqliteConnection.MetaClass() ;
				}
				
				
				public override Type ActualType(  )  {
					return typeof( SqliteConnection ) ;
				}
				
				
				public override Object @new(  ) {
					return new SqliteConnection() ;
				}

			}


			
		}
		
		
	
	
}
#pragma warning restore
#endif // CS_INCL~001780
