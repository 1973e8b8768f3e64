/*
 * Reads fixed-length header records field by field from a stream, builds and applies 4x4 matrices
 * for placing points, and evaluates weighted B-spline curves. Each header struct allocates byte
 * arrays of fixed sizes, and its Read fills them in stream order and returns the sum of the
 * per-call results. TDWG_Transformation holds a main matrix and an insert matrix.
 * PrepareMatrixInsert and TransformInsert build the insert matrix, PrepareMatrix appends it to the
 * main matrix while inInsert is above zero, and the TransformPtg methods apply only the main
 * matrix. TDWG_BSplineInterpolator needs a successful Prepare before InterpolatePoint, which reads
 * the points, weights, knots and domain that Prepare stored.
 */
namespace LorlaRel.RENNORIX
{
	using LorlaRel.RENNORIX;
	using System;
	using System.Xml.Linq;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using Microsoft.Win32.SafeHandles;
	using System.Collections.Concurrent;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Linq.Expressions;
	using System.Reflection.Emit;
	using System.Runtime.CompilerServices;
	using System.Runtime.ConstrainedExecution;
	using System.Runtime.Versioning;
	using System.Security.Cryptography;
	using System.Windows.Forms;
	using System.Xml.Schema;
	using System.Xml.Serialization;

	[StructLayout(LayoutKind.Sequential)]
	internal struct T_store_DLG
	{
		public string DecimalSeparator;
		public string ThousandSeparator;
	}

	/// <summary>
	/// Keeps every field as raw, undecoded bytes; the sizes read add up to an 80-byte record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct T_UserHeaderLabel
	{
		public byte[] rsUHL;
		public byte nUsed0;
		public byte[] longitudeWS;
		public byte[] latitudeWS;
		public byte[] lonInterval;
		public byte[] latInterval;
		public byte[] absVertAccur;
		public byte[] securCode;
		public byte[] uniqueRef;
		public byte[] noLonLines;
		public byte[] noLatPoints;
		public byte multAccuracy;
		public byte[] nUsed1;

		/// <summary>
		/// The arrays are reallocated on every call, so arrays handed out from an earlier read are
		/// replaced rather than overwritten. C# evaluates the sum left to right, so the reads
		/// happen in field order. If every call returns the count it asked for, the result is 80.
		/// </summary>
		public int Read(LorlaRel.RTL.DRAROVEL_BaseStream _stream)
		{
			int result;

			rsUHL = new byte[3];
			longitudeWS = new byte[8];
			latitudeWS = new byte[8];
			lonInterval = new byte[4];
			latInterval = new byte[4];
			absVertAccur = new byte[4];
			securCode = new byte[3];
			uniqueRef = new byte[12];
			noLonLines = new byte[4];
			noLatPoints = new byte[4];
			nUsed1 = new byte[24];
			result = _stream.Read(rsUHL, 0, 3) +
						  _stream.ReadByte(ref nUsed0, 1) +
						  _stream.Read(longitudeWS, 0, 8) +
						  _stream.Read(latitudeWS, 0, 8) +
						  _stream.Read(lonInterval, 0, 4) +
						  _stream.Read(latInterval, 0, 4) +
						  _stream.Read(absVertAccur, 0, 4) +
						  _stream.Read(securCode, 0, 3) +
						  _stream.Read(uniqueRef, 0, 12) +
						  _stream.Read(noLonLines, 0, 4) +
						  _stream.Read(noLatPoints, 0, 4) +
						  _stream.ReadByte(ref multAccuracy, 1) +
						  _stream.Read(nUsed1, 0, 24);
			return result;
		}

		/// <summary>
		/// Allocating here keeps the arrays non-null before Read, but default(T_UserHeaderLabel)
		/// and new array elements skip this constructor and leave them null.
		/// </summary>
		public T_UserHeaderLabel()
		{
			nUsed0 = 0;
			multAccuracy = 0;

			rsUHL = new byte[3];
			longitudeWS = new byte[8];
			latitudeWS = new byte[8];
			lonInterval = new byte[4];
			latInterval = new byte[4];
			absVertAccur = new byte[4];
			securCode = new byte[3];
			uniqueRef = new byte[12];
			noLonLines = new byte[4];
			noLatPoints = new byte[4];
			nUsed1 = new byte[24];

		}
	}

