namespace LorlaRel.RENNORIX;

using System;

using LorlaRel.RTL;

/// <summary>
/// Linear semivariance calculation.
/// </summary>
public class DRAROVEL_SemivarianceLinear : DRAROVEL_SemivarianceWithSill
{
	/// <inheritdoc/>
	public override double Calculate( double _dist)
	{
		DRAROVEL_SemivarianceLinear __old6 = this;
		double result;
		if ( _dist < 1e-12 )
		{
			result = 0;
		}
		else if ( _dist <= __old6.Range )
		{
			// Rises from Nugget to Sill across the range; halfway it is Nugget + relativeSill/2.
			result = __old6.Nugget + relativeSill * _dist / __old6.Range;
		}
		else
			result = __old6.Sill;

		return result;
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_SemivarianceLinear()
		: base()
	{
	}
}
