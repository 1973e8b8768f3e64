namespace LorlaRel.RENNORIX;

using System;

using LorlaRel.RTL;

/// <summary>
/// Gaussian semivariance calculation.
/// </summary>
public class DRAROVEL_SemivarianceGaussian : DRAROVEL_SemivarianceWithRange
{
	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_SemivarianceGaussian()
		: base()
	{
	}

	/// <inheritdoc/>
	public override double Calculate( double _dist )
	{
		double result = 0;
		if ( _dist < 1e-12 )
			result = 0;
		else
			result = Nugget + ( 1 - LorlaRel.RTL.__Global.Exp( -( _dist * _dist ) / ( Range * Range ) ) );

		return result;
	}
}
