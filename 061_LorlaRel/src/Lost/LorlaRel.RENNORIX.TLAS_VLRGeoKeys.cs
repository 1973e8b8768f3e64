using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   GeoKeyDirectory record of a LAS file ("LASF_Projection", record 34735): the directory
  ///   header and its keys, four unsigned 16-bit values each.
  /// </summary>
  internal class TLAS_VLRGeoKeys : DRAROVEL_Object
  {
    public UInt16 KeyDirectoryVersion ;
    public UInt16 KeyRevision ;
    public UInt16 MinorRevision ;
    public UInt16 NumberOfKeys ;
    public TLAS_VLRKeyEntry[] FKeys ;

    /// <summary>
    ///   Reads the directory from the record data; data shorter than the keys it announces raises
    ///   an exception.
    /// </summary>
    public void Read( Byte[] _data )
    {
      int i ;

      KeyDirectoryVersion = BitConverter.ToUInt16( _data, 0 ) ;
      KeyRevision         = BitConverter.ToUInt16( _data, 2 ) ;
      MinorRevision       = BitConverter.ToUInt16( _data, 4 ) ;
      NumberOfKeys        = BitConverter.ToUInt16( _data, 6 ) ;
      FKeys = new TLAS_VLRKeyEntry[NumberOfKeys] ;
      for ( i = 0 ; i < NumberOfKeys ; i++ )
      {
        TLAS_VLRKeyEntry key = new TLAS_VLRKeyEntry() ;
        key.KeyID           = BitConverter.ToUInt16( _data, 8 + i * 8 ) ;
        key.TIFFTagLocation = BitConverter.ToUInt16( _data, 8 + i * 8 + 2 ) ;
        key.Count           = BitConverter.ToUInt16( _data, 8 + i * 8 + 4 ) ;
        key.ValueOffset     = BitConverter.ToUInt16( _data, 8 + i * 8 + 6 ) ;
        FKeys[i] = key ;
      }
    }

    /// <summary>
    ///   Text description of the directory and its keys.
    /// </summary>
    public String GetInfo()
    {
      String ret ;
      int i ;

      ret = LorlaRel.RTL.__Global.Format( " GeoKeys : %d.%d.%d", (Int32)KeyDirectoryVersion, (Int32)KeyRevision, (Int32)MinorRevision ) + "\r\n" +
            LorlaRel.RTL.__Global.Format( " NumberOfKeys : %d", (Int32)NumberOfKeys ) ;
      for ( i = 0 ; i < ( FKeys == null ? 0 : FKeys.Length ) ; i++ )
        ret += "\r\n" + LorlaRel.RTL.__Global.Format( "  Key %d : %d %d %d", (Int32)FKeys[i].KeyID,
                 (Int32)FKeys[i].TIFFTagLocation, (Int32)FKeys[i].Count, (Int32)FKeys[i].ValueOffset ) ;
      return ret ;
    }
  }
}
