// Lost part of DRAROVEL_LayerDGN: the element readers its file part calls. The plain value
// readers take the value from the decompressed element stream of the V8 format (as fReadByt
// does); the V7 buffer layout and the element header and linkage parsing are lost and raise
// EGIS_Exception naming themselves.
namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_LayerDGN
  {
    private static EGIS_Exception lostMember( string _name )
    {
      return new EGIS_Exception( "The DGN reader member " + _name + " is lost from this build", _name, 0 ) ;
    }

    internal ushort fReadWord()
    {
      ushort result = 0 ;

      if( isV7 == true )
        throw lostMember( "fReadWord (V7)" ) ;
      stream.ReadWord( ref result, 2 ) ;
      return result ;
    }

    internal int fReadLongInt()
    {
      int result = 0 ;

      if( isV7 == true )
        throw lostMember( "fReadLongInt (V7)" ) ;
      stream.ReadInteger( ref result, 4 ) ;
      return result ;
    }

    internal double fReadDouble()
    {
      double result = 0 ;

      if( isV7 == true )
        throw lostMember( "fReadDouble (V7)" ) ;
      stream.ReadDouble( ref result, 8 ) ;
      return result ;
    }

    internal string fReadString( int _count )
    {
      if( isV7 == true )
        throw lostMember( "fReadString (V7)" ) ;
      return stream.ReadString( _count ) ;
    }

    internal void cReadElmHeader()
    {
      throw lostMember( "cReadElmHeader" ) ;
    }

    internal void cReadLinkages()
    {
      throw lostMember( "cReadLinkages" ) ;
    }
  }
}
