using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Abstract class defining interpolated path.
	/// </summary>
	public abstract class DRAROVEL_InterpolatedPath : DRAROVEL_Object
	{
		protected internal double slopeX;
		protected internal double offsetX;
		protected internal double slopeY;
		protected internal double offsetY;
		protected internal double slopeZ;
		protected internal double offsetZ;
		protected internal int rotationCount;
		protected internal bool allowDuplicates;
		protected internal bool closed;
		protected internal double span;
		protected internal bool looped;
		protected internal bool equalizeIntervals;
		protected internal bool levelIntervals;
		protected internal bool rotation;
		protected internal double tolerance;
		/// <summary>
		/// intervals[i] holds the parameter length of the segment from points[i-1] to points[i];
		/// intervals[0] is a placeholder kept at 0 so indices match points.
		/// </summary>
		protected internal TList<DRAROVEL_Point3D> points;
		protected internal TList<double> intervals;
		/// <summary>
		/// Indices of points added as duplicates; filled only when AllowDuplicates is true.
		/// </summary>
		protected internal TList<int> duplicates;
		/// <summary>
		/// Running sum of intervals[1..Count-1]; setters and AddPoint keep it in step with the
		/// list.
		/// </summary>
		protected internal double length;

		internal abstract void   doPrepare(
			) ;

		internal abstract DRAROVEL_Point3D doCalculate(
			double _t
		) ;

		internal int fget_Count(
			) {
			DRAROVEL_InterpolatedPath self = this;
			{
				int result;
				// A looped, closed path repeats the first point at the end, so that copy is not
				// counted.
				if ( self.Closed && self.Looped && points.Count > 1 )
				{
					result = points.Count - 1;
				}
				else
				{
					result = points.Count;
				}
				return result;
			}
		}
		internal bool fget_Closed(
			) {
			bool result = closed;
			return result;
		}
		internal double fget_Span(
			) {
			double result = span;
			return result;
		}
		internal void fset_Span(
			 double  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				// Settings are frozen once closed because coefficients were already built from
				// them.
				if ( self.Closed ) return ;
				if ( value <= 0 ) return ;
				span = value;
			}
		}
		internal bool fget_Looped(
			) {
			bool result = looped;
			return result;
		}
		internal void fset_Looped(
			 bool  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				looped = value;
			}
		}
		internal double fget_LastInterval(
			) {
			double result = intervals[points.Count - 1];
			return result;
		}
		internal void fset_LastInterval(
			 double  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				if ( value <= 0 ) return ;
				// Removes the old last interval from length before replacing it, so length stays
				// the sum of intervals.
				length -= intervals[points.Count - 1];
				intervals[points.Count - 1] = value;
				length += intervals[points.Count - 1];
			}
		}
		internal bool fget_EqualizeIntervals(
			) {
			bool result = equalizeIntervals;
			return result;
		}
		internal void fset_EqualizeIntervals(
			 bool  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				
				// Equalize and Level are mutually exclusive; turning one on clears the other.
				if (value) levelIntervals = false;
				equalizeIntervals = value;
			}
		}
		internal bool fget_LevelIntervals(
			) {
			bool result = levelIntervals;
			return result;
		}
		internal void fset_LevelIntervals(
			 bool  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				
				if (value) equalizeIntervals = false;
				levelIntervals = value;
			}
		}
		internal bool fget_Rotation(
			) {
			bool result = rotation;
			return result;
		}
		internal void fset_Rotation(
			 bool  value
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				rotation = value;
			}
		}
		internal double fget_Tolerance(
			) {
			double result = tolerance;
			return result;
		}
		internal void fset_Tolerance(
			 double  value
		) {
			// Stored as absolute value because it is compared against absolute coordinate
			// differences.
			tolerance = LorlaRel.RTL.__Global.Abs( value );
		}

		/// <summary>
		/// Finds the segment i whose cumulative range [_lt, _ht] holds _t. With intervals 0,10,5
		/// and _t = 12, i = 2, _lt = 10, _ht = 15. A _t past the end leaves i at Count, one past
		/// the last point; fewer than two points gives i = -1.
		/// </summary>
		internal void findSegment(
			double _t ,
			out int _i ,
			out double _lt ,
			out double _ht
		) {
			if ( points.Count < 2 )
			{
				_i = -1 ;
				_lt = 0 ;
				_ht = 0 ;
				return ;
			}
			
			double t1 = 0;
			double t2 = 0;
			int i ;
			
			for ( i = 1 ; i <= points.Count - 1 ; i++ )
			{
				t2 = t1;
				t1 += intervals[ i ] ;
				if ( _t <= t1 ) break ;
			}
			_i = i ;
			_lt = t2 ;
			_ht = t1 ;
		}

		protected internal override void doDestroy()
		{
			object obj ;
			obj = points ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			points = (TList<DRAROVEL_Point3D>)obj ;
			obj = intervals ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			intervals = (TList<double>)obj ;
			obj = duplicates ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			duplicates = (TList<int>)obj ;
			base.doDestroy();
		}

		public DRAROVEL_InterpolatedPath(
		)  {
			points = new TList<DRAROVEL_Point3D>() ;
			intervals = new TList<double>() ;
			duplicates = new TList<int>() ;
			// Placeholder for intervals[0], restored by every operation that empties the list.
			intervals.Add( 0 ) ;
			allowDuplicates = false ;
			closed = false ;
			span = 100 ;
			looped = false ;
			equalizeIntervals = false ;
			levelIntervals = false ;
			rotation = false ;
			rotationCount = 0 ;
		}

		/// <summary>
		///   Add point to a path (not closed).
		/// </summary>
		/// <param name="_pt">
		///   point to be added
		/// </param>
		/// <returns>
		///   true if point was skipped due to AllowDuplicates == true
		/// </returns>
		public bool AddPoint(
			DRAROVEL_Point3D _pt
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				bool result  = false ;
				if ( self.Closed ) return result;
				
				
				bool isDuplicate = false;
				int index;
				
				// Duplicate test compares only with the last stored point, using Tolerance on each
				// axis.
				if ( self.Count > 0 )
				{
					index =  self.Count - 1 ;
					isDuplicate = ( (LorlaRel.RTL.__Global.Abs( _pt.X - points[index].X) <= self.Tolerance) &&
						(LorlaRel.RTL.__Global.Abs( _pt.Y - points[index].Y) <= self.Tolerance) &&
						(LorlaRel.RTL.__Global.Abs( _pt.Z - points[index].Z) <= self.Tolerance) );
				}
				
				// Z is treated as an angle in radians: a jump of more than pi from the previous Z
				// is taken as a wrap and a full turn is added or removed. Previous Z 3.0 and new Z
				// -3.0 gives -3.0 + 2pi, about 3.28.
				if ( self.Rotation && self.Count > 0 )
				{
					index =  self.Count - 1 ;
					// rotationCount accumulates over the whole path, so every later point is
					// shifted by the same number of turns.
					double val = _pt.Z + rotationCount * 2 * Math.PI;
					if ( val - points[index].Z < -Math.PI )
						rotationCount++;
					else if ( val - points[index].Z > Math.PI )
						rotationCount--;
					_pt.Z = _pt.Z + rotationCount * 2 * Math.PI;
				}
				
				if ( self.AllowDuplicates )
					points.Add( _pt );
				else
				{
					if ( isDuplicate ) {
						result = isDuplicate;
						return result;
					}
					points.Add( _pt );
				}

				// A duplicate segment has zero length here; Close gives it a share of the length
				// if duplicates are allowed.
				if ( isDuplicate )
					intervals.Add( 0 );
				else if ( points.Count > 1 )
				{
					intervals.Add( lastSegmentLength() );
					length += intervals[points.Count - 1];
				}
				
				if ( self.AllowDuplicates )
				{
					if ( isDuplicate )
						duplicates.Add( points.Count - 1 );
				}
				result = isDuplicate;
				return result;
			}
		}

		/// <summary>
		///   Closes the current path and enables it for calculation.
		///    No more points can be added after this call.
		///    Beware that calling Close too soon or too frequently may.
		///    produce unexpected results.
		/// </summary>
		public void Close(
		) {
			this.Close( null ) ;
		}
		
		/// <summary>
		///   Closes the current path and enables it for calculation.
		///    No more points can be added after this call.
		///    Beware that calling Close too soon or too frequently may.
		///    produce unexpected results.
		/// </summary>
		/// <param name="_sync">
		///   sync the interval calulation by reusing same interval lengths
		///    as a given "_sync" parameter.
		/// </param>
		public void Close(
			DRAROVEL_InterpolatedPath _sync
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;
				
				
				if ( points.Count > 1 )
				{
					
					// Looping appends a copy of the first point so the last segment returns to the
					// start.
					if ( self.Looped )
						self.AddPoint( points[0] );
					
					// All points coincide: every segment gets 10 so the parameter still advances.
					if ( self.AllowDuplicates && length == 0 )
					{
						for ( int i = 1, _tc21 = intervals.Count - 1; i <= _tc21; i++ )
							intervals[i] = 10;
						length = 10 * (intervals.Count - 1);
					}
					else if  ( self.AllowDuplicates && duplicates.Count > 0 ) {
						
						// Each duplicate segment gets the mean length of the real segments. Length
						// 30 over 4 segments with 1 duplicate gives 30 / 3 = 10.
						double val = length / (points.Count - 1 - duplicates.Count);
						for ( int i = 0, _tc25 = duplicates.Count - 1; i <= _tc25 ; i++)
						{
							intervals[duplicates[i]] = val ;
							length += val ;
						}
					}
					
					if ( self.EqualizeIntervals )
						equalizeAllIntervals() ;
					else
					{
						normalizeIntervals() ;
						if ( self.LevelIntervals )
							levelAllIntervals() ;
					}
				}
				
				// Sync copies intervals and length only when point counts match, so both paths
				// share a parameterisation; it runs after normalizing and overrides it.
				if ( _sync != null )
				{
					if ( _sync.points.Count == this.points.Count )
					{
						this.intervals.Clear() ;
						this.intervals.AddRange( _sync.intervals ) ;
						this.length = _sync.length ;
					}
				}
				// Set before preparation so the closed-only paths in Calculate work; with 0 or 1
				// point no coefficients are built.
				closed = true ;
				
				switch ( points.Count )
				{
					case 0 : return ;
					case 1 : return ;
					// Two points use one straight line scaled by span instead of the subclass
					// solver.
					case 2 : prepareLinear() ;
						break ;
					default : doPrepare() ;
						break ;
				}
			}
		}

		/// <summary>
		///   Returns next reference point index.
		/// </summary>
		/// <param name="_t">
		///   parameter value (0..1)
		/// </param>
		/// <returns>
		///   index of reference point following at a given parameter value
		/// </returns>
		public int NextPoint(
			double _t
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				// Maps _t onto the interval scale as _t * length / span.
				double t = _t * length / span ;
				double t1 ;
				double t2 ;
				int i ;
				
				self.findSegment( t, out i, out t1, out t2 );
				
				// On a looped path the final point is the copy of point 0, so its index is
				// reported as 0.
				if ((self.Looped) && (i == points.Count - 1))
					i = 0;
				
				int result  = i ;
				return result;
			}
		}
		
		/// <summary>
		///   Calculates the coordinates at a given parameter value.
		/// </summary>
		/// <param name="_t">
		///   parameter value (0..1)
		/// </param>
		/// <returns>
		///   coordinates at a given parameter value
		/// </returns>
		public DRAROVEL_Point3D Calculate(
			double _t
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				double t = 0;
				DRAROVEL_Point3D res = new DRAROVEL_Point3D();
				// An open path has no coefficients, so the origin is returned.
				if ( !(self.Closed) )
				    return __Global.GisPoint3D( 0, 0, 0 );
				  
				switch (points.Count)
				{
					case 0 : res = __Global.GisPoint3D( 0, 0, 0 )  ;
						break ;
					case 1 : res = points[0] ;
						break ;
					case 2 :
						if (!DRAROVEL_InterpolatedPath.checkBounds(ref  t, ref  res, _t, ref  self))
							DRAROVEL_InterpolatedPath.calculateLinear(ref  t, ref  res, _t, ref  self) ;
						break ;
					default : 
						if (!DRAROVEL_InterpolatedPath.checkBounds(ref  t, ref  res, _t, ref  self))
						{
							res = doCalculate(t) ;
						}
						break ;
				}
				return res;
			}
		}
		
		/// <summary>
		///   Deletes last reference point. If only one reference point left - clears the path.
		/// </summary>
		public void DeleteLast(
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return  ;

				// Subtracts the last interval before removing it, keeping length equal to the sum.
				length -= intervals[self.Count - 1];
				if(self.AllowDuplicates && duplicates.Count > 0 && duplicates[duplicates.Count - 1] == self.Count - 1) {
					duplicates.RemoveAt(duplicates.Count - 1);
				}
				intervals.RemoveAt(self.Count - 1);
				points.RemoveAt( self.Count - 1 );

				if (self.Count == 0) {
					intervals.Add( 0 );
				}
			}
		}

		/// <summary>
		///   Clears path.
		/// </summary>
		public void Clear(
		) {
			DRAROVEL_InterpolatedPath self = this;
			{
				if ( self.Closed ) return ;

				length = 0 ;
				// Order matters: intervals is cleared then given back its 0 placeholder at index
				// 0.
				points.Clear();
				intervals.Clear();
				
				if ( self.AllowDuplicates ) 
					duplicates.Clear();

				intervals.Add( 0 );
			}
		}

		/// <summary>
		///   Get segment lengths.
		/// </summary>
		/// <param name="_list">
		///   list of a segment lengths
		/// </param>
		/// <param name="_len">
		///   length of a whole path
		/// </param>
		public void GetIntervals(
			ref TList<double> _list ,
			ref double _len
		) {
			// Replaces the caller's list content; the caller must pass a non-null list.
			_list.Clear() ;
			_list.AddRange( this.intervals ) ;
			_len = length;
		}

		/// <summary>
		///   Allow duplicates for AddPoint().
		/// </summary>
		public bool AllowDuplicates {
			get {
				return allowDuplicates ;
			}
			set {
				allowDuplicates = value ;
			}
		}

		/// <summary>
		///   Number of reference points.
		/// </summary>
		public int Count {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Count() ;
			}
		}

		/// <summary>
		///   Returns if path is closed.
		/// </summary>
		public bool Closed {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Closed() ;
			}
		}

		/// <summary>
		///   The span of the path to be interpolated.
		/// </summary>
		public double Span {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Span() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_Span( value ) ;
			}
		}

		/// <summary>
		///   Last segment added initially between last and first reference
		///    point are looped: [last]-[first]. Value of Looped cannot be changed
		///    for closed path.
		/// </summary>
		public bool Looped {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Looped() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_Looped( value ) ;
			}
		}

		/// <summary>
		///   Distance between last and first reference point. Valid only when
		///    Looped is true.
		/// </summary>
		public double LastInterval {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_LastInterval() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_LastInterval( value ) ;
			}
		}

		/// <summary>
		///   If true all intervals are normalized (length==1).
		/// </summary>
		public bool EqualizeIntervals {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_EqualizeIntervals() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_EqualizeIntervals( value ) ;
			}
		}

		/// <summary>
		///   If true all intervals are leveled (similar lengths)
		/// </summary>
		public bool LevelIntervals {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_LevelIntervals() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_LevelIntervals( value ) ;
			}
		}

		/// <summary>
		///   Do a Z axis full rotation (360 degree). Once you enable this parameter any new
		///    added point with same Z value as previous one will be added as separate vertex.
		/// </summary>
		public bool Rotation {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Rotation() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_Rotation( value ) ;
			}
		}

		/// <summary>
		///   Tolerance for calculation point in path.
		/// </summary>
		public double Tolerance {
			get {
				DRAROVEL_InterpolatedPath self = this;
				return self.fget_Tolerance() ;
			}
			set {
				DRAROVEL_InterpolatedPath self = this;
				self.fset_Tolerance( value ) ;
			}
		}

		internal double lastSegmentLength(
			) {
			DRAROVEL_Point3D last = points[points.Count - 2];
			DRAROVEL_Point3D _new = points[points.Count - 1];
			double result  = __Global.GisPoint2Point3D( _new, last );
			return result;
		}

		internal void normalizeIntervals(
			) {
			// Scales intervals so the longest becomes 10. With 4, 8, 20 the scale is 2 and the
			// result is 2, 4, 10, length 16.
			double max =  intervals[0] ;
			for ( int i = 1, _tc2 = points.Count - 1; i <= _tc2 ; i++ )
				max = LorlaRel.RTL.__Global.Max( max, intervals[i] );
			// All zero: scaling would divide by zero, so intervals stay unchanged.
			if ( max == 0 ) return ;
			
			max = max / 10;
			length = 0;
			for ( int i = 1, _tc3 = points.Count - 1; i <= _tc3 ; i++ )
			{
				intervals[i] = intervals[i] / max;
				length += intervals[i];
			}
		}

		/// <summary>
		/// Every segment gets parameter length 1; length becomes the segment count.
		/// </summary>
		internal void equalizeAllIntervals(
			) {
			length = 0;
			for ( int i = 1, _tc1 = points.Count - 1; i <= _tc1 ; i++ )
			{
				intervals[i] = 1;
				length ++;
			}
		}

		/// <summary>
		/// Pulls each interval toward the mean h by a factor from the longest-to-shortest ratio.
		/// Intervals 2 and 8: ratio 4, factor log2(4) + 1 = 3, h = 5, results 4 and 6; the total is
		/// kept.
		/// </summary>
		internal void levelAllIntervals(
			) {
			double h ;
			double ml;
			double temp;
			double mh = intervals[0];
			
			for ( int i = 1, _tc3 = points.Count - 1; i <= _tc3 ; i++ ) {
				mh = LorlaRel.RTL.__Global.Max( mh, intervals[i] );
			}
			
			if ( mh == 0 ) return ;
			
			ml = mh;
			
			for ( int i = 1, _tc4 = points.Count - 1; i <= _tc4 ; i++ ) {
				ml = LorlaRel.RTL.__Global.Min( ml, intervals[i] );
			}
			
			// A zero interval would make the ratio infinite, so leveling is skipped.
			if ( ml == 0 ) return ;
			
			temp = LorlaRel.RTL.__Global.CeilS( mh / ml );
			
			temp = LorlaRel.RTL.__Global.Log2( temp ) + 1;
			h = length / (points.Count - 1);
			length = 0;
			for ( int i = 1, _tc5 = points.Count - 1; i <= _tc5 ; i++ )
			{
				intervals[i] = (intervals[i] - h) / temp + h;
				length += intervals[i];
			}
		}

		/// <summary>
		/// Two-point line parameterised over 0..span, not over the interval length.
		/// </summary>
		internal void prepareLinear(
			) {
			slopeX = (points[1].X - points[0].X) / span ;
			offsetX = points[0].X;
			slopeY = (points[1].Y - points[0].Y) / span ;
			offsetY = points[0].Y;
			slopeZ = (points[1].Z - points[0].Z) / span ;
			offsetZ = points[0].Z;
		}

		/// <summary>
		/// Returns true and sets res to an end point when _t is out of range, and also sets t to
		/// the interval-scale parameter. The upper bound is compared with span, not 1.
		/// </summary>
		internal static bool checkBounds(
			ref double t ,
			ref DRAROVEL_Point3D res ,
			double _t ,
			ref DRAROVEL_InterpolatedPath path
		) {
			bool result = false;
			t = _t * path.length / path.span;
			if ( _t <= 0 )
			{
				res = path.points[0] ;
				result = true ;
			}
			else if ( _t >= path.span )
			{
				res = path.points[path.points.Count - 1] ;
				result = true ;
			}
			return result;
		}

		/// <summary>
		/// Uses _t directly because prepareLinear divided by span.
		/// </summary>
		internal static void calculateLinear(
			ref double t ,
			ref DRAROVEL_Point3D res ,
			double _t ,
			ref DRAROVEL_InterpolatedPath path
		) {
			res.X = path.slopeX * _t + path.offsetX;
			res.Y = path.slopeY * _t + path.offsetY;
			res.Z = path.slopeZ * _t + path.offsetZ;
		}
	}
}
