/*
 * Defines a homogeneous 3D vector of doubles with a weight w. The three-component constructors and
 * every Setup reset w to 1. Multiply runs the vector through the ma array of a 4x4 matrix and
 * divides by the resulting weight, so x, y and z come back projected with w set to 1. The other
 * members compute distances, length, subtraction and the cosine between two vectors.
 */
namespace C1.Win.C1Chart3D
{
	using System;

	internal struct c1Chart3DVector
	{
		public double x, y, z, w;
		/// <summary>
		/// Writes only x, y and z in the current culture; w is left out.
		/// </summary>
		public  override string ToString()
			{return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0} {1} {2}", x,y,z);}

		public c1Chart3DVector (float _x, float _y, float _z, float _w)
		{
			x = _x; y = _y; z = _z; w = _w;
		}

		public c1Chart3DVector (float _x, float _y, float _z)
		{
			x = _x; y = _y; z = _z; w = 1;
		}

		public c1Chart3DVector (double _x, double _y, double _z)
		{
			x = _x; y = _y; z = _z; w = 1;
		}

		public c1Chart3DVector (c1Chart3DVector v)
		{
			x = v.x; y = v.y; z = v.z; w = v.w;
		}

		/// <summary>
		/// Changes only x, y and z; w keeps its value.
		/// </summary>
		public void Subtract(c1Chart3DVector v)
		{
			x = x - v.x;
			y = y - v.y;
			z = z - v.z;
		}

		/// <summary>
		/// Indexes 0 to 3 map to x, y, z and w. Any other index throws ArgumentOutOfRangeException.
		/// </summary>
		public double this [int i]
		{
			get
			{
				switch(i)
				{
					case 0:			return x;
					case 1:			return y;
					case 2:			return z;
					case 3:			return w;
					default:		throw new ArgumentOutOfRangeException(C1.Util.Localization.d.a("c1Chart3dVector"));
				}
			}
			set
			{
				switch(i)
				{
					case 0:			x = value;		break;
					case 1:			y = value;		break;
					case 2:			z = value;		break;
					case 3:			w = value;		break;
					default:		throw new ArgumentOutOfRangeException(C1.Util.Localization.d.a("c1Chart3dVector"));
				}

			}
		}

		public void Setup(float _x, float _y, float _z)
		{
			x = _x; y = _y; z = _z; w = 1;
		}

		public void Setup(double _x, double _y, double _z)
		{
			x = _x; y = _y; z = _z; w = 1;
		}

		public void Setup(w p)
		{
			x =  p.g(); y = p.f(); z = p.e(); w = 1;
		}

		/// <summary>
		/// When w is 1, the last matrix column is added directly; otherwise it is scaled by w. Both
		/// branches give the same product. For example, an identity matrix with ma[0,3] = 5 maps
		/// (1,2,3,1) to (6,2,3) with r.w = 1, so inv stays 1.
		/// </summary>
		public void Multiply(x m)
		{
			double inv = 1.0;
			c1Chart3DVector r = new c1Chart3DVector(0,0,0);
			if(w == 1)
			{
				r.x = m.ma[0,0] * x + m.ma[0,1] * y + m.ma[0,2] * z +
					m.ma[0,3];
				r.y = m.ma[1,0] * x + m.ma[1,1] * y + m.ma[1,2] * z +
					m.ma[1,3];
				r.z = m.ma[2,0] * x + m.ma[2,1] * y + m.ma[2,2] * z +
					m.ma[2,3];
				r.w = m.ma[3,0] * x + m.ma[3,1] * y + m.ma[3,2] * z +
					m.ma[3,3];
			}
			else
			{
				r.x = m.ma[0,0] * x + m.ma[0,1] * y + m.ma[0,2] * z +
					m.ma[0,3] * w;
				r.y = m.ma[1,0] * x + m.ma[1,1] * y + m.ma[1,2] * z +
					m.ma[1,3] * w;
				r.z = m.ma[2,0] * x + m.ma[2,1] * y + m.ma[2,2] * z +
					m.ma[2,3] * w;
				r.w = m.ma[3,0] * x + m.ma[3,1] * y + m.ma[3,2] * z +
					m.ma[3,3] * w;
			}
			try
			{
				inv = 1 / r.w;
			}
			catch(System.DivideByZeroException)
			{
    
			}
			x = r.x * inv;
			y = r.y * inv;
			z = r.z * inv;
			w = 1;
		}
    
		public double Distance(c1Chart3DVector v)
		{
			double	x = this.x - v.x;
			double	y = this.y - v.y;
			double	z = this.z - v.z;
			return (Math.Sqrt(x * x + y * y + z * z));
		}

		/// <summary>
		/// Squared distance, which skips Sqrt when only comparisons are needed.
		/// </summary>
		public double Distance2(c1Chart3DVector v)
		{
			double	x = this.x - v.x;
			double	y = this.y - v.y;
			double	z = this.z - v.z;
			return (x * x + y * y + z * z);
		}

		public double Distance(w p)
		{
			double	x = this.x - p.g();
			double	y = this.y - p.f();
			double	z = this.z - p.e();
			return (Math.Sqrt(x * x + y * y + z * z));
		}

		public void Copy(c1Chart3DVector v)
		{
			x = v.x;
			y = v.y;
			z = v.z;
			w = v.w;
		}

		public double Length()
		{
			return (Math.Sqrt(x * x + y * y + z * z));
		}

		/// <summary>
		/// Returns the cosine of the angle, not the angle itself; (1,0,0) and (0,1,0) give 0. A
		/// zero-length vector makes the division yield NaN.
		/// </summary>
		public double angle(c1Chart3DVector v)
		{
			return ((x * v.x + y * v.y + z * v.z) / (Length() * v.Length()));
		}
	}
}
