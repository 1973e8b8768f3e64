namespace LorlaRel.RENNORIX;


using LorlaRel.RTL;

/// <summary>
/// Abstract semivariance model with sill.
/// </summary>
public abstract class DRAROVEL_SemivarianceWithSill : DRAROVEL_SemivarianceWithRange
{
	internal double sill;
	internal double fget_Sill()
	{
		return sill;
	}

	internal void fset_Sill( double _v )
	{
		// The alias is the same object, so the Sill and Nugget read below already hold the new
		// values.
		DRAROVEL_SemivarianceWithSill __old6 = this;
		if ( _v > 0 )
			sill = _v;

		// The sill is never allowed below the nugget, and relativeSill stays non-negative.
		if ( __old6.Sill < __old6.Nugget )
			sill = __old6.Nugget;

		relativeSill = __old6.Sill - __old6.Nugget;
	}

	/// <inheritdoc/>
	protected internal override void fset_Nugget( double _val )
	{
		DRAROVEL_SemivarianceWithSill __old6 = this;
		base.fset_Nugget( _val );

		// The nugget is clamped to at most the sill.
		if ( __old6.Nugget > __old6.Sill )
			__old6.Nugget = __old6.Sill;

		relativeSill = __old6.Sill - __old6.Nugget;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public DRAROVEL_SemivarianceWithSill()
		: base()
	{
		// Sill is set before relativeSill because fset_Sill recomputes relativeSill from the
		// nugget.
		Sill = 1;
		relativeSill = 1;
	}

	/// <summary>
	/// Sets/gets the value of a structural component of a semivariance model.
	/// </summary>
	public double Sill
	{
		get { return fget_Sill(); }
		set { fset_Sill( value ); }
	}

	protected internal double relativeSill;
  }