	/// <summary>
	/// Like the user header, every field stays as raw bytes; the sizes read add up to a 648-byte
	/// record.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	internal struct T_DataSetIdentification
	{
		public byte[] rsDSI;
		public byte securClassCode;
		public byte[] nUsed0;
		public byte[] securDesc;
		public byte[] nUsed1;
		public byte[] seriesDesig;
		public byte[] uniqueRefNo;
		public byte[] nUsed2;
		public byte[] dataEditionNo;
		public byte mergeVersion;
		public byte[] maintenanceDate;
		public byte[] mergeDate;
		public byte[] mDCode;
		public byte[] productCode;
		public byte[] nUsed3;
		public byte[] productSpec;
		public byte amendmentNo;
		public byte changeNo;
		public byte[] productSpecDate;
		public byte[] vrticalDatum;
		public byte[] horizDatumCode;
		public byte[] digitSystem;
		public byte[] compilDate;
		public byte[] nUsed33;
		public byte[] latOfOrig10;
		public byte[] lonOfOrig100;
		public byte[] latOfSW10;
		public byte[] lonOfSW100;
		public byte[] latOfNW10;
		public byte[] lonOfNW100;
		public byte[] latOfNE10;
		public byte[] lonOfNE100;
		public byte[] latOfSE10;
		public byte[] lonOfSE100;
		public byte[] cwOrientAngle;
		public byte[] latInterval;
		public byte[] lonInterval;
		public byte[] latLinesNo;
		public byte[] lonLinesNo;
		public byte[] partialCellInd;
		public byte[] nUsed4;
		public byte[] nUsed5;
		public byte[] nUsed6;

		/// <summary>
		/// Same pattern as the user header: the arrays are replaced on each call, the reads run
		/// left to right in field order, and the result is the sum of the 43 call results, 648 if
		/// each call returns its requested count.
		/// </summary>
		public int Read(LorlaRel.RTL.DRAROVEL_BaseStream _stream)
		{
			int result;

			rsDSI = new byte[3];
			nUsed0 = new byte[2];
			securDesc = new byte[27];
			nUsed1 = new byte[26];
			seriesDesig = new byte[5];
			uniqueRefNo = new byte[15];
			nUsed2 = new byte[8];
			dataEditionNo = new byte[2];
			maintenanceDate = new byte[4];
			mergeDate = new byte[4];
			mDCode = new byte[4];
			productCode = new byte[8];
			nUsed3 = new byte[16];
			productSpec = new byte[9];
			productSpecDate = new byte[4];
			vrticalDatum = new byte[3];
			horizDatumCode = new byte[5];
			digitSystem = new byte[10];
			compilDate = new byte[4];
			nUsed33 = new byte[22];
			latOfOrig10 = new byte[9];
			lonOfOrig100 = new byte[10];
			latOfSW10 = new byte[7];
			lonOfSW100 = new byte[8];
			latOfNW10 = new byte[7];
			lonOfNW100 = new byte[8];
			latOfNE10 = new byte[7];
			lonOfNE100 = new byte[8];
			latOfSE10 = new byte[7];
			lonOfSE100 = new byte[8];
			cwOrientAngle = new byte[9];
			latInterval = new byte[4];
			lonInterval = new byte[4];
			latLinesNo = new byte[4];
			lonLinesNo = new byte[4];
			partialCellInd = new byte[2];
			nUsed4 = new byte[101];
			nUsed5 = new byte[100];
			nUsed6 = new byte[156];
			result = _stream.Read(rsDSI, 0, 3) +
						  _stream.ReadByte(ref securClassCode, 1) +
						  _stream.Read(nUsed0, 0, 2) +
						  _stream.Read(securDesc, 0, 27) +
						  _stream.Read(nUsed1, 0, 26) +
						  _stream.Read(seriesDesig, 0, 5) +
						  _stream.Read(uniqueRefNo, 0, 15) +
						  _stream.Read(nUsed2, 0, 8) +
						  _stream.Read(dataEditionNo, 0, 2) +
						  _stream.ReadByte(ref mergeVersion, 1) +
						  _stream.Read(maintenanceDate, 0, 4) +
						  _stream.Read(mergeDate, 0, 4) +
						  _stream.Read(mDCode, 0, 4) +
						  _stream.Read(productCode, 0, 8) +
						  _stream.Read(nUsed3, 0, 16) +
						  _stream.Read(productSpec, 0, 9) +
						  _stream.ReadByte(ref amendmentNo, 1) +
						  _stream.ReadByte(ref changeNo, 1) +
						  _stream.Read(productSpecDate, 0, 4) +
						  _stream.Read(vrticalDatum, 0, 3) +
						  _stream.Read(horizDatumCode, 0, 5) +
						  _stream.Read(digitSystem, 0, 10) +
						  _stream.Read(compilDate, 0, 4) +
						  _stream.Read(nUsed33, 0, 22) +
						  _stream.Read(latOfOrig10, 0, 9) +
						  _stream.Read(lonOfOrig100, 0, 10) +
						  _stream.Read(latOfSW10, 0, 7) +
						  _stream.Read(lonOfSW100, 0, 8) +
						  _stream.Read(latOfNW10, 0, 7) +
						  _stream.Read(lonOfNW100, 0, 8) +
						  _stream.Read(latOfNE10, 0, 7) +
						  _stream.Read(lonOfNE100, 0, 8) +
						  _stream.Read(latOfSE10, 0, 7) +
						  _stream.Read(lonOfSE100, 0, 8) +
						  _stream.Read(cwOrientAngle, 0, 9) +
						  _stream.Read(latInterval, 0, 4) +
						  _stream.Read(lonInterval, 0, 4) +
						  _stream.Read(latLinesNo, 0, 4) +
						  _stream.Read(lonLinesNo, 0, 4) +
						  _stream.Read(partialCellInd, 0, 2) +
						  _stream.Read(nUsed4, 0, 101) +
						  _stream.Read(nUsed5, 0, 100) +
						  _stream.Read(nUsed6, 0, 156);
			return result;
		}

		/// <summary>
		/// Gives non-null arrays of the right sizes before Read; default values of the struct
		/// bypass this and leave them null.
		/// </summary>
		public T_DataSetIdentification()
		{
			securClassCode = 0;
			mergeVersion = 0;
			amendmentNo = 0;
			changeNo = 0;

			rsDSI = new byte[3];
			nUsed0 = new byte[2];
			securDesc = new byte[27];
			nUsed1 = new byte[26];
			seriesDesig = new byte[5];
			uniqueRefNo = new byte[15];
			nUsed2 = new byte[8];
			dataEditionNo = new byte[2];
			maintenanceDate = new byte[4];
			mergeDate = new byte[4];
			mDCode = new byte[4];
			productCode = new byte[8];
			nUsed3 = new byte[16];
			productSpec = new byte[9];
			productSpecDate = new byte[4];
			vrticalDatum = new byte[3];
			horizDatumCode = new byte[5];
			digitSystem = new byte[10];
			compilDate = new byte[4];
			nUsed33 = new byte[22];
			latOfOrig10 = new byte[9];
			lonOfOrig100 = new byte[10];
			latOfSW10 = new byte[7];
			lonOfSW100 = new byte[8];
			latOfNW10 = new byte[7];
			lonOfNW100 = new byte[8];
			latOfNE10 = new byte[7];
			lonOfNE100 = new byte[8];
			latOfSE10 = new byte[7];
			lonOfSE100 = new byte[8];
			cwOrientAngle = new byte[9];
			latInterval = new byte[4];
			lonInterval = new byte[4];
			latLinesNo = new byte[4];
			lonLinesNo = new byte[4];
			partialCellInd = new byte[2];
			nUsed4 = new byte[101];
			nUsed5 = new byte[100];
			nUsed6 = new byte[156];
		}
	}

