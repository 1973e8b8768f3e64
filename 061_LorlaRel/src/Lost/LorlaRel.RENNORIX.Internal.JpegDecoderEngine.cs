// Stand-in: the JPEG decoding engine behind DRAROVEL_JPEGDecoder is lost. The kernel names it only
// through DRAROVEL_JPEGDecoder, to open JPEG images (and JPEG-compressed TIFF); decoding raises
// EGIS_Exception ("format not available"). Settings are kept; nothing is decoded.
namespace LorlaRel.RENNORIX.Internal
{
    using LorlaRel.RTL;

    /// <summary>
    /// JPEG decoding engine; not available here.
    /// </summary>
    internal class JpegDecoderEngine
    {
        /// <summary>
        /// Size of the decoded image.
        /// </summary>
        internal class JpegInfo
        {
            public int ImageWidth;
            public int ImageHeight;
        }

        private static EGIS_Exception notAvailable()
        {
            return new EGIS_Exception( "format not available", "JPEG", 0 );
        }

        public int  Scale = 1;
        public int  Precision = 8;
        public int  MemoryThreshold;
        public bool NativeRequested;
        public DRAROVEL_BaseStream Stream;

        public JpegInfo Info { get { throw notAvailable(); } }

        public void SetJpegInTiff( bool _it ) { }
        public void SetComponentsJpeg( int _componentsJpeg ) { }
        public void SetDecodeMode( int _mode ) { }
        public bool IsInitialized() { return false; }

        public int Initialize( DRAROVEL_LayerDormantMode _mode ) { throw notAvailable(); }
        public int Reinitialize( DRAROVEL_LayerDormantMode _mode ) { throw notAvailable(); }
        public int ColorSpace() { throw notAvailable(); }
        public int DecodeLine( byte[] _buffer, int _bufferIndex, int _line, int _lskip, int _pixels ) { throw notAvailable(); }
        public void LoadDefaultTables( double _quality ) { throw notAvailable(); }

        public void Alive() { }
        public void Dormant() { }
    }
}
