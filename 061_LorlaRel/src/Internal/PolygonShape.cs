/*
 * Defines PolygonShape, a tDb that reads a point list and its surrounding values from a Cly stream
 * in zKLn. The read follows TpDL, then fixed fields and fields chosen by cTz or lcb on _rr, then
 * apD6, two zpMG links and BpM4 for the result. sourceStream is passed only to TpDL, and the copy
 * s is released in a finally block.
 */
namespace Internal
{
    using System;
    using LorlaRel.RTL;

    internal class PolygonShape :
        tDb
    {
        #region Public

        public string Label;

        public int DisplayMode;

        public int Reserved;

        public int FormatVersion;

        public int LineMode;

        public int Options;

        public double StartWidth;

        public double EndWidth;

        public int PointCount;

        public int Index;

        public uint LinkId;

        public Hl1 Scale;

        public Hl1 Origin;

        public Hl1 Normal;

        public Hl1 Offset;

        public Ulj NextLink;

        public Ulj LinkEntry;

        public LorlaRel.RTL.TList<Hl1> Points;

        #endregion Public

        #region .ctor

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public PolygonShape(

        ) :
            base(
         )
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();

            // StartWidth and EndWidth have no default here and stay 0 when lcb(_rr, Vl0.Version8)
            // is false during reading.
            JpDn = CDD.Polygon;
            FormatVersion  = 3;
            Options = 0;
            PointCount = 0;
            Reserved = 0;
            DisplayMode = 1;
            Scale.spjl = 0;
            Scale.Jpjk = 0;
            Scale.SpjZ = 1;
            Points = new LorlaRel.RTL.TList<Hl1>();
        } // PolygonShape

        #endregion .ctor  
        
        #region Overrides

        /// <summary>
        /// Internal rapresentation of a byte-stream shape.
        /// Set propeties in internal instance.
        /// </summary>
        /// <param name="_rr"> reader. </param>
        /// <param name="_stream"> stream. </param>
        /// <param name="_box"> box. </param>
        internal override bool zKLn(
             Vl0                     _rr,
             Cly               _stream,
             uint                    _box = 0
         )
        {
            // clone the stream first not to move the original		
            Cly s = new Cly(_stream);
            try
            {
                bool readResult;
                Cly sourceStream= _stream;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version6)) sourceStream = s;
                readResult = TpDL(
                   _rr, _stream, sourceStream, _box
                );
                if (!readResult) return false;

                _stream.dpMq();
                _stream.IpM1();
                _stream.IpM1();
                // PointCount sets how many UpMP points follow; 0 or a negative value adds none,
                // and points are appended to Points without clearing it.
                PointCount = _stream.qpMO();
                for ( int n = 0; n <= PointCount - 1; n++ )
                {
                   Hl1 tmp;
                   tmp = _stream.UpMP();
                   Points.Add(tmp);
                }

                Hl1 ff = _stream.UpMP();
                // Scale is read under the same cTz(_rr, Vl0.Version4) result that governs the five
                // bytes below.
                Scale = _stream.xpMl(LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4));

                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version4))
                {
                   _stream.dpMq();
                   _stream.dpMq();
                   _stream.dpMq();
                   _stream.dpMq();
                   _stream.dpMq();
                }

                Origin = _stream.UpMP();
                Normal = _stream.UpMP();

                Hl1 cc;
                if (LorlaRel.RENNORIX.__Global.cTz(_rr, Vl0.Version3))
                   cc = _stream.UpMP();

                if (LorlaRel.RENNORIX.__Global.lcb(_rr, Vl0.Version5))
                   _stream.XpMR();

                if ( LorlaRel.RENNORIX.__Global.lcb( _rr, Vl0.Version8 ) )
                {
                    StartWidth = _stream.XpMR();
                    EndWidth = _stream.XpMR();
                }

                LineMode = _stream.dpMq();
                // DisplayMode's constructor default of 1 is replaced by this byte on every read
                // that gets this far.
                DisplayMode = _stream.dpMq();

                // The tail holds eight values when lcb(_rr, Vl0.Version5) holds and three
                // otherwise; none of them is assigned to a field.
                if (LorlaRel.RENNORIX.__Global.lcb(_rr, Vl0.Version5))
                {
                   _stream.IpM1();
                   _stream.XpMR();
                   _stream.dpMq();
                   _stream.dpMq();

                   _stream.IpM1();
                   _stream.IpM1();
                   _stream.dpMq();
                   _stream.dpMq();
                }
                else
                {
                   _stream.IpM1();
                   _stream.dpMq();
                   _stream.dpMq();
                }

                apD6( _rr, _stream );

                LinkEntry = _stream.zpMG();
                // LinkId is the first link's Cpja cast to uint; NextLink is the second link read.
                LinkId = (uint)LinkEntry.Cpja;
                NextLink = _stream.zpMG();

                return _stream.BpM4();
            }
            finally
            {
                object obj = s;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        } // zKLn

        #endregion Overrides
    }
} // end namespace Internal
