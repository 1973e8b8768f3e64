/*
 * Spherical semivariance is 0 at zero distance, Nugget + relativeSill·(1.5t − 0.5t³) with t =
 * distance/Range up to Range, and Sill beyond.
 */
namespace LorlaRel.RENNORIX;

using System;

using LorlaRel.RTL;

/// <summary>
/// Spherical semivariance calculation.
/// </summary>
public class DRAROVEL_SemivarianceSpherical : DRAROVEL_SemivarianceWithSill
{
	/// <inheritdoc/>
	public override double Calculate( double _dist )
	{
		DRAROVEL_SemivarianceSpherical __old6 = this;
		double result = 0;
		double tmp;
		if ( _dist < 1e-12 )
		{
			result = 0;
		}
		else if ( _dist <= __old6.Range )
		{
			// At t = 0.5 the factor is 0.6875; at t = 1 it is 1, so the value reaches Sill at
			// Range.
			tmp = _dist / __old6.Range;
			result = __old6.Nugget + relativeSill * ( 1.5 * tmp - 0.5 * LorlaRel.RTL.__Global.Power( tmp, 3 ) );
		}
		else
			result = __old6.Sill;

		return result;
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_SemivarianceSpherical()
		: base()
	{
	}
}
