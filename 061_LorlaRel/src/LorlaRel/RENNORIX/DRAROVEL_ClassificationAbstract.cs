/*
 * Turns a layer's field statistics into a list of value classes, either ranges or single unique
 * values, with colors and labels, and leaves it to a subclass to apply them through the abstract
 * classify. Classify is the entry point. MustCalculateStatistics registers the statistics the
 * chosen method needs plus Min and Max, and says whether they must be computed.
 * calculateBaseValues then copies the range into fMinimum and fMaximum, and one calculate* method
 * fills classBreaks through addClass. Several calculators also rewrite fNumClasses, and the equal
 * and geometric ones overwrite fInterval, so these fields carry results between runs as well as
 * settings. A color ramp is realized only for the duration of classify; getClassColor,
 * getClassLabel, isClassEmpty and the indexer read the finished classBreaks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using RtlGlobal = LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///    Abstract layer values classification.
    /// </summary>
    public abstract class DRAROVEL_ClassificationAbstract : DRAROVEL_Object
    {
        #region Privates

        /// <summary>
        /// Passed by klidDefinedBreak to JenksBreaks.Compute as its second argument, next to the
        /// class count being tried.
        /// </summary>
        internal const int         _min_num_classes          = 10  ;
        internal const int         _default_quartiles        = 4   ;
        internal const int         _default_start_index      = 0   ;
        /// <summary>
        /// Fallback for fInterval in doCreate, and whenever setInterval receives zero or a negative
        /// value.
        /// </summary>
        internal const int         _default_interval         = 1   ;
        internal const DRAROVEL_ClassificationMethod
                                    _default_classification_method = DRAROVEL_ClassificationMethod
                                                                       .NaturalBreaks ;
        /// <summary>
        /// Starting class count set by doCreate; later assignments go through setNumClasses, which
        /// keeps them within 1 to getDefaultNumClasses().
        /// </summary>
        internal const int         _default_num_classes      = 5   ;
        internal const int         _max_defined_interval     = 1   ;
        internal const bool        _default_force_statistics = true ;
        internal const bool        _default_show_legend      = true ;
        /// <summary>
        /// Ramp name that Classify borrows for Unique classification when neither a ramp name nor a
        /// ramp is set; the name is cleared again after classify returns.
        /// </summary>
        internal const string      _default_unique_ramp      = "UniqueDeep";

        /// <summary>
        ///   Calculate statistics when required.
        /// </summary>
        internal bool    fForceStatisticsCalculation  ;

        /// <summary>
        ///   Classification method.
        /// </summary>
        internal DRAROVEL_ClassificationMethod
                         fMethod                     ;

        /// <summary>
        ///   Interval of classes.
        /// </summary>
        internal double  fInterval                   ;

        /// <summary>
        ///   Start color.
        /// </summary>
        internal DRAROVEL_Color fStartColor               ;

        /// <summary>
        ///   End color.
        /// </summary>
        internal DRAROVEL_Color fEndColor                 ;

        /// <summary>
        ///   Color ramp.
        /// </summary>
        internal DRAROVEL_ColorMap[] fColorRamp             ;

        /// <summary>
        ///   Color ramp name.
        /// </summary>
        internal string  fColorRampName              ;

        /// <summary>
        ///   Number of classes.
        /// </summary>
        internal int     fNumClasses                 ;

        /// <summary>
        ///   Show in legend.
        /// </summary>
        internal bool    fShowLegend                 ;

        /// <summary>
        ///   Classified layer.
        /// </summary>
        internal DRAROVEL_Layer fLayer                     ;

        /// <summary>
        ///   Classified field or expression.
        /// </summary>
        internal string  fTarget                     ;

        /// <summary>
        ///   Minimum value of the target.
        /// </summary>
        internal double  fMinimum                    ;

        /// <summary>
        ///   Maximum value of the target.
        /// </summary>
        internal double  fMaximum                    ;

        /// <summary>
        /// Finished classes, held as Internal.ClassBreak objects despite the object element type.
        /// Classify clears the list, the calculators append through addClass, and getDefinedClass,
        /// the indexer and the Manual NumClasses getter read it back.
        /// </summary>
        internal TObjectList<object> classBreaks;

        /// <summary>
        /// Raw break values for Manual classification. AddClassBreak collects them, and
        /// calculateManualDefined sorts them, turns them into classes and then empties the list.
        /// </summary>
        internal TList<double> fClassBreaks;

        #endregion // Privates

        #region Abstracts

        /// <summary>
        /// Implemented by subclasses to apply classBreaks. Classify calls it after the classes are
        /// built and the ramp realized, passing areColorsIdentical() as _discreteRamp.
        /// </summary>
        internal abstract bool classify( DRAROVEL_ParamsList _params,
                                         bool            _discreteRamp
                                        );

        /// <summary>
        /// Called from Classify's dispatch for KMeansSpatial, after fMinimum and fMaximum were set
        /// to 0 and NumClasses rather than read from statistics.
        /// </summary>
        internal abstract void calculateKMeansSpatial
                                    (
                                    ) ;

        /// <summary>
        /// Upper limit for the class count: setNumClasses clamps to it, calculateDefinedInterval
        /// caps with it, the standard deviation method allows half of it per side, and addUnique()
        /// passes it to the Unique statistic.
        /// </summary>
        internal abstract int getDefaultNumClasses(
                                    ) ;

        #endregion // Abstarcts

        #region Internals

        /// <summary>
        ///   Get a value of a defined class.
        /// </summary>
        internal object getDefinedClass(
            int _index
        )
        {
            // Returns a break value. For Unique it is the class's unique value. Otherwise it is
            // the lower bound X of class _index, or, when _index equals NumClasses, the upper
            // bound Y of the last class, so indices 0 to NumClasses give NumClasses + 1
            // boundaries; classes 0-10, 10-20 and 20-30 give 0, 10, 20 and 30.
            DRAROVEL_ClassificationAbstract _parent = this ;
            object                      result ;

            if( fMethod == DRAROVEL_ClassificationMethod.Unique )
              result = ( classBreaks[ _index ] as Internal.ClassBreak ).Unique;
            else
              if( _index == _parent.NumClasses )
                result = ( classBreaks[ _index - 1 ] as Internal.ClassBreak ).GetClass().Y;
              else
                result = ( classBreaks[ _index ] as Internal.ClassBreak ).GetClass().X;

            return result ;
        }

        /// <summary>
        ///   Setter.
        /// </summary>
        internal void setInterval(
            double _value
        )
        {
            // Non-positive intervals fall back to 1, so calculateDefinedInterval divides by a
            // positive step.
            if( _value <= 0 )
              fInterval = _default_interval ;
            else
              fInterval = _value ;
        }

        /// <summary>
        ///   Setter.
        /// </summary>
        internal void setMethod(
            DRAROVEL_ClassificationMethod _value
        )
        {
            // Assignment only: fNumClasses, fInterval and the existing classes are left as they
            // are, and the new method takes effect at the next Classify.
            fMethod = _value ;
        }

        /// <summary>
        ///   Getter.
        /// </summary>
        internal int getNumClasses(

        )
        {
            // Getter with a side effect. For Manual the count is the number of built classes,
            // which is zero right after Classify clears the list and n - 1 after n breaks were
            // turned into classes. Quartile reports 4, and other methods return the stored value.
            if( fMethod == DRAROVEL_ClassificationMethod.Manual )
            {
              fNumClasses = classBreaks.Count ;
              if( fNumClasses < 0 ) fNumClasses = 0 ;
            }
            else if( fMethod == DRAROVEL_ClassificationMethod.Quartile )
              fNumClasses = 4 ;

            return fNumClasses ;
        }

        /// <summary>
        ///   Setter.
        /// </summary>
        internal void setNumClasses(
            int _value
        )
        {
          // Methods whose class count comes from the data or from user breaks ignore assignments.
          switch ( fMethod )
          {
            case DRAROVEL_ClassificationMethod.Quartile                     :
            case DRAROVEL_ClassificationMethod.StandardDeviation            :
            case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral :
            case DRAROVEL_ClassificationMethod.Unique                       :
            case DRAROVEL_ClassificationMethod.Manual                       :
            case DRAROVEL_ClassificationMethod.DefinedInterval              :
                               return ;
          }

          // For the other methods the value is clamped to 1..getDefaultNumClasses(); if that
          // returned 12, 0 would become 1, 20 would become 12 and 7 would stay 7.
          if      ( _value <                  1 )
            fNumClasses = 1 ;
          else if ( _value >  getDefaultNumClasses() )
            fNumClasses = getDefaultNumClasses() ;
          else
            fNumClasses = _value ;
        }

        /// <summary>
        /// Copies the target's Min and Max statistics into fMinimum and fMaximum; Classify and
        /// EstimateNumClasses call it after the statistics were ensured.
        /// </summary>
        internal void calculateBaseValues(

        )
        {
          DRAROVEL_StatisticsResult res = Layer.Statistics
                                           .Get( fTarget )
                                           ;

          // When a statistic is missing or not calculated, the range from an earlier run is kept.
          if ( res == null || !res.Min.Calculated || !res.Max.Calculated )
            return ;

          fMinimum = res.Min.Value ;
          fMaximum = res.Max.Value ;
        }

        /// <summary>
        ///   Calculated the classification by a Defined Interval.
        /// </summary>
        internal void calculateDefinedInterval(
            bool _force_num_classes = false
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;

          // The class count is the number of fInterval steps needed to cover the range, capped at
          // getDefaultNumClasses(). Subtracting 1e-12 keeps an exact multiple from adding an empty
          // class: 0..100 with interval 20 gives 5 - 1e-12, truncated to 4, plus 1 = 5 classes,
          // while 0..105 gives 6.
          this .fNumClasses   = (int)Math.Min(
                                      (long)getDefaultNumClasses(),
                                      RtlGlobal.TruncS(
                                                     ( fMaximum - fMinimum ) /
                                                     fInterval - 1e-12
                                                    ) + 1
                                    );
          // At least one class is kept.
          if ( _parent.NumClasses == 0 )
            this .fNumClasses = 1 ;

           // EstimateNumClasses sets this flag to get the count only, without adding classes.
           if ( _force_num_classes )
            return ;

          // Additive steps from fMinimum with the last class stretched to fMaximum, so 0..105 with
          // interval 20 ends with the class 100-105.
          _parent.setInternalClass(
            0,
            0
          );
        }

        /// <summary>
        ///   Calculated the classification by an Equal Interval.
        /// </summary>
        internal void calculateEqualInterval(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;

          // The range is divided evenly: 0..100 with 4 classes gives 25 and breaks 0, 25, 50, 75
          // and 100. The value is written directly, not through setInterval, and stays in
          // fInterval after the call.
          this.fInterval = ( fMaximum - fMinimum ) / _parent.NumClasses ;

          _parent.setInternalClass(
            0,
            0
          );
        }

        /// <summary>
        ///   Calculated the classification by a Geometric Interval.
        /// </summary>
        internal void calculateGeometricInterval(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          double delta ;

          delta = 0 ;
          // The ratio is the NumClasses-th root of max/min, so multiplying the start by it
          // NumClasses times reaches the maximum. The progression needs a positive start, so a
          // minimum at or below about zero is shifted by delta = |min - 1|, which makes the
          // shifted start 1.
          if ( fMinimum <= 1e-12 )
          {
            // Example: min -3, max 23 and 3 classes give delta 4, shifted range 1..27, ratio 3 and
            // shifted breaks 1, 3, 9 and 27; with delta removed the classes are -3..-1, -1..5 and
            // 5..23.
            delta = Math.Abs( fMinimum - 1 ) ;
            fInterval = Math.Pow( ( ( fMaximum + delta ) / ( fMinimum + delta ) ), ( 1.0 / _parent.NumClasses ) );
          }
          else
            fInterval = Math.Pow( ( fMaximum / fMinimum ), ( 1.0 / _parent.NumClasses ) );

          // Multiplicative mode; setInternalClass removes delta again from each bound.
          _parent.setInternalClass(
            1,
            delta
          );
        }

        /// <summary>
        ///  Calculated the final classes.
        /// </summary>
        /// <param name="_mode">
        ///   calculations mode (0-add,1-multiply)
        /// </param>
        /// <param name="_delta">
        ///   delta value
        /// </param>
        internal void setInternalClass(
            int _mode,
            double _delta
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          int    j ;
          double l_min ;
          double vStart ;

          // Builds contiguous classes starting at fMinimum + _delta. Each class starts where the
          // previous one ended, and its end is start + fInterval in mode 0 or start × fInterval in
          // mode 1.
          vStart = fMinimum + _delta ;

          // A zero interval would make every class collapse to a point, so a single class is built
          // instead.
          if ( __Global.GisIsSameValue( fInterval, 0.0, 1e-12 ) )
            fNumClasses = 1 ;

          int len = _parent.NumClasses ;
          int len_1 = len - 1 ;
          j = 0                ;
          if( j <= len_1 )
          do {
            l_min = vStart ;

            if ( _mode == 0 )
              vStart = l_min + fInterval;
            else if ( _mode == 1 )
              vStart = l_min * fInterval;

            // The last class ends exactly at the maximum, so rounding in the repeated steps cannot
            // leave the top value outside the classes.
            if ( j == _parent.NumClasses - 1 )
              vStart = fMaximum + _delta;

            // Bounds are stored unshifted; the class index j goes in as the third value and 0 as
            // the fourth.
            _parent.addClass(
              l_min - _delta,
              vStart - _delta,
              j,
              0
            );
          }
          while( ++j <= len_1 );
        }

        /// <summary>
        ///   Calculated the classification by a Jenk's Natural Breaks algorithm.
        /// </summary>
        internal void calculateJenksNaturalBreaks(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          // The context bundles this instance with the sample matrix for the static helpers.
          var eNm = new ClassificationContext();
          eNm.el = this;

          int[] classList = null;

          // Sample values as one-column rows, or null when the sample statistic was not
          // calculated.
          eNm.data = rawSampleValues( ref eNm );

          // klidDefinedBreak may lower fNumClasses to the largest count that worked. When no count
          // from NumClasses down to 2 works, one class covering the whole range is added.
          if (_parent.klidDefinedBreak(eNm.data, ref classList))
            compileJenksBreaks(ref eNm, classList);
          else
            _parent.addClass(
              fMinimum,
              fMaximum,
              0,
              0
            );
        }

        /// <summary>
        ///   Calculated the classification by a Manual defined algorithm.
        /// </summary>
        internal void calculateManualDefined(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;
          // Sorting lets breaks be added in any order. Each adjacent pair becomes a class, so
          // breaks 30, 0 and 10 give 0-10 and 10-30, and fewer than two breaks give no class.
          fClassBreaks.Sort();

          int len = fClassBreaks.Count - 2;
          int i = 0;
          if (i <= len)
            do
            {
              double vMin = fClassBreaks[i]     ;
              double vMax = fClassBreaks[i + 1] ;

              _parent.addClass(
                vMin,
                vMax,
                i,
                0
              );
            }
            while (++i <= len);

            // Breaks are consumed here, so they must be added again before the next Manual
            // Classify.
            fClassBreaks.Clear();
        }

        /// <summary>
        ///   Calculated the classification by a Fisher's quantile algorithm.
        /// </summary>
        internal void calculateFisherJenksQuantile(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          int i, j, l, ii, jj, N, ID ;
          double d, d0, d1, xx, vMin, vMax ;
          double[][] mat1 = null;
          int[][] mat2 = null;

          // Finds the partition of the sorted sample into NumClasses groups with the least total
          // within-class squared deviation. Time grows with count² × classes, and memory with
          // count × classes.
          var res = Layer.Statistics.Get( fTarget );
          // Without a calculated sample no classes are added.
          if ( !res.Sample.Calculated )
            return;

          var data = new TList<object>();

          try
          {
            data.AddRange( res.Sample.Values as IEnumerable<object> );
            // The dynamic programming below relies on ascending order.
            data.Sort();

            N = _parent.NumClasses;
            ID = data.Count;

            // Rows and columns are 1-based. mat1[jj][j] is the least total squared deviation for
            // the first jj values in j classes, and mat2[jj][j] is the 1-based position where the
            // last of those classes starts.
            mat2 = new int[ ID + 1 ][];
            mat1 = new double[ ID + 1 ][];
            for ( i = 0; i <= ID; i++ )
            {
              mat2[ i ] = new int[ N + 1 ];
              mat1[ i ] = new double[ N + 1 ];
            }

            // A single value costs nothing in any number of classes; every other cell starts at
            // 1.7e+308 so the first candidate replaces it.
            for ( j = 1; j <= N; j++ )
            {
              mat2[ 1 ][ j ] = 1;
              mat1[ 1 ][ j ] = 0;
              for ( i = 1; i <= ID; i++ )
                mat1[ i ][ j ] = 1.7e+308;
            }

            d = 0;
            for ( jj = 1; jj <= ID; jj++ )
            {
              d0 = 0;
              d1 = 0;
              // ii counts the values of a candidate last class l..jj, which grows backwards from
              // jj. d0 and d1 keep running sums of squares and of values, so d = d0 - d1²/ii is
              // that class's squared deviation in constant time; adding 6, 4, 2 in turn gives 0, 2
              // and 8.
              for ( ii = 1; ii <= jj; ii++ )
              {
                l  = jj - ii + 1 ;
                xx = RtlGlobal.VarToDouble( data[ l - 1 ] );
                d0 = d0 + RtlGlobal.Sqr( xx );
                d1 = d1 + xx;
                d  = d0 - RtlGlobal.Sqr( d1 ) / ii;
                // With l = 1 no earlier values are left for the other classes, so only the
                // one-class cell below is set.
                if ( l - 1 != 0 )
                {
                  for ( j = 2; j <= N; j++ )
                  {
                    // Keeps a split whose last class starts at l when its cost, plus the best cost
                    // of the first l - 1 values in j - 1 classes, is lower or equal.
                    if ( mat1[ jj ][ j ] >= d + mat1[ l - 1 ][ j - 1 ] )
                    {
                      mat2[ jj ][ j ] = l;
                      mat1[ jj ][ j ] = d + mat1[ l - 1 ][ j - 1 ];
                    }
                  }
                }
              }
              // After the inner loop, d covers all jj values, which is the one-class cost.
              mat1[ jj ][ 1 ] = d;
              mat2[ jj ][ 1 ] = 1;
            }

            // Walks the stored starts back from the top class. Each class spans from its first
            // value up to the start of the class above it, and the top class ends at fMaximum.
            vMax = fMaximum ;
            l = ID + 1 ;
            for ( i = 1; i <= N; i++ )
            {
              j = N - i + 1 ;
              l = mat2[ l - 1 ][ j ] ;
              vMin = RtlGlobal.VarToDouble( data[ l - 1 ] ) ;
              // Indices run from N down to 1 here, unlike the 0-based indices of the other
              // methods.
              _parent.addClass( vMin,
                                vMax,
                                j,
                                0
                               );
              vMax = vMin ;
            }
          }
          finally
          {
            object obj = data ;
            RtlGlobal.FreeObject( ref obj ) ;
          }

          // Classes were appended from highest to lowest; reversing makes them ascending.
          classBreaks.Reverse() ;
        }

        /// <summary>
        ///   Calculated the classification by a K-means algorithm on the sampled attribute values.
        /// </summary>
        internal void calculateKMeans(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          int i, c, N ;
          double vMin ;
          double[][] points ;

          var eNm = new ClassificationContext();
          eNm.el = this;
          // Without a calculated sample no classes are added, as for Fisher's quantiles.
          points = rawSampleValues( ref eNm );
          if ( points == null )
            return;

          N = _parent.NumClasses;

          // The same iteration cap as the spatial run.
          var km = new T_KMeans( points ) ;
          // If the run fails, one class over the whole range is added instead.
          if ( !km.Run( N, 100 ) )
          {
            _parent.addClass( fMinimum, fMaximum, 0, 0 );
            return;
          }

          // Each cluster ends at its largest value; clusters are taken in ascending order, the
          // first class starts at the minimum and the last one ends at the maximum.
          var tops = new double[ N ];
          // NaN marks a cluster that received no point. Such clusters are dropped below, so fewer
          // than N classes can be added.
          for ( c = 0; c < N; c++ )
            tops[ c ] = double.NaN;
          for ( i = 0; i < points.Length; i++ )
          {
            c = km.Clusters[ i ];
            if ( double.IsNaN( tops[ c ] ) || ( points[ i ][ 0 ] > tops[ c ] ) )
              tops[ c ] = points[ i ][ 0 ];
          }
          // Example: cluster tops 40, 5 and 12 with min 1 and max 40 give classes 1-5, 5-12 and
          // 12-40.
          var ends = tops.Where( t => !double.IsNaN( t ) ).OrderBy( t => t ).ToList();

          vMin = fMinimum ;
          for ( c = 0; c < ends.Count; c++ )
          {
            var vMax = ( c == ends.Count - 1 ) ? fMaximum : ends[ c ];
            _parent.addClass( vMin, vMax, c, 0 );
            vMin = vMax ;
          }
        }

        /// <summary>
        ///   Calculated the classification by a Percentile algorithm.
        /// </summary>
        internal void calculatePercentile(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          int i, idx;
          double vMin, vMax ;

          var res = Layer.Statistics.Get( fTarget );
          // With a single class no percentile statistic is registered, so the check applies only
          // above one class.
          if ( _parent.NumClasses > 1 && !res.Percentile.Calculated )
            return;

          var i_vals = res.Percentile.Values;

          vMin = fMinimum ;
          i    = 0 ;
          if ( _parent.NumClasses > 1 )
          {
            // Each percentile value closes a class that starts at the previous boundary, beginning
            // at fMinimum, and the final class runs from the last percentile to fMaximum.
            // Percentiles 10, 20 and 30 with min 0 and max 50 give 0-10, 10-20, 20-30 and 30-50,
            // with indices 0 to 3.
            int len_1 = i_vals.Count - 1;
            idx = 0;
            if (idx <= len_1)
              do {
                   vMax = vMin;
                   vMin = RtlGlobal.VarToDouble( i_vals[ idx ] );
                   _parent.addClass( vMax, vMin, idx, 0);
                   i = idx + 1;
                 }
              while ( ++idx != len_1 + 1 );
          }
          _parent.addClass( vMin, fMaximum, i, 0 );
        }

        /// <summary>
        ///   Calculated the classification by a Quartile algorithm.
        /// </summary>
        internal void calculateQuartile(

        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          // For Quartile NumClasses is 4, so addPercentile registered 25, 50 and 75, and this call
          // yields four quartile classes.
          _parent.calculatePercentile();
        }

        /// <summary>
        ///  Standard deviation algorithm.
        /// </summary>
        /// <param name="_with_central">
        ///   <c>true</c> if with central, otherwise <c>false</c>
        /// </param>
        /// <param name="_force_num_classes">
        ///   <c>true</c> if force number of classes, otherwise <c>false</c>
        /// </param>
        internal void calculateStandardDeviation(
            bool _with_central,
            bool _force_num_classes = false
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;

          var res = Layer.Statistics.Get( fTarget );
          if ( !res.Average.Calculated && !res.StandardDeviation.Calculated )
            return;

          double avg  = res.Average.Value ;
          double std  = res.StandardDeviation.Value ;
          // Class width is fInterval standard deviations; an interval of 0.5 gives half-deviation
          // classes.
          double step = fInterval * std ;
          double hstep ;
          int stdc_l, stdc_r, hstd_h ;
          double deltaSD, smin, smax;

          // With the central option, boundaries shift by half a step so one class is centred on
          // the mean; without it, a boundary falls on the mean.
          if (_with_central)
            deltaSD = 0.5;
          else
            deltaSD = 0;

          hstep = step * deltaSD;
          if ( __Global.GisIsSameValue( std , 0, 1e-12 ) )
          {
            stdc_l = 0 ;
            stdc_r = 0 ;
          }
          else
          {
            // Counts the steps needed on each side to reach the data range, capped at half the
            // default count; the 0.0001 keeps an exact fit from adding a class.
            stdc_l = Math.Min(
                      getDefaultNumClasses() / 2,
                      RtlGlobal.FloorS(
                                     ( avg - hstep - fMinimum ) /
                                     step - 0.0001
                                    ) + 1
                    )
                    ;
            stdc_r = Math.Min(
                       getDefaultNumClasses() / 2,
                       RtlGlobal.FloorS(
                                      ( fMaximum - avg + hstep ) /
                                      step - 0.0001
                                     ) + 1
                    );
          }

          // Both sides use the smaller count, and at least 2. Example: mean 50, deviation 10,
          // interval 1 and range 22..95 give left floor(2.8 - 0.0001) + 1 = 3 and right floor(4.5
          // - 0.0001) + 1 = 5, so 3 classes per side when the cap allows.
          stdc_l = Math.Min( stdc_l, stdc_r ) ;
          if ( stdc_l < 2 )
            stdc_l = 2 ;

          // set final value of classes
          // propose only if interval <> 1
          if (!_with_central
               && !__Global.GisIsSameValue(fInterval, 1, 1e-12))
             stdc_l = (int)( RtlGlobal.RoundS( RtlGlobal.FloorS( stdc_l * fInterval ) / fInterval ) + 1 );

          stdc_r = stdc_l ;
          // The central option adds one more class on the right, giving an odd total whose middle
          // class spans the mean ± half a step.
          if ( _with_central )
            stdc_r++;

          // With the force flag, EstimateNumClasses stops after this count is set.
          fNumClasses = stdc_l + stdc_r ;

          if( _force_num_classes ) return ;

          int len_1 = stdc_r - 1 ;
          // Classes run from -stdc_l to stdc_r - 1 steps around the mean, with the outermost ones
          // stretched to fMinimum and fMaximum; the example above gives 22-30, 30-40, 40-50,
          // 50-60, 60-70 and 70-95.
          hstd_h = -1 * stdc_l ;
          if( hstd_h <= len_1 )
          do {
            smin = avg - hstep + ( hstd_h * step ) ;
            smax = smin + step ;

            if ( hstd_h == -1 * stdc_l )
              smin = fMinimum;

            if ( hstd_h == stdc_r - 1 )
              smax = fMaximum ;

            // The last two values are the class bounds in deviation units, (h - deltaSD) ×
            // fInterval and (h + 1 - deltaSD) × fInterval, which are -3 and -2 for the first class
            // of the example.
            _parent.addClass
            (
              smin,
              smax,
              (hstd_h - deltaSD) * fInterval,
              (hstd_h + 1 - deltaSD) * fInterval
            );
          }
          while( ++hstd_h != len_1 + 1 );
        }

        /// <summary>
        ///   Unique values algorithm.
        /// </summary>
        /// <param name="_force_num_classes">
        ///   <c>true</c> if force number of classes; otherwise, <c>false</c>.
        /// </param>
        internal void calculateUnique(
            bool _force_num_classes = false
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          var res = Layer.Statistics.Get( fTarget );
          if ( !res.Unique.Calculated )
            return;

          // The class count is the number of values the Unique statistic returned.
          fNumClasses = res.Unique.Values.Count;

          if ( _force_num_classes ) return;

          int len_1 = res.Unique.Values.Count - 1;
          int i = 0;
          if (i <= len_1)
            do {
                // One single-value class is added per distinct value, in the order the statistic
                // lists them.
                _parent.addClass(res.Unique.Values[i]);
               }
            while ( ++i != len_1 + 1 );
        }

        /// <summary>
        ///   Check if all colors are identical.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if colors are identical; otherwise, <c>false</c>.
        /// </returns>
        internal bool areColorsIdentical (

        )
        {
          int  i ;
          bool result = false;

          // Ramp entries are compared in pairs 0-1, 2-3 and so on. With no ramp, or fewer than two
          // entries, the loop does not run and false is returned.
          var cr_l = fColorRamp != null
                   ? fColorRamp.Length
                   : 0
                   ;

          int len_1 = cr_l / 2 - 1;
          i = 0;
          if (i <= len_1)
            do {
                 result = fColorRamp[ 2 * i ].RGB == fColorRamp[2 * i + 1].RGB;
               }
            while ( ++i != len_1 + 1 );

          if ( !result )
            return result;

          return result;
        }

        /// <summary>
        ///   Add unique class.
        /// </summary>
        /// <param name="_un">
        ///   new value
        /// </param>
        internal void addClass(
            object _un
        )
        {
          // Single-value class for Unique; getDefinedClass, getClassLabel and isClassEmpty read it
          // through ClassBreak.Unique.
          classBreaks.Add( new Internal.ClassBreak( _un ) );
        }

        /// <summary>
        ///   Add new class.
        /// </summary>
        /// <param name="_startRange">
        ///   start range
        /// </param>
        /// <param name="_endRange">
        ///   end range
        /// </param>
        /// <param name="_start">
        ///   start value
        /// </param>
        /// <param name="_end">
        ///   end value
        /// </param>
        internal void addClass(
            double _startRange,
            double _endRange,
            double _start = 0,
            double _end   = 0
        )
        {
          // Range class: the first two values are the bounds, and the last two carry
          // method-specific values such as the class index or deviation multiples.
          classBreaks.Add( new Internal.ClassBreak( _startRange, _endRange, _start, _end ) );
        }

        /// <summary>
        ///  Calculate color index.
        /// </summary>
        /// <param name="_index">
        ///   element value start range
        /// </param>
        /// <param name="_num_classes">
        ///   maximum value
        /// </param>
        /// <returns>
        ///   new color index
        /// </returns>
        internal double calculateColorIndex(
            int _index,
            int _num_classes
        )
        {
          double result = 0.0 ;
          // Spreads class indices evenly over 0..1: with 5 classes, index 2 gives 0.5 and index 4
          // gives 1. A single class gives 0, and indices past the last are capped at 1.
          if ( _num_classes != 1 )
            result = Math.Min( 1, (double)_index / (double)( _num_classes - 1 ) ) ;

          return result ;
        }

        /// <summary>
        ///   Check if class breaks are well defined.
        /// </summary>
        /// <param name="data">
        ///   Array of class breaks.
        /// </param>
        /// <param name="classList">
        ///   Forward and backward the class breaks.
        /// </param>
        /// <returns>
        ///   <c>true</c> if defined break; otherwise, <c>false</c>.
        /// </returns>
        internal bool klidDefinedBreak(
            double[][] data,
            ref int[] classList
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          int num_classes ;
          Internal.JenksBreaks breaks ;
          bool result = false;

          breaks = new Internal.JenksBreaks( data );
          try
          {
            num_classes = _parent.NumClasses;
            // Tries class counts from NumClasses down to 2 and keeps the first that Compute
            // accepts, e.g. 5, 4, 3, 2. With NumClasses below 2 nothing is tried and false is
            // returned.
            while ( num_classes >= 2 )
            {
              if ( breaks.Compute( num_classes, _min_num_classes ) )
              {
                // The accepted count replaces fNumClasses, and compileJenksBreaks later sizes its
                // list from it.
                fNumClasses = num_classes;
                // classList gives the class number of each sample row.
                classList   = breaks.GetClassList();
                result      = true;
                break;
              }
              num_classes-- ;
            }
          }
          finally
          {
            // The breaks object is freed on both the success and the failure path.
            object obj = breaks ;
            RtlGlobal.FreeObject( ref obj ) ;
          }

          return result;
        }

        /// <summary>
        ///   Build a description of a class.
        /// </summary>
        /// <param name="_class">
        ///   class break
        /// </param>
        /// <param name="_first">
        ///   <c>true</c> for the first class
        /// </param>
        /// <param name="_last">
        ///   <c>true</c> for the last class
        /// </param>
        /// <returns>
        ///   class description
        /// </returns>
        internal string getClassLabel(
            object _class,
            bool   _first,
            bool   _last
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          Internal.ClassBreak cb ;
          string result = "" ;

          cb = _class as Internal.ClassBreak ;

          switch ( fMethod )
          {
            case DRAROVEL_ClassificationMethod.Quartile :
              // Quartile labels are chosen by the class's Z value, 0 to 3, with a fixed label for
              // a single class.
              if ( _parent.NumClasses == 1 )
                result = "Min - Max" ;
              else if ( cb.GetClass().Z == 0 )
                result = "Min - Q1" ;
              else if ( cb.GetClass().Z == 1 )
                result = "Q1 - Median" ;
              else if ( cb.GetClass().Z == 2 )
                result = "Median - Q3" ;
              else if ( cb.GetClass().Z == 3 )
                result = "Q3 - Max" ;
              break ;
            case DRAROVEL_ClassificationMethod.StandardDeviation            :
            case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral :
              // Std Dev labels: the first class shows only its M value, the last only its Z value,
              // and the others both, each to two decimals.
              if ( _parent.NumClasses == 1 )
                result = "Std Dev = 0" ;
              else if ( _first )
                result = RtlGlobal.Format( "< %s Std Dev",
                           new object[] { RtlGlobal.DotFloatToStrPrec( cb.GetClass().M, 2 ) }
                         ) ;
              else if ( _last )
                result = RtlGlobal.Format( ">= %s Std Dev",
                           new object[] { RtlGlobal.DotFloatToStrPrec( cb.GetClass().Z, 2 ) }
                         ) ;
              else
                result = RtlGlobal.Format( "%s - %s Std Dev",
                           new object[] { RtlGlobal.DotFloatToStrPrec( cb.GetClass().Z, 2 ),
                                          RtlGlobal.DotFloatToStrPrec( cb.GetClass().M, 2 ) }
                         ) ;
              break ;
            case DRAROVEL_ClassificationMethod.Unique :
              // String values are shown as they are, and other values as numbers.
              if ( RtlGlobal.IsVariantString( cb.Unique ) )
                result = RtlGlobal.VarToString( cb.Unique ) ;
              else
                result = RtlGlobal.DotFloatToStr( RtlGlobal.VarToDouble( cb.Unique ) ) ;
              break ;
            default :
              // Range classes are shown as lower and upper bound, each to two decimals.
              result = RtlGlobal.Format( "%s - %s",
                         new object[] { RtlGlobal.DotFloatToStrPrec( cb.GetClass().X, 2 ),
                                        RtlGlobal.DotFloatToStrPrec( cb.GetClass().Y, 2 ) }
                       ) ;
              break ;
          }

          return result ;
        }

        /// <summary>
        ///   Compute a color of a class.
        /// </summary>
        /// <param name="_index">
        ///   class index
        /// </param>
        /// <param name="_num_classes">
        ///   number of classes
        /// </param>
        /// <param name="_discrete">
        ///   <c>true</c> if ramp is discrete
        /// </param>
        /// <returns>
        ///   class color
        /// </returns>
        internal DRAROVEL_Color getClassColor(
            int  _index,
            int  _num_classes,
            bool _discrete
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          int        i, len ;
          DRAROVEL_Color c_start = fStartColor ;
          DRAROVEL_Color c_end   = fEndColor ;
          double     i_start, i_end ;
          // Relative position of the class from calculateColorIndex; without a ramp it blends
          // StartColor directly into EndColor.
          double     idx = _parent.calculateColorIndex( _index, _num_classes ) ;
          double     pct ;

          if ( fColorRamp != null )
          {
            pct = idx * 100 ;
            len = fColorRamp.Length ;

            // Discrete Unique ramps cycle through the even entries: with 8 entries, class 5 uses
            // entry 2 × (5 mod 4) = 2.
            if ( _discrete && fMethod == DRAROVEL_ClassificationMethod.Unique )
            {
              i = _index % ( len / 2 ) ;
              return fColorRamp[ 2 * i ].RGB ;
            }

            // When the ramp has one entry per class, each class takes its own entry.
            if ( _num_classes == len )
              return fColorRamp[ _index ].RGB ;

            // A single standard deviation class takes the middle entry.
            if ( ( fMethod == DRAROVEL_ClassificationMethod.StandardDeviation ||
                   fMethod == DRAROVEL_ClassificationMethod.StandardDeviationWithCentral ) &&
                 _num_classes == 1 )
              return fColorRamp[ len / 2 ].RGB ;

            // Positions at about 0 and 100 percent take the first and last entries.
            if ( pct <= 1e-12 )
              return fColorRamp[ 0 ].RGB ;

            if ( pct >= 99.999999999999 )
              return fColorRamp[ len - 1 ].RGB ;

            // Ramp Index values are compared with pct, so they lie on the same 0..100 scale. The
            // segment holding pct supplies the two blend colors, and idx is rescaled within it, so
            // Index 50 and 100 with pct 75 give idx 0.5. If no segment matches, the start and end
            // colors and the original idx are kept.
            for ( i = 0; i <= len - 2; i++ )
            {
              i_start = fColorRamp[ i     ].Index ;
              i_end   = fColorRamp[ i + 1 ].Index ;
              if ( i_start < pct && pct <= i_end )
              {
                c_start = fColorRamp[ i     ].RGB ;
                c_end   = fColorRamp[ i + 1 ].RGB ;
                idx     = ( pct - i_start ) / ( i_end - i_start ) ;
                break ;
              }
            }
          }

          // Blends in RGB between the chosen colors at position idx within 0..1.
          return __Global.GradientColor( c_start, c_end, 0, 1, idx,
                                         DRAROVEL_ColorInterpolationMode.RGB, 1
                                       ) ;
        }

        /// <summary>
        ///   Check if a class is empty.
        /// </summary>
        /// <param name="_class">
        ///   class break
        /// </param>
        /// <returns>
        ///   <c>true</c> if class has no value; otherwise <c>false</c>
        /// </returns>
        internal bool isClassEmpty(
            object _class
        )
        {
          Internal.ClassBreak cb = _class as Internal.ClassBreak ;
          bool result ;

          // Unique classes count as empty when their value is an empty variant, and range classes
          // when either bound is NaN.
          if ( fMethod == DRAROVEL_ClassificationMethod.Unique )
            result = RtlGlobal.VarIsEmpty( cb.Unique ) ;
          else
          {
            DRAROVEL_Point3D pt = cb.GetClass() ;
            result = RtlGlobal.IsNan( pt.X ) || RtlGlobal.IsNan( cb.GetClass().Y ) ;
          }

          return result ;
        }

        /// <summary>
        ///   Get raw values of sample.
        /// </summary>
        /// <param name="eNm">
        ///   classification context
        /// </param>
        /// <returns>
        ///   sample values or null if the sample is not calculated
        /// </returns>
        internal static double[][] rawSampleValues(
            ref ClassificationContext eNm
        )
        {
          // Static helper that reaches the instance through the context. It returns null when the
          // sample was not calculated; otherwise each value becomes a one-element row, the point
          // form passed to JenksBreaks and T_KMeans.
          DRAROVEL_ClassificationAbstract _parent = eNm.el;
          int i ;
          double[][] mat1 = default ;
          DRAROVEL_StatisticsResult res = _parent.fLayer.Statistics.Get( _parent.fTarget );
          if ( !res.Sample.Calculated )
            return mat1;

          var data = res.Sample.Values;
          int count = data.Count;
          mat1 = new double[ count ][];

          for ( i = 0; i < count; i++ )
          {
            mat1[ i ] = new double[ 1 ] ;
            mat1[ i ][ 0 ] = RtlGlobal.VarToDouble( data[ i ] ) ;
          }
          return mat1;
        }

        /// <summary>
        ///   Jenks' algorithm core.
        /// </summary>
        /// <param name="eNm">
        ///   classification context
        /// </param>
        /// <param name="classList">
        ///   forward and backward the class breaks
        /// </param>
        internal static void compileJenksBreaks(
            ref ClassificationContext eNm,
            int[] classList
        )
        {
          int i, index ;
          double vMax ;
          double[] minList ;

          // Initialize the min list
          int count = eNm.el.NumClasses ;
          // minList[c] gathers the smallest sample value assigned to class c; 1.7e+308 starts
          // above any real value.
          minList = new double[ count ] ;

          for ( i = 0; i <= eNm.el.NumClasses - 1; i++ )
            minList[ i ] = 1.7e+308;

          int len = eNm.data != null ? eNm.data.Length : 0 ;
          for ( i = 0; i <= len - 1; i++ )
          {
            // Use the classlist to find the class value for the item
            index = classList[ i ];
            // classList must hold a class number below NumClasses for every row.
            if ( eNm.data[ i ][ 0 ] < minList[ index ] )
            {
              //If the value is less than what we ever seen for that
              // class, set it as the new lower bound.
              minList[ index ] = eNm.data[ i ][ 0 ] ;
            }
          }

          double vNew = 0 ;
          // Sorting orders the class minimums so that each one starts a class and the next one
          // ends it, while the last class ends at fMaximum; minimums 0, 12 and 30 with maximum 50
          // give 0-12, 12-30 and 30-50.
          System.Array.Sort( minList );
          for ( i = 0; i <= eNm.el.NumClasses - 1; i++ )
          {
            if ( i < eNm.el.NumClasses - 1 )
            {
              vMax = minList[ i     ] ;
              vNew = minList[ i + 1 ] ;
            }
            else
            {
              // vNew still holds the last minimum from the previous pass, which becomes the start
              // of the top class.
              vMax = vNew;
              vNew = eNm.el.fMaximum;
            }
            eNm.el.addClass( vMax, vNew, i, 0 );
          }
        }

        /// <summary>
        ///   Add a new statistical function to a classification.
        /// </summary>
        /// <param name="_name">
        ///   target name
        /// </param>
        /// <param name="_func">
        ///   function in DRAROVEL_StatisticalFunction
        /// </param>
        internal void addUnique
        (
            String                _name,
            DRAROVEL_StatisticalFunction _func
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          // Registers one statistic function for a field on the layer. MustCalculateStatistics
          // uses these helpers to declare what the method needs before asking whether statistics
          // must be computed.
          _parent.Layer.Statistics.Add( _name, new DRAROVEL_StatisticalFunctions( _func ) );
        }

        /// <summary>
        ///   Add a new average to a classification.
        /// </summary>
        internal void addAverage()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Average );
        }

        /// <summary>
        ///   Add a new count to a classification.
        /// </summary>
        internal void addCount()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Count );
        }

        /// <summary>
        ///   Add a new max to a classification.
        /// </summary>
        internal void addMax()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Max );
        }

        /// <summary>
        ///   Add a new min to a classification.
        /// </summary>
        internal void addMin()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Min );
        }

        /// <summary>
        ///   Add a new percentile to a classification.
        /// </summary>
        internal void addPercentile()
        {
          DRAROVEL_ClassificationAbstract _parent = this ;

          int i ;
          double pNum ;
          object[] params_t = null;

          // Cut points at multiples of 100 / NumClasses, leaving out 0 and 100: 4 classes give 25,
          // 50 and 75, and 5 classes give 20, 40, 60 and 80.
          pNum = 100.0 / ( _parent.NumClasses );

          System.Array.Resize( ref params_t, _parent.NumClasses - 1 );

          int len = _parent.NumClasses - 1;
          i = 1;
          if ( i <= len )
            do {
                 params_t[ i - 1 ] = i * pNum;
               }
            while ( ++i != len + 1 );

          _parent.Layer.Statistics.Add
          (
            fTarget,
            DRAROVEL_StatisticalFunction.Percentile,
            params_t,
            RtlGlobal.NullVar()
          );
        }

        /// <summary>
        ///   Add a new sample to a classification.
        /// </summary>
        internal void addSample()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Sample );
        }

        /// <summary>
        ///   Add a new standard variation to a classification.
        /// </summary>
        internal void addStandardDeviation()
        {
          addUnique( fTarget, DRAROVEL_StatisticalFunction.StandardDeviation );
        }

        /// <summary>
        ///   Add a new unique to a classification.
        /// </summary>
        internal void addUnique()
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          object[] p_params = null;
          addUnique( fTarget, DRAROVEL_StatisticalFunction.Unique );

          System.Array.Resize( ref p_params, 1 );

          // Parameter for the Unique statistic registered just above.
          p_params[0] = getDefaultNumClasses();

          _parent.Layer.Statistics.Get( fTarget ).Unique.Params = p_params;
        }
        #endregion // Internals

        //---------------------------------------------------------------------//
        // Public part of a class.
        //---------------------------------------------------------------------//

        #region Public

        /// <summary>
        ///   Add a class break for the manual classification.
        /// </summary>
        public void AddClassBreak(
            double _breakValue
        )
        {
          // Only Manual classification reads these values, and the next Classify consumes them.
          fClassBreaks.Add( _breakValue );
        }

        

        /// <summary>
        ///   Classify values using the layer parameters.
        /// </summary>
        public bool Classify(
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          // Uses the layer's own ParamsList.
          var result = _parent.Classify( fLayer.ParamsList );
          return result;
        }

        /// <summary>
        ///   Classify values using given parameters.
        /// </summary>
        public bool Classify(
            DRAROVEL_ParamsList _params
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          bool        hadRamp ;
          bool        restoreOldRamp = false ;
          DRAROVEL_ColorMap[]    oldRamp ;
          DRAROVEL_ColorMapMode  oldMode ;

          bool classified = false;

          // MustCalculateStatistics also registers the needed statistics. When they must be
          // computed but forcing is off, false is returned before any class is touched.
          if( _parent.MustCalculateStatistics() )
          {
            if( _parent.ForceStatisticsCalculation )
              _parent.Layer.Statistics.Calculate() ;
            else
              return classified ;
          }

          classBreaks.Clear();

          if( Method == DRAROVEL_ClassificationMethod.KMeansSpatial )
          {
            // Only vector layers are accepted, and the range becomes 0..NumClasses instead of
            // attribute statistics.
            if( !( Layer is DRAROVEL_LayerVector ) ) return classified;
            fMinimum = 0;
            fMaximum = _parent.NumClasses ;
          }
          else
          {
            // Every other method needs a target, Manual included.
            if( RtlGlobal.IsStringEmpty( fTarget ) )
              return classified ;
            _parent.calculateBaseValues();
          }

          // A constant value, with min equal to max within 1e-12, gives one class for the range
          // methods; Unique and Manual still build their own classes.
          if ( _parent.Method != DRAROVEL_ClassificationMethod.Unique &&
               _parent.Method != DRAROVEL_ClassificationMethod.Manual &&
               __Global.GisIsSameValue( fMinimum, fMaximum, 1e-12 ) )
          {
              fNumClasses = 1 ;
              _parent.addClass( fMinimum, fMaximum, 0.0, 0.0 ) ;
          }
          else
            switch ( _parent.Method )
            {
              case DRAROVEL_ClassificationMethod.DefinedInterval   : _parent.calculateDefinedInterval( );
                break ;
              case DRAROVEL_ClassificationMethod.EqualInterval     : _parent.calculateEqualInterval();
                break ;
              case DRAROVEL_ClassificationMethod.GeometricalInterval:
                _parent.calculateGeometricInterval();
                break ;
              case DRAROVEL_ClassificationMethod.NaturalBreaks      : _parent.calculateJenksNaturalBreaks();
                break ;
              case DRAROVEL_ClassificationMethod.KMeansSpatial      : calculateKMeansSpatial();
                break ;
              case DRAROVEL_ClassificationMethod.KMeans             : _parent.calculateKMeans();
                break ;
              case DRAROVEL_ClassificationMethod.FisherJenksQuantile: _parent.calculateFisherJenksQuantile();
                break ;
              case DRAROVEL_ClassificationMethod.Manual             : _parent.calculateManualDefined();
                break ;
              case DRAROVEL_ClassificationMethod.Percentile         : _parent.calculatePercentile();
                break ;
              case DRAROVEL_ClassificationMethod.Quartile            : _parent.calculateQuartile();
                break ;
              case DRAROVEL_ClassificationMethod.StandardDeviation      : _parent.calculateStandardDeviation( false );
                break ;
              case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral: _parent.calculateStandardDeviation( true );
                break ;
              case DRAROVEL_ClassificationMethod.Unique              : _parent.calculateUnique();
                break ;
            }

          // The current ramp is saved and put back after classify, so a ramp realized from a name
          // exists only during classify.
          oldRamp   = fColorRamp ;
          hadRamp   = ( fColorRamp != null ) ;
          oldMode = DRAROVEL_ColorMapMode.Continuous ;
          if ( _parent.Method == DRAROVEL_ClassificationMethod.Unique )
            oldMode = DRAROVEL_ColorMapMode.Discrete ;

          // Named ramps are realized for the class count the calculator left, discrete for Unique
          // and continuous otherwise.
          if ( !RtlGlobal.IsStringEmpty( fColorRampName ) )
            fColorRamp = __Global.GisColorRampList().ByName(fColorRampName)
                                .RealizeColorMap(oldMode,
                                                 _parent.NumClasses,
                                                 false
                                                ) ;

          if ( _parent.Method == DRAROVEL_ClassificationMethod.Unique )
          {
            // When Unique has neither a ramp name nor a ramp, the default unique ramp is borrowed,
            // and its name is cleared after classify.
            restoreOldRamp = RtlGlobal.IsStringEmpty(fColorRampName);
            if (!hadRamp && restoreOldRamp)
            {
                fColorRampName = _default_unique_ramp;
                fColorRamp = __Global.GisColorRampList().ByName(fColorRampName)
                                    .RealizeColorMap(oldMode,
                                                     _parent.NumClasses,
                                                     false);
            }
          }

          // areColorsIdentical compares the entries of the ramp realized above.
          classified = classify(_params,
                                areColorsIdentical()
                               ) ;
          if ( _parent.Method == DRAROVEL_ClassificationMethod.Unique )
            if ( restoreOldRamp )
              fColorRampName = string.Empty;

          fColorRamp = oldRamp ;

          return classified;
        }

        /// <summary>
        ///   Compute a proper number of classes.
        /// </summary>
        [Obsolete]
        public void EstimateNumClasses(
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this;

          // Only methods whose class count is derived from the data are handled; the others return
          // at once.
          switch ( Method )
          {
            case DRAROVEL_ClassificationMethod.DefinedInterval:
            case DRAROVEL_ClassificationMethod.StandardDeviation:
            case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral:
            case DRAROVEL_ClassificationMethod.Unique:
                  break;
            default: return;
          }

          // Same statistics step as Classify; with an empty target, MustCalculateStatistics
          // throws.
          if (_parent.MustCalculateStatistics())
          {
            if (_parent.ForceStatisticsCalculation)
              _parent.fLayer.Statistics.Calculate();
            else
              return;
          }

          _parent.calculateBaseValues();

          // The force flags make the calculators set fNumClasses only, without adding classes.
          switch ( Method )
          {
            case DRAROVEL_ClassificationMethod.DefinedInterval  :
                                         _parent.calculateDefinedInterval( true ) ;
                                         break;
            case DRAROVEL_ClassificationMethod.StandardDeviation      :
                                         _parent.calculateStandardDeviation(false, true);
                                         break;
            case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral :
                                         _parent.calculateStandardDeviation(true, true);
                                         break;
            case DRAROVEL_ClassificationMethod.Unique   :
                          _parent.calculateUnique( true ) ;
                          break;
          }
        }

        /// <summary>
        ///   Check if statistics calculation for desire result is required.
        /// </summary>
        /// <returns>
        ///    <c>True</c> if is required; otherwise <c>false</c>
        /// </returns>
        public bool MustCalculateStatistics(
        )
        {
          DRAROVEL_ClassificationAbstract _parent = this ;
          bool result = false ;

          // Manual classes come from user breaks, so no statistics are required.
          if ( Method == DRAROVEL_ClassificationMethod.Manual ) return result;

          // KMeansSpatial needs no field; the other methods throw when the target is empty.
          if ( RtlGlobal.IsStringEmpty( fTarget ) )
          {
            if( Method == DRAROVEL_ClassificationMethod.KMeansSpatial  )
              return result ;
            else
              throw
                new EGIS_Exception(
                  __Global._rsrc( __Global.GIS_RS_ERR_FIELDNOEXIST ), fTarget, 0 );
          }

          try
          {
            // Registers what each method reads: a sample, percentiles, average and deviation, or
            // unique values.
            switch( Method )
            {
              case DRAROVEL_ClassificationMethod.KMeans:
              case DRAROVEL_ClassificationMethod.FisherJenksQuantile:
                addSample();
                break;
              case DRAROVEL_ClassificationMethod.Quartile:
                addPercentile();
                break;
              case DRAROVEL_ClassificationMethod.Percentile:
                if (_parent.NumClasses > 1)
                  addPercentile();
                break;
              case DRAROVEL_ClassificationMethod.StandardDeviation:
              case DRAROVEL_ClassificationMethod.StandardDeviationWithCentral:
                addAverage();
                addStandardDeviation();
                break;
              case DRAROVEL_ClassificationMethod.Unique:
                addUnique();
                break;
            }

            // Min and Max are registered for every method that gets this far, for
            // calculateBaseValues.
            addMin();
            addMax();
          }
          finally
          {
            // The result is computed in finally, but if a registration throws, the exception still
            // propagates.
            result = fLayer.MustCalculateStatistics() ||
                     fLayer.Statistics.Obsolete;
          }

          return result ;
        }

        /// <summary>
        ///   Class breaks access.
        /// </summary>
        [IndexerName( "ClassBreaks" )]
        public object this[ int _index ]
        {
          get
          {
            DRAROVEL_ClassificationAbstract _parent = this;
            // Range methods accept indices 0 to NumClasses; see getDefinedClass.
            return _parent.getDefinedClass( _index ) ;
          }
        }


        /// <summary>
        ///   Color ramp.
        /// </summary>
        public DRAROVEL_ColorMap[] ColorRamp
        {
          get { return fColorRamp  ; }
          set { fColorRamp = value ; }
        }

        /// <summary>
        ///   Color ramp name.
        /// </summary>
        public String ColorRampName
        {
          get { return fColorRampName  ; }
          set { fColorRampName = value ; }
        }

        /// <summary>
        ///   Calculate statistics when required.
        /// </summary>
        public bool ForceStatisticsCalculation
        {
          get { return fForceStatisticsCalculation  ; }
          set { fForceStatisticsCalculation = value ; }
        }

        /// <summary>
        ///   Interval of classes.
        /// </summary>
        public double Interval
        {
          get { return fInterval  ; }
          set
          {
            DRAROVEL_ClassificationAbstract _parent = this;
            // Goes through setInterval, so non-positive values become 1.
            _parent.setInterval(value);
          }
        }

        /// <summary>
        ///   Classified layer.
        /// </summary>
        public DRAROVEL_Layer Layer
        {
          get{ return  fLayer ; }
        }

        /// <summary>
        ///   Classification method.
        /// </summary>
        public DRAROVEL_ClassificationMethod Method
        {
          get { return fMethod; }
          set
          {
            DRAROVEL_ClassificationAbstract _parent = this;
            _parent.setMethod(value) ;
          }
        }

        /// <summary>
        ///   Number of classes.
        /// </summary>
        public int NumClasses
        {
          get
          {
            DRAROVEL_ClassificationAbstract _parent = this;
            // The getter may rewrite fNumClasses for Manual and Quartile.
            return _parent.getNumClasses() ;
          }
          set
          {
            DRAROVEL_ClassificationAbstract _parent = this;
            // Clamped or ignored depending on Method.
            _parent.setNumClasses(value) ;
          }
        }

        /// <summary>
        ///   Start color.
        /// </summary>
        public DRAROVEL_Color StartColor
        {
         get{ return fStartColor ; }
         set{ fStartColor = value;}
        }

        /// <summary>
        ///   End color.
        /// </summary>
        public DRAROVEL_Color EndColor
        {
         get{ return fEndColor ; }
         set{ fEndColor = value;}
        }

        /// <summary>
        ///   Show in legend.
        /// </summary>
        public bool ShowLegend
        {
          get { return fShowLegend ; }
          set { fShowLegend = value; }
        }

        /// <summary>
        ///   Classified field or expression.
        /// </summary>
        public String Target
        {
          get { return fTarget ; }
          set { fTarget = value;}
        }

        #endregion // Public
        #region Destructor
        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
          // Both lists are freed, and each reference is replaced with what FreeObject leaves in
          // it.
          object obj = classBreaks ;
          RtlGlobal.FreeObject( ref obj ) ;
          classBreaks = (TObjectList<object>)obj ;
          obj = fClassBreaks ;
          RtlGlobal.FreeObject( ref obj ) ;
          fClassBreaks = (TList<double>)obj ;
        }
        #endregion

        #region Constructor
        /// <summary>
        ///   Internal constructor.
        /// </summary>
        /// <param name="_layer">
        ///   layer onwer
        /// </param>
        protected internal void doCreate( DRAROVEL_Layer _layer )
        {
          // Sets all defaults and creates both lists; the constructor does neither, so an instance
          // needs doCreate before classBreaks or fClassBreaks are used.
          fLayer                 = _layer ;
          fTarget                = "" ;
          fColorRamp              = null ;
          fColorRampName          = "";
          fMethod                = DRAROVEL_ClassificationMethod.NaturalBreaks ;
          fNumClasses            = _default_num_classes ;
          fInterval              = _default_interval ;
          fStartColor            = DRAROVEL_Color.White ;
          fEndColor              = DRAROVEL_Color.Black ;
          fShowLegend            = _default_show_legend ;
          fForceStatisticsCalculation   = _default_force_statistics ;

          classBreaks = new TObjectList<object>();
          fClassBreaks = new TList<double>();
        }

        /// <summary>
        ///   Initialize class
        /// </summary>
        protected internal DRAROVEL_ClassificationAbstract(
        ) : base()
        {
          Internal.Initializer.Check();
        }
        #endregion

        /// <summary>
        /// Passed by ref to the static helpers so they can reach the instance in el and the
        /// one-column sample in data.
        /// </summary>
        internal struct ClassificationContext
        {
            public DRAROVEL_ClassificationAbstract el;

            public double[][] data;
        }
    }
}