	/// <summary>
	/// Points are row vectors multiplied as point * matrix, so translation sits in row 3, and a
	/// product A*B applies A before B.
	/// </summary>
	public class TDWG_Transformation
	{
		/// <summary>
		/// Main matrix read by the TransformPtg methods; identity until PrepareMatrix changes it.
		/// </summary>
		internal double[,] arTransform;
		/// <summary>
		/// Accumulated insert matrix; every update assigns a new array instead of writing into the
		/// old one.
		/// </summary>
		internal double[,] arTransformInsert;
		/// <summary>
		/// Nesting depth: raised by TransformInsert and lowered by SetTransformInsert, never below
		/// zero.
		/// </summary>
		internal int inInsert;
		/// <summary>
		/// Returns a new 4x4 identity; every matrix builder starts from it and overwrites only the
		/// cells it needs.
		/// </summary>
		internal double[,] mtrx_fill()
		{
			int i, j, ni, nj;
			double[,] arMtrx = new double[4, 4];

			ni = 4 - 1;
			for (i = 0; i <= ni; ++i)
			{
				nj = 4 - 1;
				for (j = 0; j <= nj; ++j)
				{
					if (i == j)
					{
						arMtrx[i, j] = 1;
					}
					else
					{
						arMtrx[i, j] = 0;
					}
				}
			}

			return arMtrx;
		}

