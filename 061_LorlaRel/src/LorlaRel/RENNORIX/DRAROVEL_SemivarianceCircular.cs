/*
 * Circular semivariance is 0 at zero distance, Nugget + (2·relativeSill/π)(t√(1−t²)+asin t) with t
 * = distance/Range up to Range, and Sill beyond.
 */
namespace LorlaRel.RENNORIX;

using System;

using LorlaRel.RTL;

/// <summary>
/// Circular semivariance calculation.
/// </summary>
public class DRAROVEL_SemivarianceCircular : DRAROVEL_SemivarianceWithSill
{
	/// <inheritdoc/>
	public override double Calculate( double _dist )
	{
		DRAROVEL_SemivarianceCircular __old6 = this;
		double tmp, result;
		if ( _dist < 1e-12 )
		{
			result = 0;
		}
		else if ( _dist <= __old6.Range )
		{
			// At t = 1 the bracket is π/2, giving Nugget + relativeSill, which meets Sill at
			// Range; at t = 0.5 the factor is about 0.609.
			tmp = _dist / __old6.Range;
			result = __old6.Nugget + ( 2 * relativeSill / Math.PI ) *
					  ( tmp * LorlaRel.RTL.__Global.Sqrt( 1 - tmp * tmp ) + LorlaRel.RTL.__Global.ArcSin( tmp ) );
		}
		else
			result = __old6.Sill;

		return result;
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_SemivarianceCircular()
		: base()
	{
	}
}
