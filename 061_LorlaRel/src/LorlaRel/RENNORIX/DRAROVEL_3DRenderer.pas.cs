/*
 * Prepares a 3D scene for the abstract renderer. It walks the active layers of oGIS to collect
 * DEM, mesh and vector layer records and their height range, works out the vertical unit that
 * links map units to scene units, sizes the DEM sampling grids, and turns spin angles and
 * distances into camera position and rotation. updateLayerExistance is the main entry: it resets
 * the height range, calls layersRangeSetting(true), which dispatches by layer type, then fixes
 * defaults and calls setZUnit and setDefaultZ. All routines share instance fields such as zLevel,
 * zLevelMax, exExtent, gridsExt and demFrameSize. updateFrameSizes resizes the grids before
 * setLeftColumn reads demFrameSize.
 */
using System;
using System.CodeDom;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using LorlaRel.RTL;
using System.Data.Common;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Base abstract class for 3D Renderer.
	/// </summary>
	public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
	{

		#region protected methods

		/// <summary>
		/// Returns true when the map coordinate system is geographic, or when GisIsContainExtent
		/// holds for exExtent and the box spanning -180..180 by -90..90; otherwise false.
		/// </summary>
		protected internal bool checkCSWGS()
		{
			bool result;

			result = false;
			if (oGIS.CS is DRAROVEL_CSGeographicCoordinateSystem)
			{
				result = true;
				return result;
			}

			if (__Global.GisIsContainExtent(exExtent, DRAROVEL_Utils.GisExtent(-180, -90, 180, 90)))
			{
				result = true; // About spinning projection see: https://en.wikipedia.org/wiki/Map_projection
				return result;
			}

			return result;
		}

		/// <summary>
		/// Wraps a radian angle. Above 2π it subtracts 2π until below, so 7.0 gives about 0.717.
		/// Below -2π it adds until above, and returns at once, so -7.0 gives about -0.717 and stays
		/// negative. Only values in [-2π, 0) are shifted up, so -1 gives about 5.283. Exactly 2π is
		/// returned unchanged.
		/// </summary>
		protected internal double truncateTo2Pi(double _value)
		{
			double res;
			double full;

			full = 2 * Math.PI;

			res = _value;

			if (res > full)
			{
				for (; ; )
				{
					res -= full;
					if (res < full)
						break;
				}

				return res;
			}

			if (res < -full)
			{
				for (; ; )
				{
					res += full;
					if (res > -full)
						break;
				}

				return res;
			}

			if (res < 0)
				res = full + res;

			return res;
		}

		/// <summary>
		/// Same wrapping as truncateTo2Pi, in degrees: 725 gives 5, -400 gives -40 (left negative
		/// by the early return), -30 gives 330, and 360 stays 360.
		/// </summary>
		protected internal double truncateTo360(double _value)
		{
			double res;

			res = _value;

			if (res > 360.0)
			{
				for (; ; )
				{
					res -= 360.0;

					if (res < 360.0)
						break;
				}

				return res;
			}

			if (res < -360.0)
			{
				for (; ; )
				{
					res += 360.0;
					if (res > -360.0)
						break;
				}

				return res;
			}

			if (res < 0)
				res = 360.0 + res;

			return res;

		}

		/// <summary>
		/// Takes a tilt in radians and converts it to degrees. It is clamped just inside ±90 so the
		/// cosine divisor below never becomes zero. The new spinX target is nspinX = 90 - X, so a
		/// 30° tilt gives 60.
		/// </summary>
		protected internal void setCameraRotationX(double _value)
		{
			double deltaX = 500.0;
			double Xp;
			double X, _dremsp, _dremsp2;

			X = LorlaRel.RTL.__Global.RadToDeg(_value);

			double nspinX;

			if (X <= -90.0)
				X = -89.9;
			if (X >= 90.0)
				X = 89.9;
			


			nspinX = 90 - X;

			if (nspinX != spinX)
				cspinX = nspinX - spinX;
			else
				cspinX = 0.0;

			if (cspinX >= 90.0)
				cspinX = 89.9;

			basicEyeTo.Y = 0;
			
			if (cspinX != 0.0)
			{
				// Xp is chosen so that Xp·cos(nspinX) equals dRadius·cos(spinX), which keeps the
				// camera height (cameraPositionEx.Z in updateCameraParams) unchanged while the
				// tilt changes.
				if (spinX == 90.0)
					Xp = dRadius;
				else
					Xp = dRadius * LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(spinX)) / LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(nspinX));
				_dremsp = Xp * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(nspinX)) + dTurn - dRadius * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinX));
				_dremsp2 = dFly - dRadius * LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinX)) + Xp * LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(nspinX));
				// When a combined offset leaves ±500, or spinX is exactly 90, and the tilt grows,
				// the camera is not moved. Instead the look-at point basicEyeTo.Y is shifted by
				// -dRadius·tan(cspinX) and passed through reverseValue.
				if ((_dremsp > deltaX || _dremsp < -deltaX || _dremsp2 > deltaX || _dremsp2 < -deltaX || spinX == 90.0) && (cspinX > 0.0))
				{
					basicEyeTo.Y = (float)(-dRadius * LorlaRel.RTL.__Global.Tan(LorlaRel.RTL.__Global.DegToRad(cspinX)));
					basicEyeTo.Y = reverseValue(basicEyeTo.Y);
				}
				else
					if ((basicEyeTo.Y == 0.0) && (nspinX < 90.0))
				{
					dRadius = Xp;
					spinX = nspinX;
					cspinX = 0.0;
				}

				else
				{
					basicEyeTo.Y = (float)(-dRadius * LorlaRel.RTL.__Global.Tan(LorlaRel.RTL.__Global.DegToRad(cspinX)));
					basicEyeTo.Y = reverseValue(basicEyeTo.Y);
				}
					
			}
			return ;
		}


		/// <summary>
		/// Appends one tile record for currentVL with ToDraw false. Nothing is added when the
		/// current layer (currentML if set, else currentVL) paints from cache, or during a partial
		/// update. The array grows by exactly one element per accepted call.
		/// </summary>
		protected internal void addVectorTilesInfo(int _tp,int _no)
		{
			if (currentML != null)
			{
				if (currentML.CachedPaint)
					return;
			}
			else
			{
				if (currentVL.CachedPaint)
					return;
			}

			if (bPartialUpdate)
				return;

			vectorTilesInfoCounter++;
			Array.Resize(ref arVectorTilesInfo, vectorTilesInfoCounter);
			int i = vectorTilesInfoCounter - 1;
			arVectorTilesInfo[i].Layer = currentVL;
			arVectorTilesInfo[i].TileType = _tp;
			arVectorTilesInfo[i].TileIndex = _no;
			arVectorTilesInfo[i].ToDraw = false;
		}

		/// <summary>
		/// Fills the first demFrameSize rows and columns with noDataValue as float. The jagged
		/// array must already be at least that size, as updateFrameSizes makes arGrid_r and
		/// arGrid_w.
		/// </summary>
		protected internal void init_arGrid(ref float[][] _array)
    	{
			for (int i = 0; i < demFrameSize;i++)
            {
		        for (int j = 0; j < demFrameSize;j++)
					_array[i][j] = (float)noDataValue;
	        }
        }

		/// <summary>
		/// Sets the scene box to ±baseSize in x and ±baseSize·grdRatio in y. It maps the screen box
		/// ±extentLimit into grid coordinates (ptgx) using the ratio of grid size to scene size. It
		/// then steps across demFrameSize columns to find the first one at or right of
		/// gridsExt.XMin.
		/// </summary>
		protected internal void setLeftColumn()
		{
			xMin = -baseSize;
			xMax = baseSize;
			yMin = -baseSize * grdRatio;
			yMax = baseSize * grdRatio;
			scrExtent = __Global.GisExtent(-extentLimit, -extentLimit, extentLimit, extentLimit);
			double gxSize = gridsExt.XMax - gridsExt.XMin;
			double gySize = gridsExt.YMax - gridsExt.YMin;
			double xSize = xMax - xMin;
			double ySize = yMax - yMin;
			double dgx;
			double ttgx;
			DRAROVEL_Extent ptgx = __Global.GisExtent(gridsExt.XMin - (gxSize * (xMin - scrExtent.XMin) / xSize),
							gridsExt.YMax - (gySize * (scrExtent.YMax - yMin) / ySize),
							gridsExt.XMin + (gxSize * (scrExtent.XMax - xMin) / xSize),
							gridsExt.YMax + (gySize * (yMin - scrExtent.YMin) / ySize));
			dgx = (ptgx.XMax - ptgx.XMin) / (demFrameSize - 1);
			int j;
			var _stp = demFrameSize - 1;
			j = 0;
			// Example: ptgx.XMin 0, dgx 10, gridsExt.XMin 25 gives columns 0, 10, 20, 30, so JAT
			// is 3. When no column reaches gridsExt.XMin, JAT ends as demFrameSize.
			if (j <= _stp)
				for (; ; )
				{
					ttgx = ptgx.XMin + j * dgx;
					if (ttgx >= gridsExt.XMin)
						break;

					j++;

					if (j > _stp)
						break;
				};
			JAT = j;
		}

		/// <summary>
		/// Acts only on a re-render while the default ignore/cut bounds are in use. Both bounds are
		/// pushed half the absolute sum of the level limits beyond them: levels 100 and 300 give
		/// zMD 200, so ignore/cut above 500 and below -100.
		/// </summary>
		protected internal void setIgnoreCutValues()
		{
			if (!reRenderCall || !bDefaultIgnoreCut)
				return;

			double zMD = LorlaRel.RTL.__Global.Abs(zLevelMax + zLevelMin) / 2.0;

			dIgnoreAbove = zLevelMax + zMD;
			dCutAbove = dIgnoreAbove;
			dIgnoreBelow = zLevelMin - zMD;
			dCutBelow = dIgnoreBelow;
		}

		/// <summary>
		/// Forces exExtent to the grid aspect by moving YMax to YMin + width·grdRatio. Each scene
		/// edge is then scaled by how far that extent side lies from the grid centre, relative to
		/// the grid half-size. Grid 0..100 with exExtent.XMin 25 and xMin -1 gives extXMin =
		/// -1·25/50 = -0.5.
		/// </summary>
		protected internal void setExtent()
		{
			double dv = exExtent.XMax - exExtent.XMin;
			double _exy = dv * grdRatio;

			exExtent.YMax = exExtent.YMin + _exy;

			double gXCenter, gYCenter;
			gXCenter = 0.5 * (gridsExt.XMin + gridsExt.XMax);
			gYCenter = 0.5 * (gridsExt.YMin + gridsExt.YMax);
			extXMin = xMin * (gXCenter - exExtent.XMin) / (gXCenter - gridsExt.XMin); // left
			extXMax = xMax * (exExtent.XMax - gXCenter) / (gridsExt.XMax - gXCenter); // right
			extYMin = yMin * (exExtent.YMax - gYCenter) / (gridsExt.YMax - gYCenter); // bottom
			extYMax = yMax * (gYCenter - exExtent.YMin) / (gYCenter - gridsExt.YMin); // top
		}

		/// <summary>
		/// Returns the negated scene position of the centre of _extent and its width in scene
		/// units. With exExtent 0..100, xMin -1, xMax 1 and _extent 40..60, the centre 50 gives
		/// _xval 0 and _dx = 20/100·2 = 0.4.
		/// </summary>
		protected internal void setViewExtent(DRAROVEL_Extent _extent, ref double _xval, ref double _yval, ref double _dx)
		{
			double eC, eE, hj;
			double gXCenter, gYCenter;
			gXCenter = 0.5 * (_extent.XMin + _extent.XMax);
			gYCenter = 0.5 * (_extent.YMin + _extent.YMax);

			eC = exExtent.XMax - exExtent.XMin; // map ExXsize
			eE = exExtent.YMax - exExtent.YMin; // map ExYsize

			_xval = -(xMin + (gXCenter - exExtent.XMin) / eC * (xMax - xMin)); // posX
			_yval = -(yMax - (gYCenter - exExtent.YMin) / eE * (yMax - yMin)); // posY

			hj = _extent.XMax - _extent.XMin;
			_dx = hj / eC * (xMax - xMin);
		}

		/// <summary>
		/// Measures scene units per unit for a layer coordinate system along the horizontal middle
		/// line of exExtent, converted from the map system into _value. Callers divide zUnit by the
		/// result to get each record's Zu.
		/// </summary>
		protected internal double getZUnit(DRAROVEL_CSCoordinateSystem _value)
		{
			DRAROVEL_CSProjectedCoordinateSystem pcs;
			DRAROVEL_CSGeographicCoordinateSystem gcs;
			DRAROVEL_Point gisPoint3, gisPoint4, wgsPoint3, wgsPoint4;
			double len1, len2;
			double result;

			gisPoint3.X = exExtent.XMin;
			gisPoint3.Y = 0.5 * (exExtent.YMax + exExtent.YMin);
			gisPoint4.X = exExtent.XMax;
			gisPoint4.Y = 0.5 * (exExtent.YMax + exExtent.YMin);
			gisPoint3 = oGIS.CS.ToCS(_value, gisPoint3);
			gisPoint4 = oGIS.CS.ToCS(_value, gisPoint4);

			// Projected: the line length in base units gives 0.5·len2/baseSize. When the map is
			// also projected, the result is divided by the map unit factor and multiplied by
			// kA1/len2, so len2 cancels and it equals 0.5·kA1/(baseSize·factor).
			if (_value is DRAROVEL_CSProjectedCoordinateSystem)
			{
				pcs = _value as DRAROVEL_CSProjectedCoordinateSystem;
				len1 = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(gisPoint4.X - gisPoint3.X) + LorlaRel.RTL.__Global.Sqr(gisPoint4.Y - gisPoint3.Y));
				len2 = pcs.Units.ToBase(len1);
				result = 0.5 * len2 / baseSize;
				if (oGIS.CS is DRAROVEL_CSProjectedCoordinateSystem)
				{
					pcs = oGIS.CS as DRAROVEL_CSProjectedCoordinateSystem;
					if (pcs.Units.Factor != 1)
						result = result / pcs.Units.Factor;
					result = result * kA1 / len2;
				}
			}
			else
				if (_value is DRAROVEL_CSGeographicCoordinateSystem)
				{
					gcs = _value as DRAROVEL_CSGeographicCoordinateSystem;
					wgsPoint3 = gcs.ToWGS(gisPoint3);
					wgsPoint4 = gcs.ToWGS(gisPoint4);
					wgsPoint4.X = 0.5 * (wgsPoint3.X + wgsPoint4.X);
					wgsPoint4.Y = 0.5 * (wgsPoint3.Y + wgsPoint4.Y);
					// Geographic: the ellipsoid distance from the left end to the midpoint is
					// doubled. Multiplying by kA1/len2 leaves 0.5·kA1/baseSize.
					len2 = 2.0 * gcs.Datum.Ellipsoid.Distance(wgsPoint3, wgsPoint4);
					result = 0.5 * len2 / baseSize;
					result = result * kA1 / len2;
				}
				else
				{
  					// Any other system uses the extent width in map units directly.
  					result = 0.5*(exExtent.XMax - exExtent.XMin)/baseSize;
				}


			return result;
		}

		/// <summary>
		/// Sets kA1, zUnit and gisCSzUnit, which getZUnit and the layer records read. Whenever the
		/// map system is not of the unknown type, kA1 is the WGS 84 (EPSG 4326) ellipsoid distance
		/// across the middle of the extent.
		/// </summary>
		protected internal void setZUnit()
		{
			DRAROVEL_CSProjectedCoordinateSystem pcs;
			DRAROVEL_CSGeographicCoordinateSystem gcs;
			DRAROVEL_Point gisPoint3, gisPoint4, wgsPoint3, wgsPoint4;
			double len1, len2;


			if (!(oGIS.CS is DRAROVEL_CSUnknownCoordinateSystem))
			{
				gcs = __Global.CSGeographicCoordinateSystemList().ByEPSG(4326);
				DRAROVEL_Extent lE = oGIS.CS.ExtentToWGS(exExtent);
				gisPoint3.X = lE.XMin;
				gisPoint3.Y = 0.5 * (lE.YMax + lE.YMin);
				gisPoint4.X = lE.XMax;
				gisPoint4.Y = 0.5 * (lE.YMax + lE.YMin);
				kA1 = gcs.Datum.Ellipsoid.Distance(gisPoint3, gisPoint4);
			}

			gisPoint3.X = exExtent.XMin;
			gisPoint3.Y = 0.5 * (exExtent.YMax + exExtent.YMin);
			gisPoint4.X = exExtent.XMax;
			gisPoint4.Y = 0.5 * (exExtent.YMax + exExtent.YMin);
			// zUnit is half the extent width in base or ellipsoid units over baseSize. gisCSzUnit
			// is those units per map unit. Systems that are neither projected nor geographic fall
			// into the last branch, where kA1 defaults to 1 if still zero.
			if (oGIS.CS is DRAROVEL_CSProjectedCoordinateSystem)
			{
				pcs = oGIS.CS as DRAROVEL_CSProjectedCoordinateSystem;
				len1 = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(gisPoint4.X - gisPoint3.X) + LorlaRel.RTL.__Global.Sqr(gisPoint4.Y - gisPoint3.Y));
				len2 = pcs.Units.ToBase(len1);
				zUnit = 0.5 * len2 / baseSize;
			}
			else
				if (oGIS.CS is DRAROVEL_CSGeographicCoordinateSystem)
				{
					gcs = oGIS.CS as DRAROVEL_CSGeographicCoordinateSystem;
					wgsPoint3 = gcs.ToWGS(gisPoint3);
					wgsPoint4 = gcs.ToWGS(gisPoint4);
					wgsPoint4.X = 0.5 * (wgsPoint3.X + wgsPoint4.X);
					wgsPoint4.Y = 0.5 * (wgsPoint3.Y + wgsPoint4.Y);
					len2 = 2.0 * gcs.Datum.Ellipsoid.Distance(wgsPoint3, wgsPoint4);
					zUnit = 0.5 * len2 / baseSize;
				}
				else
				{
					len2 = exExtent.XMax - exExtent.XMin;
					zUnit = 0.5 * (exExtent.XMax - exExtent.XMin) / baseSize;
					if (kA1 == 0.0)
						kA1 = 1.0;
				}
			gisCSzUnit = len2 / (exExtent.XMax - exExtent.XMin);
		}

		/// <summary>
		/// With _mode true the DEM, mesh and vector record arrays are emptied and rebuilt. With
		/// false, the helpers only widen the height range and sizes and append nothing. Inactive
		/// top-level layers are skipped.
		/// </summary>
		protected internal void layersRangeSetting(bool _mode)
		{
			DRAROVEL_Renderer3DAbstract renderer = this;

			if (_mode)
			{
				curDemSize = 0;
				curMeshSize = 0;
				curVLSize = 0;
				Array.Resize(ref curDem, 0);
				Array.Resize(ref curMesh, 0);
				Array.Resize(ref curVL, 0);
			}

			int j;
			DRAROVEL_Layer lay;
			DRAROVEL_LayerCompoundAbstract compoundLayer;
			DRAROVEL_LayerProject projectLayer;
			DRAROVEL_LayerPixel pixelLayer;
			double vR;
			int oGIS_Items_Count_1 = oGIS.Items.Count - 1;
			for (j = 0; j <= oGIS_Items_Count_1; j++)
			{
				lay = oGIS.Items[j] as DRAROVEL_Layer;
				if (!lay.Active)
					continue;
				if (lay is DRAROVEL_LayerPixel)
				{
					pixelLayer = oGIS.Items[j] as DRAROVEL_LayerPixel;
					// Pixel layers go by View3D.Mode: Dem to layerPixelParams, Shapes to
					// layerMeshParams. Any other mode marks that an image layer exists (noImg
					// false).
					if (pixelLayer.View3D.Mode == DRAROVEL_3DLayerType.Dem)
						renderer.layerPixelParams(lay, pixelLayer, _mode);
					else
						if (pixelLayer.View3D.Mode == DRAROVEL_3DLayerType.Shapes)
						renderer.layerMeshParams(lay, pixelLayer, _mode);
					else
						noImg = false;
				}
				else
					if (lay is DRAROVEL_LayerProject)
				{
					projectLayer = oGIS.Items[j] as DRAROVEL_LayerProject;
					renderer.layerProjectParams(lay, projectLayer, _mode);
				}
				else
					if (lay is DRAROVEL_LayerVector)
					renderer.layerVectorParams(lay, _mode);
				else
					if (lay is DRAROVEL_LayerCompoundAbstract)
				{
					compoundLayer = oGIS.Items[j] as DRAROVEL_LayerCompoundAbstract;
					renderer.layerCompoundParams(lay, compoundLayer, _mode);
				}
			}
			// Swaps the limits if inverted. With no height-producing layer, the sentinels from
			// updateLayerExistance become -3.4e38 and 3.4e38, which updateLayerExistance then
			// detects.
			if (zLevel > zLevelMax)
			{
				vR = zLevel;
				zLevel = zLevelMax;
				zLevelMax = vR;
			}
			// The vertical scale comes from the first DEM record, else the first vector record,
			// else 1.
			if (noDem)
			{
				if (curVL != null && curVL.Length - 1 >= 0)
					zScaleFactor = zFactor * curVL[0].Zu;
				else
					zScaleFactor = 1;
			}
			else
			{
				zScaleFactor = zFactor * curDem[0].Zu;
			}
		}

		/// <summary>
		/// For a DEM layer, the centre of its extent is projected at MinHeight and MaxHeight,
		/// scaled by ScaleZ and shifted by FalseZ to widen zLevel and zLevelMax. The maximum also
		/// takes the normalization factor. Other modes only set noImg false.
		/// </summary>
		protected internal void layerPixelParams(DRAROVEL_Layer _la, DRAROVEL_LayerPixel _lx, bool _mode)
		{
			DRAROVEL_Renderer3DAbstract ap = this;

			
			double v1, v2, v3;
			DRAROVEL_Point3D g1;
			double vN;


			if (_mode && !_la.Active)
				return;

			if (_la.View3D.Mode == DRAROVEL_3DLayerType.Dem)
			{
				noDem = false;
				v3 = _lx.Params.ScaleZ;
				g1 = __Global.GisPoint3D((_lx.Extent.XMin + _lx.Extent.XMax) * 0.5, (_lx.Extent.YMin + _lx.Extent.YMax) * 0.5, 0);
				g1.Z = _lx.MinHeight;
				_lx.Project3D_Ref(ref g1);
				v2 = g1.Z * v3 + _lx.Params.FalseZ;
				if (v2 < zLevel)
					zLevel = v2;

				g1 = __Global.GisPoint3D((_lx.Extent.XMin + _lx.Extent.XMax) * 0.5, (_lx.Extent.YMin + _lx.Extent.YMax) * 0.5, 0);
				g1.Z = _lx.MaxHeight;
				_lx.Project3D_Ref(ref g1);
				if (_lx.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off)
					vN = ap.nLayerZNormalized(_lx);
				else
					vN = 1;
				v2 = vN * g1.Z * v3 + _lx.Params.FalseZ;
				if (v2 > zLevelMax)
					zLevelMax = v2;

				// zLevelMin records the lower limit before the ignore/cut clamp. Below, zLevel is
				// raised to the higher of the two lower bounds only when the height range
				// straddles it.
				zLevelMin = zLevel; // corrected 5.80 for normalized
				calculateBounderyBox(_lx);

				if (dIgnoreBelow >= dCutBelow)
					v3 = dIgnoreBelow;
				else
					v3 = dCutBelow;

				if (zLevel < v3 && zLevelMax >= v3)
					zLevel = v3;

				calculateBounderyBoxEx(_lx, zLevelMax - zLevel); // corrected 5.80 for normalized

				// xDemSize and yDemSize keep the smallest projected-extent-to-cell-size ratio over
				// all DEM layers. updateFrameSizes divides the map width by xDemSize.
				v1 = (_lx.ProjectedExtent.XMax - _lx.ProjectedExtent.XMin) / _lx.CellWidth;
				if (xDemSize > v1)
					xDemSize = v1;

				v1 = (_lx.ProjectedExtent.YMax - _lx.ProjectedExtent.YMin) / _lx.CellHeight;
				if (yDemSize > v1)
					yDemSize = v1;

				if (_mode)
				{
					curDemSize++;
					Array.Resize(ref curDem, curDemSize);
					curDem[curDemSize - 1].Lx = _lx;
					curDem[curDemSize - 1].Zu = zUnit / ap.getZUnit(_lx.CS);
					if (_lx.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off)
						curDem[curDemSize - 1].Nz = vN;
					else
						curDem[curDemSize - 1].Nz = 1;
					curDem[curDemSize - 1].Shd = _lx.Params.Pixel.GridShadow;
				}

				// curDemTransp keeps the lowest DEM transparency seen so far, and demTransparency
				// is set back to it when the new value is higher. Without fAp, DEMs are fully
				// opaque (255).
				if (fAp)
				{
					ap.setDemTransparency1(_lx.Transparency);

					if (demTransparency < curDemTransp)
						curDemTransp = demTransparency;
					else
						demTransparency = curDemTransp;
				}
				else
					demTransparency = 255;
			}
			else
				noImg = false;
		}

		/// <summary>
		/// Same range and bounding-box work as layerPixelParams, for grid layers drawn as meshes.
		/// Non-grid layers skip the range update but still get a record when _mode is true.
		/// </summary>
		protected internal void layerMeshParams(DRAROVEL_Layer _la, DRAROVEL_LayerPixel _lx, bool _mode)
		{
			DRAROVEL_Renderer3DAbstract renderer = this;

			double v1, v2;
			DRAROVEL_Point3D g1;
			double vN;


			if (_mode && !_la.Active)
				return;

			vN = 0;

			if (_la.IsGrid())
			{
				v2 = _lx.Params.ScaleZ;
				g1 = __Global.GisPoint3D((_lx.Extent.XMin + _lx.Extent.XMax) * 0.5, (_lx.Extent.YMin + _lx.Extent.YMax) * 0.5, 0);
				g1.Z = _lx.MinHeight;
				_lx.Project3D_Ref(ref g1);
				v1 = g1.Z * v2 + _lx.Params.FalseZ;
				if (v1 < zLevel)
					zLevel = v1;

				g1 = __Global.GisPoint3D((_lx.Extent.XMin + _lx.Extent.XMax) * 0.5, (_lx.Extent.YMin + _lx.Extent.YMax) * 0.5, 0);
				g1.Z = _lx.MaxHeight;
				_lx.Project3D_Ref(ref g1);
				if (_lx.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off)
					vN = nMeshZNormalized(_lx);
				else
					vN = 1;
				v1 = vN * g1.Z * v2 + _lx.Params.FalseZ;
				if (v1 > zLevelMax)
					zLevelMax = v1;

				zLevelMin = zLevel; // corrected 5.80 for normalized
				calculateMeshBounderyBox(_lx);

				if (dIgnoreBelow >= dCutBelow)
					v2 = dIgnoreBelow;
				else
					v2 = dCutBelow;

				if (zLevel < v2 && zLevelMax >= v2)
					zLevel = v2;

				calculateMeshBounderyBoxEx(_lx, zLevelMax - zLevel); // corrected 5.80 for normalized

				if (_mode)
				{
					curMeshSize++;
					Array.Resize(ref curMesh, curMeshSize);
					curMesh[curMeshSize - 1].Lx = _lx;
					curMesh[curMeshSize - 1].Zu = zUnit / renderer.getZUnit(_lx.CS);
					if (_lx.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off)
						curMesh[curMeshSize - 1].Nz = vN;
					else
						curMesh[curMeshSize - 1].Nz = 1;
				}
			}
			else
				if (_mode)
			{
				curMeshSize++;
				Array.Resize(ref curMesh, curMeshSize);
				curMesh[curMeshSize - 1].Lx = _lx;
				curMesh[curMeshSize - 1].Zu = zUnit / renderer.getZUnit(_lx.CS);
				if (_lx.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off)
					curMesh[curMeshSize - 1].Nz = vN;
				else
					curMesh[curMeshSize - 1].Nz = 1;
			}
		}

		/// <summary>
		/// Recurses into a project layer's items. Pixel items go to layerPixelParams whatever their
		/// View3D mode, vector items to layerVectorParams, and nested projects recurse. Only these
		/// three item kinds are dispatched.
		/// </summary>
		protected internal void layerProjectParams(DRAROVEL_Layer _la, DRAROVEL_LayerProject _lp, bool _mode) 
		{
			DRAROVEL_Renderer3DAbstract point = this;

			if (_mode && !_la.Active)
				return;

			int j;
			DRAROVEL_Layer lay;
			DRAROVEL_LayerPixel layerPX;
			DRAROVEL_LayerProject projectLayer;
			int oGIS_Items_Count_1 = _lp.Items.Count - 1;
			for (j = 0; j <= oGIS_Items_Count_1; j++)
			{
				lay = _lp.Items[j] as DRAROVEL_Layer;
				if (_lp.Items[j] is DRAROVEL_LayerPixel)
				{
					layerPX = _lp.Items[j] as DRAROVEL_LayerPixel;
					point.layerPixelParams(lay, layerPX, _mode);
				}
				else
					if (_lp.Items[j] is DRAROVEL_LayerVector)
					point.layerVectorParams(lay, _mode);
				else
					if (_lp.Items[j] is DRAROVEL_LayerProject)
				{
					projectLayer = _lp.Items[j] as DRAROVEL_LayerProject;
					point.layerProjectParams(lay, projectLayer, _mode);
				}
			}
		}

		/// <summary>
		/// Walks the sublayers of a compound layer by index, dispatching pixel and vector sublayers
		/// as layerProjectParams does.
		/// </summary>
		protected internal void layerCompoundParams(DRAROVEL_Layer _la, DRAROVEL_LayerCompoundAbstract _lc, bool _mode) 
		{
			DRAROVEL_Renderer3DAbstract ap = this;

			if (_mode && !_la.Active)
				return;

			int j;
			DRAROVEL_Layer lay;
			DRAROVEL_LayerPixel layerPX;
			int i3 = _lc.LayersCount - 1;
			for (j = 0; j <= i3; j++)
			{
				lay = _lc[j];
				if (_lc[j] is DRAROVEL_LayerPixel)
				{
					layerPX = _lc[j] as DRAROVEL_LayerPixel;
					ap.layerPixelParams(lay, layerPX, _mode);
				}
				else
					if (_lc[j] is DRAROVEL_LayerVector)
					ap.layerVectorParams(lay, _mode);
			}
		}

		/// <summary>
		/// A vector layer with 3D off only marks that an image exists. Otherwise, when _mode is
		/// true, it gets a record whose Zu is measured against the map system, not the layer's own
		/// system.
		/// </summary>
		protected internal void layerVectorParams(DRAROVEL_Layer _la, bool _mode) 
		{
			DRAROVEL_Renderer3DAbstract renderer = this;

			if (_mode && !_la.Active)
				return;

			if (_la.View3D.Mode == DRAROVEL_3DLayerType.Off)
				noImg = false;
			else
				if (_mode)
			{
				curVLSize++;
				Array.Resize(ref curVL, curVLSize);
				curVL[curVLSize - 1].Lv = _la as DRAROVEL_LayerVector;
				curVL[curVLSize - 1].Zu = zUnit / renderer.getZUnit(oGIS.CS);
				// Normalization factors come from QHJ and THd only on a re-render call; otherwise
				// they are 1.
				if ((curVL[curVLSize - 1].Lv.Params.NormalizedZ != DRAROVEL_3DNormalizationType.Off) && reRenderCall)
					curVL[curVLSize - 1].Nz = QHJ();
				else
					curVL[curVLSize - 1].Nz = 1;

				if ((curVL[curVLSize - 1].Lv.Params.NormalizedM != DRAROVEL_3DNormalizationType.Off) && reRenderCall)
					curVL[curVLSize - 1].Nm = THd();
				else
					curVL[curVLSize - 1].Nm = 1;

				// Fx converts layer units to map units. A layer in feet (factor 0.3048) on a metre
				// map (factor 1) gives 0.3048. Fx is 1 when the layer is not projected.
				if (_la.CS is DRAROVEL_CSProjectedCoordinateSystem)
				{
					DRAROVEL_CSProjectedCoordinateSystem pcs;
					pcs = _la.CS as DRAROVEL_CSProjectedCoordinateSystem;
					curVL[curVLSize - 1].Fx = pcs.Units.Factor;
					if (oGIS.CS is DRAROVEL_CSProjectedCoordinateSystem)
					{
						pcs = oGIS.CS as DRAROVEL_CSProjectedCoordinateSystem;
						curVL[curVLSize - 1].Fx = curVL[curVLSize - 1].Fx / pcs.Units.Factor;
					}
				}
				else
					curVL[curVLSize - 1].Fx = 1;
			}
		}

		/// <summary>
		/// Converts a 0..100 percentage to 0..255 and clamps values outside that range. 50 gives
		/// TruncS(127.5), which is 127.
		/// </summary>
		protected internal void setDemTransparency1(int _value)
		{
			if (_value <= 0)
			{
				demTransparency = 0;
				return;
			}

			if (_value >= 100)
			{
				demTransparency = 255;
				return;
			}

			demTransparency = (uint)LorlaRel.RTL.__Global.TruncS(_value * 255.0 / 100.0);

		}



		/// <summary>
		/// Releases geometry and then three helper objects. Each goes through an object temporary
		/// because FreeObject takes a ref object, and the returned value is written back. Any
		/// exception is ignored, and the steps after the failing one are skipped.
		/// </summary>
		protected internal void cleanUp()
		{
			try
			{
				releaseGeometry();
				
				object _tmpobj = oPolyRoof;
				LorlaRel.RTL.__Global.FreeObject(ref _tmpobj);
				oPolyRoof = (object)_tmpobj;
				
				_tmpobj = timerCallTimer;
				LorlaRel.RTL.__Global.FreeObject(ref _tmpobj);
				timerCallTimer = (DRAROVEL_Timer)_tmpobj;
				
				_tmpobj = oTextureHelper;
				LorlaRel.RTL.__Global.FreeObject(ref _tmpobj);
				oTextureHelper = (object)_tmpobj;
			}
			catch (Exception)
			{
				// NOP
			}
		}


		protected internal void updateLayerExistance()
		{
			DRAROVEL_Renderer3DAbstract renderer = this;
			
			noDem = true;
			noImg = true;


			// Sentinels ensure that the first layer visited sets both limits.
			zLevel = 3.4e+38;
			zLevelMax = -3.4e+38;
			renderer.layersRangeSetting(true);

			// A limit still near -3.4e38 means no layer gave heights, since the swap in
			// layersRangeSetting turns the untouched sentinels around. The base plane level is
			// used instead.
			if (zLevel < -1e+37)
			{
				zLevel = basePlane.Level;
				zLevelMax = basePlane.Level;
			}
			// Without a DEM the scene is flat at rangeExtent.ZMin, the grid extent equals the map
			// extent, and isolines are off (gap 0).
			if (noDem)
			{
				zLevel = rangeExtent.ZMin;
				zLevelMax = zLevel;
				gridsExt = exExtent;
				isolineGap = 0;
			}

			zMin = zLevel;
			zLevelMin = zLevel;
			MHK = zLevelMax - zLevelMin;
			if (!noDem)
			{
				if (zLevelMax == zLevelMin)
					isolineGap = 1;
				else
				{
					// The isoline gap is a power of ten one decade below the range. A range of
					// 2500 gives log10 3.40, which becomes 2, so 100 with 25 steps. A range of
					// 9000 gives 100 with 90 steps, which is over 50, so 1000.
					isolineGap = 1 * LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.Log10(zLevelMax - zLevelMin) - 1.0);
					isolineGap = LorlaRel.RTL.__Global.Power(10, isolineGap);
					if ((zLevelMax - zLevelMin) / isolineGap > 50.0)
						isolineGap = 10 * isolineGap;
				}
			}
			
			// Precise mode needs both an image layer and imageTexture.
			if (noImg || !imageTexture)
				preciseSwitch = false;
			else
				preciseSwitch = true;

			// Must run after the extents and levels above are final, because setZUnit reads
			// exExtent.
			renderer.setZUnit();
			renderer.setDefaultZ();
		}

      /// <summary>
      /// Clamps cameraFocus to 20..500, then derives the view angle: focus 20 gives 1700/25^0.89 -
      /// 2, about 95, and focus 500 gives about 4.7.
      /// </summary>
      protected internal void updateCameraParams()
		{
			DRAROVEL_Renderer3DAbstract ap = this;

			if (cameraFocus < 20)
				cameraFocus = 20;
			if (cameraFocus > 500)
				cameraFocus = 500;

			cameraViewAngle = 1700 / LorlaRel.RTL.__Global.Power(cameraFocus + 5, 0.89) - 2;
			cameraHalfViewAngle = 0.5 * cameraViewAngle;
			// cameraPosition is spherical: elevation 90 - spinX, azimuth 180 - spinZ wrapped into
			// 0..360 (spinZ 200 gives 340), and distance dRadius.
			cameraPosition.X = 90 - spinX;

			spinZ = ap.truncateTo360(spinZ);
			cameraPosition.Y = 180 - spinZ;
			if (cameraPosition.Y < 0)
				cameraPosition.Y = 360 + cameraPosition.Y;

			cameraPosition.Y = ap.truncateTo360(cameraPosition.Y);

			cameraPosition.Z = dRadius;
			// cameraPositionEx is the Cartesian form, offset by dTurn and dFly. Its Z is the
			// camera height that setCameraRotationX keeps fixed.
			cameraPositionEx.X = -dTurn + dRadius * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinX));
			cameraPositionEx.Y = dFly - dRadius * LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(spinZ)) * LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.DegToRad(spinX));
			cameraPositionEx.Z = dRadius * LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.DegToRad(spinX));

			// The rotation includes the pending tilt cspinX. Its Z is the negated wrapped spin, so
			// spinZ 30 gives 330.
			cameraRotation.X = 90 - (spinX + cspinX);
			cameraRotation.Y = spinY;
			cameraRotation.Z = spinZ;
			cameraRotation.Z = ap.truncateTo360(-cameraRotation.Z);
			if (cameraRotation.Z < 0)
				cameraRotation.Z = 360 + cameraRotation.Z;
			cameraRotation.M = cameraFocus;

			if (onCameraUpdate != null)
				onCameraUpdate(this, new EventArgs());
		}

		/// <summary>
		/// Derives the DEM frame size from the map width over xDemSize, rounded up to even and at
		/// least 32. Width 1000 with xDemSize 30 gives 33, then 34. Nothing changes when the size
		/// is unchanged, or when it exceeds vertexBufferSize and the frame is already at that cap.
		/// </summary>
		protected internal void updateFrameSizes()
		{

			DRAROVEL_Renderer3DAbstract renderer = this;

			int nSize;
			double vv = mapExtent.XMax - mapExtent.XMin;
			nSize = (int)LorlaRel.RTL.__Global.TruncS(vv / xDemSize);
			if ((nSize & 1) != 0)
				nSize++;

			if (nSize < 32)
				nSize = 32;
			if (nSize > vertexBufferSize)
			{
				if (demFrameSize == vertexBufferSize)
					return;
			}

			if (demFrameSize == nSize)
				return;

			demFrameSize = nSize;
			
			if (demFrameSize > vertexBufferSize)
				demFrameSize = vertexBufferSize;

			int j = 0;
			
			int stp = 0;
			stp = 0; 
			// Existing rows are kept only when the first row already has the new length; otherwise
			// every row is resized. Array.Resize keeps the old values, so init_arGrid is needed to
			// reset them.
			if (arGrid_r != null)
				stp = arGrid_r.Length;
			if (stp > 0 && arGrid_r[0].Length != demFrameSize)
				stp = 0;

			Array.Resize(ref arGrid_r, demFrameSize);
			int i1 = demFrameSize - 1;
			for (j = stp; j <= i1; j++)
				Array.Resize(ref arGrid_r[j], demFrameSize);

			
			j = 0;
			
			stp = 0; 
			if (arGrid_w != null)
				stp = arGrid_w.Length;
			if (stp > 0 && arGrid_w[0].Length != demFrameSize)
				stp = 0;

			Array.Resize(ref arGrid_w, demFrameSize);
			int i2 = demFrameSize - 1;
			for (j = stp; j <= i2; j++)
				Array.Resize(ref arGrid_w[j], demFrameSize);

			// Recomputes JAT, which depends on the new demFrameSize.
			renderer.setLeftColumn();
		}
		#endregion
	}
}
