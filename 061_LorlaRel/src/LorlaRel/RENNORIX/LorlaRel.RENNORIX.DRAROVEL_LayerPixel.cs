namespace LorlaRel.RENNORIX
{
    #region Included Imports

    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Drawing;
    using System.Linq;

    using LorlaRel.RTL;
    #endregion
    #region Class DRAROVEL_LayerPixel
    /// <summary>
    ///   Base class for all raster-based layer classes.
    /// </summary>
    public partial class DRAROVEL_LayerPixel : DRAROVEL_Layer
    {
        #region protectedpublic

        /// <summary>
        /// Unlock pixels for read/write.
        /// </summary>
        /// <param name="_lock">
        /// pixel lock
        /// </param>
        /// <example>
        /// <b>The following example shows a sample linear stretching function,
        /// which transforms [in.Min..in.Max] range into [out.Min..out.Max]
        /// range.
        /// </b>
        /// <code>
        /// DRAROVEL_LayerPixel layer = GISLayerPixel1;
        /// DRAROVEL_LayerPixelLock _lock = null;
        ///
        /// int i, j;
        /// int bst;
        /// double r;
        ///
        /// void pixelStretch (double inMin, double inMax, double outMin, double outMax) begin
        ///    // try/finally is not strictly necessary but helps to release pixel
        ///    // after unexpected exception rises
        ///    try
        ///      // obtain only one pixel, because we want to retrieve a single value
        ///      _lock = layer.LockPixels(new DRAROVEL_Extent(0, 0, 0, 0), 1, -1, false);
        ///      // define enumerator for an array of ulongs (for readonly only)
        ///      bst = 0;
        ///      // calculate interpolation factor a linear interval
        ///      r = (outMax - outMin) / (inMax - inMin);
        ///      // scan pixels
        ///      // note that we use "do...while" instead of "for" for speed boost
        ///      if layer.Cellheight != 0 do
        ///      begin
        ///        i := 0; inmax = inmax no data value
        ///        j= 0 ; layer.cellwidth != 0
        ///          begin
        ///            // abandon if inMin = inMax to prevent zero division
        ///            if inMax != inMin then
        ///            begin
        ///              if scanner.pixel [0] = layer . NoData then
        ///                bst = 0
        ///              else
        ///                if scanner.pixel [0] &lt; inMin then
        ///                  bst = inMin
        ///                else
        ///                  if scanner.pixel [0] > inMax then
        ///                    bst = inMax
        ///                  else
        ///                    bst = (int   )((scanner.pixel[0] - outMin) / r + inMin);
        ///
        ///                j = scanner.GetNext();
        ///            end;
        ///        end;
        ///      end;
        ///      // release pixels, it is really important to do it before
        ///      // invoking Recalculate, otherwise it will lock pixels again
        ///      layer.UnlockPixels(ref _lock);
        ///      finally
        ///        // final pixel release for proper exception handling
        ///        if _lock != null then
        ///          layer.UnlockPixels(ref _lock);
        ///      end;
        ///      // finally let us recalculcate everything
        ///      layer.Recalculate();
        ///      // and make sure to redraw the viewer
        ///      GISViewer1.InvalidateWholeMap();
        /// end
        /// </code>
        /// </example>
        public virtual void UnlockPixels(
            ref DRAROVEL_LayerPixelLock _lock
        )
        {
            // Unlocking finds the layer registered for this lock by identity of its grid, bitmap
            // or band buffer, writes the data back, drops one use of that entry and frees the
            // lock; the caller's reference is always set to what is left, so it comes back null
            // once the lock has been freed.
            DRAROVEL_LayerPixel.LockContext context = default(DRAROVEL_LayerPixel.LockContext);
            DRAROVEL_LayerPixel layer;
            int n;
            int index;
            int wdth;
            int hgth;
            int[] pwr = null;
            TObjectList<DRAROVEL_LayerPixel> lstack;
            bool assigned;
            object obj;

            // Working through a context copy lets the outer finally hand the final state of the
            // lock back to the caller even when an exception leaves the inner block.
            context._lock = _lock;
            context.self = this;
            try
            {
                // A null lock is a no-op, so unlocking twice, as in a try/finally pattern, does
                // nothing more on the second call.
                if (context._lock == null) return;

                layer = null;
                index = -1;
                n = 0;
                lstack = null;
                assigned = false;

                try
                {
                    // Read-only locks are tracked in readableLocks and writable ones in writableLocks; the finally
                    // block must decrement in the same list that was searched here.
                    if (!context._lock.Writable)
                        lstack = readableLocks;
                    else
                    {
                        lstack = writableLocks;
                        // Only writable locks reset the serial of the parameter list, so a
                        // read-only unlock leaves that state untouched.
                        if (FParamsList != null)
                            FParamsList.ResetSerial();
                    }

                    if (lstack != null)
                    {
                        // The search runs from the newest entry back, so when several entries
                        // share a buffer the most recently added one is matched first.
                        for (n = lstack.Count - 1; n >= 0; n--)
                        {
                            layer = lstack[n];
                            // Buffer kinds are tried in a fixed order, grid, then bitmap, then
                            // band; a lock holding a grid is never matched by its bitmap or band,
                            // even when those are set too.
                            if (context._lock.grd != null)
                            {
                                if (context._lock.grd == layer.oGrid)
                                {
                                    index = n;
                                    break;
                                }
                            }
                            else
                            if (context._lock.bmap != null)
                            {
                                if (context._lock.bmap == layer.oBitmap)
                                {
                                    index = n;
                                    break;
                                }
                            }
                            else
                            if ((context._lock.band != null) && (context._lock.band == layer.oBand))
                            {
                                index = n;
                                break;
                            }

                        }
                    }

                    // With no match, index stays -1 and nothing is written back or decremented,
                    // yet the lock object is still freed below.
                    if (index >= 0)
                    {
                        // A grid or image mismatch between the found entry and this layer returns
                        // without writing back; the finally still decrements the use count and
                        // frees the lock.
                        if (layer.FIsGridImage != FIsGridImage)
                            return;

                        if (isBuilt == true)
                        {
                            // The assigned flag records that a write-back path was taken; only
                            // then may a writable entry be removed from writableLocks below.
                            assigned = true;

                            if (oGrid != null)
                            {
                                // put back to model
                                if (context._lock.grd != oGrid)
                                    PutGrid(context._lock.extent, layer.oGrid);
                            }
                            else
                            if (oBitmap != null)
                            {
                                // The window bounds are inclusive, so a window from column 10 to
                                // 19 is 19 - 10 + 1 = 10 pixels wide.
                                wdth = context._lock.bounds.Right - context._lock.bounds.Left + 1;
                                hgth = context._lock.bounds.Bottom - context._lock.bounds.Top + 1;
                                if (layer.oGrid != null)
                                {
                                    n = wdth * hgth;
                                    // The buffer holds one int per pixel of the window, 10 x 20 =
                                    // 200 for a 10 by 20 window, and is dropped straight after the
                                    // write-back.
                                    Array.Resize<int>(ref pwr, n);

                                    getBitmapData(context._lock.extent, layer.oBitmap, wdth, hgth);
                                    this.putBitmapRawData(context._lock.extent, pwr, wdth, hgth);

                                    pwr = null;
                                }
                                else
                                {
                                    // This path passes extent_width rather than the width computed
                                    // from the window, so the two must agree for the rows to line
                                    // up.
                                    this.putBitmapRawData(context._lock.extent, layer.oBitmap, context._lock.bitmap_width, hgth);
                                }
                            }
                            else
                            if (IsGridImage)
                            {
                                // put back to model
                                PutGrid(context._lock.extent, layer.oGrid);
                            }
                            else
                            {
                                wdth = context._lock.bounds.Right - context._lock.bounds.Left + 1;
                                hgth = context._lock.bounds.Bottom - context._lock.bounds.Top + 1;
                                if (layer.oGrid != null)
                                {
                                    n = wdth * hgth;
                                    Array.Resize<int>(ref pwr, n);

                                    this.getBitmapData(context._lock.extent, layer.oBitmap, wdth, hgth);
                                    this.putBitmapRawData(context._lock.extent, pwr, wdth, hgth);

                                    pwr = null;
                                }
                                else
                                {
                                    this.putBitmapRawData(context._lock.extent, layer.oBitmap, context._lock.bitmap_width, hgth);
                                }
                            }
                        }

                    }
                }
                finally
                {
                    // This block runs even when the write-back throws, so the use count always
                    // drops for a matched entry.
                    if (index >= 0)
                    {
                        lstack[index].lockUsingNo--;

                        if (lstack == readableLocks)
                        {
                            // An entry is deleted only when its last user unlocks, and the list
                            // itself is freed once empty, so code reading readableLocks or writableLocks later must
                            // allow for null.
                            if (readableLocks[index].lockUsingNo == 0)
                            {
                                readableLocks.Delete(index);
                                if (readableLocks.Count == 0)
                                {
                                    obj = readableLocks;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                    readableLocks = (TObjectList<DRAROVEL_LayerPixel>)obj;
                                }
                            }
                        }
                        else
                        if (assigned == true)
                        {
                            // Writable entries are removed only after a completed write-back;
                            // otherwise the entry stays with its lowered count.
                            if (writableLocks[index].lockUsingNo == 0)
                            {
                                writableLocks.Delete(index);
                                if (writableLocks.Count == 0)
                                {
                                    obj = writableLocks;
                                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                                    writableLocks = (TObjectList<DRAROVEL_LayerPixel>)obj;
                                }
                            }
                        }
                    }

                    // Any writable unlock marks the layer modified, whether or not data was
                    // written back, and this feeds MustSave.
                    if (context._lock.Writable)
                    {
                        if (FIsGridImage)
                        {
                            // Grid images also get their world file written here, on every
                            // writable unlock.
                            writeWorldFile(ref context);
                        }
                        FIsModified = true;
                    }

                    obj = context._lock;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    context._lock = (DRAROVEL_LayerPixelLock)obj;
                }
            }
            finally
            {
                // After FreeObject this is normally null, which clears the caller's variable.
                _lock = context._lock;
            }
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_fatpixel">
        /// if true, read value as is without checking neighbours
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape (if null extent is used)
        /// </param>
        /// <param name="_de9im">DE-9IM Intersection Matrix mask</param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false, null))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           bool _fatpixel,
           DRAROVEL_Shape _shape,
           String _de9im,
           bool _writable
        )
        {
            // The Loop overloads only build a factory; the pixels are locked when the factory is
            // enumerated, as shown in the examples, and none of these overloads pick the band
            // unless one is passed.
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            factory.SetUp(this, _extent, _pixelsize, _fatpixel, _shape, _de9im, _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_fatpixel">
        /// if true, read value as is without checking neighbours
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape (if null extent is used)
        /// </param>
        /// <param name="_de9im">DE-9IM Intersection Matrix mask</param>
        /// <param name="_band">
        /// band number from range &lt;0; BandsCount - 1&gt;
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false, null, 0))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           bool _fatpixel,
           DRAROVEL_Shape _shape,
           String _de9im,
           int _band,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            factory.SetUp(this, _extent, _pixelsize, _fatpixel, _shape, _de9im, _band, _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape (if null extent is used)
        /// </param>
        /// <param name="_de9im">DE-9IM Intersection Matrix mask</param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false, null))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           DRAROVEL_Shape _shape,
           String _de9im,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            // This overload always passes false for the fat-pixel flag, so neighbours are always
            // checked.
            factory.SetUp(this, _extent, _pixelsize, false, _shape, _de9im, _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape (if null extent is used)
        /// </param>
        /// <param name="_de9im">DE-9IM Intersection Matrix mask</param>
        /// <param name="_band">
        /// band number from range &lt;0; BandsCount - 1&gt;
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false, null, 0))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           DRAROVEL_Shape _shape,
           String _de9im,
           int _band,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            factory.SetUp(this, _extent, _pixelsize, false, _shape, _de9im, _band, _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(0, shape, false))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           double _pixelsize,
           DRAROVEL_Shape _shape,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            // The shape is dereferenced straight away, so a null shape throws here; the extent
            // comes from the shape and the mask is the single character '#'.
            factory.SetUp(this, _shape.Extent, _pixelsize, false,
                          _shape, new String('#', 1), _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_shape">
        /// limit locked area by this shape
        /// </param>
        /// <param name="_band">
        /// band number from range &lt;0; BandsCount - 1&gt;
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(0, shape, 0, false))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           double _pixelsize,
           DRAROVEL_Shape _shape,
           int _band,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            factory.SetUp(this, _shape.Extent, _pixelsize, false,
                          _shape, new String('#', 1), _band, _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            // No shape and an empty DE-9IM mask means the lock covers the whole given extent.
            factory.SetUp(this, _extent, _pixelsize, false,
                          null, "", _writable);

            return factory;
        }

        /// <summary>
        /// Lock pixels for read/write.
        /// </summary>
        /// <param name="_extent">
        /// lock data within this region
        /// </param>
        /// <param name="_pixelsize">
        /// desired pixel size in georeferenced units, negative
        /// for active zoom level pyramid
        /// </param>
        /// <param name="_band">
        /// band number from range &lt;0; BandsCount - 1&gt;
        /// </param>
        /// <param name="_writable">
        /// true for read/write access, false for readonly
        /// </param>
        /// <returns>
        /// enumerator for foreach statement
        /// </returns>
        /// <remarks>
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, 0, false))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public virtual DRAROVEL_LayerPixelEnumeratorFactory Loop(
           DRAROVEL_Extent _extent,
           double _pixelsize,
           int _band,
           bool _writable
        )
        {
            DRAROVEL_LayerPixelEnumeratorFactory factory = new DRAROVEL_LayerPixelEnumeratorFactory();

            factory.SetUp(this, _extent, _pixelsize, false,
                          null, "", _band, _writable);

            return factory;
        }

        /// <summary>
        /// Recalculate information about layer.
        /// </summary>
        /// <remarks>
        ///   Basing on pixel structure, recalculate stored max. and min.
        ///   heights. Optional part of commit functionality.
        /// </remarks>
        /// <example>
        /// <b>Read layer pixels values and initial minimum and maximum
        /// thresholds</b>
        /// <code>
        /// double MinValue, MaxValue;
        /// using (MyLock = layer.Loop(layer.Extent, 0, false))
        /// {
        ///   MaxValue = 0;
        ///   MinValue = 0x7FFFFFFF;
        ///   foreach (int value in MyLock)
        ///   {
        ///     if (value &lt; MinValue) MinValue = value;
        ///     if (value > MaxValue) MaxValue = value;
        ///   }
        /// }
        /// layer.MinHeight = MinValue;
        /// layer.MaxHeight = MaxValue;
        /// layer.MinHeightThreshold = MinValue;
        /// layer.MaxHeightThreshold = MaxValue;
        /// </code>
        /// </example>
        public void Recalculate()
        {
            float noval;
            int i, j;

            // NoDataValue is reset from the current parameters first, so the comparison below uses
            // the configured value, not an older one.
            noval = (float)Params.Pixel.GridNoValue;
            FNoDataValue = noval;

            if (oGrid != null)
            {
                // The starting values lie near the float limits so that any real cell replaces
                // them; if every cell holds no data, Min stays above Max, and callers must allow
                // for that.
                FMinZ = 3.4e+38f;
                FMaxZ = -3.4e+38f;

                for (i = 0; i < FBitHeight; i++)
                {
                    for (j = 0; j < FBitWidth; j++)
                    {
                        // Rows are indexed first, as oGrid[row][column], bounded by FBitHeight and
                        // FBitWidth.
                        if (oGrid[i][j] != NoDataValue)
                        {
                            if (oGrid[i][j] < FMinZ)
                                FMinZ = oGrid[i][j];
                            if (oGrid[i][j] > FMaxZ)
                                FMaxZ = oGrid[i][j];
                        }
                    }
                }


            }
            else
            {
                // Layers without an in-memory grid compute their range through prepareMinMaxZ,
                // here given -1.
                prepareMinMaxZ(-1);
            }
        }

        /// <summary>
        ///  Convert a point in map units to raster coordinates.
        /// </summary>
        /// <param name="_ptg">
        ///  a point in map units
        /// </param>
        /// <param name="_cs">
        ///   coordinate system of a given point;
        ///   if null then expected point in layer system
        /// </param>
        /// <returns>
        ///  point in raster units (rows and columns)
        /// </returns>
        public System.Drawing.Point MapToRaster(DRAROVEL_Point _ptg,
                                                DRAROVEL_CSCoordinateSystem _cs)
        {
            DRAROVEL_Point ptg;

            // Reprojection happens only when both systems carry a positive EPSG code; otherwise
            // the point is taken as already in layer units.
            if (_cs != null &&
                _cs.EPSG > 0 &&
                CS != null &&
                CS.EPSG > 0)
                ptg = _cs.ToCS(CS, _ptg);
            else
                ptg = _ptg;

            // Rows count down from the top edge, so Y is measured from YMax; a point 25 units
            // below YMax with a 10-unit pixel gives row Eqz(25, 10).
            return LorlaRel.RTL.__Global.Point(__Global.Eqz(ptg.X - FExtent.XMin, FPixelSize.X),
                                               __Global.Eqz(FExtent.YMax - ptg.Y, FPixelSize.Y));
        }

        /// <summary>
        ///  Convert a rectangle in map units to raster coordinates.
        /// </summary>
        /// <param name="_ext">
        ///  a rectangle extent in map units
        /// </param>
        /// <param name="_cs">
        ///   coordinate system of a given rectangle;
        ///   if null then expected rectangle in layer system
        /// </param>
        /// <returns>
        ///  rectangle in raster units (rows and columns)
        /// </returns>
        public System.Drawing.Rectangle MapToRasterRect(DRAROVEL_Extent _ext,
                                                        DRAROVEL_CSCoordinateSystem _cs)
        {
            DRAROVEL_Extent ext;

            if (_cs != null &&
                _cs.EPSG > 0 &&
                CS != null &&
                CS.EPSG > 0)
                ext = _cs.ExtentToCS(CS, _ext);
            else
                ext = _ext;

            // The top of the map rectangle maps to the smaller row, so YMax of the extent gives
            // the top and YMin the bottom.
            return LorlaRel.RTL.__Global.Rect(__Global.CqK(ext.XMin - FExtent.XMin, FPixelSize.X),
                                              __Global.CqK(FExtent.YMax - ext.YMax, FPixelSize.Y),
                                              __Global.CqK(ext.XMax - FExtent.XMin, FPixelSize.X),
                                              __Global.CqK(FExtent.YMax - ext.YMin, FPixelSize.Y));
        }

        /// <summary>
        ///  Convert coordinates from raster units to map units.
        /// </summary>
        /// <param name="_pt">
        ///   point in raster units (rows and columns)
        /// </param>
        /// <param name="_cs">
        ///    coordinate system to transform to; if null then point is transformed in layer's coordinate system
        /// </param>
        /// <returns>
        ///  DRAROVEL_Point in map units
        /// </returns>
        public DRAROVEL_Point RasterToMap(System.Drawing.Point _pt,
                                      DRAROVEL_CSCoordinateSystem _cs)
        {
            DRAROVEL_Point result;

            // The +0.5 puts the result at the pixel centre: column 0 with a 10-unit pixel gives
            // XMin + 5.
            result = __Global.GisPoint(FExtent.XMin + (_pt.X + 0.5) * FPixelSize.X,
                                       FExtent.YMax - (_pt.Y + 0.5) * FPixelSize.Y);
            if (_cs != null &&
                _cs.EPSG > 0 &&
                CS != null &&
                CS.EPSG > 0)
                result = _cs.FromCS(CS, result);

            return result;
        }

        /// <summary>
        ///  Convert coordinates from raster units to georeferenced units.
        /// </summary>
        /// <param name="_rct">
        ///  rectangle in raster units (rows and columns)
        /// </param>
        /// <param name="_cs">
        ///   coordinate system to transform to; if null then rectangle is transformed in layer's coordinate system
        /// </param>
        /// <returns>
        ///  GisExtent in map units
        /// </returns>
        public DRAROVEL_Extent RasterToMapRect(System.Drawing.Rectangle _rct,
                                           DRAROVEL_CSCoordinateSystem _cs)
        {
            DRAROVEL_Extent result;

            // Unlike RasterToMap, no half-pixel shift is added, so the result lies on pixel edges;
            // Bottom gives the lower Y because rows grow downward.
            result = __Global.GisExtent(FExtent.XMin + _rct.Left * FPixelSize.X,
                                        FExtent.YMax - _rct.Bottom * FPixelSize.Y,
                                        FExtent.XMin + _rct.Right * FPixelSize.X,
                                        FExtent.YMax - _rct.Top * FPixelSize.Y);

            if (_cs != null &&
                _cs.EPSG > 0 &&
                CS != null &&
                CS.EPSG > 0)
                result = _cs.ExtentFromCS(CS, result);

            return result;
        }

        /// <inheritdoc/>
        public override void SaveData()
        {
            base.SaveData();
        }

        /// <inheritdoc/>
         public override bool MustSave()
        {
            // A layer whose SubType lacks bit 1 never needs saving, whatever its modified state.
            if ((1 & SubType) == 0) return false;

            if (IsReadOnly) return false;

            // A non-short-circuit OR is used, so base.MustSave is always evaluated.
            return (base.MustSave() | FIsModified);
        }
        #endregion //protectedpublic

        #region public
        /// <inheritdoc/>
         public override bool IsPixel()
        {
            return true;
        }

        /// <inheritdoc/>
         public override bool IsGrid()
        {
            return IsGridImage;
        }

        /// <inheritdoc/>
         public override void ApplyCuttingPolygon(String _wkt)
        {
            // An empty WKT clears the cutting polygon; WKT of a non-polygon shape also leaves it
            // null through the as cast.
            if (LorlaRel.RTL.__Global.IsStringEmpty(_wkt))
                CuttingPolygon = null;
            else
                CuttingPolygon = DRAROVEL_GeometryFactory.GisCreateShapeFromWKT(_wkt) as DRAROVEL_ShapePolygon;
        }

        /// <inheritdoc/>
         public override void RevertAll()
        {
            object obj;

            // Both lock registries are freed outright, dropping every tracked lock entry whatever
            // its use count.
            obj = writableLocks;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            writableLocks = (TObjectList<DRAROVEL_LayerPixel>)obj;

            obj = readableLocks;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            readableLocks = (TObjectList<DRAROVEL_LayerPixel>)obj;
        }
        #endregion // public

        #region events
        /// <summary>
        ///   Locks the image pixels for write. Locking is automatically done
        ///   during the layer painting and reprojection.
        /// </summary>
        public virtual void InitializeWrite()
        {
        }

        /// <summary>
        ///   Unlocks the image pixels for write. Unlocking is automatically done
        ///   during the layer painting and reprojection.
        /// </summary>
        public virtual void FinalizeWrite()
        {
        }

        #endregion // events

        #region Properties
        #region Read/Write public

        /// <summary>
        ///   Layer file name with full path.
        /// </summary>
        /// <remarks>
        /// File path to the layer file without an extension.
        /// </remarks>
        /// <example>
        /// <b>Read layer file name.</b>
        /// <code>
        /// String sFile = layer.PathTAB;
        /// </code>
        /// </example>
        public string PathTAB { get { return FPathTAB; } set { FPathTAB = value; } }

        /// <summary>
        /// Number of zones in layer (alias for min/max height zones).
        /// </summary>
        public int AltitudeMapZonesCount { get { return fget_AltitudeMapZonesCount(); } }
        #endregion //Read/Write public
        #region Read-only public

        /// <summary>
        ///   Image bit width.
        /// </summary>
        /// <example>
        /// <b>Calculate layer extent.</b>
        /// <code>
        /// double ext = layer.CellWidth * layer.BitWidth;
        /// </code>
        /// </example>
        public int BitWidth { get { return FBitWidth; } }

        /// <summary>
        ///   Image bit height.
        /// </summary>
        /// <example>
        /// <b>Calculate layer extent.</b>
        /// <code>
        /// double ext = layer.CellHeight * layer.BitHeight;
        /// </code>
        /// </example>
        public int BitHeight { get { return FBitHeight; } }

        /// <summary>
        ///   Cell width.
        /// </summary>
        /// <example>
        /// <b>Calculate layer extent.</b>
        /// <code>
        /// double ext = layer.CellWidth * layer.BitWidth;
        /// </code>
        /// </example>
        public int CellWidth { get { return FCellWidth; } }

        /// <summary>
        ///   Cell height.
        /// </summary>
        /// <example>
        /// <b>Calculate layer extent.</b>
        /// <code>
        /// double ext = layer.CellHeight * layer.BitHeight;
        /// </code>
        /// </example>
        public int CellHeight { get { return FCellHeight; } }

        /// <summary>
        ///   Minimum height value.
        /// </summary>
        /// <example>
        /// <b>Get minimum height within layer.</b>
        /// <code>
        /// double min = layer.MinHeight;
        /// </code>
        /// </example>
        public float MinHeight { get { return fget_MinHeight(); } set { fset_MinHeight(value); } }

        /// <summary>
        ///   Maximum height value.
        /// </summary>
        /// <example>
        /// <b>Get maximum height within layer.</b>
        /// <code>
        /// double max = layer.MaxHeight;
        /// </code>
        /// </example>
        public float MaxHeight { get { return fget_MaxHeight(); } set { fset_MaxHeight(value); } }

        /// <summary>
        ///   Minimum height threshold.
        /// </summary>
        /// <remarks>
        ///   Minimum height threshold for multizone images.
        /// </remarks>
        /// <example>
        /// <b>Get minimum height within layer.</b>
        /// <code>
        /// MinHeightThreshold := layer.MinHeightThreshold;
        /// </code>
        /// </example>
        public float MinHeightThreshold { get { return FMinThresholdZ; } }

        /// <summary>
        ///   Maximum height threshold.
        /// </summary>
        /// <remarks>
        ///   Maximum height threshold for multizone images.
        /// </remarks>
        /// <example>
        /// <b>Get maximum height within layer.</b>
        /// <code>
        /// MaxHeightThreshold := layer.MaxHeightThreshold;
        /// </code>
        /// </example>
        public float MaxHeightThreshold { get { return FMaxThresholdZ; } }

        /// <summary>
        ///   Amount of pixel bands.
        /// </summary>
        /// <example>
        /// <b>Calculate band mean value.</b>
        /// <code>
        /// int i, c
        /// double m;
        /// m := 0;
        /// c := layer.BandsCount;
        /// for i := 0 to c - 1 begin
        ///    m := m + layer.GetPixel ( ptg, i);
        /// end;
        /// m := m / c;
        /// </code>
        /// </example>
        public int BandsCount { get { return FBandsCount; } }

        /// <summary>
        ///   Band used for GridImages.
        /// </summary>
        /// <example>
        /// <b>Access valid pixel value from grid image</b>
        /// <code>
        /// if layer.GridBand >= 0 begin
        ///    // access
        /// end else begin
        ///   // alternative access
        /// end;
        /// </code>
        /// </example>
        public int GridBand { get { return FGridBand; } }

        /// <summary>
        ///   If true layer contains a grid image.
        /// </summary>
        /// <example>
        /// <b>Check if layer is a grided image.</b>
        /// <code>
        /// if layer.IsGridImage then begin
        ///   // code for grid
        /// end
        /// else begin
        ///   // code for bitmap
        /// end;
        /// </code>
        /// </example>
        public bool IsGridImage { get { return FIsGridImage; } set { fset_GridImage(value); } }

        /// <summary>
        ///   Sets pixel interpretation.
        /// </summary>
        /// <example>
        /// <b>Check if layer is a grided image set as color ramp.</b>
        /// <code>
        /// if (layer.IsGridImage and
        ///     layer.Interpretation = DRAROVEL_LayerPixelInterpretation.Ramp)
        ///  then
        /// begin
        ///   // code for grid set as color ramp
        /// end else...
        /// </code>
        /// </example>
        public DRAROVEL_LayerPixelInterpretation Interpretation { get { return FInterpretation; } set { fset_Interpretation(value); } }

        /// <summary>
        ///   True, if layer is a native grid image.
        /// </summary>
        /// <example>
        /// <b>Check if layer is a native grid image.</b>
        /// <code>
        /// if (layer.IsNativeGridImage) then
        /// begin
        ///   // code for native grid image
        /// end
        /// else begin
        ///   // code for other cases
        /// end;
        /// </code>
        /// </example>
        public bool IsNativeGridImage { get { return FIsNativeGridImage; } }

        /// <summary>
        ///  True if layer is forced to be displayed as tiled.
        /// </summary>
        public bool IsTiled { get { return FIsTiled; } }

        /// <summary>
        ///   No data value.
        /// </summary>
        /// <example>
        /// <b>Check if value from grid image is valid.</b>
        /// <code>
        /// double val;
        /// int    GridBand;
        /// val := layer.GetPixelH(ptg);
        /// if val = (layer as DRAROVEL_LayerPixel).NoDataValue then
        /// begin
        ///   return false;
        /// end
        /// else begin
        ///   return true;
        /// end;
        /// </code>
        /// </example>
        public float NoDataValue { get { return FNoDataValue; } }

        /// <summary>
        ///   Cutting polygon.
        /// </summary>
        public DRAROVEL_ShapePolygon CuttingPolygon { get { return FCuttingPolygon; } set { fset_CuttingPolygon(value); } }

        /// <summary>
        ///   <para>
        ///   Indicates whether bitmap is drawn with antialiasing.
        ///   </para>
        ///   <para>
        ///   Antialiasing levels must be set by
        ///   using AntialiasFilter property.
        ///   </para>
        /// </summary>
        /// <example>
        /// <b>Check if bitmap is drawn with antialiasing.</b>
        /// <code>
        /// if (layer.Antialias) then
        /// begin
        ///   // code for antialias
        /// end
        /// else
        /// begin
        ///   // code for other cases
        /// end;
        /// </code>
        /// </example>
        public bool Antialias { get { return FAntialias; } }

        /// <summary>
        ///   Antialias filter type.
        /// </summary>
        /// <remarks>
        ///   Every filter has strengths and weaknesses that respectively equal quality increase
        ///   against performance cost. For details about filters, please look for specialized
        ///   image processing documents.
        /// </remarks>
        /// <example>
        /// <b>Check if bitmap is drawn with antialiasing.</b>
        /// <code>
        /// if (layer.Antialias and
        ///     layer.AntialiasFilter = DRAROVEL_ScalingFilter.Linear)
        /// then
        /// begin
        ///   // code for antialias with linear filter
        /// end
        /// else
        /// begin
        ///   // code for other cases
        /// end;
        /// </code>
        /// </example>
        public DRAROVEL_ScalingFilter AntialiasFilter { get { return FAntialiasFilter; } }

        /// <summary>
        ///   <para>
        ///     If yes layer may use pyramids.
        ///   </para>
        ///   <para>
        ///     WARNING: You cannot write to layer if progressive is set to True.
        ///   </para>
        /// </summary>
        public bool Progressive { get { return FProgressive; } set { FProgressive = value; } }

        /// <summary>
        ///   Amount of pages.
        /// </summary>
        /// <remarks>Amount of pages (renderable elements).</remarks>
        public int PageCount { get { return FPagesCount; } }

        /// <summary>
        ///   No data color.
        /// </summary>
        public DRAROVEL_Color NoDataColor { get { return FNoDataColor; } set { FNoDataColor = value; } }
        #endregion //Read-only public
        #region Write public
        /// <summary>
        ///   Set of parameters loaded from application's configuration file.
        /// </summary>
        public DRAROVEL_ParamsSectionPixel Params { get { return fget_ParamsPixel(); } set { fset_ParamsPixel(value); } }
        #endregion //Write public
        #region ReadWrite internal
        /// <summary>
        /// Current layer page.
        /// </summary>
        public int CurrentPage { get { return fget_Page(); } }
        #endregion //ReadWrite INTERNAL

        #region EXPERIMENTAL

        /// <summary>
        /// Supported subformats.
        /// </summary>
        public TList<DRAROVEL_LayerPixelSubFormat> Capabilities { get { return fget_Capabilities(); } }

        /// <summary>
        /// Use specific subformat loader/writer.
        /// </summary>
        public DRAROVEL_LayerPixelSubFormat SubFormat { get { return FSubFormat; } }

        /// <summary>
        /// Default subformat.
        /// </summary>
        public DRAROVEL_LayerPixelSubFormat DefaultSubFormat
        {
            get { return fget_DefaultSubFormat(); }
        }

        /// <summary>
        /// Forced bands definition in form of DEFN or BAND differences, ex.: +2 => will forcibly extend number of bands by two (DEFN+2);  -1  => will strip one band out (BAND-1) .
        /// </summary>
        /// <remarks>Supported only in pixel raster types like Erdas, RealWorldRaster, etc.</remarks>
        public string ForcedBandsDefinition { get { return FForcedBandsDefinition; } set { FForcedBandsDefinition = value; } }
        #endregion //EXPERIMENTAL

        /// <summary>
        /// Bitmap factory.
        /// </summary>
        public DRAROVEL_BitmapFactory BitmapFactory { get { return bitmapFactory; } set { bitmapFactory = value; } }

        /// <inheritdoc cref="DRAROVEL_ParamsSectionPixel.GridOperationEvent"/>
        /// <example>
        /// <b> In Delphi runtime layer creation.:</b>
        /// <code>
        /// class function TIgniteMainForm.onGridOperation (_layer      : DRAROVEL_LayerPixel;
        ///                                                 _pos        : Integer;
        ///                                                 _x          : Double;
        ///                                                 _y          : Double;
        ///                                                 _bufferIn   : DRAROVEL_LayerPixelBuffer;
        ///                                                 _bufferOut  : DRAROVEL_LayerPixelBuffer
        ///                                                ) : Double;
        /// begin
        ///     if _bufferIn.BandsCount = 1 then
        ///       Result := _bufferIn.Pixels[0]
        ///     else
        ///       Result := _bufferIn.Pixels[0] * _bufferIn.Pixels[1];
        /// end;
        /// </code>
        /// </example>
        public DRAROVEL_GridOperation GridOperationEvent { get { return fget_GridOperation(); } set { fset_GridOperation(value); } }

        /// <inheritdoc cref="DRAROVEL_ParamsSectionPixel.PixelOperationEvent"/>
        /// <example>
        /// <b> In Delphi runtime layer creation:</b>
        /// <code>
        /// class function TIgniteMainForm.onPixelOperation (_layer      : DRAROVEL_LayerPixel;
        ///                                                  _pos        : Integer;
        ///                                                  _buffer     : DRAROVEL_LayerPixelBuffer
        ///                                                 ) : Integer;
        /// begin
        ///     Result := (
        ///                 (Integer(_buffer.Pixels[0  ]) and $FF)       ) or
        ///                 (Integer(_buffer.Pixels[1  ]) and $FFFF00    ) or
        ///                 (Integer(_buffer.Pixels[2  ]) and $FF0000    ) or
        ///                 ((256 -
        ///                   Integer(_buffer.Pixels[3  ]) and $FF) shl 24
        ///                 )  ;
        /// end;
        /// </code>
        /// </example>
        public DRAROVEL_PixelOperation PixelOperationEvent { get { return fget_PixelOperation(); } set { fset_PixelOperation(value); } }

        #endregion // Properties

        #region MetaClass
        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass() { return MetaClass.Instance; }
        #region "inline"

        internal static byte adjBrightCont(ref DRAROVEL_LayerPixel.RgbContext _this, int C, int B, int Cont)
    {
        int v ;

        // Brightness B is a percentage of the full 255 range: B = 20 adds 51 to C = 100, giving
        // 151.
        v = C + B * 255 / 100;
        // Contrast pushes the value away from mid-grey 128 by Cont percent of its distance: 151
        // with Cont 50 becomes 151 + 23 * 0.5 = 162.5, truncated to 162.
        if ( v < 128 )
            v = (int)( LorlaRel.RTL.__Global.TruncS(v - LorlaRel.RTL.__Global.Abs(128 - v) * ( 1.0 * Cont ) / 100 ) );
        else
            v = (int)( LorlaRel.RTL.__Global.TruncS(v + LorlaRel.RTL.__Global.Abs(128 - v) * ( 1.0 * Cont ) / 100 ) );

        // Results below zero clamp to 1 rather than 0, and results above 255 clamp to 255.
        return ( byte )(
              ( v < 0 ) ? ( byte )1 : ( ( v > 255 ) ? ( byte )255 : ( byte )v ))   ;
    }
