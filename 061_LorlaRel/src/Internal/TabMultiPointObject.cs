using System;

namespace Internal
{
    /// <summary>
    /// Drawing record whose coordinates are written either as 16-bit offsets from CompressedOrigin or as full
    /// 32-bit values, chosen by IsCompressed().
    /// </summary>
    internal class TabMultiPointObject : TabDataObject
    {
        public int PointCount;

        public System.Drawing.Point CompressedOrigin;

        public byte SymbolId;

        public int LabelX;

        public int LabelY;

        public override void Write(Tb5 writer)
        {
            TabMultiPointObject record = this;
            // The base part is written first so readers see the shared header before this record's
            // fields.
            record.WriteHeader(writer);
            writer.FVV0(((TabDataObject)record).DataPointer);
            writer.FVV0(record.PointCount);
            // The zero ints and bytes keep the field layout fixed; readers rely on each value's
            // position.
            writer.FVV0(0);
            writer.FVV0(0);
            writer.FVV0(0);
            writer.oVVe(0);
            writer.oVVe(0);
            writer.oVVe(0);
            writer.oVVe(record.SymbolId);
            writer.oVVe(0);
            // The short branch writes 16 bytes of coordinates against 24 in the full branch; each
            // offset is cast to short, so only values within -32768..32767 of CompressedOrigin keep their
            // value.
            if (record.IsCompressed())
            {
                // Example: LabelX 1050 with CompressedOrigin.X 1000 is written as the short 50.
                writer.QVVm((short)(record.LabelX - record.CompressedOrigin.X));
                writer.QVVm((short)(record.LabelY - record.CompressedOrigin.Y));
                // CompressedOrigin is written in full so each offset can be added back to it.
                writer.FVV0(record.CompressedOrigin.X);
                writer.FVV0(record.CompressedOrigin.Y);
                writer.QVVm((short)(((TabDataObject)record).Bounds.XMin - record.CompressedOrigin.X));
                writer.QVVm((short)(((TabDataObject)record).Bounds.YMin - record.CompressedOrigin.Y));
                writer.QVVm((short)(((TabDataObject)record).Bounds.XMax - record.CompressedOrigin.X));
                writer.QVVm((short)(((TabDataObject)record).Bounds.YMax - record.CompressedOrigin.Y));
            }
            else
            {
                // Full values are written in the same order as the offsets, without CompressedOrigin.
                writer.FVV0(record.LabelX);
                writer.FVV0(record.LabelY);
                writer.FVV0(((TabDataObject)record).Bounds.XMin);
                writer.FVV0(((TabDataObject)record).Bounds.YMin);
                writer.FVV0(((TabDataObject)record).Bounds.XMax);
                writer.FVV0(((TabDataObject)record).Bounds.YMax);
            }
        }

        public override MapObjectRecord.MetaClass GetMetaClass()
        {
            return TabMultiPointObject.MetaClass.Instance;
        }

        public TabMultiPointObject()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        public new class MetaClass : TabDataObject.MetaClass
        {
            public static readonly TabMultiPointObject.MetaClass Instance;

            protected internal MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
            }

            static MetaClass()
            {
                avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                cc6.VTki();
                Instance = new TabMultiPointObject.MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(TabMultiPointObject);
            }

            public override object @new()
            {
                return new TabMultiPointObject();
            }
        }
    }
}
