namespace LorlaRel.RENNORIX
{
    using System ;
    using LorlaRel.RTL ;

    static public partial class __Global
    {
        #region structures
        #endregion
        #region static

            /// <summary>
            /// Read record from TIFF header.
            /// </summary>
            /// <param name="_stream">stream to read</param>
            /// <param name="_ft">Record to read</param>
            public static Int32 ReadFT( DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_Tag _ft )
            {
                // The fields are read in file order, Tag, VarType, Count and then Value, for 2 + 2
                // + 4 + 4 = 12 bytes. The result is the sum of what the four reads report, so
                // anything under 12 means a short read.
                return         _stream.ReadWord(     ref _ft.Tag,      2 )
                             + _stream.ReadWord(     ref _ft.VarType,  2 )
                             + _stream.ReadCardinal( ref _ft.Count,    4 )
                             + _stream.ReadCardinal( ref _ft.Value,    4 )  ;
            }

            /// <summary>
            /// Read BigTiff record from TIFF header.
            /// </summary>
            /// <param name="_stream">stream to read</param>
            /// <param name="_ft">Record to read</param>
            public static Int32 ReadFT64( DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_Tag64 _ft )
            {
                // BigTIFF widens Count and Value to 8 bytes each, so one record is 2 + 2 + 8 + 8 =
                // 20 bytes.
                return         _stream.ReadWord(     ref _ft.Tag,      2 )
                             + _stream.ReadWord(     ref _ft.VarType,  2 )
                             + _stream.ReadInt64(    ref _ft.Count,    8 )
                             + _stream.ReadInt64(    ref _ft.Value,    8 );
            }

            /// <summary>
            /// Write record to TIFF header.
            /// </summary>
            /// <param name="_stream">stream to write</param>
            /// <param name="_ft">Record to write</param>
            public static Int32 WriteFT( DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_Tag _ft )
            {
                // The fields must be written in the same order and at the same widths as ReadFT
                // reads them, 12 bytes in all.
                return         _stream.WriteWord(     ref _ft.Tag,      2 )
                             + _stream.WriteWord(     ref _ft.VarType,  2 )
                             + _stream.WriteCardinal( ref _ft.Count,    4 )
                             + _stream.WriteCardinal( ref _ft.Value,    4 ) ;
            }

            /// <summary>
            /// Read record from TIFF header.
            /// </summary>
            /// <param name="_stream">stream to read</param>
            /// <param name="_ftg">Record to read</param>
            public static Int32 ReadFTG( DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_TagGeo _ftg )
            {
                // The GeoTIFF tag record has the same 12-byte layout as a plain TIFF record: two
                // words followed by two cardinals.
                return         _stream.ReadWord(     ref _ftg.KeyID,             2 )
                             + _stream.ReadWord(     ref _ftg.TIFFTagLocation,   2 )
                             + _stream.ReadCardinal( ref _ftg.Count,             4 )
                             + _stream.ReadCardinal( ref _ftg.Value_Offset,      4 );
            }

            /// <summary>
            /// Write record to TIFF header.
            /// </summary>
            /// <param name="_stream">stream to write</param> 
            /// <param name="_ftg">Record to write</param>
            public static Int32 WriteFTG( DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_TagGeo _ftg )
            {
                return         _stream.WriteWord(     ref _ftg.KeyID,             2 )
                             + _stream.WriteWord(     ref _ftg.TIFFTagLocation,   2 )
                             + _stream.WriteCardinal( ref _ftg.Count,             4 )
                             + _stream.WriteCardinal( ref _ftg.Value_Offset,      4 ) ;
            }

            /// <summary>
            /// Read record from TIFF header.
            /// </summary>
            /// <param name="_stream">stream to read</param>
            /// <param name="_fgk">Record to read</param>
            public static Int32 ReadFGK(DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_GeoKey _fgk)
            {
                // A GeoKey entry is four words, 2 * 4 = 8 bytes. Count and Value_Index are words
                // here, so each holds at most 65535.
                return         _stream.ReadWord(     ref _fgk.KeyID,         2 )
                             + _stream.ReadWord(     ref _fgk.KeyType,       2 )
                             + _stream.ReadWord(     ref _fgk.Count,         2 )
                             + _stream.ReadWord(     ref _fgk.Value_Index,   2 );
            }

            /// <summary>
            /// Write record to TIFF header.
            /// </summary>
            /// <param name="_stream">stream to write</param>
            /// <param name="_fgk">Record to write</param>
            public static Int32 WriteFGK(DRAROVEL_BaseStream _stream, ref DRAROVEL_FileTIFF_GeoKey _fgk)
            {
                // This keeps the same field order as ReadFGK so that written keys read back
                // unchanged.
                return         _stream.WriteWord(     ref _fgk.KeyID,         2 )
                             + _stream.WriteWord(     ref _fgk.KeyType,       2 )
                             + _stream.WriteWord(     ref _fgk.Count,         2 )
                             + _stream.WriteWord(     ref _fgk.Value_Index,   2 ) ;
            }
        #endregion
        #region private
            /// <summary>
            /// This is passed to KVP to produce the format string for the enterprise-edition
            /// exception.
            /// </summary>
            public const string PDvPTNdoKaAMc7Jezc1yh8guKg = "xjmcBzae8KcpIwjeLOHKLU79uBm421j8eP8e4z0yjaFxUuMYdj71Jw==";
            internal static string productId = null;
        #endregion
    }
}