internal static void adjust(ref DRAROVEL_LayerPixel.MapZoneContext _this)
		{
			  // c is the largest value a band of bitsPerBand[0] bits can hold, shifted by
			  // wordShift: 12 bits and a shift of 4 give 0xFFF >> 4 = 255.
			  uint c = (uint)( ( 0xFFFF ) >> (int)(16 - _this.self.bitsPerBand[ 0 ] ) >> _this.self.wordShift );
				// Only a zone whose range contains that maximum is rescaled to the 8-bit range;
				// other zones are left as they are.
				if( ( ( _this.mzone.X.Start <= c ) &&
				      ( _this.mzone.X.Stop > c ) ) )
			   {
				  _this.mzone.X.Start = _this.mzone.X.Start >> _this.self.wordShift & 0xFF;
				  _this.mzone.X.Stop = _this.mzone.X.Stop >> _this.self.wordShift & 0xFF;
			   }

            return;
		}
internal static int Blue(int v_1)
        {
         // The channel helpers read the packed int as 0xRRGGBB, with blue in the lowest byte.
         int Result = ((v_1)) & 255;
        return Result;
        }
internal static int Green(int v_2)
        {
         int Result = ((v_2) >>8)&255;
        return Result;
        }
internal static int Red(int v_3)
        {
         int Result = ((v_3) >>16)&255;
        return Result;
        }
