/*
 * Copies a tree of records out of unmanaged memory into managed objects, starting from pTG.stYi.
 * stYi gets a header pointer from tTM.VtSJ and builds a zTW from it. zTW in turn builds the root
 * zTH symbol node, lTR layers, WT9 property sets of TTm entries, QTO rows and lT6 records, each
 * from a count and pointer pair in the record that wtcm reads at its handle. Every reader derives
 * from rTk, whose helpers test pointers against zero, decode sized UTF-8 buffers and copy arrays
 * of fixed-size values. Constructors copy everything at once and none stores the pointer, so stSm
 * is called only after the zTW is complete; classes that own lists or nested objects release them
 * in doDestroy.
 */
namespace Internal {
    using LorlaRel.RTL;
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Sequential layout makes the marshaller place the fields in declaration order. TTm reads one
    /// of these per property: the name buffer, width and height form its key, the type code picks
    /// its kind, and the length and pointer give its data bytes.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    [CLSCompliantAttribute(false)]
    internal struct sTL {
        
        /// <summary>
        ///PROPERTY_NAME.
        ///</summary>
        internal BTc stc3;

        /// <summary>
        ///PROPERTY_WIDTH.
        ///</summary>
        internal uint utcK;

        /// <summary>
        ///PROPERTY_HEIGHT.
        ///</summary>
        internal uint Atc0;

        /// <summary>
        ///PROPERTY_DATA_LENGTH.
        ///</summary>
        internal uint Mtc6;

        /// <summary>
        ///PROPERTY_DATA_TYPE.
        ///</summary>
        internal uint dtcl;

        /// <summary>
        ///PROPERTY_DATA.
        ///</summary>
        internal global::System.IntPtr ktcT;
        
        /// <summary>
        /// Only the name buffer is set explicitly; the numeric fields and the data pointer keep
        /// their zero defaults.
        /// </summary>
        public sTL(
                ) {
            stc3 = new BTc();
        }
    }
    
    /// <summary>
    /// Record behind each QTO. A zero height marks the embedded form, where width is a byte count;
    /// otherwise width times height times four gives the element count. The two byte arrays are
    /// stored inline in the record through ByValArray with fixed SizeConst lengths.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    [CLSCompliantAttribute(false)]
    internal struct ITN {
        
        /// <summary>
        ///PROPERTY_WIDTH.
        ///</summary>
        internal uint ytcp;

        /// <summary>
        ///PROPERTY_HEIGHT.
        ///</summary>
        internal uint Itc7;

