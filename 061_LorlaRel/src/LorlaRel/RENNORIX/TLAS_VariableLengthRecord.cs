/*
 * Holds one LAS variable length record: a fixed header, its raw payload, and the fields that
 * ParseGeoKeys fills from that payload. Read must run first to load the header and Data.
 * ParseGeoKeys then uses the user ID and record ID to route Data into GeoKeys, one of the
 * byte-array fields or Classification. GetInfo prints whichever of these were filled, and
 * doDestroy frees GeoKeys before the base cleanup.
 */
using System;
using System.Linq.Expressions;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    internal class TLAS_VariableLengthRecord : DRAROVEL_Object
    {
        public UInt16 RecordSignatureAABB  ;
        public Byte[] UserID               ;
        public UInt16 RecordID             ;
        /// <summary>
        /// Stored as ulong so both the two-byte and the eight-byte length forms fit.
        /// </summary>
        public ulong  RecordLengthAfterHeader     ;
        public Byte[] Description          ;
        /// <summary>
        /// Raw payload. ParseGeoKeys may assign this same array reference to GeoDoubleParams,
        /// GeoAsciiParams, OGSMTWKT or OGSCSWKT.
        /// </summary>
        public Byte[] Data                 ;
        public TLAS_VLRGeoKeys GeoKeys ;
        public Byte[] GeoDoubleParams      ;
        public Byte[] GeoAsciiParams;
        public Byte[] OGSCSWKT;
        public Byte[] OGSMTWKT;
        public TLAS_VLRClassification Classification ;



        #region ..private

        /// <summary>
        /// FreeObject takes an object by ref, so GeoKeys goes through a local and the result is
        /// written back before the base cleanup runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            Object o_GeoKeys = GeoKeys                     ;
            LorlaRel.RTL.__Global.FreeObject( ref o_GeoKeys ) ;
            GeoKeys = (TLAS_VLRGeoKeys)o_GeoKeys          ;

            base.doDestroy();

        }        

        #endregion // private

        public TLAS_VariableLengthRecord()
        {
            RecordSignatureAABB     = 0                    ;
            // Resizing a null array allocates a zeroed one, so UserID starts as 16 bytes and
            // Description as 32. Read fills them in place and depends on these sizes.
            Array.Resize<byte>(ref UserID, 16);
            RecordID                = 0                    ;
            RecordLengthAfterHeader = 0                    ;
            Array.Resize<byte>(ref Description, 32);
            Data                    = null                 ;
            GeoKeys                 = null                 ;
            GeoDoubleParams         = null                 ;
            GeoAsciiParams          = null                 ;
        }

        /// <summary>
        /// _extended selects an eight-byte length field instead of a two-byte one; every other
        /// header field keeps the same layout.
        /// </summary>
        public void Read( DRAROVEL_Stream _stream, Boolean _extended )
        {
            ushort recordLength16 = 0;

            _stream.ReadWord(ref RecordSignatureAABB, 2);
            _stream.ReadBytesCnt(UserID, 16)        ;
            _stream.ReadWord(ref RecordID, 2)              ;
            if(!_extended)
            {
                _stream.ReadWord(ref recordLength16, 2);
                RecordLengthAfterHeader = recordLength16      ;
            }
            else
                _stream.ReadUInt64( ref RecordLengthAfterHeader, 8 ) ;
            _stream.ReadBytesCnt(Description, 32);

            // A zero length leaves Data null, which ParseGeoKeys treats as nothing to parse.
            if( RecordLengthAfterHeader > 0 )
            {
                // checked throws OverflowException for lengths above int.MaxValue instead of
                // wrapping to a negative size.
                int data_length = checked((int)RecordLengthAfterHeader);
                Array.Resize<byte>(ref Data, data_length);
                _stream.ReadBytesCnt(Data, data_length);
            }

        }

        public String GetInfo()
        {
            String ret ;
            int i      ;

            ret = LorlaRel.RTL.__Global.Format( " UserID      : %s", LorlaRel.RTL.__Global.ConvertAnsiString( UserID, 16 ) ) + "\r\n" +
                  LorlaRel.RTL.__Global.Format( " RecordID    : %d",      (Int32)RecordID                      ) + "\r\n" +
                  LorlaRel.RTL.__Global.Format( " Description : %s", LorlaRel.RTL.__Global.ConvertAnsiString( Description, 32 )) + "\r\n" ;

            if(GeoKeys != null)
                ret += GeoKeys.GetInfo() + "\r\n";

            if(GeoDoubleParams != null)
            {
                ret += " GeoDoubleParams : ";
                // Prints each payload byte as a decimal number followed by a space.
                for (i = 0; i <= (GeoDoubleParams?.Length ?? 0)-1; i++)
                {
                    ret += LorlaRel.RTL.__Global.IntToStr((int)GeoDoubleParams[i]) + " ";
                }
                ret += "\r\n";
            }

            if(GeoAsciiParams != null)
                ret += " GeoAsciiParams : " + LorlaRel.RTL.__Global.ConvertAnsiString(GeoAsciiParams) + "\r\n";

            if(OGSCSWKT != null)
                ret += " OGSCSWKT : " + __Global.decodeString(OGSCSWKT) + "\r\n";

            if(OGSMTWKT != null)
                ret += " OGSMTWKT : " + __Global.decodeString(OGSMTWKT) + "\r\n";

            if(Classification.Description != null)
                ret += " Classification : " + LorlaRel.RTL.__Global.ConvertAnsiString(Classification.Description) + "\r\n";
            return ret;
        }

        public void ParseGeoKeys()
        {
            var user_id = LorlaRel.RTL.__Global.ConvertAnsiString(UserID);

            // Compares the converted user ID text exactly; any other ID leaves all parsed fields
            // untouched.
            if ( user_id == "LASF_Projection")
            {
                if ( Data != null )
                {
                    // Record 34735 is parsed into GeoKeys. Records 34736, 34737, 2111 and 2112
                    // keep Data as it is in GeoDoubleParams, GeoAsciiParams, OGSMTWKT and
                    // OGSCSWKT, and any other ID is ignored.
                    if ( RecordID == 34735 )
                    {
                        GeoKeys = new TLAS_VLRGeoKeys();
                        // If GeoKeys cannot read the payload, the partly built object is freed and
                        // the exception is not rethrown, so the record stays usable without geo
                        // keys.
                        try
                        {
                            GeoKeys.Read( Data );
                        }
                        catch(Exception)
                        {
                            Object o_GeoKeys = GeoKeys                     ;
                            LorlaRel.RTL.__Global.FreeObject( ref o_GeoKeys ) ;
                            GeoKeys = (TLAS_VLRGeoKeys)o_GeoKeys          ;
                        }
                    }else
                        if(RecordID == 34736 )
                            GeoDoubleParams = Data;
                    else
                            if(RecordID == 34737)
                            GeoAsciiParams = Data;
                    else
                                if(RecordID == 2111)
                                OGSMTWKT = Data;
                    else
                                    if(RecordID == 2112)
                                    OGSCSWKT = Data;
                }
            }else if ( user_id == "LASF_Spec")
            {
                if ( Data != null )
                {
                    // Byte 0 is the class number and bytes 1 to 16 are the description. With a
                    // 20-byte Data the last three bytes are ignored, and Data shorter than 17
                    // bytes leaves Classification unchanged.
                    if ( RecordID == 0 && Data.Length >= 17 )
                    {
                        Classification.ClassNumber = Data[0];
                        Array.Resize<byte>(ref Classification.Description, 16);
                        Buffer.BlockCopy(Data, 1, Classification.Description, 0, 16);
                    }
                }
            }
        }
    }
}
