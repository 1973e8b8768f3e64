namespace LorlaRel.RENNORIX;

using System;

using LorlaRel.RTL;

/// <summary>
/// Abstract semivariance model with range.
/// </summary>
public abstract class DRAROVEL_SemivarianceWithRange : DRAROVEL_SemivarianceAbstract
{
	internal double range;

	internal double fget_Range()
	{
		return range;
	}

	/// <summary>
	/// Zero or negative ranges are ignored, which keeps Calculate from dividing by zero.
	/// </summary>
	internal void fset_Range( double _v )
	{
		if ( _v > 0 )
			range = _v;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	public DRAROVEL_SemivarianceWithRange()
		: base()
	{
		Range = 1;
	}

	/// <summary>
	/// Sets/gets range.
	/// </summary>
	public double Range
	{
		get { return fget_Range(); }
		set { fset_Range( value ); }
	}
}
