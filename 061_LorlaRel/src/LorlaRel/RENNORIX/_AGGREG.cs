using System.Collections.Generic;
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///  Abstract class for Aggregated item.
	/// </summary>
	public class T_AggregatorItemAbstract : DRAROVEL_Object
	{
		#region internal

		/// <summary>
		/// Position in a shape coordinates.
		/// </summary>
		internal DRAROVEL_Point FPosition ;

		/// <summary>
		/// Position in a screen coordinates.
		/// </summary>
		internal DRAROVEL_Point FPositionOnScreen ;

		/// <summary>
		/// List of UID of shapes comprising this aggregate.
		/// </summary>
		internal LorlaRel.RTL.TList<long> uids ;

		/// <summary>
		/// Pointer to the viewer.
		/// </summary>
		internal IGIS_Viewer viewer ;

		internal int fget_Count()
		{
			int result = uids.Count ;
			return result ;
		}
		internal  virtual void  fset_Position( DRAROVEL_Point _value )
		{
			FPosition = _value ;
		}


		#endregion internal

		protected internal override void doDestroy()
		{
			object tmp0;
			tmp0 = uids ;
			LorlaRel.RTL.__Global.FreeObject(ref tmp0 ) ;
			uids = (LorlaRel.RTL.TList<long>) tmp0;
			base.doDestroy();
		}
		
		public T_AggregatorItemAbstract()
		{

			try {
				uids = new LorlaRel.RTL.TList<long>() ;
				FPosition = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ;
				FPositionOnScreen = LorlaRel.RENNORIX.__Global.GisPoint( 0, 0 ) ;
			}
			finally {
			}
		}

		/// <summary>
		///  Add a shape into aggregate.
		///  Recalculate aggregate screen position based on viewer aggreatation method.
		/// </summary>
		/// <param name="_ptg">shape centroid position</param>
		/// <param name="_uid">shape UID</param>
		public virtual void Add(
		  DRAROVEL_Point _ptg,
		  long _uid
		)
		{
			uids.Add( _uid ) ;
		}


		#region Properties

		/// <summary>
		///   Number of shapes this aggregate covers
		/// </summary>
		public int Count
		{
			get {
				return fget_Count() ;
			}
		}

		/// <summary>
		///  Position in a shape coordinates.
		/// </summary>
		public DRAROVEL_Point Position
		{
			set {
				FPosition = value ;
			}
			get {
				return FPosition ;
			}
		}

		/// <summary>
		///  Position in a screen coordinates.
		/// </summary>
		public DRAROVEL_Point PositionOnScreen
		{
			set {
				FPositionOnScreen = value ;
			}
			get {
				return FPositionOnScreen ;
			}
		}
		#endregion Properties
	}

	/// <summary>
	///  Class for Aggregated item using aggregation: DRAROVEL_ViewerAggregatedType.MovingAverage
	/// </summary>
	internal class T_AggregatorItemMovingAverage : T_AggregatorItemAbstract
	{
		public override void Add(
		  DRAROVEL_Point _ptg,
		  long _uid
		)
		{
			base.Add( _ptg, _uid ) ;
			// The first point sets the position outright, so the starting (0,0) never takes part
			// in the average.
			if ( Count == 1 ) {
				Position = _ptg ;
			} else {
				double x = Position.X ;
				double y = Position.Y ;
				// Incremental mean: after the new uid is counted, the position moves 1/Count of
				// the way toward the new point. For example, a mean of (0,0) over 1 point plus
				// (3,6) gives (1.5,3).
				x += ( _ptg.X - x ) / Count ;
				y += ( _ptg.Y - y ) / Count ;
				Position = LorlaRel.RENNORIX.__Global.GisPoint( x, y ) ;
			}
		}
		
		public T_AggregatorItemMovingAverage()
		{
		}
	}

	/// <summary>
	///  Class for Aggregated item using aggregation: DRAROVEL_ViewerAggregatedType.OnlyFirst
	/// </summary>
	internal class T_AggregatorItemOnlyFirst : T_AggregatorItemAbstract
	{
		public override void Add(
		  DRAROVEL_Point _ptg,
		  long _uid
		)
		{
			// Only the first shape is recorded; later calls change neither Count nor Position.
			if ( Count == 0 ) {
				base.Add( _ptg, _uid ) ;
				Position = _ptg ;
			}
		}
		
		public T_AggregatorItemOnlyFirst()
		{
		}
	}

	/// <summary>
	///  Abstract class for Aggregated item using aggregation: DRAROVEL_ViewerAggregatedType.OnlyCount
	/// </summary>
	internal class T_AggregatorItemOnlyCount : T_AggregatorItemAbstract
	{
	
		/// <summary>
		/// Add is not overridden, so uids are counted but Position stays at (0,0) unless it is set
		/// from outside.
		/// </summary>
		public T_AggregatorItemOnlyCount()
		{
		}
	}
}
