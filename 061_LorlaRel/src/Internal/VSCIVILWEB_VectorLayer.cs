/*
 * Builds a block-chained binary stream and encodes map layer shapes into it. wES is the stream:
 * each block starts with a header that ends at position 8 and holds the code 3, a length value and
 * the number of the next block. When a write does not fit the room the code measures as zWp5 -
 * vWpz, wES takes a block from its CrM allocator, links it from the current header and starts a
 * fresh one; reads follow those links. QEu creates an AEU file with a .map extension and, for each
 * shape given to Nms5, builds a numbered BEl record, lets the shape fill it and passes it to the
 * file. qEw, bEv and fE0 fill records for points, labels and multipoints; bEv and fE0 also put
 * their variable data into the file's wES stream and keep its offset and length in the record.
 */
namespace Internal {
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    /// <summary>
    /// Adds block linking on top of kEn and keeps coordinate bounds of the points written through
    /// QW7V.
    /// </summary>
    internal class wES : kEn {
        /// <summary>
        /// Starts at 1 and grows by one each time Vmsa starts a new block or QmsA follows a link.
        /// </summary>
        internal int vW7e;
        /// <summary>
        /// Block allocator; while it is null, Vmsa never switches blocks.
        /// </summary>
        internal CrM BW7X;
        /// <summary>
        /// Number of the next block in the chain, 0 when there is none; RmsT writes it into the
        /// header and Kms4 reads it back.
        /// </summary>
        internal int SW73;
        internal int aW7K;
        /// <summary>
        /// Origin subtracted from each point that QW7V writes in relative mode.
        /// </summary>
        internal System.Drawing.Point CW70;
        /// <summary>
        /// nW76, PW7l, NW7T and FW79 are the least X, least Y, greatest X and greatest Y since the
        /// last jW7g call.
        /// </summary>
        internal int nW76;
        internal int PW7l;
        internal int NW7T;
        internal int FW79;
        /// <summary>
        /// yW7M, cW7s, FW7H and vW7p track the same extremes, but only Xmsq and the constructor
        /// reset them.
        /// </summary>
        internal int yW7M;
        internal int cW7s;
        internal int FW7H;
        internal int vW7p;
        /// <summary>
        /// Length value read from the header by Kms4; the block's data ends at fW77 + 8.
        /// </summary>
        internal int fW77;
        /// <summary>
        /// Running total of the counts that Vmsa adds once past the header; aW7K holds the same
        /// total since the last jW7g.
        /// </summary>
        internal int YW7x;
        /// <summary>
        /// The ±1000000000 starting bounds let the first point that QW7V sees become both the least
        /// and the greatest value.
        /// </summary>
        public wES(YE1 accessMode, bool hardBlockSize) : base(accessMode, true) {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            CW70.X = 0;
            CW70.Y = 0;
            SW73 = 0;
            fW77 = 0;
            vW7e = 1;
            BW7X = null;
            YW7x = 0;
            aW7K = 0;
            nW76 = 1000000000;
            yW7M = 1000000000;
            PW7l = 1000000000;
            cW7s = 1000000000;
            NW7T = -1000000000;
            FW7H = -1000000000;
            FW79 = -1000000000;
            vW7p = -1000000000;
        }
        public void SW7N(CrM allocator) {
            BW7X = allocator;
        }
        /// <summary>
        /// Sets the link that the next RmsT call writes into the header.
        /// </summary>
        public void SW7A(int block) {
            SW73 = block;
        }
        /// <summary>
        /// Resets only the per-shape byte count and the first set of bounds, so the block-level set
        /// keeps growing; bEv and fE0 call this before writing a shape's data.
        /// </summary>
        public void jW7g() {
            aW7K = 0;
            nW76 = 1000000000;
            PW7l = 1000000000;
            NW7T = -1000000000;
            FW79 = -1000000000;
        }
        public void IW7b(System.Drawing.Point origin) {
            CW70 = origin;
        }
        /// <summary>
        /// With CW70 = (1000, 2000) in relative mode, point (1010, 1995) is written as 10 and -5,
        /// and both sets of bounds take the absolute point.
        /// </summary>
        public void QW7V(System.Drawing.Point point, bool relative) {
            if (!relative) {
                // Absolute mode passes X and Y to aWpS without any cast.
                aWpS(point.X);
                aWpS(point.Y);
            } else {
                // The cast to short wraps any offset outside -32768..32767, so relative points
                // must lie close to CW70.
                NWpf(((short)(point.X - CW70.X)));
                NWpf(((short)(point.Y - CW70.Y)));
            }
            if (point.X < yW7M) {
                yW7M = point.X;
            }
            if (point.X > FW7H) {
                FW7H = point.X;
            }
            if (point.Y < cW7s) {
                cW7s = point.Y;
            }
            if (point.Y > vW7p) {
                vW7p = point.Y;
            }
            if (point.X < nW76) {
                nW76 = point.X;
            }
            if (point.X > NW7T) {
                NW7T = point.X;
            }
            if (point.Y < PW7l) {
                PW7l = point.Y;
            }
            if (point.Y > FW79) {
                FW79 = point.Y;
            }
        }
        /// <summary>
        /// For each item, writes PWx7 (as a full value when wide, otherwise cut to short), VWxx as
        /// a short, the two corners of GWxy through QW7V, then OWxk.
        /// </summary>
        public void hW7Q(bool wide, int count, fE3[] items, bool relative) {
            int index;
            int last = count-1;
            index = 0;
            // With count 0 or less, last is below index and nothing is written; otherwise the
            // do-while runs for indices 0 to count - 1.
            if (index <= last) {
                last++;
                do {
                    if (wide) {
                        aWpS(items[index].PWx7);
                    } else {
                        NWpf(((short)(items[index].PWx7)));
                    }
                    NWpf(((short)(items[index].VWxx)));
                    QW7V(LorlaRel.RTL.__Global.Point(items[index].GWxy.rW7a, items[index].GWxy.QW7D), relative);
                    QW7V(LorlaRel.RTL.__Global.Point(items[index].GWxy.vW7F, items[index].GWxy.kW7r), relative);
                    aWpS(items[index].OWxk);
                    index++;
                } while (index != last);
            }
        }
        /// <summary>
        /// Moves to another block before a write when needed, then counts the bytes and passes the
        /// write to the base stream.
        /// </summary>
        public override void Vmsa(int count, byte[] data) {
            // Switches only when an allocator is set, the write is larger than zWp5 - vWpz, and it
            // is no larger than zWp5 - 8, so a write too big for any block stays where it is.
            if (BW7X != null && zWp5 - vWpz < count && count <= zWp5 - 8) {
                // When a next block is already linked, the current header is written and the
                // stream moves to that block with oWpm.
                if (SW73 != 0) {
                    RmsT();
                    oWpm(sW7t, SW73, zWp5);
                } else {
                    // SW7A comes before RmsT so the header being closed records the new block's
                    // number; Xmsq then starts the new block and clears SW73 for it.
                    int block = BW7X.lWyo();
                    SW7A(block);
                    RmsT();
                    Xmsq(sW7t, zWp5, block);
                    vW7e ++;
                }
            }
            // Bytes written while vWpz is below 8 fall within the header and are not counted.
            if (vWpz >= 8) {
                YW7x += count;
                aW7K += count;
            }
            base.Vmsa(count, data);
        }
        /// <summary>
        /// Starts a block through the base, clears the link, the header length and the block-level
        /// bounds, and writes a header of 3, 0 and link 0 that RmsT overwrites later; the result is
        /// always 0.
        /// </summary>
        public override int Xmsq(LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream stream, int size, int block) {
            base.Xmsq(stream, size, block);
            SW73 = 0;
            fW77 = 0;
            yW7M = 1000000000;
            cW7s = 1000000000;
            FW7H = -1000000000;
            vW7p = -1000000000;
            NWpr(0);
            NWpf(3);
            NWpf(0);
            aWpS(0);
            int result = 0;
            return result;
        }
        public override void RmsT() {
            // With no QWpL there is nothing to write a header into.
            if (QWpL == null) {
                return;
            }
            NWpr(0);
            NWpf(3);
            // VWpv - 8 is the length value that Kms4 reads back as fW77, from which it rebuilds
            // VWpv as fW77 + 8.
            NWpf(((short)(VWpv - 8)));
            aWpS(SW73);
            base.RmsT();
        }
        /// <summary>
        /// After the base opens the block, reads the header from position 2 (length, then link),
        /// sets VWpv from it and moves past the header to position 8.
        /// </summary>
        public override void Kms4(byte[] buffer, int size, int block, bool hardBlockSize, LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream stream, int position) {
            base.Kms4(buffer, size, block, hardBlockSize, stream, position);
            NWpr(2);
            fW77 = sWpc();
            SW73 = dWp4();
            VWpv = fW77 + 8;
            NWpr(8);
        }
        public override void QmsA(int count, int offset, ref byte[] buffer) {
            // Once the read position has reached the block's data end (fW77 + 8) and a link
            // exists, the stream jumps to the linked block and skips its header.
            if (!(QWpL != null && !(vWpz < fW77+8)) ? false : SW73 > 0) {
                BWpB(SW73, true, false);
                NWpr(8);
                vW7e ++;
            }
            // A read that crosses the data end is split; with fW77 = 100, vWpz = 90 and count =
            // 30, head is 18, and the remaining 12 bytes are read by the recursive call after the
            // jump.
            if (!(QWpL != null && vWpz < fW77+8 && vWpz + count > fW77+8) ? false : SW73 > 0) {
                int head = fW77+8-vWpz;
                base.QmsA(head, offset, ref buffer);
                QmsA(count-head, offset+head, ref buffer);
                return;
            }
            base.QmsA(count, offset, ref buffer);
        }
        /// <summary>
        /// Returns 3, the value that RmsT and Xmsq write first in every header.
        /// </summary>
        public override int Kms2() {
            return 3;
        }
        public override kEn.MetaClass GetMetaClass() {
            return wES.MetaClass.Instance;
        }
        public class MetaClass : kEn.MetaClass {
            public static readonly MetaClass Instance;
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
            }
            static MetaClass () {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
                Instance = new MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(wES);
            }
            public override object @new(YE1 _eAccessMode, bool _bHardBlockSize) {
                return new wES(_eAccessMode, _bHardBlockSize);
            }
        }
    }
    /// <summary>
    /// Layer writer that sends each shape to an AEU file as a numbered record.
    /// </summary>
    internal class QEu : Jrh {
        internal LorlaRel.RENNORIX.DRAROVEL_LayerVector JW7h;
        internal string CW7G;
        /// <summary>
        /// Starts at 300 and is raised in Close to at least the file's QWpK value.
        /// </summary>
        internal int YW7o;
        internal AEU BW7R;
        /// <summary>
        /// Number of the last record, 0 before any shape is added; GW78 holds the number given to
        /// the current record.
        /// </summary>
        internal int KW7n;
        internal int GW78;
        /// <summary>
        /// Returns the AEU file's path with its extension replaced by .dat.
        /// </summary>
        protected internal string QW7y() {
            string result = LorlaRel.RENNORIX.__Global.GetPathNoExt(BW7R.lWp0) + ".dat";
            return result;
        }
        protected internal string wW7k() {
            string result = BW7R.lWp0;
            return result;
        }
        protected internal string oW7q() {
            string result = BW7R.AWpl.NWk2;
            return result;
        }
        /// <summary>
        /// Frees the AEU file before the base is destroyed.
        /// </summary>
        protected internal override void doDestroy() {
            object file = BW7R;
            LorlaRel.RTL.__Global.FreeObject(ref file);
            BW7R = ((AEU)(file));
            base.doDestroy();
        }
        public QEu() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            CW7G = "";
            YW7o = 300;
            BW7R = null;
            KWkm = null;
            KW7n = 0;
        }
        /// <summary>
        /// Resets the counters and creates a new AEU file at path with its extension replaced by
        /// .map; the result is always 0.
        /// </summary>
        public override int OpenEx(string path) {
            YW7o = 300;
            KW7n = 0;
            KW7n = 0;
            BW7R = new AEU(LorlaRel.RENNORIX.__Global.GetPathNoExt(path) + ".map", this, LorlaRel.RENNORIX.DRAROVEL_StreamMode.Create, null ,null);
            int result = 0;
            return result;
        }
        public override void Close() {
            if (BW7R != null) {
                // QWpK is read here because BW7R is freed a few lines below.
                YW7o = LorlaRel.RTL.__Global.Max(YW7o, BW7R.QWpK);
            }
            object item;
            if (BW7R != null) {
                // hWpi runs on the file before it is freed.
                BW7R.hWpi();
                item = BW7R;
                LorlaRel.RTL.__Global.FreeObject(ref item);
                BW7R = ((AEU)(item));
            }
            item = KWkm;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            KWkm = ((hEY)(item));
            item = CW7G;
            LorlaRel.RTL.__Global.FreeObject(ref item);
            CW7G = ((string)(item));
        }
        public override void fms0(ref LorlaRel.RENNORIX.DRAROVEL_Extent extent) {
            // The file supplies the extent only while no record has been added.
            if (this.BW7R != null && this.KW7n < 1) {
                this.BW7R.jWH2(ref extent);
            }
        }
        /// <summary>
        /// Numbers the shape, builds its record, and lets the shape and the file write it.
        /// </summary>
        public override void Nms5(hEY shape) {
            base.Nms5(shape);
            // The first call sets the number to 1; later calls add 1, giving 1, 2, 3 and so on.
            if (KW7n < 1) {
                KW7n = 1;
                GW78 = KW7n;
            } else {
                KW7n ++;
                GW78 = KW7n;
            }
            // Validate runs first; its result, cut to a byte, is the kind given to the new record.
            BEl record = BEl.MetaClass.Instance.NewObj(((byte)(shape.Validate(BW7R))), GW78);
            try {
                // When both the record's IWpa and the shape's IW72 are 0 nothing is written, but
                // the finally block still frees the record.
                if (record.IWpa == 0 && shape.IW72() == 0) {
                    return;
                }
                if (record.IWpa != 0) {
                    record.EWpF = shape.qW7U;
                }
                // TWH5 comes before the shape writes and mWHv after it.
                if (BW7R != null) {
                    BW7R.TWH5(record);
                    shape.Write(BW7R, record);
                    BW7R.mWHv(record);
                }
            } finally {
                object item = record;
                LorlaRel.RTL.__Global.FreeObject(ref item);
                record = ((BEl)(item));
            }
        }
        public string kW7w() {
            return wW7k();
        }
        public string KW7u() {
            return oW7q();
        }
        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass() {
            return QEu.MetaClass.Instance;
        }
        public class MetaClass : Jrh.MetaClass {
            public static readonly MetaClass Instance;
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
            }
            static MetaClass () {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
                Instance = new MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(QEu);
            }
            public override object @new() {
                return new QEu();
            }
        }
    }
    /// <summary>
    /// Point shape: stores one converted point and a rectangle of zero size.
    /// </summary>
    internal class qEw : hEY {
        public qEw() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            XW75 = 1;
        }
        public override void Write(AEU file, BEl record) {
            System.Drawing.Point position;
            LorlaRel.RENNORIX.DRAROVEL_ShapePoint shape;
            LorlaRel.RENNORIX.DRAROVEL_Point point;
            hrT pointRecord;
            point = default(LorlaRel.RENNORIX.DRAROVEL_Point);
            // A shape that is not a DRAROVEL_ShapePoint leaves the default point, which is then
            // converted.
            shape = XW7z as LorlaRel.RENNORIX.DRAROVEL_ShapePoint;
            if (shape != null) {
                point = shape.GetPoint(0, 0);
            }
            position = file.gWpd(point, false);
            pointRecord = record as hrT;
            pointRecord.gWqd = position;
            // The bounds use the point for both corners.
            pointRecord.BWpo(LorlaRel.RENNORIX.__Global.zWw(position.X, position.Y, position.X, position.Y));
            uWxN = file.oWpA(hWxA);
            pointRecord.eWqi = ((byte)(uWxN));
        }
        /// <summary>
        /// Returns 2 for a point shape and 0 for any other, after jmsC updates the extent.
        /// </summary>
        public override int Validate(AEU file) {
            if (XW7z.ShapeType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point) {
                rW7L = 2;
            } else {
                rW7L = 0;
            }
            jmsC(file);
            int result = rW7L;
            return result;
        }
        public override hEY.MetaClass GetMetaClass() {
            return qEw.MetaClass.Instance;
        }
        public class MetaClass : hEY.MetaClass {
            public static readonly MetaClass Instance;
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
            }
            static MetaClass () {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
                Instance = new MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(qEw);
            }
            public override object @new() {
                return new qEw();
            }
        }
    }
    /// <summary>
    /// Label shape: text, rotation, size and colours, with an extent that encloses the rotated text
    /// rectangle.
    /// </summary>
    internal class bEv : hEY {
        /// <summary>
        /// ANSI bytes of the label text, set by hWxQ.
        /// </summary>
        protected byte[] EWxe;
        /// <summary>
        /// uWxX is the angle in degrees, fWx3 the height and oWxK the width, where 0 lets jmsC work
        /// the width out from the text.
        /// </summary>
        protected double uWxX;
        protected double fWx3;
        protected double oWxK;
        /// <summary>
        /// Label centre, cached by nWxV once fWx6 is set.
        /// </summary>
        protected LorlaRel.RENNORIX.DRAROVEL_Point MWx0;
        protected bool fWx6;
        protected LorlaRel.RENNORIX.DRAROVEL_Color IWxl;
        protected LorlaRel.RENNORIX.DRAROVEL_Color HWxT;
        /// <summary>
        /// Flag bits set by hWxQ, written to the record as EWqX.
        /// </summary>
        protected short gWx9;
        protected short SWxM;
        public bEv() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            EWxe = null;
            uWxX = 0;
            fWx3 = 0;
            MWx0 = LorlaRel.RENNORIX.__Global.GisPoint(0, 0);
            fWx6 = false;
            IWxl = LorlaRel.RENNORIX.DRAROVEL_Color.Black;
            HWxT = LorlaRel.RENNORIX.DRAROVEL_Color.White;
            gWx9 = 0;
            SWxM = 0;
            oWxK = 0;
            XW75 = 4;
        }
        /// <summary>
        /// Writes the text into the stream and fills the label record with its offset, length,
        /// style, colours, converted bounds, centre and height.
        /// </summary>
        public override void Write(AEU file, BEl record) {
            int offset;
            AEZ bounds;
            wES stream = file.uWpw;
            stream.jW7g();
            // The offset is taken before the text is written, so it points at the start of the
            // text.
            offset = stream.JWpZ();
            int length;
            byte[] text = EWxe;
            if (text != null) {
                length = text.Length;
            } else {
                length = 0;
            }
            if (length > 0) {
                stream.Vmsa(length, EWxe);
            } else {
                // With no text the record gets offset 0 and length 0.
                offset = 0;
            }
            wrA labelRecord = record as wrA;
            labelRecord.qWkO = offset;
            labelRecord.pWkz = (uint)length;
            labelRecord.EWqX = gWx9;
            // The angle is stored in tenths of a degree, so 30.5 becomes 305.
            labelRecord.qWq3 = ((int)(LorlaRel.RTL.__Global.RoundS(uWxX * 10)));
            labelRecord.JWqK = SWxM;
            labelRecord.mWq0 = IWxl.R;
            labelRecord.gWq6 = IWxl.G;
            labelRecord.zWql = IWxl.B;
            labelRecord.OWqT = HWxT.R;
            labelRecord.dWq9 = HWxT.G;
            labelRecord.aWqM = HWxT.B;
            // Recomputes fW7v without a file, since the bounds below are converted here.
            jmsC(((AEU)(null)));
            LorlaRel.RENNORIX.DRAROVEL_Extent extent = fW7v;
            System.Drawing.Point corner = file.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(extent.XMin, extent.YMin), false);
            bounds.rW7a = corner.X;
            bounds.QW7D = corner.Y;
            corner = file.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(extent.XMax, extent.YMax), false);
            bounds.vW7F = corner.X;
            bounds.kW7r = corner.Y;
            // The return value is not used; the call fills MWx0 when it is not yet cached, which
            // the next line reads.
            nWxV();
            corner = file.gWpd(MWx0, false);
            labelRecord.uWqs = corner.X;
            labelRecord.LWqH = corner.Y;
            // The height goes through aWpe as the vector (0, height), and its Y is kept.
            labelRecord.uWqp = file.aWpe(LorlaRel.RENNORIX.__Global.GisPoint(0, fWx3)).Y;
            uWxg = file.oWpg(TWxb);
            labelRecord.qWq7 = ((byte)(uWxg));
            labelRecord.BWpo(bounds);
            aWxd = file.qWpW(nWxi);
            labelRecord.KWqx = ((byte)(aWxd));
        }
        /// <summary>
        /// Returns 17 for a point shape and 0 otherwise, after updating the extent.
        /// </summary>
        public override int Validate(AEU file) {
            if (XW7z.ShapeType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point) {
                rW7L = 17;
            } else {
                rW7L = 0;
            }
            jmsC(file);
            int result = rW7L;
            return result;
        }
        /// <summary>
        /// Works out the centre of fW7v once; later calls return the cached value even if the angle
        /// or text has changed since.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_Point nWxV() {
            LorlaRel.RENNORIX.DRAROVEL_Extent extent;
            if (!fWx6) {
                jmsC(((AEU)(null)));
                extent = fW7v;
                MWx0.X = (extent.XMin + extent.XMax)/2;
                MWx0.Y = (extent.YMin + extent.YMax)/2;
                fWx6 = true;
            }
            LorlaRel.RENNORIX.DRAROVEL_Point result = MWx0;
            return result;
        }
        /// <summary>
        /// Stores the label's drawing settings, sets the alignment bits, takes the text from shape
        /// and refreshes the extent.
        /// </summary>
        public void hWxQ(double angle, double height, double width, LorlaRel.RENNORIX.DRAROVEL_Color color, LorlaRel.RENNORIX.DRAROVEL_Color backColor, int alignment, int verticalAlignment, int style, LorlaRel.RENNORIX.DRAROVEL_Shape shape) {
            uWxX = angle;
            fWx3 = height;
            oWxK = width;
            IWxl = color;
            HWxT = backColor;
            // Bits 512 and 1024 are cleared by this mask, and then alignment 1 or 2 sets one of
            // them. The two masks that follow clear bits 2048 to 16384.
            gWx9 = ((short)(gWx9 & ~1536));
            if (alignment == 1) {
                gWx9 = ((short)(gWx9 | 512));
            } else if (alignment == 2) {
                gWx9 = ((short)(gWx9 | 1024));
            }
            gWx9 = ((short)(gWx9 & ~6144));
            gWx9 = ((short)(gWx9 & ~24576));
            // The text comes from the shape passed in, while the extent is based on the point of
            // XW7z.
            EWxe = LorlaRel.RTL.__Global.ConvertAnsiString(shape.GetLabel());
            jmsC(((AEU)(null)));
        }
        /// <summary>
        /// Builds the extent of the text rectangle after rotating it about the shape's first point,
        /// and converts it to the integer rectangle qW7U when a file is given.
        /// </summary>
        public override void jmsC(AEU file) {
            double sin, cos, originX, originY, x, y;
            sin = 0;
            cos = 0;
            double[] cornersX = new double[4];
            double[] cornersY = new double[4];
            {
                LorlaRel.RENNORIX.DRAROVEL_Point origin = XW7z.GetPoint(0, 0);
                originX = origin.X;
                originY = origin.Y;
            }
            // The angle in degrees is turned into radians before SinCos.
            LorlaRel.RTL.__Global.SinCos(uWxX*3.141592653589793/180, ref sin, ref cos);
            // A missing width is estimated as 0.6 × height × text length; 5 bytes at height 2
            // gives 6, and that value stays for later calls.
            if (oWxK == 0) {
                int length;
                if (EWxe != null) {
                    length = EWxe.Length;
                } else {
                    length = 0;
                }
                if (length > 0) {
                    oWxK = 0.6*fWx3*EWxe.Length;
                }
            }
            // The four corners in order: origin, origin + width, origin + width and height, origin
            // + height.
            cornersX[0] = originX;
            cornersY[0] = originY;
            cornersX[1] = originX + oWxK;
            cornersY[1] = originY;
            cornersX[2] = originX + oWxK;
            cornersY[2] = originY + fWx3;
            cornersX[3] = originX;
            cornersY[3] = originY + fWx3;
            // The extent starts at the origin alone, so the loop below only makes it larger.
            AW7S(LorlaRel.RENNORIX.__Global.GisExtent(originX, originY, originX, originY));
            int index;
            int last = 3;
            index = 0;
            if (index <= last) {
                last++;
                do {
                    // Rotates each corner about the origin; at 90° with width 10 and height 2
                    // about (0,0), corner (10,2) goes to (-2,10), giving extent X -2..0 and Y
                    // 0..10.
                    x = originX + (cornersX[index] - originX)*cos - (cornersY[index] - originY)*sin;
                    y = originY + (cornersX[index] - originX)*sin + (cornersY[index] - originY)*cos;
                    if (x < fW7v.XMin) {
                        fW7v.XMin = x;
                    }
                    if (x > fW7v.XMax) {
                        fW7v.XMax = x;
                    }
                    if (y < fW7v.YMin) {
                        fW7v.YMin = y;
                    }
                    if (y > fW7v.YMax) {
                        fW7v.YMax = y;
                    }
                    index++;
                } while (index != last);
            }
            // Without a file only the floating-point extent fW7v changes.
            if (file != null) {
                System.Drawing.Point corner = file.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(fW7v.XMin, fW7v.YMin), false);
                qW7U.rW7a = corner.X;
                qW7U.QW7D = corner.Y;
                corner = file.gWpd(LorlaRel.RENNORIX.__Global.GisPoint(fW7v.XMax, fW7v.YMax), false);
                qW7U.vW7F = corner.X;
                qW7U.kW7r = corner.Y;
            }
        }
        public override hEY.MetaClass GetMetaClass() {
            return bEv.MetaClass.Instance;
        }
        public class MetaClass : hEY.MetaClass {
            public static readonly MetaClass Instance;
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
            }
            static MetaClass () {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
                Instance = new MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(bEv);
            }
            public override object @new() {
                return new bEv();
            }
        }
    }
    /// <summary>
    /// Multipoint shape: writes every point into the stream and keeps the first point as an anchor.
    /// </summary>
    internal class fE0 : hEY {
        /// <summary>
        /// X4jVwHcySt is set once XDtVl7uJmw holds the first point seen by cWxs.
        /// </summary>
        private bool X4jVwHcySt;
        private LorlaRel.RENNORIX.DRAROVEL_Point XDtVl7uJmw;
        public fE0() {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
            mbd.rbKt();
            X4jVwHcySt = false;
            XW75 = 10;
        }
        /// <summary>
        /// Writes the points in absolute or relative form, then fills the record with count,
        /// offset, byte length, bounds, anchor and symbol byte.
        /// </summary>
        public override void Write(AEU file, BEl record) {
            System.Drawing.Point position, anchor;
            Mr8 multiPointRecord;
            LorlaRel.RENNORIX.DRAROVEL_ShapeMultiPoint shape;
            wES stream;
            bool relative;
            int index;
            LorlaRel.RENNORIX.DRAROVEL_Point point, anchorPoint;
            anchor = default(System.Drawing.Point);
            anchorPoint = default(LorlaRel.RENNORIX.DRAROVEL_Point);
            multiPointRecord = record as Mr8;
            shape = XW7z as LorlaRel.RENNORIX.DRAROVEL_ShapeMultiPoint;
            multiPointRecord.LWqy = shape.GetNumPoints();
            // The record chooses absolute or relative coordinates, and the stream origin is set to
            // yW7O for the relative case.
            relative = record.sWpn();
            stream = file.uWpw;
            stream.jW7g();
            multiPointRecord.qWkO = stream.JWpZ();
            stream.IW7b(yW7O);
            int last = multiPointRecord.LWqy-1;
            index = 0;
            if (index <= last) {
                last++;
                do {
                    point = shape.GetPoint(0, index);
                    position = file.gWpd(point, false);
                    if (index == 0) {
                        multiPointRecord.SWqw = position.X;
                        multiPointRecord.wWqE = position.Y;
                    }
                    stream.QW7V(position, relative);
                    index++;
                } while (index != last);
            }
            multiPointRecord.rWqk = yW7O;
            // aW7K holds the bytes counted since jW7g was called above, so it covers this shape's
            // data only.
            multiPointRecord.pWkz = (uint)stream.aW7K;
            multiPointRecord.BWpo(qW7U);
            // With no anchor, anchor stays the default point and the record gets (0, 0).
            if (cWxs(ref anchorPoint) != -1) {
                anchor = file.gWpd(anchorPoint, false);
            }
            multiPointRecord.SWqw = anchor.X;
            multiPointRecord.wWqE = anchor.Y;
            uWxN = file.oWpA(hWxA);
            multiPointRecord.PWqq = ((byte)(uWxN));
        }
        /// <summary>
        /// Returns 53 for a multipoint shape and 0 otherwise, after tW74 runs.
        /// </summary>
        public override int Validate(AEU file) {
            if (XW7z.ShapeType == LorlaRel.RENNORIX.DRAROVEL_ShapeType.MultiPoint) {
                rW7L = 53;
            } else {
                rW7L = 0;
            }
            tW74(file);
            int result = rW7L;
            return result;
        }
        /// <summary>
        /// Caches the first point the first time the shape has any point; returns -1 while nothing
        /// is cached, otherwise 0 with anchor set to the cached point.
        /// </summary>
        public int cWxs(ref LorlaRel.RENNORIX.DRAROVEL_Point anchor) {
            int count;
            LorlaRel.RENNORIX.DRAROVEL_Point first;
            first = default(LorlaRel.RENNORIX.DRAROVEL_Point);
            if (XW7z != null) {
                count = XW7z.GetNumPoints();
                first = XW7z.GetPoint(0, 0);
            } else {
                count = 0;
            }
            if (X4jVwHcySt == false && count > 0) {
                XDtVl7uJmw = first;
                X4jVwHcySt = true;
            }
            if (X4jVwHcySt == false) {
                int missing;
                missing = -1;
                return missing;
            }
            anchor = XDtVl7uJmw;
            int result = 0;
            return result;
        }
        public override hEY.MetaClass GetMetaClass() {
            return fE0.MetaClass.Instance;
        }
        public class MetaClass : hEY.MetaClass {
            public static readonly MetaClass Instance;
            protected internal MetaClass() {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
            }
            static MetaClass () {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
                mbd.rbKt();
                Instance = new MetaClass();
            }
            public override System.Type ActualType() {
                return typeof(fE0);
            }
            public override object @new() {
                return new fE0();
            }
        }
    }
}