		/// <summary>
		/// A zero-length vector is returned unchanged instead of being divided by zero. Example:
		/// (3,4,0) has length 5 and becomes (0.6,0.8,0).
		/// </summary>
		internal DRAROVEL_Point3D mtrx_normalize(DRAROVEL_Point3D _pt)
		{
			double len;

			len = Math.Sqrt(LorlaRel.RTL.__Global.Sqr(_pt.X) + LorlaRel.RTL.__Global.Sqr(_pt.Y) + LorlaRel.RTL.__Global.Sqr(_pt.Z));
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();
			if (len != 0)
			{
				result.X = _pt.X / len;
				result.Y = _pt.Y / len;
				result.Z = _pt.Z / len;
			}
			else
			{
				result.X = _pt.X;
				result.Y = _pt.Y;
				result.Z = _pt.Z;
			}

			return result;
		}

		/// <summary>
		/// Example: (0,0,1) x (1,0,0) gives (0,1,0).
		/// </summary>
		internal DRAROVEL_Point3D mtrx_cross(DRAROVEL_Point3D _pt1, DRAROVEL_Point3D _pt2)
		{
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();

			result.X = _pt1.Y * _pt2.Z - _pt1.Z * _pt2.Y;
			result.Y = _pt1.Z * _pt2.X - _pt1.X * _pt2.Z;
			result.Z = _pt1.X * _pt2.Y - _pt1.Y * _pt2.X;

			return result;
		}

		/// <summary>
		/// With row vectors, x' = x*cos + y*sin and y' = -x*sin + y*cos, so these arguments turn
		/// points by the negative of their angle about the Z axis.
		/// </summary>
		internal double[,] mtrx_rotate(double _dcos, double _dsin)
		{
			double[,] arMtrx = new double[4, 4];

			arMtrx = mtrx_fill();

			arMtrx[0, 0] = _dcos;
			arMtrx[0, 1] = -_dsin;
			arMtrx[1, 0] = _dsin;
			arMtrx[1, 1] = _dcos;

			return arMtrx;
		}

		/// <summary>
		/// Plain 4x4 product; it does not commute, and the result applies _mtrx1 before _mtrx2.
		/// </summary>
		internal double[,] mtrx_multiply(double[,] _mtrx1, double[,] _mtrx2)
		{
			int i, j, ni, nj;
			double[,] arMtrx = new double[4, 4];

			ni = 4 - 1;
			for (i = 0; i <= ni; ++i)
			{
				nj = 4 - 1;
				for (j = 0; j <= nj; ++j)
				{
					arMtrx[i, j] = (_mtrx1[i, 0] * _mtrx2[0, j]) +
								   (_mtrx1[i, 1] * _mtrx2[1, j]) +
								   (_mtrx1[i, 2] * _mtrx2[2, j]) +
								   (_mtrx1[i, 3] * _mtrx2[3, j]);
				}
			}

			return arMtrx;
		}

		/// <summary>
		/// A zero component collapses points onto the plane of that axis.
		/// </summary>
		internal double[,] mtrx_scale(DRAROVEL_Point3D _scale)
		{
			double[,] arMtrx = new double[4, 4];

			arMtrx = mtrx_fill();

			arMtrx[0, 0] = _scale.X;
			arMtrx[1, 1] = _scale.Y;
			arMtrx[2, 2] = _scale.Z;

			return arMtrx;
		}

		/// <summary>
		/// The offset goes in row 3 because the TransformPtg methods add row 3 as if w were 1.
		/// </summary>
		internal double[,] mtrx_translate(DRAROVEL_Point3D _translate)
		{
			double[,] arMtrx = new double[4, 4];

			arMtrx = mtrx_fill();

			arMtrx[3, 0] = _translate.X;
			arMtrx[3, 1] = _translate.Y;
			arMtrx[3, 2] = _translate.Z;

			return arMtrx;
		}

		/// <summary>
		/// Negated offsets, so for the same point it cancels mtrx_translate.
		/// </summary>
		internal double[,] mtrx_inv_translate(DRAROVEL_Point3D _translate)
		{
			double[,] arMtrx = new double[4, 4];

			arMtrx = mtrx_fill();

			arMtrx[3, 0] = -_translate.X;
			arMtrx[3, 1] = -_translate.Y;
			arMtrx[3, 2] = -_translate.Z;

			return arMtrx;
		}