        /// <summary>
        /// The first three bytes of this inline array are decoded as ASCII into QTO.DtI4.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst=3)]
        internal byte[] wtcx;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst=7)]
        internal byte[] utcy;

        /// <summary>
        ///PROPERTY_DATA.
        ///</summary>
        internal global::System.IntPtr Mtck;

        /// <summary>
        /// Name buffer, decoded with Btc1 into QTO.htIf.
        /// </summary>
        internal BTc Otcq;
        
        /// <summary>
        /// Allocates both inline arrays and the name buffer, so a value made with this constructor
        /// has no null array fields.
        /// </summary>
        public ITN(
                ) {
            wtcx = new byte[4];
            utcy = new byte[8];
            Otcq = new BTc();
        }
    }
    
    /// <summary>
    /// Record behind each lT6. lT6 copies the name, the layer id, the three yTa values, the three
    /// jTq values and Stcr; the five float fields are read with the record but not kept.
    /// </summary>
    [StructLayoutAttribute(LayoutKind.Sequential)]
    [CLSCompliantAttribute(false)]
    internal struct dTe {
        
        /// <summary>
        ///PROPERTY_NAME.
        ///</summary>
        public BTc Jtcw;

        /// <summary>
        ///PROPERTY_fLayerID.
        ///</summary>
        public uint etcE;

        /// <summary>
        ///PROPERTY_LT.
        ///</summary>
        public yTa stcu;

        /// <summary>
        ///PROPERTY_RB.
        ///</summary>
        public yTa BtcC;

        /// <summary>
        ///PROPERTY_ORI_EXT.
        ///</summary>
        public yTa utch;

        public float vtcG;

        public float qtco;

        public float PtcR;

        public jTq Stcn;

        public jTq ftc8;

        public jTq Ntca;

        public float HtcD;

        public float dtcF;

        public JT7 Stcr;
        
        /// <summary>
        /// Only the name buffer is set explicitly; every other field keeps its zero default.
        /// </summary>
        public dTe(
                ) {
            Jtcw = new BTc();
        }
    }
    
    internal partial class rTk : LorlaRel.RTL.DRAROVEL_ObjectDisposable {
        
        /// <summary>
        ///Check if pointer is valid.
        ///</summary>
        /// <param name="pointer">
        ///pointer
        ///</param>
        /// <returns>
        ///true if valid
        ///</returns>
        protected internal bool MtcY(System.IntPtr pointer) {
            // Only IntPtr.Zero counts as invalid and any other address passes, so callers pair
            // this test with a count check before reading.
            bool oResult;
            oResult = pointer != System.IntPtr.Zero;
            return oResult;
        }

        /// <summary>
        ///Read UTF8 string from buffer.
        ///</summary>
        /// <param name="fromBuffer">
        ///buffer
        ///</param>
        /// <returns>
        ///string
        ///</returns>
        protected internal string Btc1(BTc fromBuffer) {
            // Copies exactly DtS1 bytes from atSB into a fresh array and decodes them as UTF-8.
            // For example, DtS1 = 5 decodes the first five bytes and ignores the rest of the
            // buffer.
            byte[] local_bytes = null;
            string oResult;
            oResult = "";
            // A zero length returns the empty string without reading atSB at all.
            if (fromBuffer.DtS1 == 0) {
                return oResult;
            }
            int local_size;
            local_size = (int)(fromBuffer.DtS1);
            // Resizing a null array allocates a new one of local_size bytes.
            global::System.Array.Resize<byte>(ref local_bytes, local_size);
            global::System.Buffer.BlockCopy(fromBuffer.atSB, 0, local_bytes, 0, (int)(fromBuffer.DtS1));
            oResult = System.Text.Encoding.UTF8.GetString(local_bytes, 0, (int)(fromBuffer.DtS1));
            // Guarantees a non-null return, so callers can store the result without a check.
            if (oResult == null) {
                oResult = "";
            }
            return oResult;
        }

        /// <summary>
        ///Reads array from buffer.
        ///</summary>
        /// <param name="handle">
        ///buffer
        ///</param>
        /// <param name="count">
        ///length
        ///</param>
        /// <typeparam name="T">
        ///type.
        ///</typeparam>
        /// <returns>
        ///array
        ///</returns>
        protected internal T[] FtcB<T>(System.IntPtr handle, int count) {
            // Copies count consecutive fixed-size values starting at handle: element i is read
            // from handle + i * Marshal.SizeOf(T). For example, count = 3 with a 12-byte T reads
            // at offsets 0, 12 and 24.
            global::System.IntPtr local_ptr;
            int local_len;
            T[] oResult = default(T[]);
            // A zero handle returns null rather than an empty array, which is why callers test the
            // pointer and the count first.
            if (MtcY(handle)) {
                // Resizing the null result allocates count elements. count = 0 gives an empty
                // array, and a negative count makes Array.Resize throw.
                global::System.Array.Resize<T>(ref oResult, count);
                local_len = Marshal.SizeOf(typeof(T));
                int local_c_1;
                // The loop covers indexes 0 to count - 1. When count is 0, count_1 is -1, the
                // guard fails and the body never runs.
                int count_1 = count - 1;
                local_c_1 = 0;
                if (local_c_1 <= count_1) {
                    // The bound is moved up to count, so the do-while stops once local_c has taken
                    // every index exactly once.
                    count_1 += 1;
                    do {
                        // The sum is formed as a long on the full pointer width; the product
                        // local_c * local_len itself is still int arithmetic.
                        local_ptr = new IntPtr((long)(handle) + local_c_1 * local_len);
                        // Writing through a ref to the slot stores the value read by wtcm directly
                        // in the array element.
                        ref T local_dest = ref oResult[local_c_1];
                        local_dest = wtcm<T>(local_ptr);
                        ++local_c_1;
                    } while (local_c_1 != count_1);
                }
            } else {
                oResult = null;
            }
            return oResult;
        }
    }
    
    /// <summary>
    /// One entry of a wTK. atcj keeps the raw type code from the record, and ptc2 holds the value
    /// decoded for that code, boxed as object.
    /// </summary>
    internal class TT2 {

        /// <summary>
        ///Type.
        ///</summary>
        public RT5 atcj;

        /// <summary>
        ///Obj.
        ///</summary>
        public object ptc2;
    }
    
    /// <summary>
    /// Key/value table read from a YTD record. BtcS gives the entry count, Ytc4 points to that many
    /// key buffers and ytcf to the same number of zTx type records, matched by index.
    /// </summary>
    internal class wTK : rTk {

        /// <summary>
        ///Count.
        ///</summary>
        public uint JtcP;

        /// <summary>
        ///Array.
        ///</summary>
        public TDictionary<string, TT2> ctcL;

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // Each TT2 value is freed first and the dictionary itself afterwards, so no value is
            // left behind when its container goes.
            if (ctcL != null) {
                if (ctcL != null) {
            System.Collections.Generic.Dictionary<string, TT2>.Enumerator enum0 = ctcL.GetEnumerator();
            try {
            while ( enum0.MoveNext() ) {
                __Global.FreeObjectNotNil(enum0.Current.Value);
            }
            } finally {               enum0.Dispose();
            }
                }
                // FreeObject takes its argument by ref as object, and a ref argument must match
                // the parameter type exactly. The field therefore goes through an object local,
                // and whatever is written back replaces the field.
                object obj;
                obj = ctcL; __Global.FreeObject(ref obj); ctcL = (TDictionary<string, TT2>)obj;
            }
            // Base cleanup runs last, after this class has released its own objects.
            base.doDestroy();
        }
        
        public wTK(
                System.IntPtr handle
                ) {
            // A zero handle leaves JtcP at 0 and ctcL null.
            if (!(MtcY(handle))) {
                return;
            }
            YTD local_rec;
            zTx[] local_types;
            zTx local_type;
            string local_key;
            TT2 local_tt;
            BTc[] lst_keys;
            local_rec = (YTD)(wtcm<YTD>(handle));
            JtcP = local_rec.BtcS;
            ctcL = null;
            // With no entries the constructor returns with ctcL still null, not an empty
            // dictionary.
            if (JtcP == 0) {
                return;
            }
            // Both arrays are read with the same count, so key i pairs with type record i.
            lst_keys = FtcB<BTc>(local_rec.Ytc4, (int)(local_rec.BtcS));
            local_types = FtcB<zTx>(local_rec.ytcf, (int)(local_rec.BtcS));
            ctcL = new TDictionary<string, TT2>();
            int local_c;
            int count = (int)(local_rec.BtcS - 1);
            local_c = 0;
            if (local_c <= count) {
                count += 1;
                do {
                    // For each index the key is decoded first, and a TT2 receives the raw type
                    // code before the value is read.
                    local_type = local_types[local_c];
                    local_key = Btc1(lst_keys[local_c]);
                    local_tt = new TT2();
                    local_tt.atcj = local_type.Btcc;
                    // A zero value pointer stores the Unassigned marker instead of reading memory.
                    if (!(MtcY(local_type.BtcI))) {
                        local_tt.ptc2 = __Global.Unassigned();
                    } else {
                        // Codes 0, 1, 2 and 3 read a bool, int, ulong and float through stcZ, and
                        // code 5 reads a buffer and decodes it with Btc1. Any other code, 4
                        // included, leaves ptc2 null while atcj still records the code.
                        switch ((int)(local_type.Btcc)) {
                            case 0 :
                                local_tt.ptc2 = stcZ<bool>(local_type.BtcI);break;
                            case 1 :
                                local_tt.ptc2 = stcZ<int>(local_type.BtcI);break;
                            case 2 :
                                local_tt.ptc2 = stcZ<ulong>(local_type.BtcI);break;
                            case 3 :
                                local_tt.ptc2 = stcZ<float>(local_type.BtcI);break;
                            case 5 :
                                local_tt.ptc2 = Btc1(stcZ<BTc>(local_type.BtcI));break;
                        }
                    }
                    ctcL.AddOrSetValue(local_key, local_tt);
                    ++local_c;
                } while (local_c != count);
            }
        }
    }
    
    /// <summary>
    /// Symbol tree node read from an sTd record. Name and coordinate are copied, children come from
    /// an array of sTd records, and each child's qtcU points back to this node.
    /// </summary>
    internal class zTH : rTk {
        
        /// <summary>
        ///Name.
        ///</summary>
        public string ctc5;

        /// <summary>
        ///Coord.
        ///</summary>
        public vTX utcv;

        /// <summary>
        ///Parent.
        ///</summary>
        public zTH qtcU;

        /// <summary>
        ///Symbols.
        ///</summary>
        public TObjectList<zTH> btcO;

        /// <summary>
        ///Indexes.
        ///</summary>
        public TList<uint> Ttcz;

        /// <summary>
        ///Legend option.
        ///</summary>
        public wTK UtId;

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // Frees the child list, the index list and the legend table. qtcU is not freed here
            // because it refers back to the node whose list holds this one.
            object obj;
            obj = btcO; __Global.FreeObject(ref obj); btcO = (TObjectList<zTH>)obj;
            obj = Ttcz; __Global.FreeObject(ref obj); Ttcz = (TList<uint>)obj;
            obj = UtId; __Global.FreeObject(ref obj); UtId = (wTK)obj;
            base.doDestroy();
        }
        
        public zTH(
                System.IntPtr handle
                ) {
            // A zero handle leaves every field at its default.
            if (!(MtcY(handle))) {
                return;
            }
            sTd local_rec;
            local_rec = (sTd)(wtcm<sTd>(handle));
            ctc5 = Btc1(local_rec.KtfX);
            utcv = local_rec.Ltf3;
            // Parent, indexes and children start null, and each is set only when the record
            // supplies it.
            qtcU = null;
            Ttcz = null;
            btcO = null;
            // Children are read only when the count is positive and the pointer is non-zero.
            if (((local_rec.Ntf0 > 0) && MtcY(local_rec.otf6))) {
                btcO = new TObjectList<zTH>();
                btcO.AddRange(UtcJ<zTH, sTd>(local_rec.otf6, (int)(local_rec.Ntf0), true) as global::System.Collections.Generic.IEnumerable<zTH>);
                int local_c;
                int count = btcO.Count - 1;
                local_c = 0;
                if (local_c <= count) {
                    count += 1;
                    do {
                        // Once the children are in the list, each gets this node as its parent;
                        // zTW clears the parent of the root.
                        btcO[local_c].qtcU = this;
                        ++local_c;
                    } while (local_c != count);
                }
            }
            // The index list is copied only when itfl > 0 and CtfT is non-zero; otherwise Ttcz
            // stays null.
            if (((local_rec.itfl > 0) && MtcY(local_rec.CtfT))) {
                Ttcz = new TList<uint>();
                Ttcz.AddRange(FtcB<uint>(local_rec.CtfT, (int)(local_rec.itfl)) as global::System.Collections.Generic.IEnumerable<uint>);
            }
            // The legend table is optional; without a pointer UtId stays null.
            if (MtcY(local_rec.Otf9)) {
                UtId = new wTK(local_rec.Otf9);
            }
        }
    }
    
    /// <summary>
    /// Holds the uint index array read from an STP record.
    /// </summary>
    internal class zTb : rTk {
        
        /// <summary>
        ///Indexes.
        ///</summary>
        public uint[] jtIi;

        public zTb(
                System.IntPtr handle
                ) {
            STP local_rec;
            local_rec = (STP)(wtcm<STP>(handle));
            // With OtfF = 0, jtIi remains null rather than an empty array.
            if ((local_rec.OtfF > 0)) {
                jtIi = FtcB<uint>(local_rec.Dtfr, (int)(local_rec.OtfF));
            }
        }
    }
    
    /// <summary>
    /// Attribute entry read from an nTi record: a decoded string, an optional list of GTr values
    /// and a coordinate.
    /// </summary>
    internal class KTs : rTk {
        
        /// <summary>
        ///Attribute.
        ///</summary>
        public string PtIt;

        /// <summary>
        ///List.
        ///</summary>
        public TList<GTr> QtIW;

        /// <summary>
        ///Coord.
        ///</summary>
        public vTX ktIN;

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // Only the list is freed; the string and the coordinate need no release.
            object obj;
            obj = QtIW; __Global.FreeObject(ref obj); QtIW = (TList<GTr>)obj;
            base.doDestroy();
        }
        
        public KTs(
                System.IntPtr handle
                ) {
            // A zero handle leaves all fields at their defaults.
            if (!(MtcY(handle))) {
                return;
            }
            nTi local_rec;
            local_rec = (nTi)(wtcm<nTi>(handle));
            QtIW = null;
            PtIt = Btc1(local_rec.Xtf1);
            // The list exists only when DtfB > 0 and XtfZ is non-zero; otherwise QtIW stays null.
            if (((local_rec.DtfB > 0) && MtcY(local_rec.XtfZ))) {
                QtIW = new TList<GTr>();
                QtIW.AddRange(FtcB<GTr>(local_rec.XtfZ, (int)(local_rec.DtfB)) as global::System.Collections.Generic.IEnumerable<GTr>);
            }
            // The coordinate is copied whether or not the list was read.
            ktIN = local_rec.xtfj;
        }
    }
    
    /// <summary>
    /// Layer entry read from a cTC record. Four yTa lists and the slots of two eight-slot arrays
    /// all use the element count ntfP, so index i in each refers to the same item. Eight scale
    /// values, a geometry list and an attribute list are read alongside.
    /// </summary>
    internal class lTR : rTk {

        /// <summary>
        ///PROPERTY_NAME.
        ///</summary>
        public string mtI0;

        /// <summary>
        ///PROPERTY_FLAGS.
        ///</summary>
        public int VtI6;

        /// <summary>
        ///PROPERTY_GEOMETRY.
        ///</summary>
        public int WtIl;
        
        /// <summary>
        ///List.
        ///</summary>
        public TList<yTa> LtIT;

        /// <summary>
        ///List.
        ///</summary>
        public TList<yTa> itI9;

        /// <summary>
        ///List.
        ///</summary>
        public TList<yTa> HtIM;

        /// <summary>
        ///List.
        ///</summary>
        public TList<yTa> rtIs;

        /// <summary>
        ///List.
        ///</summary>
        public TList<JTT>[] ytIH;

        /// <summary>
        ///List.
        ///</summary>
        public TList<yTa>[] dtIp;

        /// <summary>
        ///PROPERTY_MIPMAP_SCALES.
        ///</summary>
        public uint[] ktI7;

        /// <summary>
        ///PROPERTY_ASSOCIATED_GEO.
        ///</summary>
        public TObjectList<zTb> OtIx;

        /// <summary>
        ///PROPERTY_ASSOCIATED_ATTR.
        ///</summary>
        public TObjectList<KTs> ytIy;
        
        /// <summary>
        ///PROPERTY_NUMERIC_ATTR.
        ///</summary>
        public TObjectList<object> ctIk;
        
        /// <summary>
        ///Check if LayerScaleRange is assigned.
        ///</summary>
        internal bool itIA() {
            // True once itI9 exists, which happens only when ntfP > 0 and Ktfv is non-zero.
            bool oResult;
            oResult = itI9 != null;
            return oResult;
        }

        /// <summary>
        ///Check if LayerTimeRange is assigned.
        ///</summary>
        internal bool dtIg() {
            bool oResult;
            // Checks slot 0 only. A null slot 0 makes this false even if later slots hold lists.
            oResult = (dtIp != null) && (dtIp[0] != null);
            return oResult;
        }

        /// <summary>
        ///Check if TileRange is assigned.
        ///</summary>
        internal bool ptIb() {
            bool oResult;
            // Like dtIg, this tests only slot 0 of ytIH.
            oResult = (ytIH != null) && (ytIH[0] != null);
            return oResult;
        }
        
        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // Frees the four lists, then every slot of the two eight-slot arrays, then the three
            // object lists, and finally runs base cleanup.
            int local_c;
            object obj;
            obj = LtIT; __Global.FreeObject(ref obj); LtIT = (TList<yTa>)obj;
            obj = itI9; __Global.FreeObject(ref obj); itI9 = (TList<yTa>)obj;
            obj = HtIM; __Global.FreeObject(ref obj); HtIM = (TList<yTa>)obj;
            obj = rtIs; __Global.FreeObject(ref obj); rtIs = (TList<yTa>)obj;
            // A null array gives count = -1, so the loop is skipped. Otherwise every slot is
            // passed to FreeObject, including slots that were never filled.
            int count = (ytIH != null ? ytIH.Length : 0) - 1;
            local_c = 0;
            if (local_c <= count) {
                count += 1;
                do {
                    // The slot goes through an object local because FreeObject takes a ref object;
                    // the value written back replaces the slot.
                    obj = ytIH[local_c];
                    __Global.FreeObject(ref obj);
                    ytIH[local_c] = (TList<JTT>)obj;
                    ++local_c;
                } while (local_c != count);
            }
            count = (dtIp != null ? dtIp.Length : 0) - 1;
            local_c = 0;
            if (local_c <= count) {
                count += 1;
                do {
                    obj = dtIp[local_c];
                    __Global.FreeObject(ref obj);
                    dtIp[local_c] = (TList<yTa>)obj;
                    ++local_c;
                } while (local_c != count);
            }
            obj = OtIx; __Global.FreeObject(ref obj); OtIx = (TObjectList<zTb>)obj;
            obj = ytIy; __Global.FreeObject(ref obj); ytIy = (TObjectList<KTs>)obj;
            obj = ctIk; __Global.FreeObject(ref obj); ctIk = (TObjectList<object>)obj;
            base.doDestroy();
        }
        
        public lTR(
                System.IntPtr handle
                ) {
            if (!(MtcY(handle))) {
                return;
            }
            int local_i;
            cTC local_rec;
            local_rec = (cTC)(wtcm<cTC>(handle));
            mtI0 = Btc1(local_rec.ltcg);
            WtIl = (int)(local_rec.wtcA);
            VtI6 = 0;
            // Copies only the low four flag bits, one by one. For example, ytf2 = 29 (16 + 8 + 4 +
            // 1) gives VtI6 = 13, and the 16 bit is dropped.
            if ((local_rec.ytf2 & 1) == 1) {
                VtI6 |= 1;
            }
            if ((local_rec.ytf2 & 2) == 2) {
                VtI6 |= 2;
            }
            if ((local_rec.ytf2 & 4) == 4) {
                VtI6 |= 4;
            }
            if ((local_rec.ytf2 & 8) == 8) {
                VtI6 |= 8;
            }
            // Every optional collection starts null and is created only when the record supplies
            // its data, so null means absent.
            LtIT = null;
            itI9 = null;
            HtIM = null;
            rtIs = null;
            ytIH = null;
            dtIp = null;
            OtIx = null;
            ytIy = null;
            ctIk = null;
            // All per-item lists depend on ntfP > 0 and a non-zero btf5. Without them the other
            // yTa lists, both eight-slot arrays and ktI7 stay null too.
            if ( ((local_rec.ntfP > 0) && MtcY(local_rec.btf5))) {
                LtIT = new TList<yTa>();
                LtIT.AddRange(FtcB<yTa>(local_rec.btf5, (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<yTa>);
                // Each further list is read with the same count ntfP, and only if its own pointer
                // is non-zero.
                if (MtcY(local_rec.Ktfv)) {
                    itI9 = new TList<yTa>();
                    itI9.AddRange(FtcB<yTa>(local_rec.Ktfv, (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<yTa>);
                }
                if (MtcY(local_rec.GtfU)) {
                    HtIM = new TList<yTa>();
                    HtIM.AddRange(FtcB<yTa>(local_rec.GtfU, (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<yTa>);
                }
                if (MtcY(local_rec.RtfO)) {
                    rtIs = new TList<yTa>();
                    rtIs.AddRange(FtcB<yTa>(local_rec.RtfO, (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<yTa>);
                }
                // The array gets eight slots, one per pointer in stfz; slots whose pointer is zero
                // stay null.
                local_i = 8;
                global::System.Array.Resize<TList<JTT>>(ref ytIH, local_i);
                // local_i becomes the last index, 7, and the loop then runs for indexes 0 through
                // 7.
                local_i = 7;
                int local_c;
                local_c = 0;
                if (local_c <= local_i) {
                    local_i += 1;
                    do {
                        if (MtcY(local_rec.stfz[local_c])) {
                            ytIH[local_c] = new TList<JTT>();
                            ytIH[local_c].AddRange(FtcB<JTT>(local_rec.stfz[local_c], (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<JTT>);
                        }
                        ++local_c;
                    } while (local_c != local_i);
                }
                // Same pattern for the eight pointers in Wtcd, each read as ntfP yTa values.
                local_i = 8;
                global::System.Array.Resize<TList<yTa>>(ref dtIp, local_i);
                local_i = 7;
                local_c = 0;
                if (local_c <= local_i) {
                    local_i += 1;
                    do {
                        if (MtcY(local_rec.Wtcd[local_c])) {
                            dtIp[local_c] = new TList<yTa>();
                            dtIp[local_c].AddRange(FtcB<yTa>(local_rec.Wtcd[local_c], (int)(local_rec.ntfP)) as global::System.Collections.Generic.IEnumerable<yTa>);
                        }
                        ++local_c;
                    } while (local_c != local_i);
                }
                // The eight scale values are copied as they are, with no pointer check, since atci
                // holds values rather than addresses.
                local_i = 8;
                global::System.Array.Resize<uint>(ref ktI7, local_i);
                local_i = 7;
                local_c = 0;
                if (local_c <= local_i) {
                    local_i += 1;
                    do {
                        ktI7[local_c] = local_rec.atci[local_c];
                        ++local_c;
                    } while (local_c != local_i);
                }
            }
            // The geometry and attribute lists do not depend on ntfP; they use their own counts,
            // ltfL and VtcW, and their own pointers.
            if (((local_rec.ltfL > 0) && MtcY(local_rec.wtct))) {
                OtIx = new TObjectList<zTb>();
                OtIx.AddRange(UtcJ<zTb, STP>(local_rec.wtct, (int)(local_rec.ltfL), false) as global::System.Collections.Generic.IEnumerable<zTb>);
            }
            if (((local_rec.VtcW > 0) && MtcY(local_rec.ztcN))) {
                ytIy = new TObjectList<KTs>();
                ytIy.AddRange(UtcJ<KTs, nTi>(local_rec.ztcN, (int)(local_rec.VtcW), true) as global::System.Collections.Generic.IEnumerable<KTs>);
            }
        }
        
        /// <summary>
        ///Check if LayerScaleRange is assigned.
        ///</summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool utIV() {
            // Public wrapper that forwards to itIA.
            lTR obj = this;
            return obj.itIA();
        }
        
        /// <summary>
        ///Check if LayerTimeRange is assigned.
        ///</summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool DtIe() {
            // Public wrapper that forwards to dtIg.
            lTR obj = this;
            return obj.dtIg();
        }
        
        /// <summary>
        ///Check if TileRange is assigned.
        ///</summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        public bool ytI3() {
            // Public wrapper that forwards to ptIb.
            lTR obj = this;
            return obj.ptIb();
        }
    }
    
    /// <summary>
    /// One named property read from an sTL record. The key xtIC combines name, width and height,
    /// KtIh is mapped from the record's data-type code, and QtIn holds the raw bytes that the
    /// accessors decode by kind.
    /// </summary>
    internal class TTm : rTk {

        /// <summary>
        ///Name.
        ///</summary>
        public string xtIC;

        /// <summary>
        ///Type.
        ///</summary>
        public xT8 KtIh;

        /// <summary>
        ///Width.
        ///</summary>
        public int StIG;

        /// <summary>
        ///Height.
        ///</summary>
        public int RtIo;

        /// <summary>
        ///Length.
        ///</summary>
        public int TtIR;

        /// <summary>
        ///Data.
        ///</summary>
        public byte[] QtIn;

        public TTm(
                System.IntPtr handle
                ) {
            // A zero handle leaves the name null, the kind at its default and no data.
            if (!(MtcY(handle))) {
                return;
            }
            sTL rec;
            rec = (sTL)(wtcm<sTL>(handle));
            // The key joins the decoded name with width and height using the %s,%d,%d pattern, so
            // entries that share a name but differ in size get distinct keys in WT9.
            xtIC = __Global.Format("%s,%d,%d", new object[]{Btc1(rec.stc3),rec.utcK,rec.Atc0});
            // Codes 1, 3, 4 and 5 map to kinds 0, 1, 2 and 3; any other code leaves KtIh at its
            // default value.
            switch (rec.dtcl) {
            case 1 :
            KtIh = (xT8)(0);break;
            case 3 :
            KtIh = (xT8)(1);break;
            case 4 :
            KtIh = (xT8)(2);break;
            case 5 :
            KtIh = (xT8)(3);break;
            }
            RtIo = (int)(rec.Atc0);
            StIG = (int)(rec.utcK);
            QtIn = null;
            TtIR = 0;
            // Data is copied only when Mtc6 > 0 and the pointer is non-zero. Otherwise QtIn stays
            // null and TtIR stays 0, which every accessor treats as no data.
            if ( ((rec.Mtc6 > 0) && MtcY(rec.ktcT))) {
                QtIn = FtcB<byte>(rec.ktcT, (int)(rec.Mtc6));
                TtIR = (int)(rec.Mtc6);
            }
        }
        
        /// <summary>
        ///Returns string type.
        ///</summary>
        public string itIq() {
            // Reads a string stored as a 4-byte signed length followed by that many UTF-8 bytes;
            // only kind 1 data of at least four bytes qualifies.
            string oResult;
            int local_len;
            if (((KtIh == (xT8)(1)) && (TtIR >= 4) && (QtIn != null) && (QtIn.Length >= 4))) {
                // BitConverter reads the length prefix in the machine's byte order.
                local_len = global::System.BitConverter.ToInt32(QtIn, 0);
                // The length must fit in the bytes after the prefix. With 9 bytes of data, a
                // prefix of 5 decodes bytes 4 to 8, while a prefix of 6 or a negative prefix
                // returns the empty string.
                if ((local_len >= 0) && (local_len <= QtIn.Length - 4)) {
                    oResult = System.Text.Encoding.UTF8.GetString(QtIn, 4, local_len);
                } else {
                    oResult = "";
                }
            } else {
                oResult = "";
            }
            return oResult;
        }
        
        /// <summary>
        ///Returns floating array (Map type).
        ///</summary>
        public unsafe JTT WtIw() {
            // Builds a four-component float value from kind 0 data and picks the layout by data
            // length.
            JTT oResult = default(JTT);
            float[] local_vals;
            int local_elen;
            int local_plen;
            local_vals = null;
            // Data of another kind, or no data at all, takes the else branch and returns 1.0 in
            // all four components.
            if ((KtIh == (xT8)(0)) && (TtIR > 0)) {
                local_plen = sizeof(jTq);
                local_elen = sizeof(JTT);
                // A length equal to the size of JTT is read as four consecutive floats at byte
                // offsets 0, 4, 8 and 12.
                if (( TtIR == local_elen)) {
                    global::System.Array.Resize<float>(ref local_vals, 4);
                    local_vals[0] = global::System.BitConverter.ToSingle(QtIn, 0 * 4);
                    local_vals[1] = global::System.BitConverter.ToSingle(QtIn, 1 * 4);
                    local_vals[2] = global::System.BitConverter.ToSingle(QtIn, 2 * 4);
                    local_vals[3] = global::System.BitConverter.ToSingle(QtIn, 3 * 4);
                    oResult.wtfn = local_vals[0];
                    oResult.Rtf8 = local_vals[1];
                    oResult.ltfa = local_vals[2];
                    oResult.BtfD = local_vals[3];
                } else if (( TtIR == local_plen)) {
                    global::System.Array.Resize<float>(ref local_vals, 3);
                    local_vals[0] = global::System.BitConverter.ToSingle(QtIn, 0 * 4);
                    local_vals[1] = global::System.BitConverter.ToSingle(QtIn, 1 * 4);
                    local_vals[2] = global::System.BitConverter.ToSingle(QtIn, 2 * 4);
                    oResult.wtfn = local_vals[0];
                    oResult.Rtf8 = local_vals[1];
                    oResult.ltfa = local_vals[2];
                    oResult.BtfD = 1.0f;
                }
            } else {
                oResult.wtfn = 1.0f;
                oResult.Rtf8 = 1.0f;
                oResult.ltfa = 1.0f;
                oResult.BtfD = 1.0f;
            }
            return oResult;
        }

        /// <summary>
        ///Returns float value (Number type).
        ///</summary>
        public float GtIE() {
            // Returns the float at offset 0 for kind 0 data, and 0 for any other kind or for empty
            // data.
            float oResult;
            if (((KtIh == (xT8)(0)) && (TtIR > 0))) {
                oResult = global::System.BitConverter.ToSingle(QtIn, 0);
            } else {
                oResult = 0f;
            }
            return oResult;
        }

        /// <summary>
        ///Returns int value (Number type).
        ///</summary>
        public int btIu() {
            // Returns the Int32 at offset 0 for kind 2 data and 0 otherwise; like the other
            // readers, it uses the machine byte order.
            int oResult;
            if (((KtIh == (xT8)(2)) && (TtIR > 0))) {
                oResult = global::System.BitConverter.ToInt32(QtIn, 0);
            } else {
                oResult = 0;
            }
            return oResult;
        }
    }
    
    /// <summary>
    /// Property set read from an xTA record. Its sTL entries become TTm objects, kept in xtI8 under
    /// each entry's combined name key.
    /// </summary>
    internal class WT9 : rTk {
        
        /// <summary>
        ///Properties Dictionary.
        ///</summary>
        public TDictionary<string, TTm> xtI8;

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            // Each TTm value is freed before the dictionary itself is released.
            if (xtI8 != null) {
            System.Collections.Generic.Dictionary<string, TTm>.Enumerator enum0 = xtI8.GetEnumerator();
            try {
            while ( enum0.MoveNext() ) {
                __Global.FreeObjectNotNil(enum0.Current.Value);
            }
            } finally {               enum0.Dispose();
            }
            }
            object obj;
            obj = xtI8; __Global.FreeObject(ref obj); xtI8 = (TDictionary<string, TTm>)obj;
            base.doDestroy();
        }
        
        public WT9(
                System.IntPtr handle
                ) {
            // A zero handle leaves xtI8 null.
            if (!(MtcY(handle))) {
                return;
            }
            xTA local_rec;
            local_rec = (xTA)(wtcm<xTA>(handle));
            // Without entries, xtI8 stays null rather than empty.
            if (((local_rec.etce > 0) && MtcY(local_rec.mtcQ))) {
                TList<TTm> local_lst;
                local_lst = null;
                try {
                    xtI8 = new TDictionary<string, TTm>();
                    // The TTm objects are first gathered in a temporary list and then added to the
                    // dictionary. The list itself is freed in the finally block whether or not the
                    // copy completes, and the TTm objects are freed later through xtI8 in
                    // doDestroy.
                    local_lst = new TList<TTm>();
                    local_lst.AddRange(UtcJ<TTm, sTL>(local_rec.mtcQ, (int)(local_rec.etce), true) as global::System.Collections.Generic.IEnumerable<TTm>);
                    if (local_lst != null) {
            System.Collections.Generic.List<TTm>.Enumerator enum0 = local_lst.GetEnumerator();
            try {
                    while ( enum0.MoveNext() ) {
                        TTm local_it = (TTm)enum0.Current;

                        xtI8.Add(local_it.xtIC, local_it);
                    }                   
            } finally {               enum0.Dispose();
            }
                    }
                }
                                 finally {
                    object obj;
                    obj = local_lst; __Global.FreeObject(ref obj); local_lst = (TList<TTm>)obj;
                }
            }
        }
    }
    
    internal class LTJ : rTk {
        
        public LTJ(
                System.IntPtr handle
                ) {
            if (!(MtcY(handle))) {
                return;
            }
        }
    }
    
    /// <summary>
    /// Data row read from an ITN record in one of two forms, chosen by the height field.
    /// </summary>
    internal class QTO : rTk {
        
        /// <summary>
        ///Embedded.
        ///</summary>
        public bool ktIa;

        /// <summary>
        ///Width.
        ///</summary>
        public uint RtID;

        /// <summary>
        ///Height.
        ///</summary>
        public uint ktIF;

        /// <summary>
        ///Data.
        ///</summary>
        public ETB[] etIr;

        /// <summary>
        ///Data.
        ///</summary>
        public byte[] ntIS;

        public string DtI4;

        /// <summary>
        ///Name.
        ///</summary>
        public string htIf;

        public QTO(
                System.IntPtr handle
                ) {
            if (!(MtcY(handle))) {
                return;
            }
            ITN local_rec;
            int length;
            local_rec = (ITN)(wtcm<ITN>(handle));
            // A zero height marks the embedded form: width is then the byte count of the raw data
            // in ntIS, and both dimensions are reported as 0.
            ktIa = local_rec.Itc7 == 0;
            if (ktIa) {
                RtID = 0;
                ktIF = 0;
                if ( ((local_rec.ytcp > 0) && MtcY(local_rec.Mtck))) {
                    length = (int)(local_rec.ytcp);
                    global::System.Array.Resize<byte>(ref ntIS, length);
                    ntIS = FtcB<byte>(local_rec.Mtck, (int)(local_rec.ytcp));
                }
            } else {
                // Otherwise width and height are kept, and the element count is width * height *
                // 4, computed in uint and cast to int. For example, 2 by 3 gives 24 ETB values in
                // etIr.
                RtID = local_rec.ytcp;
                ktIF = local_rec.Itc7;
                length = (int)(RtID * ktIF * 4);
                // A zero product or a zero pointer leaves etIr null.
                if (( length > 0) && MtcY(local_rec.Mtck)) {
                    global::System.Array.Resize<ETB>(ref etIr, length);
                    etIr = FtcB<ETB>(local_rec.Mtck, length);
                }
            }
            // The three-character code comes from the first three bytes of wtcx, decoded as ASCII.
            DtI4 = System.Text.Encoding.ASCII.GetString(local_rec.wtcx, 0, 3);
            // The name is decoded from the inline buffer in either form.
            htIf = Btc1(local_rec.Otcq);
        }
    }

    /// <summary>
    /// Plain copy of a dTe record into managed fields; nothing here needs freeing, so the class
    /// adds no doDestroy of its own.
    /// </summary>
    internal class lT6 : rTk {
        
        /// <summary>
        ///Name.
        ///</summary>
        public string XtIc;

        /// <summary>
        ///Layer id.
        ///</summary>
        public uint btII;

        /// <summary>
        ///Lefttop.
        ///</summary>
        public yTa gtIY;

        /// <summary>
        ///Bottomright.
        ///</summary>
        public yTa dtI1;

        /// <summary>
        ///Extend.
        ///</summary>
        public yTa MtIB;

        public JT7 AtIJ;

        public jTq XtIm;

        public jTq EtIZ;

        public jTq GtIj;

        public lT6(
                System.IntPtr handle
                ) {
            // A zero handle leaves all fields at their defaults.
            if (!(MtcY(handle))) {
                return;
            }
            dTe local_rec;
            local_rec = (dTe)(wtcm<dTe>(handle));
            XtIc = Btc1(local_rec.Jtcw);
            btII = local_rec.etcE;
            gtIY = local_rec.stcu;
            dtI1 = local_rec.BtcC;
            MtIB = local_rec.utch;
            AtIJ = local_rec.Stcr;
            XtIm = local_rec.Stcn;
            EtIZ = local_rec.ftc8;
            GtIj = local_rec.Ntca;
        }
    }
    
    internal class HTf : rTk {
        
        public HTf(
                System.IntPtr handle
                ) {
            if (!(MtcY(handle))) {
                return;
            }
        }
    }
    
    /// <summary>
    /// Top-level header read from an LTt record. It owns the root symbol node, the layer list, the
    /// property sets, the rows and the records, each built only when its count is positive and its
    /// pointer non-zero. htI2 is filled in afterwards by pTG.stYi with the requested name.
    /// </summary>
    internal class zTW : rTk {
        
        public string htI2;

        /// <summary>
        ///Max Layer id.
        ///</summary>
        public uint ltIP;

        /// <summary>
        ///Symbols.
        ///</summary>
        public zTH ItIL;
        
        public TObjectList<lTR> htI5;
        
        /// <summary>
        ///PropertySet.
        ///</summary>
        public TObjectList<WT9> DtIv;

        public TObjectList<LTJ> gtIU;

        /// <summary>
        ///MipMapRows.
        ///</summary>
        public TObjectList<QTO> stIO;

        /// <summary>
        ///Records.
        ///</summary>
        public TObjectList<lT6> htIz;

        public TObjectList<HTf> PtYd;

        /// <inheritdoc/>
        protected internal override void doDestroy() {
            object obj;
            // Releases every owned object and list, then runs base cleanup.
            obj = ItIL; __Global.FreeObject(ref obj); ItIL = (zTH)obj;
            obj = htI5; __Global.FreeObject(ref obj); htI5 = (TObjectList<lTR>)obj;
            obj = DtIv; __Global.FreeObject(ref obj); DtIv = (TObjectList<WT9>)obj;
            obj = gtIU; __Global.FreeObject(ref obj); gtIU = (TObjectList<LTJ>)obj;
            obj = stIO; __Global.FreeObject(ref obj); stIO = (TObjectList<QTO>)obj;
            obj = htIz; __Global.FreeObject(ref obj); htIz = (TObjectList<lT6>)obj;
            obj = PtYd; __Global.FreeObject(ref obj); PtYd = (TObjectList<HTf>)obj;
            base.doDestroy();
        }
        
        public zTW(
                System.IntPtr handle
                ) {
            if (!(MtcY(handle))) {
                return;
            }
            LTt local_rec;
            local_rec = (LTt)(wtcm<LTt>(handle));
            // ltIP is copied before any optional part is read, so it is set even when every list
            // is absent.
            ltIP = local_rec.atfM;
            ItIL = null;
            htI5 = null;
            htI5 = null;
            DtIv = null;
            gtIU = null;
            stIO = null;
            htIz = null;
            PtYd = null;
            // The root symbol node is built from its own pointer; its parent is cleared since
            // nothing sits above it.
            if (MtcY(local_rec.Ktfs)) {
                ItIL = new zTH(local_rec.Ktfs);
                ItIL.qtcU = null;
            }
            // Layer entries need both HtfH > 0 and a non-zero ntfp; the count and pointer go to
            // UtcJ with lTR and cTC as the element types.
            if (( ((local_rec.HtfH > 0) && MtcY(local_rec.ntfp)))) {
                htI5 = new TObjectList<lTR>();
                htI5.AddRange(UtcJ<lTR, cTC>(local_rec.ntfp, (int)(local_rec.HtfH), true) as global::System.Collections.Generic.IEnumerable<lTR>);
            }
            // Property sets follow the same rule with ctf7 and ftfx, using WT9 and xTA.
            if ( (((local_rec.ctf7 > 0) && MtcY(local_rec.ftfx)))) {
                DtIv = new TObjectList<WT9>();
                DtIv.AddRange(UtcJ<WT9, xTA>(local_rec.ftfx, (int)(local_rec.ctf7), true) as global::System.Collections.Generic.IEnumerable<WT9>);
            }
            // Rows follow the same rule with ctfq and ltfw, using QTO and ITN.
            if (( ((local_rec.ctfq > 0) && MtcY(local_rec.ltfw)))) {
                stIO = new TObjectList<QTO>();
                stIO.AddRange(UtcJ<QTO, ITN>(local_rec.ltfw, (int)(local_rec.ctfq), true) as global::System.Collections.Generic.IEnumerable<QTO>);
            }
            // Records follow the same rule with otfE and dtfu, using lT6 and dTe.
            if (( ((local_rec.otfE > 0) && MtcY(local_rec.dtfu)))) {
                htIz = new TObjectList<lT6>();
                htIz.AddRange(UtcJ<lT6, dTe>(local_rec.dtfu, (int)(local_rec.otfE), true) as global::System.Collections.Generic.IEnumerable<lT6>);
            }
            if(((local_rec.vtfC > 0) && MtcY(local_rec.Ktfh))) {
                PtYd = new TObjectList<HTf>();
            }
        }
    }

    /// <summary>
    /// Entry point that loads a header through tTM and returns it as a zTW.
    /// </summary>
    internal class pTG : rTk {
        
        /// <summary>
        ///Load KTML.
        ///</summary>
        /// <param name="name">
        ///name
        ///</param>
        /// <param name="version">
        ///version
        ///</param>
        /// <returns>
        ///header
        ///</returns>
        public zTW stYi(string name, int version) {
            // Converts the name with Obi, asks tTM.VtSJ for a header pointer at the given version,
            // and builds a zTW from it. Because the zTW copies everything during construction, the
            // returned object does not depend on the pointer afterwards.
            System.IntPtr local_pt;
            zTW oResult;
            string local_fn;
            string local_error;
            local_fn = LorlaRel.RENNORIX.__Global.Obi(name);
            try {
                local_pt = tTM.VtSJ(local_fn, version);
                if (MtcY(local_pt)) {
                    oResult = new zTW(local_pt);
                    // htI2 keeps the name exactly as passed in, not the converted form used for
                    // the call.
                    oResult.htI2 = name;
                    // stSm receives the pointer only after the constructor has finished reading
                    // from it.
                    tTM.stSm(local_pt);
                } else {
                    oResult = null;
                    // A zero pointer means failure: the message from tTM.mtSZ, converted by pbd,
                    // is thrown as EGIS_Exception; if that message is empty, the method returns
                    // null instead.
                    local_error = LorlaRel.RENNORIX.__Global.pbd(tTM.mtSZ());
                    if (!(LorlaRel.RTL.__Global.IsStringEmpty(local_error))) {
                        throw new LorlaRel.RENNORIX.EGIS_Exception(local_error, "", 0);
                    }
                }
            } catch (Exception) {
                // Any exception clears the result and is rethrown unchanged, so callers see the
                // original exception and never get a partial header.
                oResult = null;
                throw;
            }
            return oResult;
        }
    }
}
