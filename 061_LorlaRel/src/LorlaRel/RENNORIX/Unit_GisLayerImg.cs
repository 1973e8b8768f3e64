namespace LorlaRel.RENNORIX
{
    using System;
    using System.Collections.Generic;

    using LorlaRel.RTL;

    /// <internal>
    /// Deprecated
    /// </internal>
    public class Unit_GisLayerIMG
    { /// <summary>
      /// Self register itself in class factory.
      /// </summary>
        public static void SelfRegisterLayer()
        {
            // The last argument is true here, while the GSHHS registration passes false.
            __Global.RegisterLayer(
                                   "DK-IMG",
                                   "ERDAS IMAGINE Image File Format",
                                   DRAROVEL_LayerIMG.MetaClass.Instance,
                                   ".img",
                                   DRAROVEL_RegisteredLayerType.Pixel,
                                   DRAROVEL_RegisteredFormatType.Local,
                                   1,
                                   true
                                  );
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Unit_GisLayerIMG() { }
    }

    /// <summary>
    /// Ehfa Header Tag.
    /// </summary>
    public struct DRAROVEL_FileIMG_Ehfa_HeaderTag
    {
        /// <summary>
        /// Signature
        /// </summary>
        public byte[]    Signature ;
        /// <summary>
        /// pointer to root entry of a tree
        /// </summary>
        public Int32  HeaderPtr ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            // Each Read method returns the sum of the byte counts reported by its stream calls. A
            // caller can compare the total with the expected record size to detect a short read.
            // Here that size is 16 + 4 = 20.
            Int32 res;
            // A fresh 16-byte buffer is allocated on every read, so a default-initialised struct
            // with a null Signature can still be read into.
            Signature = new byte[16];
                res = _stream.Read( Signature, 16 ) +
                        _stream.ReadInteger( ref HeaderPtr , 4 )
                       ;
            return res;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_FileIMG_Ehfa_HeaderTag()
        {
            // A parameterless struct constructor needs C# 10 or later. A default(...) value, or an
            // array element created without calling this constructor, still has a null Signature
            // until Read runs.
            Signature = new byte[16];
        }

        #endregion internal
    }

    /// <summary>
    /// Ehfa File.
    /// </summary>
    public struct DRAROVEL_FileIMG_Ehfa_File
    {
        /// <summary>
        /// Version
        /// </summary>
        public UInt32 Version ;
        /// <summary>
        /// pointer to first Free List block
        /// </summary>
        public Int32  FreeListPtr ;
        /// <summary>
        /// pointer to first entry of tree root
        /// </summary>
        public Int32  RootEntryPtr ;
        /// <summary>
        /// size of entry headers
        /// </summary>
        public UInt16 EntryHeaderLength ;
        /// <summary>
        /// pointer to Data Dictionary
        /// </summary>
        public Int32  DictionaryPtr ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            // The fields are read back to back with no padding: 4+4+4+2+4 = 18 bytes. This differs
            // from the in-memory layout of the struct.
            Int32 res;
                // EntryHeaderLength is read as a 2-byte word in the middle of the record, so every
                // later field in it begins at an offset that is not a multiple of four.
                res = _stream.ReadCardinal( ref Version, 4 ) +
                        _stream.ReadInteger( ref FreeListPtr, 4 ) +
                        _stream.ReadInteger( ref RootEntryPtr, 4 ) +
                        _stream.ReadWord( ref EntryHeaderLength, 2 ) +
                        _stream.ReadInteger( ref DictionaryPtr, 4 )
                       ;
            return res;
        }

        #endregion internal
    }

    /// <summary>
    /// Ehfa Entry.
    /// </summary>
    public struct DRAROVEL_FileIMG_Ehfa_Entry
    {
        /// <summary>
        /// forward link
        /// </summary>
        public Int32  Next ;
        /// <summary>
        /// back link
        /// </summary>
        public Int32  Prev ;
        /// <summary>
        /// tree linkage
        /// </summary>
        public Int32  Parent ;
        /// <summary>
        /// tree linkage
        /// </summary>
        public Int32  Child ;
        /// <summary>
        /// points at actual data, actually offset to dictionary object
        /// </summary>
        public Int32  Data ;
        /// <summary>
        /// if Data, number of bytes
        /// </summary>
        public UInt32 DataSize ;
        /// <summary>
        /// Lego style name
        /// </summary>
        public byte[]    Name ;
        /// <summary>
        /// object type name
        /// </summary>
        public byte[]    DataType ;
        /// <summary>
        /// seconds form GMT 1970
        /// </summary>
        public UInt32 ModTime ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
            // Name and DataType are raw fixed-width byte fields of 64 and 32 bytes. They are not
            // converted to strings here, so any terminator or padding is kept.
            Name = new byte[64];
            DataType = new byte[32];
            // The full record is 4*5 + 4 + 64 + 32 + 4 = 124 bytes. A change to this order or
            // these widths shifts every field after it.
            res = _stream.ReadInteger( ref Next, 4 ) +
                    _stream.ReadInteger( ref Prev, 4 ) +
                    _stream.ReadInteger( ref Parent, 4 ) +
                    _stream.ReadInteger( ref Child, 4 ) +
                    _stream.ReadInteger( ref Data, 4 ) +
                    _stream.ReadCardinal( ref DataSize, 4 ) +
                    _stream.Read( Name, 64 ) +
                    _stream.Read( DataType, 32 ) +
                    _stream.ReadCardinal( ref ModTime, 4 )
                   ;
            return res;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_FileIMG_Ehfa_Entry()
        {
            // The buffers match the widths used by Read. The same caveat about default struct
            // values applies as for the header tag.
            Name = new byte[64];
            DataType = new byte[32];
        }

        #endregion internal
    }

    /// <internal>
    ///Eimg Layer
    ///</internal>
    public struct DRAROVEL_FileIMG_Eimg_Layer
    {
        /// <summary>
        /// Layer width. Number of columns
        /// </summary>
        public UInt32  Width ;
        /// <summary>
        /// Layer height. Numer of rows
        /// </summary>
        public UInt32  Height ;
        /// <summary>
        /// 0 -atThematic, 1 - atEthematic
        /// </summary>
        public UInt16  LayerType ;
        /// <summary>
        /// EPixelType
        /// </summary>
        public UInt16  PixelType ;
        /// <summary>
        /// squared block
        /// </summary>
        public UInt32  BlockWidth ;
        /// <summary>
        /// squared block
        /// </summary>
        public UInt32  BlockHeight ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
                // The record is 4+4+2+2+4+4 = 20 bytes. Words and cardinals are unsigned, so no
                // sign extension occurs.
                res = _stream.ReadCardinal( ref Width , 4 ) +
                        _stream.ReadCardinal( ref Height , 4 ) +
                        _stream.ReadWord( ref LayerType , 2 ) +
                        _stream.ReadWord( ref PixelType , 2 ) +
                        _stream.ReadCardinal( ref BlockWidth , 4 ) +
                        _stream.ReadCardinal( ref BlockHeight , 4 )
                       ;
            return res;
        }

        #endregion internal
    }

    /// <summary>
    /// Eimg VirtualBlockInfo. Virtual memory pages
    /// </summary>
    public struct DRAROVEL_FileIMG_Edms_VirtualBlockInfo
    {
        /// <summary>
        /// if 0, same file as StateFile, else next filenumber starting from 0
        /// </summary>
        public UInt16  FileCode ;
        /// <summary>
        /// offset to start of this block
        /// </summary>
        public Int32   offset ;
        /// <summary>
        /// virtual memory size of block
        /// </summary>
        public UInt32  Size ;
        /// <summary>
        /// false if this block has been deleted
        /// </summary>
        public UInt16  Logvalid ;
        /// <summary>
        /// CT_None, CT_RLC
        /// </summary>
        public UInt16  CompressionType ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
            // This record starts with a 2-byte word, so offset lies 2 bytes in. The total is
            // 2+4+4+2+2 = 14 bytes.
            res = _stream.ReadWord( ref FileCode , 2 ) +
                    _stream.ReadInteger( ref offset , 4 ) +
                    _stream.ReadCardinal( ref Size , 4 ) +
                    _stream.ReadWord( ref Logvalid , 2 ) +
                    _stream.ReadWord( ref CompressionType , 2 )
                   ;
            return res;
        }

        #endregion internal
    }

    /// <summary>
    /// Eimg State. State of Virtual blocks
    /// </summary>
    public struct DRAROVEL_FileIMG_Edms_State
    {
        /// <summary>
        /// total number of blocks in the file
        /// </summary>
        public UInt32  NumVirtualBlocs ;
        /// <summary>
        /// num objects before new block is allocated
        /// </summary>
        public UInt32  NumObjectsPerBlock ;
        /// <summary>
        /// Virtual ID for next object
        /// </summary>
        public UInt32  NextObjectNum ;
        /// <summary>
        /// CT_None or CT_RLC
        /// </summary>
        public UInt16  CompressionType ;
        /// <summary>
        /// pointer to VirtualBlockInfo list
        /// </summary>
        public Int32   BlockInfo ;
        /// <summary>
        /// pointer to VirtualBlockInfo of free blocks
        /// </summary>
        public Int32   FreeList ;
        /// <summary>
        /// time of last update (seconds since 1970)
        /// </summary>
        public UInt32  ModTime ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
            // The record is 4+4+4+2+4+4+4 = 26 bytes. The 2-byte compression type leaves BlockInfo
            // unaligned.
            res = _stream.ReadCardinal( ref NumVirtualBlocs , 4 ) +
                    _stream.ReadCardinal( ref NumObjectsPerBlock , 4 )  +
                    _stream.ReadCardinal( ref NextObjectNum , 4 ) +
                    _stream.ReadWord( ref CompressionType , 2 ) +
                    _stream.ReadInteger( ref BlockInfo , 4 ) +
                    _stream.ReadInteger( ref FreeList , 4 ) +
                    _stream.ReadCardinal( ref ModTime , 4 )
                   ;
            return res;
        }

        #endregion internal
    }

    /// <summary>
    /// Edsc column. Column Descriptor for Table
    /// </summary>
    public struct DRAROVEL_FileIMG_Edsc_Column
    {
        /// <summary>
        /// number of rows storred in file
        /// </summary>
        public UInt32  NumRows ;
        /// <summary>
        /// Virtual pointer to column data. pointer to Edms_State
        /// </summary>
        public Int32   ColumnDataPtr ;
        /// <summary>
        /// enum Datatype
        /// </summary>
        public UInt16  DataType ;
        /// <summary>
        /// only for type string
        /// </summary>
        public UInt32  MaxNumChars ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
            // The record is 4+4+2+4 = 14 bytes. MaxNumChars is read for every column whatever the
            // data type.
            res = _stream.ReadCardinal( ref NumRows , 4 ) +
                    _stream.ReadInteger( ref ColumnDataPtr , 4 ) +
                    _stream.ReadWord( ref DataType , 2 ) +
                    _stream.ReadCardinal( ref MaxNumChars , 4 )
                   ;
            return res;
        }

        #endregion internal
    }

    /// <summary>
    /// Eimg statistic.
    /// </summary>
    public struct DRAROVEL_FileIMG_Esta_Statistics
    {
        /// <summary>
        /// min and max pixel value
        /// </summary>
        public Double minimum ;
        /// <summary>
        /// min and max pixel value
        /// </summary>
        public Double maximum ;
        /// <summary>
        /// mean pixel value
        /// </summary>
        public Double mean ;
        /// <summary>
        /// most pixels have this value
        /// </summary>
        public Double median ;
        /// <summary>
        /// most pixels have this value
        /// </summary>
        public Double mode ;
        /// <summary>
        /// Standard deviation
        /// </summary>
        public Double stddev ;

        #region internal

        /// <inheritdoc/>
        public Int32 Read( DRAROVEL_BaseStream _stream )
        {
            Int32 res;
            // The record holds six 8-byte doubles, 48 bytes in total, read in exactly the order of
            // the fields.
            res = _stream.ReadDouble( ref minimum , 8 ) +
                    _stream.ReadDouble( ref maximum , 8 ) +
                    _stream.ReadDouble( ref mean , 8  ) +
                    _stream.ReadDouble( ref median , 8  ) +
                    _stream.ReadDouble( ref mode , 8  ) +
                    _stream.ReadDouble( ref stddev  , 8  )
                   ;
            return res;
        }

        #endregion internal
    }
}