		/// <summary>
		/// Rows 0 to 2 become _vx, _vy and _vz, so a point maps to x*_vx + y*_vy + z*_vz. _vz gets
		/// no normalizing here, so a non-unit vector also scales Z.
		/// </summary>
		internal double[,] mtrx_transform(DRAROVEL_Point3D _vx, DRAROVEL_Point3D _vy, DRAROVEL_Point3D _vz)
		{
			double[,] arMtrx = new double[4, 4];

			arMtrx = mtrx_fill();

			arMtrx[0, 0] = _vx.X;
			arMtrx[1, 0] = _vy.X;
			arMtrx[2, 0] = _vz.X;
			arMtrx[0, 1] = _vx.Y;
			arMtrx[1, 1] = _vy.Y;
			arMtrx[2, 1] = _vz.Y;
			arMtrx[0, 2] = _vx.Z;
			arMtrx[1, 2] = _vy.Z;
			arMtrx[2, 2] = _vz.Z;

			return arMtrx;
		}

		//! <summary>
		//!   Create an empty matrix transformation.
		//! </summary>
		public TDWG_Transformation()
		{
			// The arrays made first are replaced at once by identities, so before PrepareMatrix
			// every TransformPtg method returns its input coordinates unchanged.
			arTransform = new double[4,4];
			arTransformInsert = new double[4,4];
			arTransform = mtrx_fill();
			arTransformInsert = mtrx_fill();
			inInsert = 0;
		}

		//!
		//! <summary>
		//!   Prepare the main matrix tranformation using Extrusion vector.
		//! </summary>
		//! <param name="_extrusion">
		//!   Extrusion vector
		//! </param>
		//! <remarks>
		//!   First prepare matrix using Extrusion vector.
		//! </remarks>
		//!
		public void PrepareMatrix(DRAROVEL_Point3D _extrusion)
		{
			// Reset first, so repeated calls start over instead of stacking.
			arTransform = mtrx_fill();
			// An exact (0,0,1) leaves the main matrix as the identity, with no axes built.
			if (!(_extrusion.X == 0 && _extrusion.Y == 0 && _extrusion.Z == 1))
			{
				DRAROVEL_Point3D vx, vy;
				// When the vector lies within 1/64 of the Z axis in X and Y, its cross product
				// with Z would be near zero, so the Y axis is used instead. Example: (0,0,-1)
				// gives vx = (-1,0,0) and vy = (0,1,0), which flips X and Z and keeps Y.
				if ((Math.Abs(_extrusion.X) < (1.0 / 64.0)) && (Math.Abs(_extrusion.Y) < (1.0 / 64.0)))
				{
					vx = mtrx_normalize(mtrx_cross(__Global.GisPoint3D(0, 1, 0), _extrusion));
				}
				else
				{
					vx = mtrx_normalize(mtrx_cross(__Global.GisPoint3D(0, 0, 1), _extrusion));
				}

				vy = mtrx_normalize(mtrx_cross(_extrusion, vx));
				arTransform = mtrx_transform(vx, vy, _extrusion);
			}

			// Inside an insert, points go through the extrusion axes first and then through the
			// insert placement.
			if (inInsert > 0)
			{
				arTransform = mtrx_multiply(arTransform,arTransformInsert);
			}
		}

