using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Read-only list of points.
	/// </summary>
	public abstract class DRAROVEL_ShapeListStub : DRAROVEL_Object
	{
		/// <summary>
		///   Count of objects in list.
		/// </summary>
		public int Count {
			get {
				return fget_Count() ;
			}
		}

		/// <summary>
		///   Point at specified position.
		/// </summary>
		/// <param name="_idx">
		///   Index position.
		/// </param>
		[System.Runtime.CompilerServices.IndexerName( "Point" )]
		public DRAROVEL_Point this[
			int _idx
		] {
			get {
				return fget_Point( _idx ) ;
			}
		}

		/// <summary>
		///   Value at specified position.
		/// </summary>
		/// <param name="_idx">
		///   Index position.
		/// </param>
		[System.Runtime.CompilerServices.SpecialName]
		public double get_Value(
			int _idx
		) {
			return fget_Value( _idx ) ;
		}

		protected internal abstract int fget_Count(
		) ;

		protected internal abstract DRAROVEL_Point fget_Point(
			int _idx
		) ;

		protected internal abstract double fget_Value(
			int _idx
		) ;

		protected internal DRAROVEL_ShapeListStub(
		)  {
		}
	}
}
