using System;

namespace Internal
{
    /// <summary>
    /// Drawing record whose coordinates are written either as 16-bit offsets from UV1h or as full
    /// 32-bit values, chosen by IsCompressed().
    /// </summary>
    internal class TabMultiPointObject : TabDataObject
    {
        public int qV1Z;

        public System.Drawing.Point UV1h;

        public byte KV1w;

        public int uV1n;

        public int LV14;

        public override void Write(Tb5 writer)
        {
            TabMultiPointObject record = this;
            // The base part is written first so readers see the shared header before this record's
            // fields.
            record.WriteHeader(writer);
            writer.FVV0(((TabDataObject)record).DataPointer);
            writer.FVV0(record.qV1Z);
            // The zero ints and bytes keep the field layout fixed; readers rely on each value's
            // position.
            writer.FVV0(0);
            writer.FVV0(0);
            writer.FVV0(0);
            writer.oVVe(0);
            writer.oVVe(0);
            writer.oVVe(0);
            writer.oVVe(record.KV1w);
            writer.oVVe(0);
            // The short branch writes 16 bytes of coordinates against 24 in the full branch; each
            // offset is cast to short, so only values within -32768..32767 of UV1h keep their
            // value.
            if (record.IsCompressed())
            {
                // Example: uV1n 1050 with UV1h.X 1000 is written as the short 50.
                writer.QVVm((short)(record.uV1n - record.UV1h.X));
                writer.QVVm((short)(record.LV14 - record.UV1h.Y));
                // UV1h is written in full so each offset can be added back to it.
                writer.FVV0(record.UV1h.X);
                writer.FVV0(record.UV1h.Y);
                writer.QVVm((short)(((TabDataObject)record).Bounds.XMin - record.UV1h.X));
                writer.QVVm((short)(((TabDataObject)record).Bounds.YMin - record.UV1h.Y));
                writer.QVVm((short)(((TabDataObject)record).Bounds.XMax - record.UV1h.X));
                writer.QVVm((short)(((TabDataObject)record).Bounds.YMax - record.UV1h.Y));
            }
            else
            {
                // Full values are written in the same order as the offsets, without UV1h.
                writer.FVV0(record.uV1n);
                writer.FVV0(record.LV14);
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
