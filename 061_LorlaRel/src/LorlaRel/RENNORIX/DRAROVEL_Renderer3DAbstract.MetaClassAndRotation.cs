//=============================================================================
//
// @brief   Contains declaration of the most abstract class to provide some
//          basics for internal renderer.
//          Usually not meant to be used directly.
//=============================================================================

using System;

using SharpDX.Direct3D ;
using SharpDX ;
using SharpDX.Direct3D11 ;
using SharpDX.DXGI ;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Renderer3DAbstract for the XDK. Usually not meant to be used directly.
	/// </summary>
	public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Meta class of <see cref="DRAROVEL_Renderer3DAbstract"></see>.
		/// </summary>
		public class MetaClass
		{
			/// <summary>
			/// Shared instance of the meta class.
			/// </summary>
			public static readonly MetaClass Instance ;

			/// <summary>
			/// The constructor is protected internal so that derived meta classes can be created.
			/// Outside code reaches the base meta class only through Instance.
			/// </summary>
			protected internal MetaClass()
			{
			}

			/// <summary>
			/// Runs once, before Instance is first read, so Instance is never null when it is
			/// accessed.
			/// </summary>
			static MetaClass()
			{
				Instance = new MetaClass() ;
			}

			/// <summary>
			/// Actual type described by the meta class.
			/// </summary>
			/// <returns>described type</returns>
			public virtual System.Type ActualType()
			{
				// Derived meta classes override this to report their own renderer type. The base
				// reports the abstract class itself.
				return typeof( DRAROVEL_Renderer3DAbstract ) ;
			}

			/// <summary>
			/// Lets a MetaClass be passed wherever a System.Type is expected. The call goes through
			/// the virtual ActualType, so a derived meta class converts to its own type.
			/// </summary>
			public static implicit operator System.Type( MetaClass aInst )
			{
				return aInst.ActualType() ;
			}

			/// <summary>
			/// Creates a new instance of the described type.
			/// </summary>
			/// <returns>new instance</returns>
			public virtual object @new()
			{
				// The described type is abstract, so the base meta class cannot create it. Only
				// overrides in derived meta classes can return an instance.
				throw new Exception( "abstract method" ) ;
			}
		}

		/// <summary>
		/// Input for rotateX, rotateY and rotateZ: the point is X, Y, Z. Each rotate method reads
		/// only its own pair of matrix entries: c1/s1, c2/s2 or c3/s3.
		/// </summary>
		internal struct RotationData
		{
			public double X                       ;
			public double c1                      ;
			public double Y                       ;
			public double s1                      ;
			public double Z                       ;
			public double c2                      ;
			public double s2                      ;
			public double c3                      ;
			public double s3                      ;
		}

		internal struct BoxEndData
		{
			public DRAROVEL_Renderer3DVertex[] _pardata               ;
			public DRAROVEL_Renderer3DAbstract renderer               ;
		}

		/// <summary>
		/// addCylinderEndPatches reads only renderer, _pardata, z and r from this struct.
		/// </summary>
		internal struct CylinderEndData
		{
			public DRAROVEL_Renderer3DVertex p0                       ;
			public double x                       ;
			public double r                      ;
			public double y                       ;
			public double z                      ;
			public DRAROVEL_Renderer3DVertex p1                       ;
			public DRAROVEL_Renderer3DVertex p2                       ;
			public DRAROVEL_Renderer3DVertex p3                       ;
			public UInt32 _color                      ;
			public DRAROVEL_Renderer3DAbstract renderer               ;
			public DRAROVEL_Renderer3DVertex[] _pardata               ;
		}

		
		internal struct TriangleData
		{
			public DRAROVEL_Renderer3DAbstract renderer               ;
			public Vector3 v0                     ;
			public DRAROVEL_Renderer3DVertex[] tbuffer                ;
			public Vector3 v1                     ;
			public Vector3 v2                     ;

			public DRAROVEL_Renderer3DVertex[] cbuffer                ;
		}


		internal struct PatchData
		{
			public DRAROVEL_Renderer3DAbstract renderer               ;
			public SByte _buftype                 ;
			public Int64 _shpid                   ;
			public Int32 _part                    ;
		}

		internal struct ColorData
		{
			public  UInt32 _color                      ;
			public DRAROVEL_Renderer3DAbstract renderer ;
		}

		internal struct LabelData
		{
			public DRAROVEL_Renderer3DAbstract renderer               ;
			public DRAROVEL_LayerPixel _lx                ;
		}

		internal struct SimplePaintData
		{
			public DRAROVEL_Renderer3DAbstract renderer               ;
			public DRAROVEL_LayerPixel _lx                ;
		}

		internal struct WallData
		{

			public DRAROVEL_Renderer3DVertex[] pardata;
		}


		/// <summary>
		/// calculateValues overwrites cp from the renderer, so a caller only has to set renderer.
		/// </summary>
		internal struct CameraData
		{
			public DRAROVEL_Point3D cp                     ;
			public DRAROVEL_Renderer3DAbstract renderer ;
		}

		internal struct InverseRotationData
		{
			public double c2                      ;
			public double X                       ;
			public double s2                      ;
			public double Z                       ;
			public double Y                       ;
			public double c3                      ;
			public double s3                      ;

		}

		/// <summary>
		/// Routine uses iterative process to find an appropriate value of
		///   <para><paramref name="aRadius"></paramref></para>
		///   to get specified <para><paramref name="refVal"></paramref></para>
        ///   starting with the interval  >aLowerBound, aUpperBound<.</summary>
		/// <param name="aLowerBound">lower bound</param>
		/// <param name="aUpperBound">upper bound</param>
		/// <param name="refVal">reference value</param>
		/// <param name="aRadius">calculated value of camera position</param>
		internal void calculateValuesRec(   ref double aLowerBound,
                                            ref double aUpperBound,
                                            double refVal,
                                            ref double aRadius
	                                       )
		{
			// Bisects until GetScale3D() reaches refVal. Each pass sets the dRadius field to the
			// midpoint. With bounds 0 and 100 the first pass gives dRadius 50 and aRadius 50; a
			// miss moves the upper bound to 50, and the next pass gives 25 and 25.
			while (true)
			{
				// The upper bound is captured before any change, so aRadius is the distance from
				// the old upper bound to the midpoint, which is half the current interval.
				double oldUpperBb = aUpperBound ;
				dRadius = (aLowerBound + aUpperBound) / 2 ;
				aRadius = oldUpperBb - dRadius ;

				// The first pass whose scale meets refVal raises the lower bound to the midpoint
				// and stops. Otherwise the interval keeps halving toward the lower bound, and the
				// loop ends only on such a hit.
				if (GetScale3D() >= refVal)
				{
					aLowerBound = dRadius ;
					break ;
				}
				else
					aUpperBound = dRadius ;
			}
		}

		/// <summary>
		/// Turns the camera position into a distance and two angles about the point (-dTurn, dFly,
		/// 0). The results are written into the renderer's dRadius, spinX and spinZ.
		/// </summary>
		internal static void calculateValues(  ref CameraData _data )
		{
			_data.cp = _data.renderer.cameraPositionEx  ;
			// For example, cp = (3, 4, 0) with dTurn and dFly both 0 gives dRadius 5.
			_data.renderer.dRadius = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( _data.cp.X + _data.renderer.dTurn ) + LorlaRel.RTL.__Global.Sqr( _data.cp.Y - _data.renderer.dFly ) + LorlaRel.RTL.__Global.Sqr( _data.cp.Z ) ) ;
			// spinX is the angle from the Z axis in degrees. cp.Z equal to dRadius gives 0, and
			// cp.Z of 0 gives 90.
			_data.renderer.spinX = LorlaRel.RTL.__Global.RadToDeg( LorlaRel.RTL.__Global.ArcCos( _data.cp.Z / _data.renderer.dRadius ) ) ;
			// When spinX is 0 its sine is 0 and would make the divisor zero, so the else branch
			// uses 0.01 degrees in its place.
			if ( _data.renderer.spinX != 0 )
				_data.renderer.spinZ = LorlaRel.RTL.__Global.ArcCos( ( _data.renderer.dFly - _data.cp.Y ) / ( _data.renderer.dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( _data.renderer.spinX ) ) ) ) ;
			else
				_data.renderer.spinZ = LorlaRel.RTL.__Global.ArcCos( ( _data.renderer.dFly - _data.cp.Y ) / ( _data.renderer.dRadius * LorlaRel.RTL.__Global.Sin( LorlaRel.RTL.__Global.DegToRad( 0.01 ) ) ) ) ;

			_data.renderer.spinZ = LorlaRel.RTL.__Global.RadToDeg( _data.renderer.spinZ ) ;
			// The angle is reflected as 360 minus it before truncateTo360; an arccos result of 90
			// degrees becomes 270.
			_data.renderer.spinZ = _data.renderer.truncateTo360( 360 - _data.renderer.spinZ ) ;
		}

		/// <summary>
		/// _pardata must hold at least 26 vertices, because the side loop reads up to index i + 3 =
		/// 25. Even and odd indices form the two cap rings, and b picks which triangulation the
		/// caps use. The vertices do not affect the result: it is z + r, so z 2 and r 0.5 return
		/// 2.5.
		/// </summary>
		internal static Single addCylinderEndPatches( ref CylinderEndData a, Boolean b )
		{
			// The side loop runs for i = 0, 2, …, 22, which is 12 passes of two triangles each.
			// Each pass joins vertices i, i+1, i+2 and i+3 into a quad.
			Int32 i = 0;
			while (true)
			{
				a.renderer.addToMPatchBufC(a._pardata[i], a._pardata[i + 1], a._pardata[i + 2]);
				a.renderer.addToMPatchBufC(a._pardata[i + 2], a._pardata[i + 1], a._pardata[i + 3]);
				i = i + 2;

				if ( i >= 24 )
					break;
			}

			if (b)
			{
				// One normal, from three odd vertices, is copied to every odd vertex from 3 to 23.
				// The flat cap's triangles added below therefore share it.
				a._pardata[1].N = a.renderer.triangleNormal(a._pardata[3].P, a._pardata[1].P, a._pardata[5].P);
				i = 3;
				while (true)
				{
					a._pardata[i].N = a._pardata[1].N;
					i = i + 2;
					if (i > 23) break;
				}
				a.renderer.addToMPatchBufC(a._pardata[3], a._pardata[1], a._pardata[5]);
				a.renderer.addToMPatchBufC(a._pardata[5], a._pardata[1], a._pardata[23]);
				a.renderer.addToMPatchBufC(a._pardata[7], a._pardata[21], a._pardata[9]);
				a.renderer.addToMPatchBufC(a._pardata[9], a._pardata[21], a._pardata[19]);
				a.renderer.addToMPatchBufC(a._pardata[11], a._pardata[17], a._pardata[13]);
				a.renderer.addToMPatchBufC(a._pardata[13], a._pardata[17], a._pardata[15]);
				// The even ring gets its own shared normal, taken from a different vertex triple
				// than the odd ring.
				a._pardata[0].N = a.renderer.triangleNormal(a._pardata[4].P, a._pardata[0].P, a._pardata[2].P);
				i = 2;
				while (true)
				{
					a._pardata[i].N = a._pardata[0].N;
					i = i + 2;
					if (i > 22) break;
				}
				a.renderer.addToMPatchBufC(a._pardata[4], a._pardata[0], a._pardata[2]);
				a.renderer.addToMPatchBufC(a._pardata[22], a._pardata[0], a._pardata[4]);
				a.renderer.addToMPatchBufC(a._pardata[8], a._pardata[20], a._pardata[6]);
				a.renderer.addToMPatchBufC(a._pardata[18], a._pardata[20], a._pardata[8]);
				a.renderer.addToMPatchBufC(a._pardata[12], a._pardata[16], a._pardata[10]);
				a.renderer.addToMPatchBufC(a._pardata[14], a._pardata[16], a._pardata[12]);
			}
			else
			{
				// This branch takes the odd-ring normal from vertices 3, 1 and 23 instead of 3, 1
				// and 5. Its triangles pair the ring vertices differently from the b branch.
				a._pardata[1].N = a.renderer.triangleNormal(a._pardata[3].P, a._pardata[1].P, a._pardata[23].P);
				i = 3;
				while (true)
				{
					a._pardata[i].N = a._pardata[1].N;
					i = i + 2;
					if (i > 23) break;
				}
				a.renderer.addToMPatchBufC(a._pardata[3], a._pardata[1], a._pardata[23]);
				a.renderer.addToMPatchBufC(a._pardata[3], a._pardata[23], a._pardata[21]);
				a.renderer.addToMPatchBufC(a._pardata[5], a._pardata[19], a._pardata[7]);
				a.renderer.addToMPatchBufC(a._pardata[7], a._pardata[19], a._pardata[17]);
				a.renderer.addToMPatchBufC(a._pardata[11], a._pardata[9], a._pardata[15]);
				a.renderer.addToMPatchBufC(a._pardata[11], a._pardata[15], a._pardata[13]);
				a._pardata[0].N = a.renderer.triangleNormal(a._pardata[22].P, a._pardata[0].P, a._pardata[2].P);
				i = 2;
				while (true)
				{
					a._pardata[i].N = a._pardata[0].N;
					i = i + 2;
					if (i > 22) break;
				}
				a.renderer.addToMPatchBufC(a._pardata[22], a._pardata[0], a._pardata[2]);
				a.renderer.addToMPatchBufC(a._pardata[20], a._pardata[22], a._pardata[2]);
				a.renderer.addToMPatchBufC(a._pardata[6], a._pardata[18], a._pardata[4]);
				a.renderer.addToMPatchBufC(a._pardata[16], a._pardata[18], a._pardata[6]);
				a.renderer.addToMPatchBufC(a._pardata[14], a._pardata[8], a._pardata[10]);
				a.renderer.addToMPatchBufC(a._pardata[12], a._pardata[14], a._pardata[10]);
			}
			Single result = (Single)(a.z + a.r);
			return result;
		}

		/// <summary>
		/// Rotation about the X axis; X is unchanged. With c1 = 0 and s1 = 1, the point (1, 2, 3)
		/// becomes (1, -3, 2).
		/// </summary>
		internal static DRAROVEL_Point3D rotateX(  ref RotationData a )
		{
			DRAROVEL_Point3D b = new DRAROVEL_Point3D() ;
			b.X = a.X + 0 + 0 ;
			b.Y = 0 + a.c1 * (a.Y) - a.s1 * a.Z ;
			b.Z = 0 + a.s1 * (a.Y) + a.c1 * a.Z ;
			return ( b ) ;
		}

		/// <summary>
		/// Rotation about the Y axis; Y is unchanged. With c2 = 0 and s2 = 1, the point (1, 2, 3)
		/// becomes (3, 2, -1).
		/// </summary>
		internal static DRAROVEL_Point3D rotateY(  ref RotationData a )
		{
			DRAROVEL_Point3D b = new DRAROVEL_Point3D() ;
			b.X = a.c2 * (a.X) + (0) + a.s2 * (a.Z) ;
			b.Y = (0) + a.Y + (0) ;
			b.Z = -a.s2 * (a.X) + (0) + a.c2 * (a.Z) ;
			return ( b ) ;
		}

		/// <summary>
		/// Rotation about the Z axis; Z is unchanged. With c3 = 0 and s3 = 1, the point (1, 2, 3)
		/// becomes (-2, 1, 3).
		/// </summary>
		internal static DRAROVEL_Point3D rotateZ(  ref RotationData a )
		{
			DRAROVEL_Point3D b = new DRAROVEL_Point3D() ;
			b.X = a.c3 * (a.X) - a.s3 * (a.Y) + (0) ;
			b.Y = a.s3 * (a.X) + a.c3 * (a.Y) + (0) ;
			b.Z = (0) + a.Z ;
			return ( b ) ;
		}
		
		
		/// <summary>
		/// Translate position of mouse cursor in 2D space into 3D space.
		/// </summary>
		/// <param name="_pos">cursor position</param>
		/// <returns>3D position value</returns>
		internal DRAROVEL_Point3D screenTo3DPoint3D( System.Drawing.Point _pos )
		{
			DRAROVEL_Point3D zero = new DRAROVEL_Point3D();
			DRAROVEL_Point3D ptg ;
			DRAROVEL_ShapeAbstract shp ;
			System.Int32 part ;
			DRAROVEL_LayerAbstract layer ;
			ptg = zero ;
			shp = null ;
			part = 0 ;
			layer = null ;
			
			// Select3DObject fills ptg on a hit. The layer, shape and part it returns are
			// discarded here.
			if ( Select3DObject( _pos, 0, ref layer, ref ptg, ref shp, ref part, false ) ) 
				return ptg ;
			else 
			{
				// On a miss, all four coordinates, including M, are zeroed explicitly.
				zero.X = ( 0 );
				zero.Y = ( 0 ) ;
				zero.Z = ( 0 );
				zero.M = ( 0 ) ;
				return zero ;
			}
		}

		/// <summary>
		/// Calculates camera position using the cursor last position.
		/// </summary>
		internal void calculateCameraPosition(  )
		{
			DRAROVEL_Renderer3DAbstract renderer = this ;
			// reverseValue's result is written back into the field, so every call changes the
			// stored mouse Y.
			mousePos3D.Y = reverseValue( (Single)( mousePos3D.Y) );
			Double centerX = -dTurn;
			Double centerY = -dFly;
			Double dist2, y1, distance;
			distance  = LorlaRel.RTL.__Global.Sqrt( LorlaRel.RTL.__Global.Sqr( mousePos3D.X - centerX ) + LorlaRel.RTL.__Global.Sqr( mousePos3D.Y - centerY ) );
			// Leaves the camera unchanged when the mouse is within 1 unit of the centre, or when
			// camera Z is within 0.1 of dRadius.
			if ( (LorlaRel.RTL.__Global.Abs( distance )) < (1 ) || (LorlaRel.RTL.__Global.Abs( cameraPosition.Z - dRadius )) < ( 0.1 ) ) 
				return;
			// For example, camera Z 5 and dRadius 10 give a ratio of 0.5, so a distance of 10
			// becomes a radius of 20.
			Double ratio = cameraPosition.Z / dRadius;
			Double radius = distance / ratio;

			Double x2, y2, qa, qb, qc, delta;			
			// These give the line through the centre and the mouse.
			Double slope = (centerY - mousePos3D.Y) / (centerX - mousePos3D.X);
			Double intercept = -slope * (centerX) + centerY;

			Double x1, dist1, zDelta ;
			Double u = mousePos3D.X;
			
			// The quadratic reduces to (1+slope²)(x-u)² = radius², so the roots are the two points
			// on that line at distance radius from the mouse. delta equals 4·qa·radius², which is
			// never negative. With slope 0 the roots are u ± radius.
			qa = slope * slope + 1;
			qb = -2 * (u + slope * slope * u);
			qc = (slope * slope + 1) * u * u - radius * radius;
			delta = qb * qb - 4 * qa * qc;

			x1 = (-qb + LorlaRel.RTL.__Global.Sqrt(delta)) / (2 * qa);
			y1 = slope * x1 + intercept;
			dist1 = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(x1 - centerX) + LorlaRel.RTL.__Global.Sqr(y1 - centerY));

			x2 = (-qb - LorlaRel.RTL.__Global.Sqrt(delta)) / (2 * qa);
			y2 = slope * x2 + intercept;
			// A vertical centre-to-mouse line has no finite slope; the roots lie radius above and below the mouse.
			if (centerX == mousePos3D.X)
			{
				x1 = u;
				y1 = mousePos3D.Y + radius;
				x2 = u;
				y2 = mousePos3D.Y - radius;
				// dist1 is recomputed because y1 was replaced. dist2 is computed after this block,
				// so it covers both paths.
				dist1 = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(x1 - centerX) + LorlaRel.RTL.__Global.Sqr(y1 - centerY));
			}
			dist2 = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.Sqr(x2 - centerX) + LorlaRel.RTL.__Global.Sqr(y2 - centerY));
			// The root closer to the centre wins, with a tie going to x1. The new pan offsets are
			// its negation, which makes that point the new centre.
			if (dist1 <= dist2)
			{
				dTurn = -x1;
				dFly = -y1;
			}
			else
			{
				dTurn = -x2;
				dFly = -y2;
			}
			
			Double zOffset = zScaleFactor * zLevel / zUnit;
			// The eye target moves to mouse.Z − (mouse.Z − zEyeTo)/ratio. With ratio 0.5, mouse Z
			// 10 and zEyeTo 4, zDelta is 12 and zEyeTo becomes -2.
			zDelta = (mousePos3D.Z - zEyeTo) / ratio;
			zEyeTo = mousePos3D.Z - zDelta;
			referencePointMode = DRAROVEL_Viewer3DReferenceMode.Zero;
			// Multiplying by zUnit/zScaleFactor undoes the scaling used for zOffset. This call
			// runs before setReferencePoint, which then reads referencePointOffset.
			renderer.SetReferencePointOffset((zEyeTo + zOffset) * (zUnit) / zScaleFactor);
			renderer.setReferencePoint(referencePointMode, referencePointOffset);
		}
	}
}
