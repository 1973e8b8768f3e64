using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   One key of a GeoKeyDirectory record: the key, where its value is stored (0: in
  ///   ValueOffset itself, 34736: the double parameters, 34737: the ASCII parameters), the number
  ///   of values and the value or its index.
  /// </summary>
  internal class TLAS_VLRKeyEntry
  {
    public UInt16 KeyID ;
    public UInt16 TIFFTagLocation ;
    public UInt16 Count ;
    public UInt16 ValueOffset ;
  }
}
