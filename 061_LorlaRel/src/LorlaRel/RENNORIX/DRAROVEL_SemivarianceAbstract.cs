using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Abstract class defining semivariance (variogram).
	/// </summary>
	public abstract class DRAROVEL_SemivarianceAbstract : DRAROVEL_BaseObjectDisposable
	{
		protected internal double nugget;

		/// <summary>
		///   Calculate semivariance.
		/// </summary>
		/// <param name="_dist">
		///   Distance between two points
		/// </param>
		public abstract double  Calculate(
			double _dist
		) ;

		internal double fget_Nugget(
		) {
			double result = nugget;
			return result;
		}

		/// <summary>
		/// Negative values are ignored, keeping the nugget at its previous value.
		/// </summary>
		protected internal virtual void fset_Nugget(
			double _val
		) {
			if ( _val >= 0 ) nugget = _val;
		}

		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		/// <summary>
		///   Internal use only.
		/// </summary>
		public DRAROVEL_SemivarianceAbstract(
		)  {
			// Goes through the setter so subclasses overriding fset_Nugget see the initial value.
			Nugget = 0;
		}

		/// <summary>
		///   Prepare function for semivariance (optional).
		/// </summary>
		/// <param name="_list">
		///   if not null and model requires reading from list, it can be populated to a required
		///    model parameter here.
		/// </param>
		/// <returns>
		///   true if Calculate() method can be called; false if there are errors in calculation.
		/// </returns>
		public virtual bool Prepare(
			DRAROVEL_ShapeListStub _list
		) {
			// Models needing no data accept any list, including null.
			bool result = true;
			return result;
		}

		/// <summary>
		///   Nugget.
		/// </summary>
		public double Nugget {
			get {
				DRAROVEL_SemivarianceAbstract self = this;
				return self.fget_Nugget() ;
			}
			set {
				fset_Nugget( value ) ;
			}
		}
	}
}