internal static double complex_nextDouble(ref DRAROVEL_LayerPixel.ReaderContext _this)
        {
            String st;
            double v;

            // Each call consumes one line from the reader; an empty line after trimming fails on
            // the index below.
            st = LorlaRel.RTL.__Global.Trim(_this.sr.ReadLine());
            // A leading dot gets a zero prepended, so ".5" is parsed as "0.5".
            if (st[ 0 ] == '.') st = "0" + st;

            v = LorlaRel.RTL.__Global.DotStrToFloat(st);

            return
            v;
        }
internal static float cubicInterpolate(ref DRAROVEL_LayerPixel.ScaleContext _this, float val)
		{
			float absVal;

			if (val < 0)
              absVal = -val;
            else
              absVal = val;

            // In spite of its name, this weight is a triangular kernel: 1 at zero, falling
            // linearly to 0 at distance 1.
            if ( absVal < 1 )
              return (float)(
                1 - absVal
              );
            else
			  return 0;
		}
internal static void cubicQR(ref DRAROVEL_LayerPixel.ScaleContext _this)
       {
           int x;

           for (x = 0; x <= _this.iwidth - 1; ++x)
           {
             // -99999 is the in-buffer marker for a missing value, which the resampling code
             // skips; values already marked are left as they are.
             if (_this.buf[ x ] != -99999f )
             {
              if ( _this.buf[ x ] == _this.self.FNoDataValue )
              {
               _this.buf[ x ] = -99999f;
              }
              else
              if ( _this.buf[ x ] < -1e+20 )
              {
               _this.buf[ x ] = -99999f;
              }
              else
              if ( _this.buf[ x ] > 1e+20 )
              {
               _this.buf[ x ] = -99999f;
              }
              else
              if ( _this.buf[ x ] < _this.self.FMinThresholdZ )
              {
               // When the threshold still equals the known minimum, a lower value widens both of
               // them and the stored parameter instead of being dropped.
               if ( _this.self.FMinThresholdZ == _this.self.FMinZ )
               {
                _this.self.FMinZ = _this.buf[ x ];
                _this.self.FMinThresholdZ = _this.self.FMinZ;
                _this.self.Params.Pixel.MinHeightThreshold = _this.self.FMinZ;
               }
               else
               if ( ( _this.self.FMinThresholdZ - _this.buf[ x ] ) > 1e-05 )
               {
                 _this.buf[ x ] = -99999f;
               }
              }
              else
              if ( _this.buf[ x ] > _this.self.FMaxThresholdZ )
              {
               if ( _this.self.FMaxThresholdZ == _this.self.FMaxZ )
               {
                _this.self.FMaxZ = _this.buf[ x ];
                _this.self.FMaxThresholdZ = _this.self.FMaxZ;
                _this.self.Params.Pixel.MaxHeightThreshold = _this.self.FMaxZ;
               }
               else
               if( ( _this.buf[ x ] - _this.self.FMaxThresholdZ ) > 1e-05 )
               {
                _this.buf[ x ] = -99999f;
               }
             }

             }
           }
       }
