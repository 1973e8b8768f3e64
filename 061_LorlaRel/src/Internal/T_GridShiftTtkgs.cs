/*
 * Reads grid-shift files tagged "ttkgridshift" into one or more T_GridShift grids, and recognises
 * such files by that header tag. DiKX does the recognition, reached through KiKe or
 * MetaClass.Prerecognize, and puts the stream back where it found it. loadFromStream then reads
 * each grid's extent, cell size, counts and shift pairs, and keeps reading grids while a trailing
 * flag byte asks for more. Any failure while loading is reported as a bad-format exception.
 */
namespace Internal
{
    using System;
    using System.IO;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using static LorlaRel.RENNORIX.__Global;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    /// Reader for grid shift files in the ttkgridshift format.
    /// </summary>
    internal class T_GridShiftTtkgs : T_GridShift
    {
        /// <inheritdoc/>
        protected internal override void loadFromStream(DRAROVEL_BufferedStream _reader)
        {
            sbyte b;
            int i;
            float f_x;
            float f_y;

            b = 0;
            f_x = 0;
            f_y = 0;
            try
            {
                // Seeks to an absolute offset, so loading works the same whatever position the
                // stream had before.
                _reader.Position = 25;

                // The first grid fills this object itself; n then moves to each new subgrid in
                // turn.
                T_GridShift n = this;
                while (true)
                {
                        _reader.ReadDouble(ref n.Extent.XMin);
                        _reader.ReadDouble(ref n.Extent.YMin);
                        _reader.ReadDouble(ref n.Extent.XMax);
                        _reader.ReadDouble(ref n.Extent.YMax);
                        _reader.ReadDouble(ref n.CellWidth);
                        _reader.ReadDouble(ref n.CellHeight);
                        _reader.ReadInteger(ref n.ColumnCount);
                        _reader.ReadInteger(ref n.RowCount);

                        // Checks the counts in 64 bits before they are multiplied. For example,
                        // 70000 columns by 70000 rows gives 4.9e9, which is over int.MaxValue and
                        // is rejected here instead of overflowing at the next step.
                        if (n.ColumnCount < 0 || n.RowCount < 0 || (long)n.ColumnCount * n.RowCount > int.MaxValue)
                        {
                                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_FILEBADFORMAT), "ttkgs", 0);
                        }

                        i = n.ColumnCount * n.RowCount;
                        // Clears shifts left from an earlier load. Array.Resize on a null array
                        // also creates an empty one, so the length checks below always have an
                        // array to test.
                        Array.Resize(ref n.Shifts, 0);
                        for (int _y = 0; _y < n.RowCount; _y++)
                        {
                                // Cells are stored row by row, so cell (_x, _y) lands at index _y
                                // * ColumnCount + _x.
                                var o = _y * n.ColumnCount;
                                for (var _x = 0; _x < n.ColumnCount; _x++)
                                {
                                        _reader.ReadSingle(ref f_x);
                                        _reader.ReadSingle(ref f_y);
                                        if (o >= n.Shifts.Length)
                                        {
                                                // Grows the array by doubling, from at least 1024
                                                // cells, capped at the real cell count. For 3000
                                                // cells the length goes 0, 1024, 2048, 3000.
                                                Array.Resize(ref n.Shifts, (int)Math.Min(i, Math.Max(1024L, 2L * n.Shifts.Length)));
                                        }
                                        // Converts the stored arc-second values to radians. For
                                        // example, 3600 becomes 1 degree, about 0.01745 radians.
                                        n.Shifts[o] = GisPoint(f_x / 3600f * Math.PI / 180, f_y / 3600f * Math.PI / 180);
                                        o++;
                                }
                        }

                        // A zero flag after a grid's cells means no further subgrid follows.
                        _reader.ReadShortInt(ref b);
                        if (b == 0)
                        {
                                break;
                        }

                        // Reaching the end of the stream also ends the list, even when the flag
                        // was non-zero.
                        if (_reader.Eof())
                        {
                                break;
                        }

                        // Each further subgrid hangs off the previous one through Next, so the
                        // grids form a linked list starting at this object.
                        n.Next = new T_GridShiftTtkgs(null);
                        n = n.Next;
                }
            }
            catch (Exception)
            {
                // Every exception from the block above, including the count check, comes out as
                // one bad-format error.
                throw new EGIS_Exception(_rsrc(GIS_RS_ERR_FILEBADFORMAT), "ttkgs", 0);
            }
        }
        /// <summary>
        /// Tests whether a stream holds a ttkgridshift file, using the singleton metaclass.
        /// </summary>
        public static bool KiKe(Stream _stream)
        {
            return DiKX(T_GridShiftTtkgs.MetaClass.Instance, _stream);
        }
        /// <inheritdoc/>
        public override T_GridShift.MetaClass GetMetaClass()
        {
            return T_GridShiftTtkgs.MetaClass.Instance;
        }
        /// <inheritdoc/>
        public T_GridShiftTtkgs(Stream _stream) : base(_stream)
        {
        }
        /// <summary>
        /// Wraps the stream in a temporary buffered reader and compares the 12-character tag at
        /// offset 4. The reader is freed and the caller's position restored even when reading
        /// throws.
        /// </summary>
        public static bool DiKX(T_GridShift.MetaClass _meta, Stream _stream)
        {
            string s;
            long lastpos;

            s = null;

            lastpos = _stream.Position;
            try
            {
                DRAROVEL_BufferedStream _reader;
                _reader = new DRAROVEL_BufferedStream(_stream);
                try
                {
                    _reader.Position = 4;
                    _reader.ReadString(ref s, 12);

                    // Trim lets padding around the tag still match.
                    return Trim(s) == "ttkgridshift";
                }
                finally
                {
                    object obj = _reader;
                    FreeObject(ref obj);
                }
            }
            finally
            {
                // Restoring the position lets other recognisers, or the loader, read the same
                // stream from where the caller left it.
                _stream.Position = lastpos;
            }
        }/// <summary>
         /// Metaclass
         /// </summary>
        public class MetaClass : T_GridShift.MetaClass
        {
            /// <summary>
            /// The singleton instance of the MetaClass class.
            /// </summary>
            public readonly static T_GridShiftTtkgs.MetaClass Instance;
            /// <summary>
            /// Initializes a new instance of the MetaClass class.
            /// </summary>
            protected internal MetaClass()
            {
            }

            /// <summary>
            /// Initializes static fields of the MetaClass class.
            /// </summary>
            static MetaClass()
            {
                // One shared metaclass serves recognition and construction for every ttkgrid file.
                Instance = new T_GridShiftTtkgs.MetaClass();
            }

            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof(T_GridShiftTtkgs);
            }

            /// <inheritdoc/>
            public override bool Prerecognize(Stream _strm)
            {
                // Recognition runs the same header check as KiKe.
                return T_GridShiftTtkgs.DiKX(this, _strm);
            }

            /// <inheritdoc/>
            public override Object @new(Stream _strm)
            {
                // Passes the stream to the base constructor.
                return new T_GridShiftTtkgs(_strm);
            }
        }
    }
}
