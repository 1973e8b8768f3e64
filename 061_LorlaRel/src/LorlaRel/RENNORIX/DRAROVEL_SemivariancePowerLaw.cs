namespace LorlaRel.RENNORIX;



/// <summary>
/// PowerLaw semivariance calculation.
/// </summary>
public class DRAROVEL_SemivariancePowerLaw : DRAROVEL_SemivarianceAbstract
{
	internal double slope;
	internal double exponent;

	internal double fget_Exponent()
	{
		return exponent;
	}

	/// <summary>
	/// Values outside [1; 2) are ignored and the previous exponent is kept.
	/// </summary>
	internal void fset_Exponent( double _v )
	{
		if ( ( _v >= 1 ) && ( _v < 2 ) )
			exponent = _v;
	}

	/// <summary>
	/// Default constructor for the class.
	/// </summary>
	public DRAROVEL_SemivariancePowerLaw(  )
		: base()
	{
		slope = 1;
		Exponent = 1.5;
	}

	/// <inheritdoc/>
	public override bool Prepare( DRAROVEL_ShapeListStub _list )
	{
		if ( _list == null )
			return false;
		PrepareContext context = new PrepareContext();
		context._list = _list;
		context._exponent = exponent;
		bool result = false;
		double b = 0;
		double n = 0;
		double dist, aa;
		for ( int i = 0; i <= context._list.Count - 1; i++ )
		{
			for ( int j = i + 1; j <= context._list.Count - 1; j++ )
			{
				// Pair distance raised to Exponent, so the fit matches Calculate.
				dist = powDistance( ref context, i, j );
				aa = context._list.get_Value( i );
					aa -= context._list.get_Value( j );
				// Least-squares fit of semivariance = slope * d through the origin: b sums d*gamma
				// and n sums d*d, so slope = b/n.
				b += dist * ( 0.5 * aa * aa );
				n += dist * dist;
			}
		}

		// With fewer than two points, or all points coinciding, n stays 0 and slope keeps its
		// previous value.
		if ( n == 0 )
			return result;

		slope = b/n;
		result = true;
		return result;
	}

	/// <inheritdoc/>
	public override double Calculate( double _dist )
	{
		double result = 0;
		// Zero distance always gives 0, so the nugget applies only to distinct points.
		if ( _dist < 1e-12 )
			result = 0;
		else
			result = Nugget + slope * LorlaRel.RTL.__Global.Power( _dist, Exponent );

		return result;
	}

	/// <summary>
	/// Gets/sets the exponent of the power law model.
	/// Must be in [1; 2) range.
	/// </summary>
	public double Exponent
	{
		get { return fget_Exponent(); }
		set { fset_Exponent( value ); }
	}

	/// <summary>
	/// Returns squared distance to the Exponent/2, i.e. distance^Exponent; for points 3 and 4 apart
	/// with Exponent 1.5, 25^0.75 is about 11.18.
	/// </summary>
	internal static double powDistance( ref DRAROVEL_SemivariancePowerLaw.PrepareContext _z ,
										int                                          _i1 ,
										int                                          _i2
	                                  )
	{
		DRAROVEL_Point p1 = _z._list[_i1];
		DRAROVEL_Point p2 = _z._list[_i2];
		double result = LorlaRel.RTL.__Global.Power(
							   ( p1.X - p2.X ) * ( p1.X - p2.X ) +
							   ( p1.Y - p2.Y ) * ( p1.Y - p2.Y ) ,
							   _z._exponent / 2
						      );
		return result;
	}

	internal struct PrepareContext
	{
		public DRAROVEL_ShapeListStub _list;
		public double _exponent;
	}
}
