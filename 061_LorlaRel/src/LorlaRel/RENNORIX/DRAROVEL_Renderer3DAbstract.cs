/*
 * Builds per-vertex data for a gridded elevation surface and for shapes, and adds the extra
 * triangles that close the surface at its extent edges. Grid normals average the normals of the
 * triangles around a grid point, using neighbours read through getGrdP with heights scaled by
 * zScaleFactor. Shape normals are computed pair by pair over a closed strip. textureValue fills a
 * vertex's Tu, Tv and Color either from its grid position or from its elevation. setDemTexture
 * takes one vertex strip, builds edge walls through the make*Wall methods, and passes runs of
 * fully valid triangles to addDemMeshTile through drawDemWalls. It may also flush wTLBufT, which
 * addToWTLBufT fills three vertices at a time, and the BAL field carries state from the wall
 * methods back to setDemTexture.
 */
using System;
using SharpDX;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
    {
		#region Internal methods

		/// <summary>
		/// Returns the normal at grid point (_col, _row) as the mean of the triangle normals around
		/// it, using neighbours lodStep away. An interior point averages four triangles that fan
		/// around it (left–up, up–right, right–down, down–left). Edges keep the two triangles whose
		/// neighbours exist, and corners use one. Example with lodStep 1 at (5,5): the neighbours
		/// are (4,5), (5,4), (6,5) and (5,6). The mean is not renormalized here.
		/// </summary>
		protected internal Vector3 setGrdN(
            int _col,
            int _row
		)
		{
			// Any neighbour that the range checks below do not fetch stays the zero vector.
			Vector3 N1 = new Vector3(), N2 = new Vector3(), N3 = new Vector3(), N4 = new Vector3(),
					N = new Vector3(), n1 = new Vector3(), n2 = new Vector3();
			N.X = 0; N.Y = 0; N.Z = 0;
			n1.Z = 0; n2.Z = 0;

			Vector3 srcV1 = new Vector3(), srcV2 = new Vector3(), srcV3 = new Vector3(), srcV4 = new Vector3(),
				srcV5 = new Vector3();
			srcV1.Z = 0;
			srcV2.Z = 0;
			srcV3.Z = 0;
			srcV4.Z = 0;
			srcV5.Z = 0;

			// Heights are scaled by zScaleFactor before the cross products, so the normals follow
			// the scaled surface.
			srcV1 = getGrdP(_col, _row);
			srcV1.Z = (float)(srcV1.Z * zScaleFactor);

			// Each neighbour is read only when its index stays within 0..demFrameSize: srcV2 is
			// column - lodStep, srcV3 is row - lodStep, srcV4 is column + lodStep and srcV5 is row
			// + lodStep.
			if (_col >= lodStep)
			{
				srcV2 = getGrdP(_col - lodStep, _row);
				srcV2.Z = (float) (srcV2.Z * zScaleFactor);
			}
			if (_row >= lodStep)
			{
				srcV3 = getGrdP(_col, _row - lodStep);
				srcV3.Z = (float) (srcV3.Z * zScaleFactor);
			}
			if (_col + lodStep <= demFrameSize)
			{
				srcV4 = getGrdP(_col + lodStep, _row);
				srcV4.Z = (float) (srcV4.Z * zScaleFactor);
			}
			if (_row + lodStep <= demFrameSize)
			{
				srcV5 = getGrdP(_col, _row + lodStep);
				srcV5.Z = (float) (srcV5.Z * zScaleFactor);
			}

			// Column 0 has no left neighbour, so only triangles built from srcV3, srcV4 and srcV5
			// are used.
			if (_col == 0)
			{
				if (_row == 0)
				{
					N = triangleNormal(srcV1, srcV4, srcV5);
					return N;
				}
				else if (_row == demFrameSize)
				{
					N = triangleNormal(srcV1, srcV3, srcV4);
					return N;
				}
				else
				{
					N1 = triangleNormal(srcV1, srcV3, srcV4);
					N2 = triangleNormal(srcV1, srcV4, srcV5);

					vectorAdd(ref N, N1, N2);
					N.X = (float) (N.X / 2);
					N.Y = (float) (N.Y / 2);
					N.Z = (float) (N.Z / 2);

					return N;
				}
			}

			else if (_col == demFrameSize - 1)
			{
				// On this column only the triangles that reach toward the left neighbour srcV2 are
				// used.
				if (_row == 0)
				{
					N = triangleNormal(srcV1, srcV5, srcV2);
					return N;
				}
				else if (_row == demFrameSize)
				{
					N = triangleNormal(srcV1, srcV2, srcV3);
					return N;
				}
				else
				{
					N3 = triangleNormal(srcV1, srcV2, srcV3);
					N4 = triangleNormal(srcV1, srcV5, srcV2);

					vectorAdd(ref N, N3, N4);
					N.X = (float) (N.X / 2);
					N.Y = (float) (N.Y / 2);
					N.Z = (float) (N.Z / 2);

					return N;
				}
			}

			else if (_row == demFrameSize)
			{
				// On the last row, away from the corners, the two triangles reaching toward row -
				// lodStep are averaged.
				N3 = triangleNormal(srcV1, srcV2, srcV3);
				N1 = triangleNormal(srcV1, srcV3, srcV4);

				vectorAdd(ref N, N3, N1);
				N.X = (float) (N.X / 2);
				N.Y = (float) (N.Y / 2);
				N.Z = (float) (N.Z / 2);

				return N;
			}

			else if (_row == 0)
			{
				// On row 0 only the two triangles reaching toward row + lodStep are used.
				N2 = triangleNormal(srcV1, srcV4, srcV5);
				N4 = triangleNormal(srcV1, srcV5, srcV2);

				vectorAdd(ref N, N2, N4);
				N.X = (float) (N.X / 2);
				N.Y = (float) (N.Y / 2);
				N.Z = (float) (N.Z / 2);

				return N;
			}
			else
			{
				N3 = triangleNormal(srcV1, srcV2, srcV3);
				N1 = triangleNormal(srcV1, srcV3, srcV4);
				N2 = triangleNormal(srcV1, srcV4, srcV5);
				N4 = triangleNormal(srcV1, srcV5, srcV2);

				// The four normals are summed in pairs and divided by 4, which gives their
				// component-wise mean.
				vectorAdd(ref n1, N3, N1);
				vectorAdd(ref n2, N2, N4);
				vectorAdd(ref N, n1, n2);

				N.X = (float) (N.X / 4);
				N.Y = (float) (N.Y / 4);
				N.Z = (float) (N.Z / 4);
				return N;
			}
		}

		/// <summary>
		/// Get shape vertex position.
		/// </summary>
		/// <param name="_i">
		/// vertex index
		/// </param>
		/// <param name="_pardata">
		/// vertices array
		/// </param>
		/// <returns>
		/// Vertex position.
		/// </returns>
		protected internal  Vector3 getShpP(
            int _i,
            DRAROVEL_Renderer3DVertex[] _pardata
		)
		{
			Vector3 srcT;

			srcT.X = _pardata[_i].P.X;
			srcT.Y = _pardata[_i].P.Y;
			srcT.Z = _pardata[_i].P.Z;
			return srcT;
		}

		/// <summary>
		/// Shape's vertex normals.
		/// </summary>
		protected internal void setShpN(
            int _k,
            ref DRAROVEL_Renderer3DVertex[] _pardata
		)
		{
			Vector3 N, n1, n2, v1, v2, v3, v4;
			int k;
			int i;
			int j;
			int l;
			Vector3 nw = new Vector3();
			N = nw;

			// _k is the vertex count. Vertices come in pairs (k, k+1), and the last pair closes
			// the strip, so the loop stops before it. With 10 vertices the loop visits k = 0, 2, 4
			// and 6, and pair 8 later takes pair 0's normals.
			k = 0;
			l = _k;
			j = l - 3;

			while (k < j)
			{
				v2 = getShpP(k, _pardata);

				// v1 is the point of the previous pair. For the first pair it wraps to l - 4, the
				// pair before the closing one.
				if (k == 0)
				{
					i = l - 4;
				}
				else
				{
					i = k - 2;
				}

				v1 = getShpP(i, _pardata);

				v3 = getShpP(k + 1, _pardata);
				v4 = getShpP(k + 2, _pardata);

				// Polygons and other shape types pass the vertices in opposite order, so their
				// normals face opposite ways. The OpenGLX and OpenGLY renderers then negate the X
				// or the Y component.
				if (srcShpType == DRAROVEL_ShapeType.Polygon)
				{
					n1 = triangleNormal(v2, v3, v1);
					n2 = triangleNormal(v2, v4, v3);
					if (renderer3D == (int)DRAROVEL_Renderer3DType.OpenGLX)
					{
						n1.X = -n1.X;
						n2.X = -n2.X;
					}
					else if (renderer3D == (int)DRAROVEL_Renderer3DType.OpenGLY)
					{
						n1.Y = -n1.Y;
						n2.Y = -n2.Y;
					}
				}
				else
				{
					n1 = triangleNormal(v2, v1, v3);
					n2 = triangleNormal(v2, v3, v4);
					if (renderer3D == (int)DRAROVEL_Renderer3DType.OpenGLX)
					{
						n1.X = -n1.X;
						n2.X = -n2.X;
					}
					else if (renderer3D == (int)DRAROVEL_Renderer3DType.OpenGLY)
					{
						n1.Y = -n1.Y;
						n2.Y = -n2.Y;
					}
				}

				// vectorAdd overwrites every component of N, so reusing N across iterations
				// carries nothing over. Both vertices of the pair get the same averaged normal.
				vectorAdd(ref N, n1, n2);
				N.X = (float) (N.X / 2);
				N.Y = (float) (N.Y / 2);
				N.Z = (float) (N.Z / 2);

				_pardata[k].N = N;


				_pardata[k + 1].N = N;
				k = k + 2;
			} //while

			// The closing pair repeats pair 0's normals, so both ends of the closed strip share a
			// normal. With _k below 4 the loop never runs, and this line copies pair 0 onto
			// itself.
			_pardata[k].N = _pardata[0].N;
			_pardata[k + 1].N = _pardata[1].N;
		}


		/// <summary>
		/// Vectors addition.
		/// </summary>
		/// <param name="_out">
		/// result vector
		/// </param>
		/// <param name="_in1">
		/// first vector
		/// </param>
		/// <param name="_in2">
		/// second vector
		/// </param>
		protected internal Vector3 vectorAdd(
            ref Vector3 _out,
            Vector3 _in1,
            Vector3 _in2
        )
		{
			// Writes the sum into _out and also returns it. Every caller here uses only the ref
			// result, and since all three components are overwritten, _out can be reused between
			// calls.
			_out.X = _in1.X + _in2.X;
			_out.Y = _in1.Y + _in2.Y;
			_out.Z = _in1.Z + _in2.Z;

			return _out;
		}

		/// <summary>
		/// Calculate texture coordinates.
		/// </summary>
		/// <param name="_pardata">
		/// vertex buffer
		/// </param>
		/// <param name="_k">
		/// index in _pardata
		/// </param>
		/// <param name="_col">
		/// DEM column value
		/// </param>
		/// <param name="_row">
		/// DEM row value
		/// </param>
		/// <param name="_z">
		/// z value
		/// </param>
		protected internal void textureValue(
            ref DRAROVEL_Renderer3DVertex[] _pardata,
            int    _k      ,
            int    _col    ,
            int    _row    ,
            double _z
		)
		{
			// With an image texture, the coordinates come from the grid position through tuValue
			// and tvValue. Without one, Tu is fixed at 0.5 and Tv comes from elevation, so the
			// texture is sampled along one column by height.
			if (imageTexture)
			{
				if (noImg)
                {
					// When noImg is set, a vertex without data (defaultZ) takes the coordinates of
					// the first neighbour found that has data. If no such neighbour is found, it
					// keeps its own coordinates.
					if (_z == defaultZ)
					{
						Vector3 P;
						bool f_Next_p;

						f_Next_p = false;

						// Even _k probes row - lodStep first, then right, then left, then the
						// diagonal toward lower column and row. Odd _k probes row + lodStep, then
						// right, then the diagonal toward higher column and row, then left. Probes
						// that step to a lower column run only when _col >= lodStep.
						if (_k % 2 == 0)
						{
							P = getGrdP(_col, _row - lodStep);
							if (P.Z != defaultZ)
							{
								_pardata[_k].Tu = tuValue(_col);
								_pardata[_k].Tv = tvValue(_row - lodStep);
								f_Next_p = true;
							}
							if (!f_Next_p)
							{
								P = getGrdP(_col + lodStep, _row);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col + lodStep);
									_pardata[_k].Tv = tvValue(_row);
									f_Next_p = true;
								}
							}
							if (!f_Next_p && _col >= lodStep)
							{
								P = getGrdP(_col - lodStep, _row);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col - lodStep);
									_pardata[_k].Tv = tvValue(_row);
									f_Next_p = true;
								}
							}
							if (!f_Next_p && _col >= lodStep && _row >= lodStep)
							{
								P = getGrdP(_col - lodStep, _row - lodStep);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col - lodStep);
									_pardata[_k].Tv = tvValue(_row - lodStep);
									f_Next_p = true;
								}
							}

							if (!f_Next_p)
							{
								_pardata[_k].Tu = tuValue(_col);
								_pardata[_k].Tv = tvValue(_row);
							}
						}
						else
						{
							P = getGrdP(_col, _row + lodStep);
							if (P.Z != defaultZ)
							{
								_pardata[_k].Tu = tuValue(_col);
								_pardata[_k].Tv = tvValue(_row + lodStep);
								f_Next_p = true;
							}

							if (!f_Next_p)
							{
								P = getGrdP(_col + lodStep, _row);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col + lodStep);
									_pardata[_k].Tv = tvValue(_row);
									f_Next_p = true;
								}
							}

							if (!f_Next_p)
							{
								P = getGrdP(_col + lodStep, _row + lodStep);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col + lodStep);
									_pardata[_k].Tv = tvValue(_row + lodStep);
									f_Next_p = true;
								}
							}

							if (!f_Next_p && _col >= lodStep)
							{
								P = getGrdP(_col - lodStep, _row);
								if (P.Z != defaultZ)
								{
									_pardata[_k].Tu = tuValue(_col - lodStep);
									_pardata[_k].Tv = tvValue(_row);
									f_Next_p = true;
								}
							}

							if (!f_Next_p)
							{
								_pardata[_k].Tu = tuValue(_col);
								_pardata[_k].Tv = tvValue(_row);
							}
						}
						// With invisible walls any borrowed coordinates are discarded, and the
						// vertex keeps its own grid coordinates.
						if (demWall == DRAROVEL_Viewer3DDemWall.Invisible)
						{
							_pardata[_k].Tu = tuValue(_col);
							_pardata[_k].Tv = tvValue(_row);
						}
					}
					else
					{
						_pardata[_k].Tu = tuValue(_col);
						_pardata[_k].Tv = tvValue(_row);
					}
				}
				else
				{
					_pardata[_k].Tu = tuValue(_col);
					_pardata[_k].Tv = tvValue(_row);
				}
			}
			else
			{
				_pardata[_k].Tu = 0.5f;
				// Tv is the height z * zUnit + zLevel measured above zLevelMin, as a fraction of
				// MHK. Example: z 100, zUnit 1, zLevel 0, zLevelMin 0 and MHK 400 give 0.25, and
				// zScaleFactor 2 then makes it 0.125.
				_pardata[_k].Tv = (float)
				((_z * zUnit + zLevel - zLevelMin) / MHK);

				// Tv is clamped only when zScaleFactor is nonzero: values above 1 become 0.99,
				// values below 0 become 0.01, and values in 0..1 are kept.
				if (zScaleFactor != 0)
				{
					_pardata[_k].Tv = (float)(_pardata[_k].Tv / zScaleFactor);

					if (_pardata[_k].Tv > 1)
						_pardata[_k].Tv = 0.99f;

					if (_pardata[_k].Tv < 0)
						_pardata[_k].Tv = 0.01f;
				}

				else
				{
					// A zero zScaleFactor would divide by zero, so 0.001 is used instead, and the
					// result is not clamped.
					_pardata[_k].Tv = (float) (_pardata[_k].Tv / 0.001);
				}
			}
			// Every path ends by setting the colour to white with alpha demTransparency.
			_pardata[_k].Color = color2ARGB(demTransparency, 255, 255, 255);
		}

		/// <summary>
		/// Proper way to add DEM tile.
		/// </summary>
		/// <param name="_pardata">vertex buffer</param>
		/// <param name="_len">triangles count</param>
		/// <param name="_check">
		/// if true always set DEM walls.
		/// </param>
		protected internal void setDemTexture(
            ref DRAROVEL_Renderer3DVertex[] _pardata,
            int _len,
            bool _check
		)
		{
			int k;

			// Without elevation data, the whole strip becomes one mesh tile of _len - 2 triangles,
			// and no walls are built.
			if (noDem)
			{
				addDemMeshTile(ref _pardata, 0, (_len - 2));
				return;
			}

			// _pardata holds _len vertices. The code treats X[2] - X[0] as the column step and
			// Y[1] - Y[0] as the row step, and k = _len - 2 is the first vertex of the last pair.
			k = _len - 2;

			DRAROVEL_Extent curExt = normExt;

			// A strip outside normExt in Y adds nothing: vertex 1 above YMax or vertex 0 below
			// YMin ends the call.
			if (_pardata[1].P.Y > curExt.YMax)
				return;

			if (_pardata[0].P.Y < curExt.YMin)
				return;

			// With invisible walls no wall triangles are made; only runs of valid triangles are
			// added.
			if (demWall == DRAROVEL_Viewer3DDemWall.Invisible)
			{
				drawDemWalls(ref _pardata, k);
				return;
			}

			double dx, d;

			bool f_bottomUpper;

			f_bottomUpper = false;
			// BAL starts true. makeUpperWall and makeBottomWall clear it and set it again only
			// when they handle an edge pair directly, and that decides whether drawDemWalls runs
			// below.
			BAL = true;

			if (_check)
			{
				dx = LorlaRel.RTL.__Global.Abs((double)(_pardata[2].P.X - _pardata[0].P.X));
				d = LorlaRel.RTL.__Global.Abs(_pardata[0].P.X - curExt.XMin);

				// A side wall is added when the strip's first or last column lies within one
				// column step of the extent's X limit. Example: column step 10, XMin 0 and first X
				// 7 give d 7 <= 10, so the left wall is made.
				if (d <= dx)
				{
					makeLeftWall(ref _pardata);
				}

				k = _len - 2;
				d = LorlaRel.RTL.__Global.Abs(_pardata[k].P.X - curExt.XMax);

				if (d <= dx)
				{
					makeRightWall(ref _pardata, k);
				}

				dx = LorlaRel.RTL.__Global.Abs((double)(_pardata[1].P.Y - _pardata[0].P.Y));

				d = LorlaRel.RTL.__Global.Abs(_pardata[1].P.Y - curExt.YMin);
				// A gap under 0.01 counts as lying on the edge, and lying on the edge triggers the
				// wall by itself.
				if (d < 0.01)
					d = 0;

				k = _len - 2;
				// The upper wall is built when vertex 1 lies below YMin by less than one row step,
				// or lies on YMin.
				if (((_pardata[1].P.Y < curExt.YMin) && (d < dx)) || d == 0)
				{
					f_bottomUpper = true;
					makeUpperWall(ref _pardata, k);
				}

				d = LorlaRel.RTL.__Global.Abs(_pardata[0].P.Y - curExt.YMax);

				k = _len - 2;
				if (((_pardata[0].P.Y > curExt.YMax) && (d < dx)) || d == 0)
				{
					f_bottomUpper = true;
					makeBottomWall(ref _pardata, k);
				}
			}

			if (BAL)
			{
				drawDemWalls(ref _pardata, k);
			}

			// The buffer is flushed after every strip without an upper or bottom wall. For strips
			// with one, it is flushed only once it holds more than demFrameSize / 2 triangles.
			if (!f_bottomUpper || wTLBufT.NumObjects > (demFrameSize / 2))
			{
				saveWTLBufT();
			}
		}


		/// <summary>
		/// Draw DEM left vertical wall.
		/// </summary>
		/// <param name="_pardata">Vertex buffer</param>
		protected internal void makeLeftWall(ref DRAROVEL_Renderer3DVertex[] _pardata)
		{
			// Builds the wall under the strip's first pair (vertices 0 and 1). It makes a full
			// vertical wall when both have data, one triangle down to defaultZ when only one has
			// data, and nothing when neither has.
			DRAROVEL_Renderer3DVertex point, buf_point1, buf_point2;

			double dx = LorlaRel.RTL.__Global.Abs((double)(_pardata[2].P.X - _pardata[0].P.X));
			double d = LorlaRel.RTL.__Global.Abs(_pardata[0].P.X - normExt.XMin);

			if (_pardata[0].P.Z != defaultZ && _pardata[1].P.Z != defaultZ)
			{
				point = _pardata[0]; point.Tu = 0; point.Tv = 0;
				buf_point1 = _pardata[1]; buf_point1.Tu = 0; buf_point1.Tv = 0;

				makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Left);
			}

			else if (_pardata[0].P.Z != defaultZ && _pardata[1].P.Z == defaultZ)
			{
				// Only vertex 0 has data, so the triangle joins vertex 0 at its height, vertex 0
				// dropped to defaultZ, and vertex 1. Only the raised vertex gets an
				// elevation-based Tv; the others keep Tv 0.
				point = _pardata[0]; point.Tu = 0.5f; point.Tv = 0;
				buf_point1 = _pardata[1]; buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
				buf_point2 = point; buf_point2.P.Z = defaultZ; buf_point2.Tu = 0.5f; buf_point2.Tv = 0;

				point.Tv = getTvValue(point.P.Z);
				if (_pardata[1].P.Y > normExt.YMin)
				{
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						// For solid walls, changeWallTexture sets the texture before
						// setDemWallNormals runs, and the same vertex order then goes to the
						// buffer.
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					setDemWallNormals(ref buf_point2, ref buf_point1, ref point);
					addToWTLBufT(buf_point2, buf_point1, point);
				}
			}
			else if (_pardata[0].P.Z == defaultZ && _pardata[1].P.Z != defaultZ)
			{
				point = _pardata[0]; point.Tu = 0.5f; point.Tv = 0;
				buf_point1 = _pardata[1]; buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
				buf_point2 = buf_point1; buf_point2.P.Z = defaultZ; buf_point2.Tu = 0.5f; buf_point2.Tv = 0;

				buf_point1.Tv = getTvValue(buf_point1.P.Z);
				// This triangle also needs vertex 0 below YMax and the strip within one column
				// step of XMin.
				if (_pardata[0].P.Y < normExt.YMax && d < dx)
				{
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					setDemWallNormals(ref buf_point2, ref buf_point1, ref point);
					addToWTLBufT(buf_point2, buf_point1, point);
				}
			}
		}

		/// <summary>
		/// Draw DEM right vertical wall.
		/// </summary>
		/// <param name="_pardata">Vertex buffer</param>
		/// <param name="_len">triangles count</param>
		protected internal void makeRightWall(ref DRAROVEL_Renderer3DVertex[] _pardata, int _len)
		{
			DRAROVEL_Renderer3DVertex point, buf_point1, buf_point2;
			int k;

			// k is the first vertex of the strip's last pair. setDemTexture passes it as _len - 2,
			// so k + 1 is the strip's last vertex.
			k = _len;

			double dx = LorlaRel.RTL.__Global.Abs((double)(_pardata[2].P.X - _pardata[0].P.X));
			double d = LorlaRel.RTL.__Global.Abs(_pardata[k].P.X - normExt.XMax);

			if (_pardata[k].P.Z != defaultZ && _pardata[k + 1].P.Z != defaultZ)
			{
				point = _pardata[k]; point.Tu = 0; point.Tv = 0;
				buf_point1 = _pardata[k + 1]; buf_point1.Tu = 0; buf_point1.Tv = 0;

				makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Right);
			}

			else if (_pardata[k].P.Z != defaultZ && _pardata[k + 1].P.Z == defaultZ)
			{
				// Only vertex k has data: point is vertex k dropped to defaultZ, buf_point1 is
				// vertex k at its height with an elevation Tv, and buf_point2 is vertex k + 1.
				point = _pardata[k]; point.P.Z = defaultZ; point.Tu = 0.5f; point.Tv = 0;
				buf_point1 = _pardata[k]; buf_point1.Tu = 0.5f; buf_point1.Tv = getTvValue(buf_point1.P.Z);
				buf_point2 = _pardata[k + 1]; buf_point2.Tu = 0.5f; buf_point2.Tv = 0;

				// Both half-wall cases here also require the strip to lie within one column step
				// of XMax.
				if (_pardata[k + 1].P.Y > normExt.YMin && d < dx)
				{
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					// The vertices go to setDemWallNormals and addToWTLBufT in the reverse cyclic
					// order of makeLeftWall, so the triangle winds the other way on the opposite
					// edge.
					setDemWallNormals(ref point, ref buf_point1, ref buf_point2);
					addToWTLBufT(point, buf_point1, buf_point2);
				}
			}

			else if (_pardata[k].P.Z == defaultZ && _pardata[k + 1].P.Z != defaultZ)
			{
				point = _pardata[k]; point.Tu = 0.5f; point.Tv = 0;
				buf_point1 = _pardata[k + 1]; buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
				buf_point1.Tv = getTvValue(buf_point1.P.Z);
				buf_point2 = buf_point1; buf_point2.P.Z = defaultZ; buf_point2.Tu = 0.5f; buf_point2.Tv = 0;

				if (_pardata[k].P.Y < normExt.YMax && d < dx)
				{
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					setDemWallNormals(ref point, ref buf_point1, ref buf_point2);
					addToWTLBufT(point, buf_point1, buf_point2);
				}
			}
		}

		/// <summary>
		/// Draw DEM upper horizontal wall.
		/// </summary>
		/// <param name="_pardata">Vertex buffer</param>
		/// <param name="_len">triangles count</param>
		protected internal  void makeUpperWall(ref DRAROVEL_Renderer3DVertex[] _pardata, int _len)
		{
			// BAL is cleared first and set true only by the branches that handle the odd pair, so
			// it ends true if any step along this edge went through them.
			BAL = false;

			DRAROVEL_Renderer3DVertex point, buf_point1, buf_point2;
			int k;

			// Only even k are used. Each step examines the odd pair (k - 1, k + 1) on the edge,
			// and, where that pair's data ends at k - 1, the even pair (k - 2, k) beside it.
			// Example with a strip of 8 vertices: _len is 6, k takes 2, 4 and 6, and k + 1 reaches
			// vertex 7.
			for (k = 2; k <= _len; k++)
			{
				if ((k % 2) != 0)
					continue;
				else if (
					(_pardata[k - 1].P.Z != defaultZ)
					&&
					(_pardata[k + 1].P.Z == defaultZ)
					)
				{
					// Where the edge data ends at k - 1, the wall steps onto the even pair. It
					// makes a triangle when both even vertices have data, a full wall when only k
					// - 2 lacks data, and a triangle down from k - 2 when only k lacks data.
					if (
						(_pardata[k - 2].P.Z != defaultZ)
						&&
						(_pardata[k].P.Z != defaultZ)
						)
					{
						// The triangle spans vertex k - 2, vertex k dropped to defaultZ, and
						// vertex k at its height with an elevation Tv.
						point = _pardata[k - 2]; point.Tu = 0.5f; point.Tv = 0;
						buf_point2 = _pardata[k]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
						buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
						buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
						if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
						{
							changeWallTexture(ref buf_point2, ref buf_point1, ref point);
						}
						setDemWallNormals(ref buf_point2, ref buf_point1, ref point);
						addToWTLBufT(buf_point2, buf_point1, point);
					}
					else if (
					(_pardata[k - 2].P.Z == defaultZ)
					&&
					(_pardata[k].P.Z != defaultZ)
					)
					{
						point = _pardata[k - 2]; point.Tu = 0; point.Tv = 0;
						buf_point1 = _pardata[k]; buf_point1.Tu = 0; buf_point1.Tv = 0;
						makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Upper);
					}
					else if (
					(_pardata[k - 2].P.Z != defaultZ)
					&&
					(_pardata[k].P.Z == defaultZ)
					)
					{
						point = _pardata[k]; point.Tu = 0.5f; point.Tv = 0;
						buf_point2 = _pardata[k - 2]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
						buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
						buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
						if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
						{
							changeWallTexture(ref buf_point2, ref buf_point1, ref point);
						}
						setDemWallNormals(ref buf_point2, ref buf_point1, ref point);
						addToWTLBufT(buf_point2, buf_point1, point);
					}
				}

				else if (
					(_pardata[k - 1].P.Z != defaultZ)
					&&
					(_pardata[k + 1].P.Z != defaultZ)
					)
				{
					// Both edge vertices have data, so a full vertical wall runs along (k - 1, k +
					// 1).
					point = _pardata[k - 1]; point.Tu = 0; point.Tv = 0;
					buf_point1 = _pardata[k + 1]; buf_point1.Tu = 0; buf_point1.Tv = 0;
					makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Upper);
					BAL = true;
				}


				else if (
					(_pardata[k - 1].P.Z == defaultZ)
					&&
					(_pardata[k + 1].P.Z != defaultZ)
					)
				{
					// Data starts at k + 1, so the triangle joins the empty vertex k - 1, vertex k
					// + 1 dropped to defaultZ, and vertex k + 1 at its height.
					point = _pardata[k - 1]; point.Tu = 0.5f; point.Tv = 0;
					buf_point2 = _pardata[k + 1]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
					buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
					buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					setDemWallNormals(ref buf_point2, ref buf_point1, ref point);
					addToWTLBufT(buf_point2, buf_point1, point);
					BAL = true;
				}
				else if (
					(_pardata[k - 1].P.Z != defaultZ)
					&&
					(_pardata[k + 1].P.Z == defaultZ)
					)
				{
					point = _pardata[k + 1]; point.Tu = 0.5f; point.Tv = 0;
					buf_point2 = _pardata[k - 1]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
					buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
					buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point2, ref buf_point1, ref point);
					}
					setDemWallNormals(ref point, ref buf_point1, ref buf_point2);
					addToWTLBufT(point, buf_point1, buf_point2);
					BAL = true;
				}
			} //for
		}

		/// <summary>
		/// Draw bottom horizontal wall.
		/// </summary>
		/// <param name="_pardata">Vertex buffer</param>
		/// <param name="_len">triangles count</param>
		protected internal  void makeBottomWall(ref DRAROVEL_Renderer3DVertex[] _pardata, int _len)
		{
			// Mirrors makeUpperWall with the roles swapped: the even pair (k - 2, k) is the edge,
			// and the odd pair (k - 1, k + 1) is used where the edge data ends at k - 2.
			BAL = false;

			DRAROVEL_Renderer3DVertex point, buf_point1, buf_point2;
			int k;

			for (k = 2; k <= _len; k++)
			{
				if ((k % 2) != 0)
					continue;

				else if (
					(_pardata[k - 2].P.Z != defaultZ)
					&&
					(_pardata[k].P.Z == defaultZ)
					)
				{
					if (
						(_pardata[k - 1].P.Z != defaultZ)
						&&
						(_pardata[k + 1].P.Z != defaultZ)
						)
					{
						point = _pardata[k - 1]; point.Tu = 0.5f; point.Tv = 0;
						buf_point2 = _pardata[k + 1]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
						buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
						buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
						if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
						{
							// This places buf_point1, the dropped vertex, first, while
							// makeUpperWall places the raised vertex first, so the triangle winds
							// the other way.
							changeWallTexture(ref buf_point1, ref buf_point2, ref point);
						}
						setDemWallNormals(ref buf_point1, ref buf_point2, ref point);
						addToWTLBufT(buf_point1, buf_point2, point);
					}
					else if
						((_pardata[k - 1].P.Z != defaultZ)
						&&
						(_pardata[k + 1].P.Z == defaultZ))
					{
						point = _pardata[k + 1]; point.Tu = 0.5f; point.Tv = 0;
						buf_point2 = _pardata[k - 1]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
						buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
						buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
						if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
						{
							changeWallTexture(ref buf_point1, ref buf_point2, ref point);
						}
						setDemWallNormals(ref buf_point1, ref buf_point2, ref point);
						addToWTLBufT(buf_point1, buf_point2, point);
					}
					else if (
						(_pardata[k - 1].P.Z != defaultZ)
						&&
						(_pardata[k + 1].P.Z != defaultZ)
						)
					{
						// These full walls pass the vertices with their texture coordinates
						// unchanged, while makeUpperWall resets them to 0.
						point = _pardata[k - 1];
						buf_point1 = _pardata[k + 1];
						makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Bottom);
					}
				}

				else if (
					(_pardata[k - 2].P.Z != defaultZ)
					&&
					(_pardata[k].P.Z != defaultZ)
					)
				{
					// Both edge vertices have data, so a full wall runs along (k - 2, k).
					point = _pardata[k - 2];
					buf_point1 = _pardata[k];
					makeVerticalWall(ref point, ref buf_point1, (int)DRAROVEL_Wall.Bottom);
					BAL = true;
				}

				else if (
					(_pardata[k - 2].P.Z == defaultZ)
					&&
					(_pardata[k].P.Z != defaultZ)
					)
				{
					// Data starts at k, so the triangle joins the empty vertex k - 2, vertex k
					// dropped to defaultZ, and vertex k at its height.
					point = _pardata[k - 2]; point.Tu = 0.5f; point.Tv = 0;
					buf_point2 = _pardata[k]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
					buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
					buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point1, ref buf_point2, ref point);
					}
					setDemWallNormals(ref buf_point1, ref buf_point2, ref point);
					addToWTLBufT(buf_point1, buf_point2, point);
					BAL = true;
				}
				else if (
					(_pardata[k - 2].P.Z != defaultZ)
					&&
					(_pardata[k].P.Z == defaultZ)
					)
				{
					point = _pardata[k]; point.Tu = 0.5f; point.Tv = 0;
					buf_point2 = _pardata[k - 2]; buf_point1 = buf_point2; buf_point1.P.Z = defaultZ;
					buf_point1.Tu = 0.5f; buf_point1.Tv = 0;
					buf_point2.Tu = 0.5f; buf_point2.Tv = getTvValue(buf_point2.P.Z);
					if (demWall == DRAROVEL_Viewer3DDemWall.Solid)
					{
						changeWallTexture(ref buf_point1, ref buf_point2, ref point);
					}
					setDemWallNormals(ref buf_point1, ref buf_point2, ref point);
					addToWTLBufT(buf_point1, buf_point2, point);
					BAL = true;
				}
			} // for
		}

		/// <summary>
		/// Draw DEM invisible walls.
		/// </summary>
		/// <param name="_pardata">vertex buffer</param>
		/// <param name="_len">triangles count</param>
		protected internal void drawDemWalls(
            ref DRAROVEL_Renderer3DVertex[] _pardata,
            int _len
		)
		{
			// Adds no wall triangles. It cuts the strip into runs of consecutive triangles whose
			// three vertices all have data, and passes each run to addDemMeshTile as a start
			// vertex and a triangle count.
			int j, k, first, len;
			bool f_drawTiles;
			first = 0;
			len = 0;
			k = _len;

			f_drawTiles = false;

			// Triangle j uses vertices j - 1, j and j + 1, so with _len passed as the strip length
			// minus 2, j + 1 reaches the last vertex.
			for (j = 1; j <= k; j++)
			{
				if (
						(_pardata[j].P.Z != defaultZ) &&
						(_pardata[j - 1].P.Z != defaultZ) &&
						(_pardata[j + 1].P.Z != defaultZ)
					)
				{
					f_drawTiles = true;
					len++;
				}
				else
				{
					if (f_drawTiles)
					{
						addDemMeshTile(ref _pardata, first, len);
						f_drawTiles = false;
						len = 0;
					}
					// first moves to each invalid j, so a run that follows a gap starts at the
					// vertex just before its first valid triangle's centre. Example with vertices
					// 0..6 and vertex 3 empty: triangle 1 is valid, triangles 2–4 are not, and
					// triangle 5 is, so this adds tiles (0, 1) and (4, 1).
					first = j;
				}
			}

			// A run that reaches the end of the strip is added here.
			if (len > 0)
			{
				addDemMeshTile(ref _pardata, first, len);
			}
		}

		/// <summary>
		/// Add 3 points (one triangle) to triangle buffer
		/// </summary>
		/// <param name="_ptg1">starting point</param>
		/// <param name="_ptg2">first triangle point</param>
		/// <param name="_ptg3">second triangle point</param>
		protected internal virtual void addToWTLBufT(
            DRAROVEL_Renderer3DVertex _ptg1,
            DRAROVEL_Renderer3DVertex _ptg2,
            DRAROVEL_Renderer3DVertex _ptg3
        )
		{
			int c;

			// TriLst is sized to videoVertexBufferSize the first time it is missing or empty.
			if (wTLBufT.TriLst != null)
				c = wTLBufT.TriLst.Length;
			else
				c = 0;

			if (c == 0)
			{
				Array.Resize( ref wTLBufT.TriLst, videoVertexBufferSize);
			}

			DRAROVEL_Renderer3DVertex ptg1 = _ptg1;
			DRAROVEL_Renderer3DVertex ptg2 = _ptg2;
			DRAROVEL_Renderer3DVertex ptg3 = _ptg3;

			// Every renderer except OpenGLZ gets Y negated before storing.
			if (renderer3D != (int)DRAROVEL_Renderer3DType.OpenGLZ)
			{
				ptg1.P.Y = -ptg1.P.Y;
				ptg2.P.Y = -ptg2.P.Y;
				ptg3.P.Y = -ptg3.P.Y;
			}

			// The + 6 margin keeps room for two more triangles. Example with size 300: NumPoints
			// 293 gives 299 < 300, so the triangle is appended and NumPoints becomes 296; at 296
			// the next call flushes first.
			if (wTLBufT.NumPoints + 6 < videoVertexBufferSize)
			{
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg1;
				wTLBufT.NumPoints++;
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg2;
				wTLBufT.NumPoints++;
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg3;
				wTLBufT.NumPoints++;
				wTLBufT.NumObjects++;
			}
			else
			{
				// The writes below start at NumPoints right after saveWTLBufT, so that call must
				// leave TriLst room for three more vertices.
				saveWTLBufT();
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg1;
				wTLBufT.NumPoints++;
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg2;
				wTLBufT.NumPoints++;
				wTLBufT.TriLst[wTLBufT.NumPoints] = ptg3;
				wTLBufT.NumPoints++;
				wTLBufT.NumObjects++;
			}
		}
		#endregion
	}
}
