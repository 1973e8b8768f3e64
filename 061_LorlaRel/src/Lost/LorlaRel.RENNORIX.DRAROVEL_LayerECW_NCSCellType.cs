namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Cell type of an ECW or JPEG 2000 file (eCellType of DRAROVEL_LayerECW_NCSViewFileInfoEx),
  /// written from DRAROVEL_LayerECW's use; the values are those of the ECW library's C interface.
  /// </summary>
  public enum DRAROVEL_LayerECW_NCSCellType
  {
    NCSCT_UINT8  = 0,
    NCSCT_UINT16 = 1,
    NCSCT_UINT32 = 2,
    NCSCT_UINT64 = 3,
    NCSCT_INT8   = 4,
    NCSCT_INT16  = 5,
    NCSCT_INT32  = 6,
    NCSCT_INT64  = 7,
    NCSCT_IEEE4  = 8,
    NCSCT_IEEE8  = 9
  }
}