internal static float cubicYP(ref DRAROVEL_LayerPixel.ScaleContext _this, int count, Internal.CubicWeight[] cubpix, float[] buf)
      {
          int j;
          float res = 0;
          float fnorm = 0;
          float fnocount = 0;
          float scale;
          int d;

          // Entries with a negative index contribute nothing; missing samples add their weight to
          // fnocount instead of to the sum.
          for (j = 0; j <= count - 1; ++j)
          {
            scale = cubpix[ j ].Fscale;
           d = cubpix[ j ].Ix;
           if (d >= 0)
           {
             if (buf[ d ] == -99999f)
               fnocount += scale;
             else
             {
                 fnorm += scale;
                 res += (buf[ d ] * scale);
             }
            }
          }

          // The result counts only when the present samples outweigh the missing ones; weights 0.3
          // missing and 0.7 present give sum / 0.7, and an even split returns the missing marker.
          if (fnocount < fnorm)
          { // to prevent division by zero
            if (fnorm == 0)
              return res;
            else
              return (float)(res / fnorm);
           }
         else
           return -99999f;
      }
internal static void filterShiftX(ref DRAROVEL_LayerPixel.ScaleContext _this, float[][] src, float[][] dst, int offsetX, int offsetY)
       {
           float f, fnorm;
           float scalePixX, scalePixY;
           float fnormX, fnormY;
           int si, sj;
           int di, dj;
           int idx, pos;
           int maxPix, lenIndex;
           int max, rowStart;
           int s_len, d_len;
           int ow, oh;
           float filterScale;
           float[] temp = null;
           float[] arraw = null;
           Internal.CubicWeightList[] cubpix = null;

         // Null or empty inputs and a zero output size return with dst untouched.
         if ((null == src) || (null == dst))
            return;

         s_len = src.Length;
         if ((s_len > 0) && (src[ 0 ] != null))
            d_len = src[ 0 ].Length;
         else
            d_len = 0;

         oh = _this.oheight;
         ow = _this.owidth;

         if ((d_len == 0) || (ow == 0))
            return;
         if ((s_len == 0) || (oh == 0))
            return;

         // Outputs of six pixels or fewer use a one-pixel kernel radius, larger ones a radius of
         // three.
         if ( ow <= 6)
            filterScale = 1.0f;
         else
            filterScale = 3.0f;

         try
         {
           scalePixX = _this.scalePixX;
           scalePixY = _this.scalePixY;

           // One weight table of length max(ow, oh) serves first the horizontal and then the
           // vertical pass.
           lenIndex = ow;
           if (ow < oh)
             lenIndex = oh;

           if (s_len > d_len)
             max = s_len;
           else
             max = d_len;

           if (max < lenIndex)
             max = lenIndex;

           System.Array.Resize<float>(ref arraw, max);
           // temp holds the row-resampled image as s_len rows of ow values, laid out row by row.
           System.Array.Resize<float>(ref temp, lenIndex * max);
           System.Array.Resize<Internal.CubicWeightList>(ref cubpix, lenIndex);

           // When shrinking, scale below 1, the kernel widens in source pixels: radius 3 with
           // scale 0.5 covers 6 source pixels on each side.
           if (scalePixX < 1)
             fnormX = filterScale / scalePixX;
           else
             fnormX = filterScale;

           if (scalePixY < 1)
             fnormY = filterScale / scalePixY;
           else
             fnormY = filterScale;

           // maxPix + 3 slots per output pixel cover every tap of the wider axis's kernel.
           if (fnormX > fnormY)
             maxPix = (int)(LorlaRel.RTL.__Global.TruncS(2 * fnormX + 1));
           else
             maxPix = (int)(LorlaRel.RTL.__Global.TruncS(2 * fnormY + 1));

           // horizontal weights
           for (dj = offsetX; dj <= ow + offsetX - 1; ++dj)
           {
            cubpix[ dj - offsetX ].count = 0;

            System.Array.Resize<Internal.CubicWeight>(ref cubpix[ dj - offsetX ].m_cubpix, maxPix + 3);

            // f is the source position of the centre of output pixel dj, in source pixels.
            f = (float)((dj - 0.5 * scalePixX) / scalePixX);

            si = LorlaRel.RTL.__Global.FloorS(f - fnormX);
            sj = LorlaRel.RTL.__Global.CeilS(f + fnormX);

            for (di = si; di <= sj; ++di)
            {
             // When shrinking, the kernel is stretched by the scale and its weight scaled down by
             // the same factor, so the weights still sum to about one; the 256 factor cancels in
             // cubicYP's division.
             if (scalePixX < 1)
               fnorm = cubicInterpolate(ref _this, (f - di) * scalePixX) * scalePixX * 256f;
             else
               fnorm = cubicInterpolate(ref _this, f - di) * 256f;

             if (fnorm != 0)
             {
              // Taps past either edge are mirrored back into the row: -2 maps to 2, and d_len + 1
              // maps to d_len - 2.
              if (di < 0)
               idx = -di;
              else
              if (di >= d_len)
               idx = (d_len - di) + (d_len - 1);
              else
                idx = di;

              pos = cubpix[ dj - offsetX ].count;
              cubpix[ dj - offsetX ].count++;
              cubpix[ dj - offsetX ].m_cubpix[ pos ].Ix = idx;
              cubpix[ dj - offsetX ].m_cubpix[ pos ].Fscale = fnorm;
             }
            }
           }

           // resample rows
           for (di = 0; di <= s_len - 1; ++di)
           {
            for (dj = 0; dj <= d_len - 1; ++dj)
             arraw[ dj ] = src[ di ][ dj ];

            // Rows are resampled first into temp; columns are resampled from it afterwards.
            rowStart = di * ow;
            for (dj = 0; dj <= ow - 1; ++dj)
             temp[ rowStart + dj ] = cubicYP(ref _this, cubpix[ dj ].count, cubpix[ dj ].m_cubpix, arraw);
           }

           // vertical weights
           for (dj = offsetY; dj <= oh + offsetY - 1; ++dj)
           {
            cubpix[ dj - offsetY ].count = 0;

            System.Array.Resize<Internal.CubicWeight>(ref cubpix[ dj - offsetY ].m_cubpix, maxPix + 3);

            f = (float)((dj - 0.5 * scalePixY) / scalePixY);

            si = LorlaRel.RTL.__Global.FloorS(f - fnormY);
            sj = LorlaRel.RTL.__Global.CeilS(f + fnormY);

            for (di = si; di <= sj; ++di)
            {
             if (scalePixY < 1)
               fnorm = cubicInterpolate(ref _this, (f - di) * scalePixY) * scalePixY * 256f;
             else
               fnorm = cubicInterpolate(ref _this, f - di) * 256f;

             if (fnorm != 0)
             {
              if (di < 0)
               idx = -di;
              else
              if (di >= s_len)
               idx = (s_len - di) + (s_len - 1);
              else
                idx = di;

              pos = cubpix[ dj - offsetY ].count;
              cubpix[ dj - offsetY ].count++;
              cubpix[ dj - offsetY ].m_cubpix[ pos ].Ix = idx;
              cubpix[ dj - offsetY ].m_cubpix[ pos ].Fscale = fnorm;
             }
            }
           }

           // resample columns
           for (dj = 0; dj <= ow - 1; ++dj)
           {
              for (di = 0; di <= s_len - 1; ++di)
               arraw[ di ] = temp[ dj + di * ow ];

              for (di = 0; di <= oh - 1; ++di)
              {
                f = cubicYP(ref _this, cubpix[ di ].count, cubpix[ di ].m_cubpix, arraw);
                // Missing results leave the existing destination pixel alone, and writes are
                // shifted by the output offsets ot and ol.
                if (f != -99999f)
                 dst[ di + _this.ot ][ dj + _this.ol ] = f;
              }
           }

           for (dj = lenIndex - 1; dj >= 0; --dj)
              System.Array.Resize<Internal.CubicWeight>(ref cubpix[ dj ].m_cubpix, 0);

           System.Array.Resize<Internal.CubicWeightList>(ref cubpix, 0);
         }
         finally
         {
           temp = null;
           arraw = null;
         }

        }
