/*
 * Static helpers for a grid and for two tool windows. Y(grid) clamps row heights, N is a message
 * window, U is a progress window. Open windows are found through NB.Y(UB.Y(), key). The keys come
 * from the same EP offsets that N and U pass to QC.Y in their InitializeComponent, which is why
 * the results are cast to N and U. P() starts a timer whose handler posts itself back to the
 * SynchronizationContext captured in timerContext. Y(string, ...) and P() call K first, so any
 * open N or U is closed before new work starts.
 */
using System.Timers;
using C1.Win.GaldaTia;

namespace A
{
    public sealed class X
    {
        /// <summary>
        /// Written only by P(), and read by OnTimerElapsed to move back to that thread.
        /// </summary>
        private static System.Threading.SynchronizationContext timerContext;
        /// <summary>
        /// Calls P between two UJP calls on the same split, using different constants. Any
        /// exception skips the remaining steps, including the second UJP call, and is swallowed.
        /// </summary>
        internal static void Y(GaldaTia grid, int maxRowHeight)
        {
            try
            {
                UJP.Y(RZ.Y(GZ.Y(grid), XP.Y(50856)), XP.Y(50860) != 0);
                MB.Y(grid);
                P(grid, maxRowHeight);
                MB.Y(grid);
                UJP.Y(RZ.Y(GZ.Y(grid), XP.Y(50864)), XP.Y(50868) != 0);
            }
            catch
            {
            }
        }
        /// <summary>
        /// The row-sizing mode is applied before the null check, so it is set even when no split is
        /// found.
        /// </summary>
        internal static void P(GaldaTia grid, int maxRowHeight)
        {
            Split split = RZ.Y(GZ.Y(grid), XP.Y(50872));
            XIP.Y(grid, (RowSizingEnum)XP.Y(50876));
            if (split == null)
            {
                return;
            }
            int rowCount = NW.Y(NJP.Y(split));
            // Returns when the row count is below the constant at 50880. The grid position is
            // saved only after this check.
            if (rowCount < XP.Y(50880))
            {
                return;
            }
            int savedPosition = OZP.Y(grid);
            XW.Y(grid);
            int firstRow = FZP.Y(split);
            if (firstRow > XP.Y(50884))
            {
                // The rows to size run from firstRow to firstRow plus a constant, capped at
                // rowCount.
                int lastRow = firstRow + XP.Y(50888);
                int minHeight = TZP.Y(grid);
                // A maxRowHeight below the threshold is replaced by LZP of the grid times a double
                // constant, truncated to int by the cast.
                if (maxRowHeight < XP.Y(50892))
                {
                    maxRowHeight = (int)(LZP.Y(grid) * XP.bhg(50896));
                }
                if (lastRow > rowCount)
                {
                    lastRow = rowCount;
                }
                C1DisplayColumn column;
                C1.Win.GaldaTia.BaseGrid.ViewRow row;
                int columnCount = NW.Y(KZ.Y(split));
                bool spacingChanged = (byte)XP.Y(50904) != 0;
                // The loop step and start index are both table constants. For each non-null
                // column, a non-default wrapping is replaced. Columns where IZP is true and PZP is
                // false have their YZP value reduced by a constant, and the flag is set.
                for (int i = XP.Y(50908); i < columnCount; i += XP.Y(50924))
                {
                    column = IZ.Y(KZ.Y(split), i);
                    if (column != null)
                    {
                        if (MZP.Y(HZP.Y(column)) != default(TextWrapping))
                        {
                            QZP.Y(HZP.Y(column), (TextWrapping)XP.Y(50912));
                        }
                        if (IZP.Y(column))
                        {
                            if (!PZP.Y(column))
                            {
                                AJP.Y(column, YZP.Y(column) - XP.Y(50916));
                                spacingChanged = (byte)XP.Y(50920) != 0;
                            }
                        }
                    }
                }
                // Each row goes through GZP and is then clamped into the range [minHeight,
                // maxRowHeight]. The minimum is tested first, so it wins if minHeight exceeds
                // maxRowHeight. A failure on one row is swallowed and does not stop the loop.
                for (int rowIndex = firstRow; rowIndex < lastRow; rowIndex += XP.Y(50928))
                {
                    row = BZP.Y(NJP.Y(split), rowIndex);
                    try
                    {
                        GZP.Y(row);
                        if (RZP.Y(row) < minHeight)
                        {
                            KZP.Y(row, minHeight);
                        }
                        else if (RZP.Y(row) > maxRowHeight)
                        {
                            KZP.Y(row, maxRowHeight);
                        }
                    }
                    catch
                    {
                    }
                }
                // Adds the constant at 50936 to the same set of columns, but only when the first
                // loop set the flag.
                if (spacingChanged)
                {
                    for (int i = XP.Y(50932); i < columnCount; i += XP.Y(50940))
                    {
                        column = IZ.Y(KZ.Y(split), i);
                        if (column != null)
                        {
                            if (IZP.Y(column))
                            {
                                if (!PZP.Y(column))
                                {
                                    AJP.Y(column, YZP.Y(column) + XP.Y(50936));
                                }
                            }
                        }
                    }
                }
                // The saved position is restored only when it exceeds the threshold at 50944.
                if (savedPosition > XP.Y(50944))
                {
                    VJP.Y(grid, savedPosition);
                }
                // DJP runs only when RS.Y(grid) equals rowCount minus a constant.
                if (RS.Y(grid) == rowCount - XP.Y(50948))
                {
                    DJP.Y(grid, XP.Y(50952), XP.Y(50956));
                }
                US.P(grid, XP.Y(50960) != 0);
            }
        }
        /// <summary>
        /// Closes any open windows first. Left and top are replaced by table defaults only when
        /// both are zero.
        /// </summary>
        public static void Y(string caption, string message, int left, int top)
        {
            X.K();
            JZP.Y(XP.Y(50964) != 0);
            if (left == 0)
            {
                if (top == 0)
                {
                    left = XP.Y(50968);
                    top = XP.Y(50972);
                }
            }
            XB.Y(new N(caption, message, left, top));
            KI.Y();
        }
        /// <summary>
        /// Captures the calling thread's SynchronizationContext before the timer starts, so that
        /// elapsed callbacks can be posted back to it. The interval comes from a double constant,
        /// and ZZP is called last.
        /// </summary>
        public static void P()
        {
            X.K();
            JZP.Y(XP.Y(50976) != 0);
            timerContext = System.Threading.SynchronizationContext.Current;
            System.Timers.Timer timer = EZP.Y();
            CZP.Y(timer, XP.Y(50980) != 0);
            SZP.Y(timer, new System.Timers.ElapsedEventHandler(X.OnTimerElapsed));
            WZP.Y(timer, XP.bhg(50984));
            ZZP.Y(timer);
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread. When a context was captured and
        /// this thread is not on it, the handler posts a call to itself there and returns, and the
        /// real work runs in that second call. With no captured context, the handler runs directly
        /// on the pool thread.
        /// </summary>
        private static void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            AZP.Y(YWP.Y(), (System.Threading.ThreadPriority)XP.Y(50992));
            System.Threading.SynchronizationContext context = timerContext;
            if (context != null && System.Threading.SynchronizationContext.Current != context)
            {
                context.Post(state => X.OnTimerElapsed(sender, e), null);
                return;
            }
            // When DZP is true, an N window is created if none is open. If UZP of the timer
            // exceeds the constant at 50996, the interval is switched to the constant at 51004.
            if (DZP.Y())
            {
                if (NB.Y(UB.Y(), EP.Y(64039)) == null)
                {
                    XB.Y(new N());
                }
                if (UZP.Y((System.Timers.Timer)sender) > XP.bhg(50996))
                {
                    WZP.Y((System.Timers.Timer)sender, XP.bhg(51004));
                    return;
                }
            }
            else if (NB.Y(UB.Y(), EP.Y(64039)) != null)
            {
                if (!NZP.Y(NB.Y(UB.Y(), EP.Y(64039))))
                {
                    SI.P(NB.Y(UB.Y(), EP.Y(64039)));
                    KI.Y();
                    return;
                }
            }
            else
            {
                // With neither condition holding, the timer is passed to VZP and then XZP, which
                // ends this path.
                VZP.Y((System.Timers.Timer)sender);
                XZP.Y((System.Timers.Timer)sender);
            }
        }
        /// <summary>
        /// Creates a U when none is open. Otherwise the existing instance's P updates the bar, so
        /// the later caption, message and position arguments are ignored.
        /// </summary>
        public static void I(string caption, string message, long value, long maximum, int left, int top)
        {
            if (NB.Y(UB.Y(), EP.Y(64066)) == null)
            {
                XB.Y(new U(caption, message, left, top, value, maximum));
            }
            else
            {
                ((U)NB.Y(UB.Y(), EP.Y(64066))).P(value, maximum);
            }
            KI.Y();
        }
        /// <summary>
        /// Closes an open N only when NZP returns false. An open U is closed unconditionally. KI.Y
        /// runs in every case.
        /// </summary>
        public static void K()
        {
            JZP.Y(XP.Y(51012) != 0);
            MI.Y(C.cgw, XP.Y(51016));
            if (NB.Y(UB.Y(), EP.Y(64039)) != null)
            {
                if (!NZP.Y((N)NB.Y(UB.Y(), EP.Y(64039))))
                {
                    SI.P(NB.Y(UB.Y(), EP.Y(64039)));
                }
            }
            if (NB.Y(UB.Y(), EP.Y(64066)) != null)
            {
                SI.P(NB.Y(UB.Y(), EP.Y(64066)));
            }
            KI.Y();
        }
    }
}