		//! <summary>
		//!   Prepare the separate matrix for insert tranformation.
		//! </summary>
		//! <param name="_extrusion">
		//!   Extrusion vector
		//! </param>
		//! <param name="_scale">
		//!   Scale vector
		//! </param>
		//! <param name="_rotation">
		//!   Rotation factor
		//! </param>
		//! <param name="_insert">
		//!   Insert point
		//! </param>
		//! <remarks>
		//!   First prepare matrix using insert vector and parameters.
		//! </remarks>
		public void PrepareMatrixInsert(DRAROVEL_Point3D _extrusion,
			DRAROVEL_Point3D _scale,
			Double _rotation,
			DRAROVEL_Point3D _insert)
		{
			// Starting from the identity drops any insert matrix accumulated before, including
			// earlier TransformInsert products. Scale, rotation, move to _insert and the extrusion
			// axes are applied in that order.
			arTransformInsert = mtrx_fill();
			DRAROVEL_Point3D vx, vy;
			// Same choice of helper axis as in PrepareMatrix, at the same 1/64 threshold.
			if ((Math.Abs(_extrusion.X) < (1.0 / 64.0)) && (Math.Abs(_extrusion.Y) < (1.0 / 64.0)))
			{
				vx = mtrx_normalize(mtrx_cross(__Global.GisPoint3D(0, 1, 0), _extrusion));
			}
			else
			{
				vx = mtrx_normalize(mtrx_cross(__Global.GisPoint3D(0, 0, 1), _extrusion));
			}

			vy = mtrx_normalize(mtrx_cross(_extrusion, vx));
			arTransformInsert = mtrx_multiply(arTransformInsert, mtrx_scale(_scale));
			// Negating the angle cancels the negative turn of mtrx_rotate, so the net turn is
			// counterclockwise by _rotation. Example: for 90 degrees, cos(-90) = 0 and sin(-90) =
			// -1, and (1,0) maps to (0,1).
			arTransformInsert = mtrx_multiply(arTransformInsert, mtrx_rotate(Math.Cos(-_rotation), Math.Sin(-_rotation)));
			arTransformInsert = mtrx_multiply(arTransformInsert, mtrx_translate(_insert));
			arTransformInsert = mtrx_multiply(arTransformInsert, mtrx_transform(vx, vy, _extrusion));
		}

		//!
		//! <summary>
		//!   Do a full transformation.
		//! </summary>
		//! <param name="_basePtg">
		//!   Base point
		//! </param>
		//! <param name="_oldTransform">
		//!   Old insert matrix transformation
		//! </param>
		//! <returns>
		//!   P + PT * TT^-1 * PI * TI
		//! </returns>
		//! <remarks>
		//!   TT - prepared matrix transformation (PrepareMatrix())<br/>
		//!   TI - prepared insert matrix transformation (PrepareMatrixInsert())<br/>
		//!   TT^-1 - inverted matrix transformation<br/>
		//!   PT - point list<br/>
		//!   PI - insert point list<br/>
		//!   P - result
		//! </remarks>
		//!
		public void TransformInsert(DRAROVEL_Point3D _basePtg,double[,] _oldTransform)
		{
			// Precondition: PrepareMatrixInsert has built the insert matrix. _oldTransform is
			// applied after it, and a translation by minus _basePtg is put in front, so points
			// first move off the base point, then get this insert's placement, then the outer
			// matrix.
			double[,] arInvMatrix = new double[4, 4];

			arTransformInsert = mtrx_multiply(arTransformInsert, _oldTransform);
			inInsert++;

			// This identity is replaced on the next line; only the inverse translation is used.
			arInvMatrix = mtrx_fill();
			arInvMatrix = mtrx_inv_translate(_basePtg);
			arTransformInsert = mtrx_multiply(arInvMatrix, arTransformInsert);
		}

		//!
		//! <summary>
		//!   Transform point (2D).
		//! </summary>
		//! <param name="_ptg">
		//!   Point to transform
		//! </param>
		//! <returns>
		//!   Transformed point
		//! </returns>
		//! <remarks>
		//!   If doesn't use PrepareMatrix() method than result is the same point.
		//! </remarks>
		//!
		public DRAROVEL_Point3D TransformPtg2D(DRAROVEL_Point _ptg)
		{
			// Treats Z as 0 and w as 1, so row 2 is ignored and row 3 is added as the offset.
			// Column 3 is never read, and M is set to 0.
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();
			result.X = _ptg.X *  arTransform[0,0]
				+      _ptg.Y *  arTransform[1,0]
				+      arTransform[3,0];
			result.Y = _ptg.X *  arTransform[0,1]
				+      _ptg.Y *  arTransform[1,1]
				+      arTransform[3,1];
			result.Z = _ptg.X *  arTransform[0,2]
				+      _ptg.Y *  arTransform[1,2]
				+      arTransform[3,2];
			result.M = 0;
			return result;
		}