internal static void filterShiftY(ref DRAROVEL_LayerPixel.ScaleContext _this, float[] src, float[] dst, int offset)
      {
          float f, scalePixX;
          int i, j;
          int d;
          int iw, ow;
          int si, sj;
          int idx, pos;
          float filterScale;
          float fnorm;
          float tm;
          Internal.CubicWeightList[] b = null;

          // Scales below 0.1 / scaledWidth return at once, leaving dst untouched.
          if (_this.scalePixX < 0.1 / _this.self.scaledWidth)
             return;

          iw = _this.iwidth;
          ow = _this.owidth;

          if ( ow <= 6)
             filterScale = 1.0f;
          else
             filterScale = 3.0f;

          scalePixX = _this.scalePixX;
          System.Array.Resize<Internal.CubicWeightList>(ref b, ow);

          if (scalePixX < 1)
             fnorm = filterScale / scalePixX;
          else
             fnorm = filterScale;
          d = (int)(LorlaRel.RTL.__Global.TruncS(2 * fnorm + 1));

          for (j = offset; j <= ow + offset - 1; ++j)
          {
            b[ j - offset ].count = 0;

            System.Array.Resize<Internal.CubicWeight>(ref b[ j - offset ].m_cubpix, d + 3);

            // Unlike filterShiftX, the source position is j / scale with no half-pixel centring.
            f = (float)((double)j / (double)scalePixX);

            si = LorlaRel.RTL.__Global.FloorS(f - fnorm);
            sj = LorlaRel.RTL.__Global.CeilS(f + fnorm);

            for (i = si; i <= sj; ++i)
            {
              if (scalePixX < 1)
                tm = cubicInterpolate(ref _this, (f - i) * scalePixX) * scalePixX * 256f;
              else
                tm = cubicInterpolate(ref _this, f - i) * 256f;

              if (tm != 0)
              {
                // Taps past either end are mirrored back inside the source: -1 maps to 1, and iw
                // maps to iw - 1.
                if (i < 0)
                  idx = -i;
                else
                if (i >= iw)
                  idx = (iw - i) + (iw - 1);
                else
                  idx = i;

                pos = b[ j - offset ].count;
                b[ j - offset ].count++;
                b[ j - offset ].m_cubpix[ pos ].Ix = idx;
                b[ j - offset ].m_cubpix[ pos ].Fscale = tm;
              }
            }
          }

          for (j = 0; j <= ow - 1; ++j)
          {
           f = cubicYP(ref _this, b[ j ].count, b[ j ].m_cubpix, src);

           // Missing results leave the existing destination value, and writes are shifted by ol.
           if (f != -99999f)
            {
             dst[ j + _this.ol ] = f;
            }
          }

          for (j = ow - 1; j >= 0; --j)
             System.Array.Resize<Internal.CubicWeight>(ref b[ j ].m_cubpix, 0);

          System.Array.Resize<Internal.CubicWeightList>(ref b, 0);
        }
