namespace LorlaRel.RENNORIX
{
  /// <summary>Oracle external data type codes (SQLT_*) as the OCI client library defines them.</summary>
  internal enum OciDataType
  {
    SQLT_CHR = 1,
    SQLT_NUM = 2,
    SQLT_INT = 3,
    SQLT_FLT = 4,
    SQLT_STR = 5,
    SQLT_VNU = 6,
    SQLT_LNG = 8,
    SQLT_DAT = 12,
    SQLT_BDOUBLE = 22,
    SQLT_BIN = 23,
    SQLT_LBI = 24,
    SQLT_AVC = 97,
    SQLT_RDD = 104,
    SQLT_OSL = 106,
    SQLT_NTY = 108,
    SQLT_REF = 110,
    SQLT_CLOB = 112,
    SQLT_BLOB = 113,
    SQLT_BFILE = 114,
    SQLT_CFILE = 115,
    SQLT_RSET = 116,
    SQLT_TIMESTAMP = 187,
    SQLT_TIMESTAMP_TZ = 188,
    SQLT_INTERVAL_YM = 189,
    SQLT_INTERVAL_DS = 190,
    SQLT_TIMESTAMP_LTZ = 232
  }
}