		//!
		//! <summary>
		//!   Transform point (3D).
		//! </summary>
		//! <param name="_ptg">
		//!   Point to transform
		//! </param>
		//! <returns>
		//!   Transformed point
		//! </returns>
		//! <remarks>
		//!   If doesn't use PrepareMatrix() method than result is the same point.
		//! </remarks>
		//!
		public DRAROVEL_Point3D TransformPtg3D(DRAROVEL_Point3D _ptg)
		{
			// Same as the 2D case, with Z weighting row 2. Column 3 is not used and M is forced to
			// 0.
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();
			result.X = _ptg.X *  arTransform[0,0]
				+      _ptg.Y *  arTransform[1,0]
				+      _ptg.Z *  arTransform[2,0]
				+      arTransform[3,0];
			result.Y = _ptg.X *  arTransform[0,1]
				+      _ptg.Y *  arTransform[1,1]
				+      _ptg.Z *  arTransform[2,1]
				+      arTransform[3,1];
			result.Z = _ptg.X *  arTransform[0,2]
				+      _ptg.Y *  arTransform[1,2]
				+      _ptg.Z *  arTransform[2,2]
				+      arTransform[3,2];
			result.M = 0;
			return result;
		}

		//!
		//! <summary>
		//!   Transform point (4D).
		//! </summary>
		//! <param name="_ptg">
		//!   Point to transform
		//! </param>
		//! <returns>
		//!   Transformed point
		//! </returns>
		//! <remarks>
		//!   If doesn't use PrepareMatrix() method than result is the same point.
		//! </remarks>
		//!
		public DRAROVEL_Point3D TransformPtg4D(DRAROVEL_Point3D _ptg)
		{
			// Also computes M from column 3 with w = 1. The builders in this class keep column 3
			// as (0,0,0,1), so M comes out 1 unless a matrix passed to TransformInsert or
			// SetTransformInsert changes that column.
			DRAROVEL_Point3D result = new DRAROVEL_Point3D();

			result.X = _ptg.X *  arTransform[0,0]
				+      _ptg.Y *  arTransform[1,0]
				+      _ptg.Z *  arTransform[2,0]
				+      arTransform[3,0];
			result.Y = _ptg.X *  arTransform[0,1]
				+      _ptg.Y *  arTransform[1,1]
				+      _ptg.Z *  arTransform[2,1]
				+      arTransform[3,1];
			result.Z = _ptg.X *  arTransform[0,2]
				+      _ptg.Y *  arTransform[1,2]
				+      _ptg.Z *  arTransform[2,2]
				+      arTransform[3,2];
			result.M = _ptg.X *  arTransform[0,3]
				+      _ptg.Y *  arTransform[1,3]
				+      _ptg.Z *  arTransform[2,3]
				+      arTransform[3,3];

			return result;
		}

		//!
		//! <summary>
		//!   Get insert transformation matrix.
		//! </summary>
		//! <returns>
		//!   Insert transformation matrix
		//! </returns>
		public double[,] GetTransformInsert()
		{
			// Returns the stored array itself; the new array is discarded. Later updates assign
			// new arrays, so a reference kept by the caller keeps its values and can be passed
			// back to SetTransformInsert. Writing into it directly changes the live matrix until
			// the next update.
			double[,] result = new double[4, 4];
			result = arTransformInsert;
			return result;
		}

		//!
		//! <summary>
		//!   Sets insert transformation matrix.
		//! </summary>
		//! <param name="_old">
		//!   Insert matrix
		//! </param>
		public void SetTransformInsert(double[,] _old)
		{
			// Restores a saved insert matrix and undoes one TransformInsert level, with the
			// counter held at zero or above.
			arTransformInsert = _old;
			if (inInsert > 0)
			{
				inInsert--;
			}
		}
	}