internal static float nyquistSinc(float v)
    {
     float result ;
     // sinc(0) is defined as 1 to avoid dividing zero by zero.
     if ( v != 0 )
     {
       v = (float)(v * 3.141592653589793);
       result = (float)(LorlaRel.RTL.__Global.Sin(v) / v);
     }
     else
      result = 1;

    return result;
    }
internal int paletteIndex(int val)
       {
          int i;
          int last;
          int res = -1;
          // The search covers all 2^bitsPerPixel entries: 256 for 8 bits, 16 for 4.
          last = (int)(LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.Power(2, bitsPerPixel)) - 1);

          // The first palette entry whose RGB matches the low 24 bits of val wins; -1 means no
          // entry matches.
          for (i = 0; i <= last; ++i)
             if ( bitPalette[ i ].B == ( ( val ) & 0xFF)
                  && bitPalette[ i ].G == ( ( val ) >> 8 & 0xFF)
                  && bitPalette[ i ].R == ( ( val ) >> 16 & 0xFF))
              {
                  res = i;
                  break;
              }
          return res;
        }
internal static DRAROVEL_Color shapeColor(ref DRAROVEL_LayerPixel.ColorContext _this, DRAROVEL_Color c2, double scale)
		{
			 double H, S, L;

			 H = 0;
			 S = 0;
			 L = 0;

           c2.ToHSL(ref H, ref S, ref L);

			 // Hue and saturation come from c2; the scale argument replaces lightness outright.
			 DRAROVEL_Color result = DRAROVEL_Color.FromHSL( ( float)H, ( float)S,  ( float)(scale));

			return result;
		}
        #endregion
        #endregion //MetaClass
    }//DRAROVEL_LayerPixel
    #endregion //DRAROVEL_LayerPixel
}//namespace
