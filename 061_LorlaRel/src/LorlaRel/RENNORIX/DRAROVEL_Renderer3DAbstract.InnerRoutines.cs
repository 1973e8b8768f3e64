/*
 * Helper routines for the abstract 3D renderer. They keep running Z ranges and the scale value
 * bAO, and convert the ignore and cut height thresholds between projected and unprojected form.
 * They also derive vertical scale factors, record which shape went into which mesh buffer for
 * selection, and break spheres and half-spheres into triangles. Most routines are static and take
 * a ref frame struct whose dj, dl, dn, dp, dr or owner member holds the state they read and write;
 * a few are instance methods that use the renderer's fields directly. Geometry helpers pass
 * triangles through triangleNormal into the addTo...Buf methods, and selection bookkeeping pairs
 * AHW, which picks a slot in arBufSelInfo, with uHE, which fills that slot.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Resources;
    using LorlaRel.RTL;
    using LorlaRel.RENNORIX;
    using SharpDX;
    using System.Linq;

    /// <summary>
    /// <para>DRAROVEL_Renderer3DAbstract - Abstract Renderer 3D.</para>
    /// </summary>
    public abstract partial class DRAROVEL_Renderer3DAbstract
        : DRAROVEL_ObjectDisposable
    {
        #region meta

        /// <summary>
        /// Returns the shared MetaClass.Instance; because the method is virtual, a derived renderer
        /// can return its own meta class instead.
        /// </summary>
        public  virtual LorlaRel.RENNORIX.DRAROVEL_Renderer3DAbstract.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_Renderer3DAbstract.MetaClass.Instance;
        }
        #endregion

        #region inner

        /// <summary>
        /// Widens the vectorZMin..vectorZMax range so that it includes low and high. bAO keeps the largest span
        /// seen, so it never shrinks here.
        /// </summary>
        internal void initZLevel(
            double low,
            double high
        )
        {
            if ((low) < (vectorZMin)) vectorZMin = low;
            if ((high) > (vectorZMax)) vectorZMax = high;

            // Example: with vectorZMin 5 and vectorZMax 10, a call with low 2 and high 8 widens
            // the range to 2..10, so _f is 8 and bAO rises to 8 only if it was below 8. Math.Abs
            // keeps _f non-negative even when the range is not yet in order.
            var _f = Math.Abs(vectorZMax-vectorZMin);

            if ((_f) > (bAO)) bAO = _f;
        }
        
        /// <summary>
        /// Raises the shared bAO to value when value is larger and leaves it unchanged otherwise,
        /// so repeated calls keep the maximum of all values passed.
        /// </summary>
        internal static void PHr(
            ref DRAROVEL_Renderer3DAbstract.A1 frame,
            double value
        )
        {
            if ((value) > (frame.dj.bAO)) frame.dj.bAO = value;
        }

        /// <summary>
        /// Returns true unless the points at index-1, index and index+1 all lie exactly on the
        /// chosen threshold: sglIgnoreAbove for mode 1, sglIgnoreBelow for mode 2. Any other mode
        /// returns false. The caller must pass an index with a neighbour on each side in _pardata,
        /// or the access goes out of range. Z values are compared by exact equality, so a point
        /// only counts as cut when its Z equals the threshold value itself.
        /// </summary>
        internal static bool fHG(
            ref DRAROVEL_Renderer3DAbstract.wj frame,
            int index,
            int mode
        )
        {
            bool _result = false;
            // mode:
            //   1 - cut above
            //   2 - cut below

            switch (mode)
            {
                case 1: if (!((frame._pardata[index - 1].P.Z == frame.dm.sglIgnoreAbove) && (frame._pardata[index].P.Z == frame.dm.sglIgnoreAbove) &&
                        (frame._pardata[index + 1].P.Z == frame.dm.sglIgnoreAbove))) _result = true; break;
                case 2: if (!((frame._pardata[index - 1].P.Z == frame.dm.sglIgnoreBelow) && (frame._pardata[index].P.Z == frame.dm.sglIgnoreBelow) &&
                        (frame._pardata[index + 1].P.Z == frame.dm.sglIgnoreBelow))) _result = true; break;
            }

            return _result;
        }

        internal static void WHH(
            ref DRAROVEL_Renderer3DAbstract.A1 frame
        )
        {
            // The mAc flag records which form the four thresholds are in: true after they were
            // projected, false after they were unprojected. Each branch returns early when the
            // thresholds are already in the form the current setting asks for, so repeated calls
            // convert them only once.
            if (frame.dj.bIgnoreEllipsoidHeight)
            {
                if (!frame.dj.mAc) return;

                // Each threshold becomes the Z of a point at the centre of ProjectedExtent, that
                // point is unprojected in place, and only the resulting Z is kept; X and Y are
                // discarded.
                var ignoreBelowDiv = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                         (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dj.dIgnoreBelow);
                frame._lx.Unproject3D_Ref(ref ignoreBelowDiv);
                frame.dj.dIgnoreBelow = ignoreBelowDiv.Z;

                var ignoreAboveDiv = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                         (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dj.dIgnoreAbove);
                frame._lx.Unproject3D_Ref(ref ignoreAboveDiv);
                frame.dj.dIgnoreAbove = ignoreAboveDiv.Z;

                var ignoreCutDivBelow = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                            (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dj.dCutBelow);
                frame._lx.Unproject3D_Ref(ref ignoreCutDivBelow);
                frame.dj.dCutBelow = ignoreCutDivBelow.Z;

                var ignoreCutDivAbove = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                            (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dj.dCutAbove);
                frame._lx.Unproject3D_Ref(ref ignoreCutDivAbove);
                frame.dj.dCutAbove = ignoreCutDivAbove.Z;

                frame.dj.mAc = false;
            }
            else
            {
                if (frame.dj.mAc) return;

                // In this direction the points start at the centre of Extent rather than
                // ProjectedExtent and go through Project3D_Ref; setting mAc to true at the end
                // marks the thresholds as projected.
                var ignoreBelowUndiv = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                           (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dj.dIgnoreBelow);
                frame._lx.Project3D_Ref(ref ignoreBelowUndiv);
                frame.dj.dIgnoreBelow = ignoreBelowUndiv.Z;

                var ignoreAboveUndiv = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                           (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dj.dIgnoreAbove);
                frame._lx.Project3D_Ref(ref ignoreAboveUndiv);
                frame.dj.dIgnoreAbove = ignoreAboveUndiv.Z;

                var ignoreCutUndivBelow = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                              (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dj.dCutBelow);
                frame._lx.Project3D_Ref(ref ignoreCutUndivBelow);
                frame.dj.dCutBelow = ignoreCutUndivBelow.Z;

                var ignoreCutUndivAbove = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                              (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dj.dCutAbove);
                frame._lx.Project3D_Ref(ref ignoreCutUndivAbove);
                frame.dj.dCutAbove = ignoreCutUndivAbove.Z;

                frame.dj.mAc = true;
            }            
        }

        /// <summary>
        /// Derives a vertical scale factor from the layer's height span measured in zUnit,
        /// returning 1 when zUnit or the span is 0. For zUnit of at least 1 it takes the larger of
        /// 20/h and h/20, otherwise the smaller. Because the two values multiply to 1, a positive
        /// span gives at least 1 in the first case and at most 1 in the second.
        /// </summary>
        internal static double yHA(
            ref DRAROVEL_Renderer3DAbstract.A1 frame
        )
        {
            double _result = 1.0;
            double _height;

            _height = frame._lx.MaxHeight - frame._lx.MinHeight;
            if ((frame.dj.zUnit == 0) || (_height == 0)) return _result;

            _height /= frame.dj.zUnit;
            // Example: MaxHeight 1000, MinHeight 0 and zUnit 1 give h 1000 and max(0.02, 50) = 50;
            // with zUnit 0.5, h is 2000 and min(0.01, 100) = 0.01.
            if (frame.dj.zUnit >= 1)
                _result = Math.Max(20.0 / _height, _height / 20.0);
            else
                _result = Math.Min(20.0 / _height, _height / 20.0);

            return _result;
        }

        /// <summary>
        /// Same maximum-keeping update as PHr, applied to the bAO reached through a VX frame.
        /// </summary>
        internal static void sHL(
            ref DRAROVEL_Renderer3DAbstract.VX frame,
            double value
        )
        {
            if ((value) > (frame.dl.bAO)) frame.dl.bAO = value;
        }

        /// <summary>
        /// Same conversion as WHH, applied to the thresholds reached through a VX frame's dl; the
        /// mAc flag there guards against converting twice in the same way.
        /// </summary>
        internal static void yH6(
            ref DRAROVEL_Renderer3DAbstract.VX frame
        )
        {
            if (frame.dl.bIgnoreEllipsoidHeight)
            {
                if (!frame.dl.mAc) return;

                var ignoreBelowDiv = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                         (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dl.dIgnoreBelow);
                frame._lx.Unproject3D_Ref(ref ignoreBelowDiv);
                frame.dl.dIgnoreBelow = ignoreBelowDiv.Z;

                var ignoreAboveDiv = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                         (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dl.dIgnoreAbove);
                frame._lx.Unproject3D_Ref(ref ignoreAboveDiv);
                frame.dl.dIgnoreAbove = ignoreAboveDiv.Z;

                var ignoreCutDivBelow = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                            (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dl.dCutBelow);
                frame._lx.Unproject3D_Ref(ref ignoreCutDivBelow);
                frame.dl.dCutBelow = ignoreCutDivBelow.Z;

                var ignoreCutDivAbove = __Global.GisPoint3D((frame._lx.ProjectedExtent.XMin + frame._lx.ProjectedExtent.XMax) * 0.5,
                                                            (frame._lx.ProjectedExtent.YMin + frame._lx.ProjectedExtent.YMax) * 0.5, frame.dl.dCutAbove);
                frame._lx.Unproject3D_Ref(ref ignoreCutDivAbove);
                frame.dl.dCutAbove = ignoreCutDivAbove.Z;

                frame.dl.mAc = false;
            }
            else
            {
                if (frame.dl.mAc) return;

                var ignoreBelowUndiv = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                           (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dl.dIgnoreBelow);
                frame._lx.Project3D_Ref(ref ignoreBelowUndiv);
                frame.dl.dIgnoreBelow = ignoreBelowUndiv.Z;

                var ignoreAboveUndiv = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                           (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dl.dIgnoreAbove);
                frame._lx.Project3D_Ref(ref ignoreAboveUndiv);
                frame.dl.dIgnoreAbove = ignoreAboveUndiv.Z;

                var ignoreCutUndivBelow = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                              (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dl.dCutBelow);
                frame._lx.Project3D_Ref(ref ignoreCutUndivBelow);
                frame.dl.dCutBelow = ignoreCutUndivBelow.Z;

                var ignoreCutUndivAbove = __Global.GisPoint3D((frame._lx.Extent.XMin + frame._lx.Extent.XMax) * 0.5,
                                                              (frame._lx.Extent.YMin + frame._lx.Extent.YMax) * 0.5, frame.dl.dCutAbove);
                frame._lx.Project3D_Ref(ref ignoreCutUndivAbove);
                frame.dl.dCutAbove = ignoreCutUndivAbove.Z;

                frame.dl.mAc = true;
            }
        }

        /// <summary>
        /// Same computation as yHA, reading zUnit through the VX frame's dl.
        /// </summary>
        internal static double lHu(
            ref DRAROVEL_Renderer3DAbstract.VX frame
        )
        {
            double _result = 1.0;
            double _height;

            _height = frame._lx.MaxHeight - frame._lx.MinHeight;
            if ((frame.dl.zUnit == 0) || (_height == 0)) return _result;

            _height /= frame.dl.zUnit;
            if (frame.dl.zUnit >= 1)
                _result = Math.Max(20.0 / _height, _height / 20.0);
            else
                _result = Math.Min(20.0 / _height, _height / 20.0);

            return _result;
        }

        /// <summary>
        /// Computes a Z scale factor for the last entry of curVL, which must exist (curVLSize at
        /// least 1). It first stores the layer's Extent3D.ZMin into Zmi and returns 1 when the
        /// renderer's zUnit is 0. Otherwise it takes the Z span plus FalseZ divided by the entry's
        /// Zu, divides again by getZUnit(oGIS.CS), and returns 20 over the result, or 1 if that is
        /// 0.
        /// </summary>
        internal double QHJ()
        {
            double _result = 1.0;

            double _height, _minheight;

            curVL[this.curVLSize - 1].Zmi = curVL[this.curVLSize - 1].Lv.Extent3D.ZMin;
            if (zUnit == 0) return _result;
            _height = (curVL[this.curVLSize - 1].Lv.Extent3D.ZMax - curVL[this.curVLSize - 1].Lv.Extent3D.ZMin) +
                       curVL[this.curVLSize - 1].Lv.Params.FalseZ;
            _height /= curVL[this.curVLSize - 1].Zu;

            // A zero span falls back to getLayerZMRange. Nz and Zmi are first set to extreme
            // opposite values, and Nm is saved before the call and written back after it, so Nm
            // leaves this block unchanged.
            if(_height == 0)
            {
                _minheight = curVL[this.curVLSize - 1].Nm;

                curVL[this.curVLSize - 1].Nz = -1e+30;
                curVL[this.curVLSize - 1].Zmi = 1e+30;
                this.getLayerZMRange();
                curVL[this.curVLSize - 1].Nm = _minheight;
                // With NormalizedZ set to Max the span is Nz alone; otherwise it is Zmx minus Zmi
                // as they stand after getLayerZMRange.
                if (curVL[this.curVLSize - 1].Lv.Params.NormalizedZ == DRAROVEL_3DNormalizationType.Max)
                    _height = curVL[this.curVLSize - 1].Nz;
                else
                    _height = curVL[this.curVLSize - 1].Zmx - curVL[this.curVLSize - 1].Zmi;
            }
            
            // Example: ZMax 120, ZMin 20, FalseZ 0, Zu 1 and getZUnit 1 give a span of 100 and a
            // result of 0.2.
            _height /= this.getZUnit(oGIS.CS);
            if(_height != 0) 
                _result = 20.0 / _height;

            return _result;
        }

        /// <summary>
        /// Same computation as QHJ for M values: it stores MMin into Mmi, uses MMax, MMin and
        /// FalseM, and still checks the renderer's zUnit and divides by the entry's Zu.
        /// </summary>
        internal double THd()
        {
            double _result = 1.0;
            double _height, _minheight;

            curVL[this.curVLSize - 1].Mmi = curVL[this.curVLSize - 1].Lv.Extent3D.MMin;
            if (zUnit == 0) return _result;
            _height = (curVL[this.curVLSize - 1].Lv.Extent3D.MMax - curVL[this.curVLSize - 1].Lv.Extent3D.MMin) +
                       curVL[this.curVLSize - 1].Lv.Params.FalseM;
            _height /= curVL[this.curVLSize - 1].Zu;

            // On a zero span Nm and Mmi are reset and Nz is saved and restored around
            // getLayerZMRange, the mirror of how QHJ keeps Nm. With NormalizedM set to Max the
            // span is Nm alone; otherwise it is Mmx minus Mmi.
            if(_height == 0)
            {
                _minheight = curVL[this.curVLSize - 1].Nz;

                curVL[this.curVLSize - 1].Nm = -1e+30;
                curVL[this.curVLSize - 1].Mmi = 1e+30;
                this.getLayerZMRange();
                curVL[this.curVLSize - 1].Nz = _minheight;

                if (curVL[this.curVLSize - 1].Lv.Params.NormalizedM == DRAROVEL_3DNormalizationType.Max)
                    _height = curVL[this.curVLSize - 1].Nm;
                else
                    _height = curVL[this.curVLSize - 1].Mmx - curVL[this.curVLSize - 1].Mmi;
            }

            _height /= this.getZUnit(oGIS.CS);
            if(_height != 0) 
                _result = 20.0 / _height;

            return _result;
        }

        /// <summary>
        /// Returns the index of the arBufSelInfo slot matching the current buffer type and that
        /// type's current tile counter, adding a slot when none matches. uHE takes such an index as
        /// infoIndex and writes the type and buffer index into the slot.
        /// </summary>
        internal static int AHW(
            ref DRAROVEL_Renderer3DAbstract.BufferInfoFrame frame
        )
        {
            int _result;
            int i, j, k;

            // With no slots yet, the array grows to one slot and 0 is returned without any
            // comparison.
            if (frame.dn.bufSelInfoCounter == 0)
            {
                Array.Resize(ref frame.dn.arBufSelInfo, 1);
                frame.dn.bufSelInfoCounter = 1;
                {
                  _result = frame.dn.bufSelInfoCounter-1;
                  return _result;
                }
            }

            // was already added;
            k = -1;
            j = 0;

            // _buftype selects which tile counter is compared with BufferIndex: 1 to 4 read the
            // vector counters, 5 the DEM, 6 the wall, 7 and 8 the TIN, 9 and 10 the MPatch, 11 the
            // line and 12 the point counter. Any other type leaves j at 0.
            switch (frame._buftype)
            {
                case 1: j = frame.dn.meshVectTilesCounterCW; break;
                case 2: j = frame.dn.meshVectTilesCounterCR; break;
                case 3: j = frame.dn.meshVectTilesCounterTW; break;
                case 4: j = frame.dn.meshVectTilesCounterTR; break;
                case 5: j = frame.dn.meshDemTilesCounter; break;
                case 6: j = frame.dn.meshWallTilesCounter; break;
                case 7: j = frame.dn.meshTinTilesCounterC; break;
                case 8: j = frame.dn.meshTinTilesCounterT; break;
                case 9: j = frame.dn.meshMPatchTilesCounterC; break;
                case 10: j = frame.dn.meshMPatchTilesCounterT; break;
                case 11: j = frame.dn.meshLineTilesCounter; break;
                case 12: j = frame.dn.meshPointTilesCounter; break;
            }

            // The loop doesn't stop at a match, so when several slots match, the last one wins.
            // Example: matching slots at 0 and 2 give k = 2.
            for ( i=0; i<=frame.dn.bufSelInfoCounter-1; i++)
            {
                if ((frame.dn.arBufSelInfo[i].BufferType == frame._buftype) &&
                    (frame.dn.arBufSelInfo[i].BufferIndex == j))
                {
                    k = i;
                }
            }

            // A new slot is appended by growing the array by one, and its index is returned; it
            // holds default contents until uHE fills it.
            if (k == -1)
            {
                frame.dn.bufSelInfoCounter++;
                Array.Resize(ref frame.dn.arBufSelInfo, frame.dn.bufSelInfoCounter);
                _result = frame.dn.bufSelInfoCounter - 1;
            }
            else
                _result = k;

            return _result;
        }

        /// <summary>
        /// Fills slot infoIndex with the buffer type, bufferIndex and owning layer, then appends
        /// one selection record for the current shape part at offset.
        /// </summary>
        internal static void uHE(
            ref DRAROVEL_Renderer3DAbstract.BufferInfoFrame frame,
            int infoIndex,
            int bufferIndex,
            int offset,
            DRAROVEL_Color color
        )
        {
            int i;
            DRAROVEL_Renderer3DShapeSelectionInfo selinfo = new DRAROVEL_Renderer3DShapeSelectionInfo();

            DRAROVEL_Shape shp = frame.dn.currentSHP;

            frame.dn.arBufSelInfo[infoIndex].BufferType = frame._buftype;
            frame.dn.arBufSelInfo[infoIndex].BufferIndex = bufferIndex;
            // With no current vector layer, the slot's layer is taken from the first DEM when
            // curDemSize is above 0; if there is neither, Layer keeps whatever it held before.
            if (frame.dn.currentVL == null)
            {
                // a demgrid;
                if (frame.dn.curDemSize > 0)
                    frame.dn.arBufSelInfo[infoIndex].Layer = frame.dn.curDem[0].Lx;
            }
            else
                frame.dn.arBufSelInfo[infoIndex].Layer = frame.dn.currentVL;

            // Both lists are created together for the first record in a slot; SelIdx is created
            // here but gets no entry.
            if (frame.dn.arBufSelInfo[infoIndex].ShpInfo == null)
            {
                frame.dn.arBufSelInfo[infoIndex].ShpInfo = new TList<DRAROVEL_Renderer3DShapeSelectionInfo>();
                frame.dn.arBufSelInfo[infoIndex].SelIdx = new TList<int>();
            }

            i = frame.dn.arBufSelInfo[infoIndex].ShpInfo.Count - 1;

            selinfo.Uid = frame._shpid;
            selinfo.Part = frame._part;
            selinfo.Offset = offset;
            // Selected and Color are set, and currentSHP is read, only for a shape id above 0;
            // records with an id of 0 or below keep their default Selected and Color.
            if(frame._shpid > 0)
            {
                selinfo.Selected = shp.IsSelected;
                selinfo.Color = color;
            }

            frame.dn.arBufSelInfo[infoIndex].ShpInfo.Add(selinfo);
        }

        /// <summary>
        /// Returns true when the distance between the two points in the X-Y plane exceeds pixSize
        /// times iVectorSmartSize. Z is ignored, and a distance exactly equal to the threshold
        /// gives false. Example: pixSize 0.5 and iVectorSmartSize 4 give a threshold of 2, so
        /// points (0,0) and (3,0), at distance 3, give true.
        /// </summary>
        internal bool sHI(
            DRAROVEL_Point3D point1,
            DRAROVEL_Point3D point2
        )
        {
            double _diff;
            bool _result;

            _diff = LorlaRel.RTL.__Global.Sqrt(Math.Pow((point1.X - point2.X), 2) + Math.Pow((point1.Y - point2.Y), 2));
            if((_diff) > (pixSize * iVectorSmartSize))
              _result = true;
            else
              _result = false;

            return _result;
        }

        /// <summary>
        /// Sets normals on the three vertices of a TIN triangle and adds it to the textured TIN
        /// buffer when tinBmp is set, otherwise to the coloured one. The positions are first copied
        /// into v0, v1 and v2 on the frame.
        /// </summary>
        internal static void VHY(
            ref DRAROVEL_Renderer3DAbstract.TinCallbackFrame frame
        )
        {
            if (frame.dp.tinBmp)
            {
                frame.v0 = frame.tbuffer[0].P;
                frame.v1 = frame.tbuffer[1].P;
                frame.v2 = frame.tbuffer[2].P;
                // With renderer3D 1, each vertex gets its own normal from triangleNormal, with the
                // vertex order rotated so that vertex comes first while keeping the cyclic order
                // v0, v1, v2. Any other renderer gets one normal from the reversed order v2, v1,
                // v0, shared by all three vertices.
                if (frame.dp.renderer3D == 1)
                {
                    frame.tbuffer[0].N = frame.dp.triangleNormal(frame.v0, frame.v1, frame.v2);
                    frame.tbuffer[1].N = frame.dp.triangleNormal(frame.v1, frame.v2, frame.v0);
                    frame.tbuffer[2].N = frame.dp.triangleNormal(frame.v2, frame.v0, frame.v1);
                }
                else
                {
                    frame.tbuffer[0].N = frame.dp.triangleNormal(frame.v2, frame.v1, frame.v0);
                    // The textured path negates Y of the shared normal, as does the coloured path
                    // below. The two paths are symmetric.
                    frame.tbuffer[0].N.Y = -frame.tbuffer[0].N.Y;
                    frame.tbuffer[1].N = frame.tbuffer[0].N;
                    frame.tbuffer[2].N = frame.tbuffer[0].N;
                }
            }
            else
            {
                frame.v0 = frame.cbuffer[0].P;
                frame.v1 = frame.cbuffer[1].P;
                frame.v2 = frame.cbuffer[2].P;
                if (frame.dp.renderer3D == 1)
                {
                    frame.cbuffer[0].N = frame.dp.triangleNormal(frame.v0, frame.v1, frame.v2);
                    frame.cbuffer[1].N = frame.dp.triangleNormal(frame.v1, frame.v2, frame.v0);
                    frame.cbuffer[2].N = frame.dp.triangleNormal(frame.v2, frame.v0, frame.v1);
                }
                else
                {
                    frame.cbuffer[0].N = frame.dp.triangleNormal(frame.v2, frame.v1, frame.v0);
                    frame.cbuffer[0].N.Y = -frame.cbuffer[0].N.Y;
                    frame.cbuffer[1].N = frame.cbuffer[0].N;
                    frame.cbuffer[2].N = frame.cbuffer[0].N;
                }
            }

            if (frame.dp.tinBmp)
            {
                frame.dp.addToTinBufT(frame.tbuffer[0], frame.tbuffer[1], frame.tbuffer[2]);
            }
            else
            {
                frame.dp.addToTinBufC(frame.cbuffer[0], frame.cbuffer[1], frame.cbuffer[2]);
            }
        }

        /// <summary>
        /// Swaps the P positions of pairs of pardata entries for i from 2 up to half of count; all
        /// other vertex fields stay where they are. For even i the partner is count - 2 - i, for
        /// odd i it is count - i.
        /// </summary>
        internal static void kHC(
            ref DRAROVEL_Renderer3DAbstract.Dq frame,
            int count
        )
        {
            int i, j, k;
            global::SharpDX.Vector3 t;

            // Example: count 10 gives k 5, so 2 swaps with 6 and 3 with 7, and 4 swaps with
            // itself; any count below 6 swaps nothing.
            k = (int)(LorlaRel.RTL.__Global.TruncS((double)(count) / 2.0));
            for ( i=2; i<=k-1; i++)
            {
                if (i % 2 == 0)
                    j = (int)((double)(count) - 2 - (double)(i));
                else
                    j = (int)((double)(count) - (double)(i));

                t = frame.pardata[i].P;
                frame.pardata[i].P = frame.pardata[j].P;
                frame.pardata[j].P = t;
            }

        }

        /// <summary>
        /// Returns the negated angle, in radians, of the vertex as seen from center. The horizontal
        /// part is the offset projected on the direction (cos angle, sin angle) in the X-Z plane,
        /// and the vertical part is the Y offset. A horizontal part of exactly 0 gives -pi/2
        /// instead of dividing by zero. Example: offset (1, 1, 0) with angle 0 gives dx 1 and a
        /// result of -atan(1) = -pi/4.
        /// </summary>
        internal static double prepareVolumetricLine(
            ref DRAROVEL_Renderer3DAbstract.TLineParams frame,
            DRAROVEL_Renderer3DVertex vertex,
            DRAROVEL_Point3D center,
            double angle
        )
        {
            double _sin, _cos, _dx;
            double _result;

            _sin = 0.0;
            _cos = 0.0;
            LorlaRel.RTL.__Global.SinCos(angle, ref _sin, ref _cos);

            // recalculate angle;
            _dx = (double)(_cos * ((double)(vertex.P.X) - center.X) + _sin * ((double)(vertex.P.Z) - (double)(center.Z)));
            _result = (double)(vertex.P.Y) - (double)(center.Y);
            if (_dx == 0)
                _result = -1.57079632679489661923;
            else
                _result = -Math.Atan(_result / _dx);

            return _result;
        }

        /// <summary>
        /// Turns a vertex by -angleZ about the Z axis (OHk), then by -angleY about the Y axis
        /// (lHl), and finally adds offset; swapping the two turns would give a different position.
        /// The normal and colour are copied unchanged from the input vertex, and each position
        /// component is stored as float after the offset is added.
        /// </summary>
        internal static DRAROVEL_Renderer3DVertex lHx(
            ref DRAROVEL_Renderer3DAbstract.TLineParams frame,
            DRAROVEL_Renderer3DVertex vertex,
            double angleY,
            double angleZ,
            DRAROVEL_Point3D offset
        )
        {
            DRAROVEL_Renderer3DAbstract.Ji inp = new DRAROVEL_Renderer3DAbstract.Ji();
            DRAROVEL_Renderer3DVertex outp;

            // Ji carries the sine and cosine pairs: s2 and c2 for the Y turn, s3 and c3 for the Z
            // turn, each computed once here from the negated angles.
            LorlaRel.RTL.__Global.SinCos(- angleY, ref inp.s2, ref inp.c2);
            LorlaRel.RTL.__Global.SinCos(- angleZ, ref inp.s3, ref inp.c3);

            inp.X = vertex.P.X;
            inp.Y = vertex.P.Y;
            inp.Z = vertex.P.Z;
            outp = DRAROVEL_Renderer3DAbstract.OHk(ref frame, ref inp);

            inp.X = outp.P.X;
            inp.Y = outp.P.Y;
            inp.Z = outp.P.Z;
            outp = DRAROVEL_Renderer3DAbstract.lHl(ref frame, ref inp);

            outp.P.X = (float)(outp.P.X + offset.X);
            outp.P.Y = (float)(outp.P.Y + offset.Y);
            outp.P.Z = (float)(outp.P.Z + offset.Z);

            outp.N = vertex.N;
            outp.Color = vertex.Color;
            return outp;
        }

        /// <summary>
        /// Rotates (X, Y, Z) about the Y axis: X' = c2*X + s2*Z, Z' = -s2*X + c2*Z, and Y stays the
        /// same. Only P is set on the returned vertex.
        /// </summary>
        internal static DRAROVEL_Renderer3DVertex lHl(
            ref DRAROVEL_Renderer3DAbstract.TLineParams frame,
            ref DRAROVEL_Renderer3DAbstract.Ji input
        )
        {
            DRAROVEL_Renderer3DVertex _result = new DRAROVEL_Renderer3DVertex();
            _result.P.X = (float)((double)(input.c2) * input.X + 0 + (double)(input.s2) * input.Z);
            _result.P.Y = (float)(0 + input.Y + 0);
            _result.P.Z = (float)((double)(-input.s2) * input.X + 0 + (double)(input.c2) * input.Z);

            return _result;
        }

        /// <summary>
        /// Rotates about the Z axis: X' = c3*X - s3*Y, Y' = s3*X + c3*Y, and Z stays the same. Only
        /// P is set on the returned vertex.
        /// </summary>
        internal static DRAROVEL_Renderer3DVertex OHk(
            ref DRAROVEL_Renderer3DAbstract.TLineParams frame,
            ref DRAROVEL_Renderer3DAbstract.Ji input
        )
        {
            DRAROVEL_Renderer3DVertex _result = new DRAROVEL_Renderer3DVertex();
            _result.P.X = (float)((double)(input.c3) * input.X - (double)(input.s3) * input.Y + 0);
            _result.P.Y = (float)((double)(input.s3) * input.X + (double)(input.c3) * input.Y + 0);
            _result.P.Z = (float)(0 + input.Z);

            return _result;
        }

        /// <summary>
        /// Breaks half of a sphere of the given radius around center into triangles for the
        /// coloured MPatch buffer. Longitude steps by stepH degrees and latitude by stepV degrees
        /// from 0 to 180. Every vertex goes through lHx, so the half-sphere is turned by angleY and
        /// angleZ and moved by offset before it is added. firstHalf selects longitudes 90 to 270;
        /// otherwise 270 to 450 is used, which covers the other side.
        /// </summary>
        internal static void drawVolumetricLineHalf(
            ref DRAROVEL_Renderer3DAbstract.TLineParams frame,
            DRAROVEL_Point3D center,
            double radius,
            int stepH,
            int stepV,
            bool firstHalf,
            DRAROVEL_Point3D offset,
            double angleY,
            double angleZ
        )
        {
            // Steps outside 1..180 and 1..90 return without drawing; a step of 0 would never let
            // the loops end.
            if ((stepH < 1) || (stepH > 180)) return;
            if ((stepV < 1) || (stepV > 90)) return;

            DRAROVEL_Renderer3DVertex p0 = default(DRAROVEL_Renderer3DVertex), p1 = default(DRAROVEL_Renderer3DVertex),
                                  p2 = default(DRAROVEL_Renderer3DVertex), p3 = default(DRAROVEL_Renderer3DVertex), temp;
            int i0, i180, j, j0_inc, i90, i270;
            double cosi90, cosi180, cosj, cosj_inc, sini90, sini180, sinj, sinj_inc;

            if (firstHalf)
            {
                i90 = 90;
                i270 = 270;
            }
            else
            {
                i90 = 270;
                i270 = 450;
            }

            // Both loops test their limit after drawing, so the last band can pass the limit when
            // the range isn't a multiple of the step. Example: stepH 50 from 90 draws quads
            // starting at 90, 140, 190 and 240, the last one spanning 240 to 290; stepV 50 draws
            // bands starting at 0, 50, 100 and 150.
            for (j = 0;;)
            {
                i0 = i90;
                j0_inc = j + stepV;
                for (;;)
                {
                    cosi90 = Math.Cos(LorlaRel.RTL.__Global.DegToRad(i0));
                    sini90 = Math.Sin(LorlaRel.RTL.__Global.DegToRad(i0));

                    i180 = i0 + stepH;
                    cosi180 = Math.Cos(LorlaRel.RTL.__Global.DegToRad(i180));
                    sini180 = Math.Sin(LorlaRel.RTL.__Global.DegToRad(i180));

                    cosj = Math.Cos(LorlaRel.RTL.__Global.DegToRad(j));
                    sinj = Math.Sin(LorlaRel.RTL.__Global.DegToRad(j));

                    cosj_inc = Math.Cos(LorlaRel.RTL.__Global.DegToRad(j0_inc));
                    sinj_inc = Math.Sin(LorlaRel.RTL.__Global.DegToRad(j0_inc));

                    // Points use spherical coordinates around center: X = r*cos(i)*sin(j), Y =
                    // r*sin(i)*sin(j), Z = r*cos(j). p0 and p1 lie at longitude i0, p2 and p3 at
                    // i0 + stepH, and p1 and p3 sit one latitude step further than p0 and p2.
                    p0.P = __Global.xvBuilder((float)(center.X + radius * cosi90 * sinj), (float)(center.Y + radius * sini90 * sinj), (float)(center.Z + radius * cosj));
                    p0.Color = frame._color;

                    p1.P = __Global.xvBuilder((float)(center.X + radius * cosi90 * sinj_inc), (float)(center.Y + radius * sini90 * sinj_inc), (float)(center.Z + radius * cosj_inc));
                    p1.Color = frame._color;

                    p2.P = __Global.xvBuilder((float)(center.X + radius * cosi180 * sinj), (float)(center.Y + radius * sini180 * sinj), (float)(center.Z + radius * cosj));
                    p2.Color = frame._color;

                    p3.P = __Global.xvBuilder((float)(center.X + radius * cosi180 * sinj_inc), (float)(center.Y + radius * sini180 * sinj_inc), (float)(center.Z + radius * cosj_inc));
                    p3.Color = frame._color;

                    // Normals are computed in local coordinates before lHx is applied. The
                    // vertices are structs passed to lHx by value, so overwriting p1.N and p2.N
                    // for the second triangle leaves the first triangle, already added, unchanged.
                    p0.N = frame.owner.triangleNormal(p2.P, p0.P, p1.P);
                    p1.N = frame.owner.triangleNormal(p0.P, p1.P, p2.P);
                    p2.N = frame.owner.triangleNormal(p1.P, p2.P, p0.P);

                    frame.owner.addToMPatchBufC(DRAROVEL_Renderer3DAbstract.lHx(ref frame, p0, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p2, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p1, angleY, angleZ, offset));

                    p1.N = frame.owner.triangleNormal(p2.P, p1.P, p3.P);
                    p2.N = frame.owner.triangleNormal(p3.P, p2.P, p1.P);
                    p3.N = frame.owner.triangleNormal(p1.P, p3.P, p2.P);

                    frame.owner.addToMPatchBufC(DRAROVEL_Renderer3DAbstract.lHx(ref frame, p1, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p2, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p3, angleY, angleZ, offset));

                    i0 += stepH;
                    if (i0 >= i270) break;
                }

                // After each latitude band, two more triangles join the last edge p2-p3 to copies
                // with X negated: the first uses the mirror of p3, and the second the mirrors of
                // both p3 and p2.
                temp = p3;
                temp.P.X = -temp.P.X;

                p3.N = frame.owner.triangleNormal(p2.P, p3.P, temp.P);
                p2.N = frame.owner.triangleNormal(temp.P, p2.P, p3.P);
                temp.N = frame.owner.triangleNormal(p3.P, temp.P, p2.P);

                frame.owner.addToMPatchBufC(DRAROVEL_Renderer3DAbstract.lHx(ref frame, p3, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p2, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, temp, angleY, angleZ, offset));

                p3 = temp;
                temp = p2;
                temp.P.X = -p2.P.X;

                p3.N = frame.owner.triangleNormal(p2.P, p3.P, temp.P);
                p2.N = frame.owner.triangleNormal(temp.P, p2.P, p3.P);
                temp.N = frame.owner.triangleNormal(p3.P, temp.P, p2.P);

                frame.owner.addToMPatchBufC(DRAROVEL_Renderer3DAbstract.lHx(ref frame, p3, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, p2, angleY, angleZ, offset), DRAROVEL_Renderer3DAbstract.lHx(ref frame, temp, angleY, angleZ, offset));

                j += stepV;
                if (j >= 180) break;
            }
        }

        /// <summary>
        /// Breaks a full sphere of radius r around (x, y, z) into triangles with fixed 30-degree
        /// steps. Its 12 longitude steps times 6 latitude steps give 72 quads, added as 144
        /// triangles to the coloured MPatch buffer. p0 to p3 live in the frame, so after the call
        /// they hold the last quad. The return value is the top of the sphere, z + r, as float.
        /// </summary>
        internal static float defPoint1(
            ref DRAROVEL_Renderer3DAbstract.TPointParams frame
        )
        {
            int i, j, j_inc, k;
            int xppp = 30;

            k = 0;
            double i_cos, j_inc_cos, j_cos, i_inc_cos, i_sin, j_inc_sin, j_sin, i_inc_sin;

            for (;;)
            {
                i = 0;
                j_inc = k + xppp;
                for (;;)
                {
                    j = i + xppp;
                    i_cos = Math.Cos(LorlaRel.RTL.__Global.DegToRad(i));
                    i_inc_cos = Math.Cos(LorlaRel.RTL.__Global.DegToRad(j));
                    j_cos = Math.Cos(LorlaRel.RTL.__Global.DegToRad(k));
                    j_inc_cos = Math.Cos(LorlaRel.RTL.__Global.DegToRad(j_inc));

                    i_sin = Math.Sin(LorlaRel.RTL.__Global.DegToRad(i));
                    i_inc_sin = Math.Sin(LorlaRel.RTL.__Global.DegToRad(j));
                    j_sin = Math.Sin(LorlaRel.RTL.__Global.DegToRad(k));
                    j_inc_sin = Math.Sin(LorlaRel.RTL.__Global.DegToRad(j_inc));

                    frame.p0.P = __Global.xvBuilder((float)(frame.x + frame.r * i_cos * j_sin), (float)(frame.y + frame.r * i_sin * j_sin), (float)(frame.z + frame.r * j_cos));
                    frame.p1.P = __Global.xvBuilder((float)(frame.x + frame.r * i_cos * j_inc_sin), (float)(frame.y + frame.r * i_sin * j_inc_sin), (float)(frame.z + frame.r * j_inc_cos));
                    frame.p2.P = __Global.xvBuilder((float)(frame.x + frame.r * i_inc_cos * j_sin), (float)(frame.y + frame.r * i_inc_sin * j_sin), (float)(frame.z + frame.r * j_cos));
                    frame.p3.P = __Global.xvBuilder((float)(frame.x + frame.r * i_inc_cos * j_inc_sin), (float)(frame.y + frame.r * i_inc_sin * j_inc_sin), (float)(frame.z + frame.r * j_inc_cos));

                    frame.p0.Color = frame._color;
                    frame.p1.Color = frame._color;
                    frame.p2.Color = frame._color;
                    frame.p3.Color = frame._color;

                    // Each corner's normal comes from triangleNormal with that corner in the
                    // middle of three quad corners. For any renderer other than 1, the Y of every
                    // normal is then negated, as in VHY.
                    frame.p0.N = frame.owner.triangleNormal(frame.p2.P, frame.p0.P, frame.p1.P);
                    frame.p1.N = frame.owner.triangleNormal(frame.p0.P, frame.p1.P, frame.p3.P);
                    frame.p2.N = frame.owner.triangleNormal(frame.p3.P, frame.p2.P, frame.p0.P);
                    frame.p3.N = frame.owner.triangleNormal(frame.p1.P, frame.p3.P, frame.p2.P);

                    if (frame.owner.renderer3D != 1)
                    {
                        frame.p0.N.Y = -frame.p0.N.Y;
                        frame.p1.N.Y = -frame.p1.N.Y;
                        frame.p2.N.Y = -frame.p2.N.Y;
                        frame.p3.N.Y = -frame.p3.N.Y;
                    }

                    frame.owner.addToMPatchBufC(frame.p0, frame.p2, frame.p1);
                    frame.owner.addToMPatchBufC(frame.p1, frame.p2, frame.p3);

                    i = i + xppp;
                    if (i >= 360) break;
                }

                k = k + xppp;
                if (k >= 180) break;
            }

            return (float)(frame.z + frame.r);

        }


        /// <summary>
        /// Same maximum-keeping update of bAO as PHr and sHL, reached through a VE frame's dr.
        /// </summary>
        internal static void VHH(
            ref DRAROVEL_Renderer3DAbstract.VE frame,
            double value
        )
        {
            if ((value) > (frame.dr.bAO)) frame.dr.bAO = value;

        }
        #endregion

        #region properties

        /// <summary>
        /// Number of points between nodes or distance ftom nodes.
        /// </summary>
        public int VectorSmartSize
        {
            // Delegates to getVectorSmartSize and setVectorSmartSize; the property stores no value
            // of its own.
            get
            {
                
                return getVectorSmartSize(); ;
            }
            set
            {
                
                setVectorSmartSize(value); ;
            }
        }

        /// <summary>
        /// This is a real grid size of used DEM.
        /// </summary>
        public int DemGridSize
        {
            // Read-only; the value comes from QHO on every read.
            get
            {
                
                return QHO(); ;
            }
        }

        /// <summary>
        /// Size of DEM grid cached in memory.
        /// </summary>
        public DRAROVEL_Viewer3DDemCacheSize DemCachedSize
        {
            // Delegates both ways to getDemCachedSize and setDemCachedSize.
            get
            {
                
                return getDemCachedSize(); ;
            }
            set
            {
                
                setDemCachedSize(value); ;
            }
        }

        /// <summary>
        /// Is renderer rendering
        /// </summary>
        public bool IsBusy
        {
            get
            {
                
                // Read-only; returns getInPaint on every read.
                return getInPaint(); ;
            }
        }

        /// <summary>
        /// True if map refresh during paint is locked
        /// </summary>
        public bool MapRefreshLock
        {
            get
            {
                
                // Read-only; returns zHt on every read.
                return zHt(); ;
            }
        }
        #endregion

    }
}