	/// <summary>
	/// Evaluates a rational B-spline with de Boor's algorithm, carrying each weight in M as a
	/// homogeneous coordinate.
	/// </summary>
	internal class TDWG_BSplineInterpolator
	{
		internal int degree;
		internal LorlaRel.RTL.TList<DRAROVEL_Point3D> pts;
		internal double[] weights;
		internal double[] knots;
		internal int[]    domain;
		/// <summary>
		/// Returns false with no state changed when the degree is below 1 or above n-1, so degree+1
		/// points are needed; for example, 3 points allow degree 1 or 2. Given weights must have at
		/// least n entries, and only the first n are used.
		/// </summary>
		public bool Prepare(int _degree,
			LorlaRel.RTL.TList<DRAROVEL_Point3D> _points,
			LorlaRel.RTL.TList<Double> _knots,
			LorlaRel.RTL.TList<Double> _weights)
		{
			int n, i, sum;
			bool result;

			result = false;
			n = _points.Count;
			if (_degree < 1)
			{
				return result;
			}

			if (_degree > n - 1)
			{
				return result;
			}

			pts = _points;
			degree = _degree;
			Array.Resize(ref weights, n);
			if ((_weights == null) || (_weights.Count == 0))
			{
				for (sum = n - 1, i = 0; i <= sum; i++)
				{
					weights[i] = 1;
				}
			}
			else
			{
				for (sum = n - 1, i = 0; i <= sum; i++)
				{
					weights[i] = _weights[i];
				}
			}

			// Without knots, uniform ones are made: for n=4 and degree 3 they are 0 through 7.
			if ((_knots == null) || (_knots.Count == 0))
			{
				Array.Resize(ref knots, n + degree + 1);
				for (sum = n + degree, i = 0; i <= sum; i++)
				{
					knots[i] = i;
				}
			}
			else
			{
				Array.Resize(ref knots, n + degree + 1);
				// On a count mismatch, only indices degree+1 and up are written here. num starts
				// at 1 and rises after each index divisible by the degree. Example: n=4, degree 2
				// writes 1,1,2,2 into indices 3 to 6.
				if (_knots.Count != (n + degree + 1))
				{
					int num = 1;

					for (sum = n + degree, i = degree + 1; i <= sum; i++)
					{
						knots[i] = num;
						if ((i % (degree)) == 0)
						{
							num++;
						}
					}
				}
				else
				{
					for (sum = _knots.Count - 1, i = 0; i <= sum; i++)
					{
						knots[i] = _knots[i];
					}
				}
			}

			// Knot indices bounding the valid parameter range: degree, and knots.Length-1-degree,
			// which equals n. For n=4 and degree 3 this is [3,4].
			Array.Resize(ref domain, 2);
			domain[0] = degree;
			domain[1] = ((knots == null) ? 0 : knots.Length) - 1 - degree;

			result = true;
			return result;
		}

		/// <summary>
		/// Needs a successful Prepare. _t runs from 0 to 1 across the domain; outside that range, u
		/// falls outside the knot spans searched.
		/// </summary>
		public DRAROVEL_Point3D InterpolatePoint(double _t)
		{
			int n, i, j; double t0, t1, alpha, u;
			DRAROVEL_Point3D[] q = null;

			t0 = knots[domain[0]];
			t1 = knots[domain[1]];
			// Example with uniform knots, n=4 and degree 3: t0=3 and t1=4, so _t = 0.5 gives u =
			// 3.5.
			u = _t * (t1 - t0) + t0;
			i = domain[0];
			// Finds the span holding u. Because the test is inclusive, a u on an interior knot
			// matches the lower span. If no span matches, i stops at domain[1].
			for (; i < domain[1]; i++)
			{
				if (u >= knots[i] && u <= knots[i + 1])
				{
					break;
				}
			}

			n = pts.Count;
			Array.Resize(ref q, n);
			// Points are pre-multiplied by their weights so the blending runs in homogeneous
			// space.
			for (j = 0; j <= n - 1; j++)
			{
				q[j].X = pts[j].X * weights[j];
				q[j].Y = pts[j].Y * weights[j];
				q[j].Z = pts[j].Z * weights[j];
				q[j].M = weights[j];
			}

			// n counts downward so q[n-1] still holds the previous level when q[n] is blended. The
			// last pass, j = degree+1, runs no iterations.
			for (j = 1; j <= 1 + degree; j++)
			{
				for (n = i; n > i + j - 1 - degree; n--)
				{
					// alpha is u's position between the two knots bounding this control point at
					// this level. Example with uniform knots, degree 3, u = 3.5, j = 1 and n = 3:
					// (3.5-3)/(6-3) = 1/6.
					alpha = (u - knots[n]) / (knots[n + degree + 1 - j] - knots[n]);
					q[n].X = (1 - alpha) * (q[n - 1].X) + alpha * (q[n].X);
					q[n].Y = (1 - alpha) * (q[n - 1].Y) + alpha * (q[n].Y);
					q[n].Z = (1 - alpha) * (q[n - 1].Z) + alpha * (q[n].Z);
					q[n].M = (1 - alpha) * (q[n - 1].M) + alpha * (q[n].M);
				}
			}

			DRAROVEL_Point3D result = new DRAROVEL_Point3D();
			// Dividing by the blended weight turns the homogeneous point back into a position; M
			// of the result is set to 0.
			result.X = q[i].X / q[i].M;
			result.Y = q[i].Y / q[i].M;
			result.Z = q[i].Z / q[i].M;
			result.M = 0;
			return result;

		}
	}
}
