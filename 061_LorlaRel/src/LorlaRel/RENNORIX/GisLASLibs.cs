using System;
using System.Runtime.InteropServices;
using System.Security;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Point data record of format 10.
    /// </summary>
    internal class TLAS_PointDataRecordFormat10 : TLAS_PointDataRecordFormat8
    {
        /// <summary>
        ///   Index Into the related Wave Packet Descriptor Records.
        /// </summary>
        public byte WavePacketDescriptorIndex;

        /// <summary>
        ///   Offset to waveform data Contained After point And extra
        ///   bytes in the file.
        /// </summary>
        public UInt64 Byteoffsettowaveformdata;

        /// <summary>
        ///   When stored to file, this is the Size in Bytes of the
        ///   Data that precedes a waveform.
        /// </summary>
        public uint Waveformpacketsizeinbytes;

        /// <summary>
        ///   This is the value of the parameter t at the point along the
        ///   associated pulse waveform where the associated return point.
        /// </summary>
        public float ReturnPointWaveformLocation;

        /// <summary>
        ///   Location to which the pulse is directed by the X component Of the direction vector.
        /// </summary>
        public float Xt;

        /// <summary>
        ///   Location to which the pulse is directed by the Y component Of the direction vector.
        /// </summary>
        public float Yt;

        /// <summary>
        ///   Location to which the pulse is directed by the Z component Of the direction vector.
        /// </summary>
        public float Zt;

        /// <summary>
        ///   Read record from stream.
        /// </summary>
        /// <param name="_stream">
        ///   stream to read from
        /// </param>
        public override void Read(DRAROVEL_Stream _stream)
        {
            // The base record fields come first in the stream, and the waveform fields follow in
            // this fixed order; reordering breaks decoding.
            base.Read(_stream);
            _stream.ReadByte(ref WavePacketDescriptorIndex, 1);
            // Each read uses the field's exact byte width: 1 + 8 + 4 + 4 + 4 + 4 + 4 = 29 bytes
            // beyond the base record.
            _stream.ReadUInt64(ref Byteoffsettowaveformdata, 8);
            _stream.ReadCardinal(ref Waveformpacketsizeinbytes, 4);
            _stream.ReadSingle(ref ReturnPointWaveformLocation, 4);
            _stream.ReadSingle(ref Xt, 4);
            _stream.ReadSingle(ref Yt, 4);
            _stream.ReadSingle(ref Zt, 4);
        }

        /// <inheritdoc/>
        public override string GetInfo()
        {
            string val = base.GetInfo()
                       + RTL.__Global.Format(
                          " Wave Packet Descriptor Index : %d",
                          new object[] { WavePacketDescriptorIndex }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Byte offset to waveform data : %u",
                          new object[] { Byteoffsettowaveformdata }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Waveform packet size in bytes : %u",
                          new object[] { Waveformpacketsizeinbytes }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Return Point Waveform Location : %f",
                          new object[] { ReturnPointWaveformLocation }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Xt : %f",
                          new object[] { Xt }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Yt : %f",
                          new object[] { Yt }
                        ) + "\r\n"
                       + RTL.__Global.Format(
                          " Zt : %f",
                          new object[] { Zt }
                        ) + "\r\n";

            return val;
        }
    }

    /// <summary>
    ///   LAZ VLR struct.
    /// </summary>
    internal struct laszip_vlr
    {
        /// <summary>
        ///   Reserved. Should be set to 0.
        /// </summary>
        public ushort reserved;

        /// <summary>
        ///   User setting.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 16 )]
        public byte[] user_id;

        /// <summary>
        ///   User setting.
        /// </summary>
        public ushort record_id;

        /// <summary>
        ///   User setting.
        /// </summary>
        public ushort record_length_after_header;

        /// <summary>
        ///   User setting.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 32 )]
        public byte[] description;

        /// <summary>
        ///   User setting.
        /// </summary>
        public IntPtr data;

        /// <summary>
        ///   Constructor.
        /// </summary>
        public laszip_vlr()
        {
            // Resets every field, then allocates the arrays at their marshalled sizes so
            // PtrToStructure and the copy loops find arrays of the expected length.
            this = default( laszip_vlr );
            user_id     = new byte[16];
            description = new byte[32];
        }
    } // laszip_vlr

    /// <summary>
    ///   LAZ header struct.
    /// </summary>
    internal struct laszip_header
    {
        /// <summary>
        ///   Set by lidar acquisition or during a transformation.
        /// </summary>
        public ushort file_source_ID;

        /// <summary>
        ///   Bit 0: Bit Field:
        ///   * 0 = if the GPS Time Is GPS Week Time.
        ///   * 1 = if the GPS Time Is standard GPS Time.
        ///     (satellite GPS Time) minus 1 x 10^9 .
        /// </summary>
        public ushort global_encoding;

        /// <summary>
        ///    Project ID/GUID.
        /// </summary>
        public uint project_ID_GUID_data_1;

        /// <summary>
        ///    Project ID/GUID.
        /// </summary>
        public ushort project_ID_GUID_data_2;

        /// <summary>
        ///    Project ID/GUID.
        /// </summary>
        public ushort project_ID_GUID_data_3;

        /// <summary>
        ///    Project ID/GUID.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 8 )]
        public byte[] project_ID_GUID_data_4;

        /// <summary>
        ///    Major version.
        /// </summary>
        public byte version_major;

        /// <summary>
        ///    Minor version.
        /// </summary>
        public byte version_minor;

        /// <summary>
        ///    Identification.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 32 )]
        public byte[] system_identifier;

        /// <summary>
        ///    How the file was created.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 32 )]
        public byte[] generating_software;

        /// <summary>
        ///    Day, expressed as an unsigned short.
        /// </summary>
        public ushort file_creation_day;

        /// <summary>
        ///    Year, expressed as A four digit number.
        /// </summary>
        public ushort file_creation_year;

        /// <summary>
        ///    Size in bytes Of the header Block itself.
        /// </summary>
        public ushort header_size;

        /// <summary>
        ///    Offset in bytes from the beginning of the file to the first field of the first point record data field..
        /// </summary>
        public uint offset_to_point_data;

        /// <summary>
        ///    Number (unsigned) of variable length records between the header and the point data records.
        /// </summary>
        public uint number_of_variable_length_records;

        /// <summary>
        ///    Point data format ID (0-99 for spec).
        /// </summary>
        public byte point_data_format;

        /// <summary>
        ///    This Is the size in bytes of the Point data records.
        /// </summary>
        public ushort point_data_record_length;

        /// <summary>
        ///    Number of point records.
        /// </summary>
        public uint number_of_point_records;

        /// <summary>
        ///    Number of points Of Each Return.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 5 )]
        public uint[] number_of_points_by_return;

        /// <summary>
        ///    Scale factor.
        /// </summary>
        public double x_scale_factor;

        /// <summary>
        ///    Scale factor.
        /// </summary>
        public double y_scale_factor;

        /// <summary>
        ///    Scale factor.
        /// </summary>
        public double z_scale_factor;

        /// <summary>
        ///    Offset.
        /// </summary>
        public double x_offset;

        /// <summary>
        ///    Offset.
        /// </summary>
        public double y_offset;

        /// <summary>
        ///    Offset.
        /// </summary>
        public double z_offset;

        /// <summary>
        ///    Maximum x+.
        /// </summary>
        public double max_x;

        /// <summary>
        ///    Minimum x-.
        /// </summary>
        public double min_x;

        /// <summary>
        ///    Maximum y+.
        /// </summary>
        public double max_y;

        /// <summary>
        ///    Minimum y-.
        /// </summary>
        public double min_y;

        /// <summary>
        ///    Maximum z+.
        /// </summary>
        public double max_z;

        /// <summary>
        ///    Minimum z-.
        /// </summary>
        public double min_z;

        /// <summary>
        ///    Start Of the waveform data packet In A LAS file.
        /// </summary>
        public ulong start_of_waveform_data_packet_record;

        /// <summary>
        ///    Start of the extended variable length records (EVLRs) in the file.
        /// </summary>
        public ulong start_of_first_extended_variable_length_record;

        /// <summary>
        ///    Number of the extended variable length records (EVLRs) in the file.
        /// </summary>
        public uint number_of_extended_variable_length_records;

        /// <summary>
        ///     Total number of points.
        /// </summary>
        public ulong extended_number_of_point_records;

        /// <summary>
        ///    Number of points Of Each Return.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 15 )]
        public ulong[] extended_number_of_points_by_return;

        /// <summary>
        ///   Size in bytes of the user data in the header.
        /// </summary>
        public uint user_data_in_header_size;

        /// <summary>
        ///   User data in the header.
        /// </summary>
        public IntPtr user_data_in_header;

        /// <summary>
        ///   Variable length records.
        /// </summary>
        public IntPtr vlrs;

        /// <summary>
        ///   Size in bytes of the user data after the header.
        /// </summary>
        public uint user_data_after_header_size;

        /// <summary>
        ///   User data after the header.
        /// </summary>
        public IntPtr user_data_after_header;

        /// <summary>
        ///   Constructor.
        /// </summary>
        public laszip_header()
        {
            // Arrays must match the SizeConst values, or marshalling and the element-by-element
            // copies in ReadHeader would fail.
            this = default( laszip_header );
            project_ID_GUID_data_4              = new byte[8];
            system_identifier                   = new byte[32];
            generating_software                 = new byte[32];
            number_of_points_by_return          = new uint[5];
            extended_number_of_points_by_return = new ulong[15];
        }
    } // laszip_header

    /// <summary>
    ///   LAZ point struct.
    /// </summary>
    internal struct laszip_point
    {
        /// <summary>
        ///   X value.
        /// </summary>
        public int X;

        /// <summary>
        ///   Y value.
        /// </summary>
        public int Y;

        /// <summary>
        ///   Z value.
        /// </summary>
        public int Z;

        /// <summary>
        ///   Ration of measured returned intensity to emitted intensity.
        /// </summary>
        public ushort intensity;

        /// <summary>
        ///   Bits combination.
        /// </summary>
        public byte flags;

        /// <summary>
        ///   Bits combination.
        /// </summary>
        public byte flags_c;

        /// <summary>
        ///   Scan angle rank.
        /// </summary>
        public sbyte scan_angle_rank;

        /// <summary>
        ///   User data.
        /// </summary>
        public byte user_data;

        /// <summary>
        ///   Point source.
        /// </summary>
        public ushort point_source_ID;

        /// <summary>
        ///   Scan angle.
        /// </summary>
        public short extended_scan_angle;

        /// <summary>
        ///   Bits combination.
        /// </summary>
        public byte extended_flags_point;

        /// <summary>
        ///   Classification.
        /// </summary>
        public byte extended_classification;

        /// <summary>
        ///   Flags.
        /// </summary>
        public byte extended_flags_return;

        /// <summary>
        ///   Dummy.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 7 )]
        public byte[] dummy;

        /// <summary>
        ///   The time at which the point was acquired.
        /// </summary>
        public double gps_time;

        /// <summary>
        ///   The actual Red, Green, And Blue channels for the point.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 4 )]
        public ushort[] rgb;

        /// <summary>
        ///   Raw waveform data of the shot.
        /// </summary>
        [MarshalAs ( UnmanagedType.ByValArray, SizeConst = 29 )]
        public byte[] wave_packet;

        /// <summary>
        ///   Number of extra bytes.
        /// </summary>
        public int num_extra_bytes;

        /// <summary>
        ///   Extra bytes.
        /// </summary>
        public IntPtr extra_bytes;

        /// <summary>
        ///   Constructor.
        /// </summary>
        public laszip_point()
        {
            // The array lengths must equal the SizeConst values so the native layout lines up.
            this = default( laszip_point );
            dummy       = new byte[7];
            rgb         = new ushort[4];
            wave_packet = new byte[29];
        }
    } // laszip_point

    /// <summary>
    ///   LAZ format 0.
    /// </summary>
    internal class TLAS_PointDataRecordFormatLaz : TLAS_PointDataRecordFormat
    {
        /// <summary>
        ///   Pointer to point struct.
        /// </summary>
        public IntPtr ptr;

        /// <summary>
        ///   LAZ point struct.
        /// </summary>
        public laszip_point ppoint;

        internal void marshalPoint()
        {
            // Copies the native point into the managed struct; the record only reflects the native
            // buffer as of the last call, so it must be refreshed after each native read.
            ppoint = (laszip_point)Marshal.PtrToStructure(
                         ptr,
                         typeof( laszip_point )
                       );
        } // marshalPoint

        /// <summary>
        ///   Constructor.
        /// </summary>
        /// <param name="_ptr">
        ///   pointer to point struct
        /// </param>
        public TLAS_PointDataRecordFormatLaz( IntPtr _ptr )
        {
            this.ptr = _ptr;
        }

        /// <summary>
        ///   Read record from stream.
        /// </summary>
        /// <param name="_stream">
        ///   stream to read from
        /// </param>
        public override void Read( DRAROVEL_Stream _stream )
        {
            // The stream is ignored; the data comes from the native point pointer that the library
            // fills on each read.
            marshalPoint();
        } // Read

        /// <summary>
        ///   Record's GetPoint function.
        /// </summary>
        /// <param name="_xscale">
        ///   x scale factor
        /// </param>
        /// <param name="_yscale">
        ///   y scale factor
        /// </param>
        /// <param name="_zscale">
        ///   z scale factor
        /// </param>
        /// <param name="_xoffset">
        ///   x offset
        /// </param>
        /// <param name="_yoffset">
        ///   y offset
        /// </param>
        /// <param name="_zoffset">
        ///   z offset
        /// </param>
        /// <returns>
        ///   DRAROVEL_Point3D value
        /// </returns>
        public override DRAROVEL_Point3D GetPoint(
          double _xscale,
          double _yscale,
          double _zscale,
          double _xoffset,
          double _yoffset,
          double _zoffset
        )
        {
            // Converts stored integers to real coordinates as integer times scale plus offset; for
            // example, X = 12345 with scale 0.01 and offset 1000 gives 1123.45.
            DRAROVEL_Point3D pt = __Global.GisPoint3D(
                ppoint.X * _xscale + _xoffset,
                ppoint.Y * _yscale + _yoffset,
                ppoint.Z * _zscale + _zoffset
            );
            return pt;
        } // GetPoint

        /// <summary>
        ///   Record's GetColor function.
        /// </summary>
        /// <returns>
        ///   DRAROVEL_Color value
        /// </returns>
        public override uint GetColor()
        {
            // Only the first three channels are passed on; the fourth element is not used here.
            uint val =  __Global.convertLASColor(
                ppoint.rgb[0],
                ppoint.rgb[1],
                ppoint.rgb[2]
            );
            return val;
        } // GetColor

        /// <inheritdoc/>
        public override string GetInfo()
        {
            // Coordinates are shown as raw stored integers, before scale and offset are applied.
            string val =  RTL.__Global.Format(
                           " X : %d",
                           new object[] { ppoint.X }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Y : %d",
                           new object[] { ppoint.Y }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Z : %d",
                           new object[] { ppoint.Z }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Intensity : %d",
                           new object[] { ppoint.intensity }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Return number : %d",
                           new object[] { ppoint.flags & 0x07 }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Number of Returns : %d",
                           new object[] { ppoint.flags & 0x38 }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Scan Direction Flag : %d",
                           new object[] { ppoint.flags & 0x40 }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Edge of Flight Line : %d",
                           new object[] { ppoint.flags & 0x80 }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Classification : %d",
                           new object[] { ppoint.flags_c & 0x1f }
                         ) + "\r\n"
                        + RTL.__Global.Format(
                           " Scan Angle Rank : %d",
                           new object[] { ppoint.scan_angle_rank }
                         );
            return val;
        }

        /// <inheritdoc/>
        public override byte GetClassification()
        {
            // The low five bits of flags_c hold the classification, giving values 0 to 31.
            byte val = (byte) ( ppoint.flags_c & 0x1f );
            return val;
        }

        /// <inheritdoc/>
        public override ushort GetIntensity()
        {
            ushort val = ppoint.intensity;
            return val;
        }

        /// <inheritdoc/>
        public override byte GetReturnNumber()
        {
            byte val = (byte) ( ppoint.flags & 0x07 );
            return val;
        }

        /// <inheritdoc/>
        public override byte GetNumberOfReturns()
        {
            // Not shifted down, so the result is the return count times 8; callers must shift by 3
            // to get the count.
            byte val = (byte) ( ppoint.flags & 0x38 );
            return val;
        }

        /// <inheritdoc/>
        public override byte GetScanDirectionFlag()
        {
            // Gives 0 or 64, not 0 or 1; callers should test against zero.
            byte val = (byte) ( ppoint.flags & 0x40 );
            return val;
        }

        /// <inheritdoc/>
        public override byte GetEdgeOfFlightLine()
        {
            // Gives 0 or 128, not 0 or 1; callers should test against zero.
            byte val = (byte) ( ppoint.flags & 0x80 );
            return val;
        }

        /// <inheritdoc/>
        public override short GetScanAngleRank()
        {
            short val = ppoint.scan_angle_rank;
            return val;
        }

        /// <inheritdoc/>
        public override double GetGPSTime()
        {
            double val = ppoint.gps_time;
            return val;
        }

        /// <inheritdoc/>
        public override byte GetClassificationFlag()
        {
            // Returns the whole flags_c byte, classification bits included, so callers must mask
            // out what they need.
            byte val = ppoint.flags_c;
            return val;
        }

        /// <inheritdoc/>
        public override byte GetScannerChannel()
        {
            // This record kind always reports channel 0.
            byte val = (byte) 0;
            return val;
        }

    }

    /// <summary>
    ///    LAZ access methods.
    /// </summary>
    internal static class T_LASZipLib
    {
        /// <summary>
        /// Shared process-wide state: only one native reader and one library handle exist at a
        /// time, so concurrent files would overwrite each other.
        /// </summary>
        internal static IntPtr DLLHandle;
        internal static bool DLLLoaded;
        internal static IntPtr PReader;
        internal static IntPtr PHeader;
        internal static IntPtr PPoint;
        /// <summary>
        /// Written by SetRectangle and ReadPointInside; read by ReadEof.
        /// </summary>
        internal static int IsDone;

        /// <summary>
        /// 	Returns the version.
        /// </summary>
        /// <param name="_version_major">
        ///    Major version of the LASzip lib.
        /// </param>
        /// <param name="_version_minor">
        ///    Minor version of the LASzip lib.
        /// </param>
        /// <param name="_version_revision">
        ///    Revision version of the LASzip lib.
        /// </param>
        /// <param name="_version_build">
        ///    Build version of the LASzip lib.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_get_version" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_get_version(
            ref byte _version_major,
            ref byte _version_minor,
            ref ushort _version_revision,
            ref uint _version_build
        );

        /// <summary>
        ///     Constructor.
        /// </summary>
        /// <param name="_cPointer">
        ///     Zip struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_create" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_create(
            ref IntPtr _cPointer
        );

        /// <summary>
        ///     Destructor frees all allocated data.
        /// </summary>
        /// <param name="_cPointer">
        ///     Zip struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_destroy" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_destroy(
            IntPtr _cPointer
        );

        /// <summary>
        ///     Point to laszip zip struct.
        /// </summary>
        /// <param name="_cPointer">
        ///     laszip zip struct.
        /// </param>
        /// <param name="_error">
        ///     Gets the error text.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_get_error" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_get_error(
            IntPtr _cPointer,
            ref IntPtr _error
        );

        /// <summary>
        ///    Point to laszip zip struct.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_file_name">
        ///    Path to LAZ file.
        /// </param>
        /// <param name="_is_compressed">
        ///    Returns 0 if the file is not compressed.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_open_reader" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_open_reader(
            IntPtr _cPointer,
            [ MarshalAs( UnmanagedType.LPStr ) ] string _file_name,
            ref int _is_compressed
        );

        /// <summary>
        ///    Disable reads, close the file its open.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_close_reader" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_close_reader(
            IntPtr _cPointer
        );

        /// <summary>
        ///    Returns pointer to header struct.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_header_pointer">
        ///    Pointer to header struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_get_header_pointer" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_get_header_pointer(
            IntPtr _cPointer,
            ref IntPtr _header_pointer
        );

        /// <summary>
        ///    Get Pointer To the point struct.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_point_pointer">
        ///    Pointer to point struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_get_point_pointer" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_get_point_pointer(
            IntPtr _cPointer,
            ref IntPtr _point_pointer
        );

        /// <summary>
        ///    Read the next point (includes decompression).
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_read_point" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_read_point(
            IntPtr _cPointer
        );

        /// <summary>
        ///    Set the point index for the next point to read when
        ///   index of a point that has already been read or skipped.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_index">
        ///    Value 0 means to jump to the first point.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_seek_point" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_seek_point(
            IntPtr _cPointer, Int64 _index
        );

        /// <summary>
        ///    Read next point inside search area.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_is_done">
        ///    1 = done, 0 = not done yet.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_read_inside_point" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_read_inside_point(
           IntPtr _cPointer, ref int _is_done
       );

        /// <summary>
        ///    Set searching area.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_min_x">
        ///    Minimum X value.
        /// </param>
        /// <param name="_min_y">
        ///    Minimum Y value.
        /// </param>
        /// <param name="_max_x">
        ///    Maximum X value.
        /// </param>
        /// <param name="_max_y">
        ///    Maximum Y value.
        /// </param>
        /// <param name="_is_empty">
        ///    1 = empty, 0 = not empty.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_inside_rectangle" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_inside_rectangle(
           IntPtr _cPointer,
           Double _min_x, Double _min_y,
           Double _max_x, Double _max_y,
           ref int _is_empty
       );

        /// <summary>
        ///    If enabled, routines exploiting the spatial index will be used.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_exploit">
        ///    True means use the spatial index.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_exploit_spatial_index" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_exploit_spatial_index(
            IntPtr _cPointer,
            Int32 _exploit
        );

        /// <summary>
        ///    Gets the number of points.
        /// </summary>
        /// <param name="_cPointer">
        ///    laszip zip struct.
        /// </param>
        /// <param name="_count">
        ///    Point count.
        /// </param>
        [DllImport ( "LASzip.dll", CallingConvention = CallingConvention.Cdecl,
                   CharSet = CharSet.Ansi, EntryPoint = "laszip_get_point_count" )]
    #pragma warning disable _460
        [ SuppressUnmanagedCodeSecurity ]
    #pragma warning restore
        public static extern Int32 laszip_get_point_count(
           IntPtr _cPointer,
           ref Int64 _count
       );

        /// <summary>
        ///    Checks if there is an error.
        /// </summary>
        /// <param name="_status">
        ///    0 = no error.
        /// </param>
        /// <returns>
        ///    Error text.
        /// </returns>
        internal static String check ( Int32 _status )
        {
            // The status argument is never examined; the error text is always fetched from the
            // native reader, whether or not the call failed.
            IntPtr _errorPtr = default( IntPtr );
            laszip_get_error(
                T_LASZipLib.PReader,
                ref _errorPtr
            );
            String err = __Global.asLASString(
                _errorPtr
            );

            return err;
        } // check

        /// <summary>
        ///   Tries to load the LAZ DLL.
        /// </summary>
        /// <param name="_dllPath">
        ///   Path to dll.
        /// </param>
        /// <returns>
        ///   True if successfull.
        /// </returns>
        /// <exception cref="EGIS_Exception">
        ///   Unable to load the library.<br />
        ///   Reason is in _dllPath.
        /// </exception>
        public static Boolean LoadDLL(
           String _dllPath
        )
        {
            // The previous state is captured before the flag is cleared, so a call while a handle
            // is already held returns that earlier state.
            Boolean val = DLLLoaded;
            DLLLoaded = false;

            try
            {
                // Returns the earlier state whenever a handle exists, so a second copy is never
                // loaded.
                if ( DLLLoaded == false && ( DLLHandle != IntPtr.Zero ) == true )
                {
                    DLLLoaded = val;
                    return val;
                }

                DLLHandle = __Global.LoadLibraryWithinHinstance( _dllPath );
                if ( !( DLLHandle != IntPtr.Zero ) )
                {
                    // Thrown into the catch below, so a failed load returns false and does not
                    // raise an exception to the caller.
                    throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_FILEMAPPING ),
                                              _dllPath + "\r\n" + __Global.SystemErrorMessage(),
                                              0 );
                }
                DLLLoaded = true;
            }
            catch ( Exception )
            {
                // do nothing and return false
            }

            val = DLLLoaded;
            return val;
        } // LoadDLL

        /// <summary>
        ///   Unloads the LAZ DDL.
        /// </summary>
        /// <returns>
        ///   True if successfull; otherwise false.
        /// </returns>
        public static Boolean UnLoadDLL()
        {
            if ( DLLLoaded && ( DLLHandle != IntPtr.Zero ) )
            {
                // The reader must be closed and destroyed before the library is freed, because
                // these calls live in that library.
                if ( __Global.AssignedPtr( PReader ) == true )
                {
                    laszip_close_reader( PReader );
                    laszip_destroy( PReader );
                    PReader = IntPtr.Zero;
                }

                RTL.__Global.FreeLibrary( DLLHandle );
                DLLHandle = IntPtr.Zero;

                // Resets the shared instance count so the next user starts from zero.
                __Global.FLASInstanceCount = 0;

                DLLLoaded = false;
            }

            // Always reports success, even when nothing was loaded.
            bool val = true;
            return val;
        } // UnLoadDLL

        /// <summary>
        ///    Constructor.
        /// </summary>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retreived
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 CreateReader()
        {
            // Cleared first so a failed create leaves a zero pointer, not a stale one.
            PReader = IntPtr.Zero;

            Int32 val = laszip_create( ref PReader );

            return val;
        } // CreateReader

        /// <summary>
        ///    Turns on a spatial index.
        /// </summary>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 EnableSpatialIndex()
        {
            Int32 _on = 1;
            // Must be called before the reader is opened for the index to take effect on that
            // file.
            Int32 val = laszip_exploit_spatial_index( PReader,
                                                    _on);
            return val;
        } // EnableSpatialIndex

        /// <summary>
        ///    Opens LAZ file.
        /// </summary>
        /// <param name="_path">
        ///    File path.
        /// </param>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 OpenReader(
            string _path
        )
        {
            string  file_name     = _path;
            // The compression flag returned by the library is discarded; compressed and plain
            // files are opened the same way.
            Int32   is_compressed = 0;

            Int32 val = laszip_open_reader(
                       PReader,
                       file_name,
                       ref is_compressed
                   );
            return val;
        }

        /// <summary>
        ///    Read LAZ header.
        /// </summary>
        /// <param name="_header">
        ///    Public block struct.
        /// </param>
        /// <param name="_fvlr">
        ///    Variable length struct.
        /// </param>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 ReadHeader(
            TLAS_PublicHeaderBlock  _header,
            TObjectList<object>     _fvlr
        )
        {
            // Cleared first so a failed lookup does not leave a pointer from an earlier file.
            PHeader = IntPtr.Zero;
            laszip_header         header;
            int                   i, j;
            TLAS_VariableLengthRecord rec;
            laszip_vlr            vlr;
            IntPtr                p;

            int val = laszip_get_header_pointer(
                      PReader,
                      ref PHeader
                    );

            // On failure the managed header and VLR list are left untouched.
            if ( val != 0 )
                return val;

            // Copies the whole native header into a managed struct once, so later native changes
            // to the header are not seen through this copy.
            header = (laszip_header)Marshal.PtrToStructure(
                        PHeader,
                        typeof( laszip_header )
                   );

            // Clears the target header first so no fields from an earlier file remain.
            _header.Clean();

            // The signature is set as a constant here, because the native header struct holds no
            // signature field.
            _header.FileSignature            = RTL.__Global.ConvertAnsiString( "LASF" );
            _header.FileSourceID             = header.file_source_ID;
            _header.GlobalEncoding           = header.global_encoding;
            _header.ProjectIDGUIDdata1       = header.project_ID_GUID_data_1;
            _header.ProjectIDGUIDdata2       = header.project_ID_GUID_data_2;
            _header.ProjectIDGUIDdata3       = header.project_ID_GUID_data_3;
            // Fixed-size arrays are copied element by element; the bounds match the marshalled
            // sizes of 8, 32 and 5.
            for ( i = 0; i <= 7; ++i )
                _header.ProjectIDGUIDdata4[i] = header.project_ID_GUID_data_4[i];
            _header.VersionMajor             = header.version_major;
            _header.VersionMinor             = header.version_minor;
            for ( i = 0; i <= 31; ++i )
                _header.SystemIdentifier[i]  = header.system_identifier[i];
            for ( i = 0; i <= 31; ++i )
                _header.GeneratingSoftware[i]  = header.generating_software[i];
            _header.FileCreationDayofYear    = header.file_creation_day;
            _header.FileCreationYear         = header.file_creation_year;
            _header.HeaderSize               = header.header_size;
            _header.OffsetToPointData        = header.offset_to_point_data;
            _header.NumberofVariableLengthRecords = header.number_of_variable_length_records;
            _header.PointDataFormatID        = header.point_data_format;
            // Narrowed to UInt16 to match the managed header field width.
            _header.PointDataRecordLength    = (UInt16)header.point_data_record_length;
            _header.Numberofpointrecords     = header.number_of_point_records;
            for ( i = 0; i <= 4; ++i )
                _header.Numberofpointsbyreturn [i] = header.number_of_points_by_return[i];
            _header.Xscalefactor             = header.x_scale_factor;
            _header.Yscalefactor             = header.y_scale_factor;
            _header.Zscalefactor             = header.z_scale_factor;
            _header.Xoffset                  = header.x_offset;
            _header.Yoffset                  = header.y_offset;
            _header.Zoffset                  = header.z_offset;
            _header.MaxX                     = header.max_x;
            _header.MinX                     = header.min_x;
            _header.MaxY                     = header.max_y;
            _header.MinY                     = header.min_y;
            _header.MaxZ                     = header.max_z;
            _header.MinZ                     = header.min_z;

            if ( _header.NumberofVariableLengthRecords > 0 )
            {
                // Iterates exactly NumberofVariableLengthRecords times; a count above int range
                // would turn negative after the cast and skip the loop.
                for ( i = 0; i <= (int)( _header.NumberofVariableLengthRecords ) - 1; ++i )
                {
                    // VLRs are laid out as a contiguous native array, so record i starts at the
                    // base pointer plus i times the marshalled struct size; for example, with a
                    // size of 64 the third record (i = 2) starts 128 bytes in.
                    p = new IntPtr( header.vlrs.ToInt64() +
                                    i * Marshal.SizeOf( typeof( laszip_vlr ) ) );
                    vlr = (laszip_vlr)Marshal.PtrToStructure(
                             p,
                             typeof( laszip_vlr )
                           );
                    rec = new TLAS_VariableLengthRecord();
                    try
                    {
                        // The reserved field of the native VLR is what fills the signature slot on
                        // the managed record.
                        rec.RecordSignatureAABB = vlr.reserved;
                        for ( j = 0; j <= 15; ++j )
                            rec.UserID[j] = vlr.user_id[j];
                        rec.RecordID = vlr.record_id;
                        rec.RecordLengthAfterHeader = vlr.record_length_after_header;
                        for ( j = 0; j <= 31; ++j )
                            rec.Description[j] = vlr.description[j];
                        // Data is copied only when the length is positive, so a zero-length record
                        // keeps whatever Data array the new record starts with.
                        if ( rec.RecordLengthAfterHeader > 0 )
                        {
                            j = (int)( rec.RecordLengthAfterHeader );
                            Array.Resize( ref rec.Data,
                                          j
                                        );
                            // The byte count comes from the record's own length field, so vlr.data
                            // must point to at least that many readable bytes.
                            Marshal.Copy( vlr.data,
                                          rec.Data,
                                          0,
                                          (int)( rec.RecordLengthAfterHeader )
                                        );
                        }
                        // Geo keys are parsed only after Data is filled, because parsing reads the
                        // copied bytes.
                        rec.ParseGeoKeys();
                        _fvlr.Add( rec );
                    }
                    catch ( Exception )
                    {
                        object o = rec;
                        RTL.__Global.FreeObject( ref o );
                        rec = (TLAS_VariableLengthRecord)o;
                    }
                }
            }

            return val;
        } // ReadHeader

        /// <summary>
        ///    Set the point index for the next point to read when
        ///    index of a point that has already been read or skipped.
        /// </summary>
        /// <param name="_point">
        ///    Point.
        /// </param>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 SeekPoint(
           Int32 _point
        )
        {
            // The Int32 index is widened to the 64-bit native parameter, so only the first 2^31
            // points can be reached.
            int val = laszip_seek_point( PReader,
                                         _point);
            return val;
        } // SeekPoint

        /// <summary>
        ///    Init point pointer.
        /// </summary>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 InitPointPtr()
        {
            // The point pointer stays valid across reads because the library refills the same
            // buffer; it only needs fetching once per reader.
            PPoint = IntPtr.Zero;

            Int32 val = laszip_get_point_pointer(
                        PReader,
                        ref PPoint
                      );
            return val;
        } // InitPointPtr

        /// <summary>
        ///    Read point.
        /// </summary>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 ReadPoint()
        {
            Int32 val = laszip_read_point( PReader );
            return val;
        } // ReadPoint

        /// <summary>
        ///   Read the next point only inside search area.
        /// </summary>
        /// <returns>
        ///   Status code: 0 = ok; other = error (message can be retrieved
        ///   with laszip_get_error()).
        /// </returns>
        public static Int32 ReadPointInside()
        {
            // Updates the shared IsDone flag, which ReadEof then reports.
            Int32 val = laszip_read_inside_point( PReader,
                                                  ref IsDone);
            return val;
        } // ReadPointInside

        /// <summary>
        ///   Check if input is EOF. Property for is_done value.
        /// </summary>
        /// <returns>
        ///   EOF state.
        /// </returns>
        public static Boolean ReadEof()
        {
            // Only the value 1 counts as done; any other value means reading goes on.
            var val = ( IsDone == 1 );
            return val;
        } // ReadEof

        /// <summary>
        ///    Set the extent to which input should be restricted.
        /// </summary>
        /// <param name="_extent">
        ///    Extent.
        /// </param>
        /// <returns>
        ///    Status code: 0 = ok; other = error (message can be retrieved
        ///    with laszip_get_error()).
        /// </returns>
        public static Int32 SetRectangle(
          DRAROVEL_Extent _extent
        )
        {
            int is_empty = 0;
            // The rectangle is in real-world coordinates, not in the stored integer units.
            int val = laszip_inside_rectangle(
                      PReader,
                      _extent.XMin,
                      _extent.YMin,
                      _extent.XMax,
                      _extent.YMax,
                      ref is_empty
                    );
            // An empty rectangle marks reading as done at once, so ReadEof is true before any
            // inside-point read.
            IsDone = is_empty;
            return val;
        } // SetRectangle

        /// <summary>
        ///    Point pointer.
        /// </summary>
        /// <returns>
        ///    Pointer to point struct.
        /// </returns>
        public static IntPtr GetPointPtr()
        {
            IntPtr val = PPoint;
            return val;
        }

        /// <summary>
        ///    Point index.
        /// </summary>
        /// <returns>Point index</returns>
        public static Int64 GetPointIndex()
        {
            Int64 count = 0;
            // The status from the count call is not acted on; on failure the returned count stays
            // 0.
            check( laszip_get_point_count(
                   PReader,
                   ref count
               ) );
            return count;
        }

        internal static void cpm(
          ref IntPtr _fnc,
          String _name
        )
        {
            // Writes zero to _fnc when the name is not exported; callers must check it before use.
            _fnc = RTL.__Global.GetProcAddress( DLLHandle, _name );
        }

        static T_LASZipLib()
        {
            // The static state starts unloaded, so the first LoadDLL call always tries to load.
            DLLHandle = IntPtr.Zero;
            DLLLoaded = false;
        }
    } //T_LASZipLib

    public static partial class __Global
    {
        /// <summary>
        /// Number of open LAS readers; the LASzip library is released when the last one closes.
        /// </summary>
        internal static int FLASInstanceCount;

        /// <summary>
        /// ARGB colour (opaque) of a LAS point colour. LAS channels are 16-bit; files that write
        /// them 8-bit (no channel above 255) are taken as they are, others are scaled down.
        /// </summary>
        internal static uint convertLASColor(ushort _red, ushort _green, ushort _blue)
        {
            int shift = (_red > 255 || _green > 255 || _blue > 255) ? 8 : 0;
            uint r = (uint)(_red >> shift) & 0xFF;
            uint g = (uint)(_green >> shift) & 0xFF;
            uint b = (uint)(_blue >> shift) & 0xFF;
            return 0xFF000000 | (r << 16) | (g << 8) | b;
        }

        /// <summary>
        /// Text of a zero-terminated ANSI string returned by the LASzip library; empty for none.
        /// </summary>
        internal static string asLASString(IntPtr _ptr)
        {
            if (_ptr == IntPtr.Zero)
                return "";
            return Marshal.PtrToStringAnsi(_ptr) ?? "";
        }

        /// <summary>
        /// Text of a record that holds a zero-terminated UTF-8 string (the WKT records of a LAS
        /// file); the text ends at the first zero byte.
        /// </summary>
        internal static string decodeString(byte[] _bytes)
        {
            if (_bytes == null)
                return "";
            int len = Array.IndexOf(_bytes, (byte)0);
            if (len < 0)
                len = _bytes.Length;
            return System.Text.Encoding.UTF8.GetString(_bytes, 0, len);
        }
    }
}
