using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Provides data classification.
    /// </summary>
    public class DRAROVEL_Reclassification : DRAROVEL_Object
    {
        #region Constants
        /// <summary>
        /// Default values for options; only the constructor's settings below are applied to fields.
        /// </summary>
        internal const bool DEF_USE_NO_DATA_FOR_MISSING_VALUES = false;
        internal const bool DEF_USE_MGRS_GRID_COORDINATE_SYSTEM = true;
        internal const bool DEF_PARSE_LEGEND_BOUNDS_WITHOUT_SPACES = false;

        /// <summary>
        /// Initial no-data value for reclassified source no-data pixels; it is used only after
        /// ReclassNoDataValue is set.
        /// </summary>
        internal const int DEFAULT_RECLASS_NO_DATA_VALUE = -99999;
        #endregion

        #region Variables
        internal bool useNoDataForMissingValues;
        /// <summary>
        /// Set only by the ReclassNoDataValue setter and reset by ClearReclassDefinitions. While
        /// false, source no-data pixels take the destination's no-data value.
        /// </summary>
        internal bool reclassNoDataOverloaded;
        internal float reclassNoDataValue;

        internal DRAROVEL_BusyEventManager busyEventMgr;
        /// <summary>
        /// Each list must be sorted by paramsSort before classifyValue runs, because the lookup is
        /// a binary search.
        /// </summary>
        internal TObjectList<object> reclassRanges;
        internal TObjectList<object> reclassValues;
        #endregion

        #region Private methods
        internal void fset_ReclassNoDataValue(
            float _value
        )
        {
            reclassNoDataValue = _value;
            reclassNoDataOverloaded = true;
        }
        #endregion

        #region Internals
        internal void updateDef(
            DRAROVEL_BusyEvent topMost
        )
        {
            busyEventMgr.BusyEvent += topMost;
        }

        internal void removeDef(
            DRAROVEL_BusyEvent topMost
        )
        {
            busyEventMgr.BusyEvent -= topMost;
        }

        #endregion

        /// <summary>
        /// Binary search over the sorted value or range rules. It returns the rule's new value and
        /// leaves the hit index in _index. On a miss it returns 0 and sets _index to -1, so callers
        /// must check _index, not the result. An empty list skips the loop and misses.
        /// </summary>
        internal float classifyValue(
              float        _value
            , DRAROVEL_ReclassificationType _type
            , ref int     _index
        )
        {
            // Description: classifies the value
            // Parameters: 
            //   _value :: value that will be classifed
            //   _type :: classum definition style - value or range
            //   _index :: the reclassum index in either ~.reclassRanges or ~reclassValues
            //             on input - if not -1, auto-detection is disabled, and the given index is used
            //             on output - the used array index for the next search
            int I;
            int INIT;
            int TOP;
            float Prop;
            float MinProp;
            float MaxProp;
            DRAROVEL_ReclassificationType RClass;
            float result;
            Internal.DRAROVEL_ReclassificationRange rangeReclass;
            Internal.DRAROVEL_ReclassificationValue valueReclass;

            // The search window is [INIT, TOP] inclusive; an empty list gives TOP = -1.
            INIT = 0; 
            TOP = 0;

            RClass = _type;
            if (RClass == DRAROVEL_ReclassificationType.Value)
                TOP = reclassValues.Count - 1;
            else if (RClass == DRAROVEL_ReclassificationType.Range)
                TOP = reclassRanges.Count - 1;

            result = 0;

            // Do until the class is found
            while (INIT <= TOP)
            {
                // NOTE: use the rigidly set index, 
                // it's used for remembering the last found position
                // to speed up the process of looking for the class!
                if (_index >= 0)
                {
                    // The first probe reuses the previous hit so that runs of equal neighbouring
                    // pixels match in one step. It is reset to -1 at once so that a miss continues
                    // with a normal bisection.
                    I = _index;
                    _index = -1;
                }
                else
                    I = (INIT + TOP) / 2;

                if (RClass == DRAROVEL_ReclassificationType.Value)
                {
                    // We have a Value list!
                    valueReclass = reclassValues[I] as Internal.DRAROVEL_ReclassificationValue;
                    // Get the oldValue
                    Prop = valueReclass.OldValue();
                    // Compare
                    if (__Global.GisIsSameValue(_value, Prop, 0))
                    {
                        // Equality uses GisIsSameValue with zero tolerance, so old values must
                        // match exactly. If old values are duplicated, whichever equal entry the
                        // bisection hits wins.
                        result = valueReclass.NewValue();
                        // Set the reclass index for the next search
                        _index = I;
                        return result;
                    }
                    else
                    {
                        // The modification indexes - calc next Top/Bottom
                        if (_value > Prop)
                            INIT = I + 1;
                        // A value that is not above Prop is below it or NaN; either way TOP
                        // moves, so the loop always shrinks the window.
                        else
                            TOP = I - 1;
                    }
                }

                if (RClass == DRAROVEL_ReclassificationType.Range)
                {
                    // We have range list!
                    rangeReclass = reclassRanges[I] as Internal.DRAROVEL_ReclassificationRange;
                    // Get the min max prop
                    MinProp = rangeReclass.Min();
                    MaxProp = rangeReclass.Max();

                    // Ranges are half-open, [Min, Max). A value equal to Max falls to the next
                    // range; for example 10 with ranges [0,10) and [10,20) maps to the second.
                    // Overlapping or unsorted ranges make the bisection miss.
                    if ((_value >= MinProp) && (_value < MaxProp))
                    {
                        result = rangeReclass.NewValue();
                        // Set the reclass index for the next search
                        _index = I;
                        return result;
                    }
                    else
                    {
                        // The modification indexes - calc next Top/Bottom
                        if (_value >= MaxProp)
                            INIT = I + 1;
                        else
                            TOP = I - 1;
                    }
                }
            } // End While

            // A miss is signalled through _index; result is still 0 here.
            _index = -1;
            return result;
        }

        /// <summary>
        /// Appends one legend zone per coloured rule, each spanning only its new value. Rules with
        /// color None get no zone. The existing zones are not cleared first.
        /// </summary>
        internal void paramSave(
                DRAROVEL_LayerPixel _layer
        )
        {
            DRAROVEL_ParamsPixel PDef;

            // Description: Writes the colored rules as altitude map zones of
            //              the layer parameters.
            // Parameters:
            //   _layer :: layer that receives the reclassification legend
            PDef = _layer.Params.Pixel;

            writeRuleDefinition(reclassRanges, PDef);
            writeRuleDefinition(reclassValues, PDef);

            PDef.ShowLegend = true;
            PDef.Antialias = false;
            PDef.GridShadow = false;
        }

        /// <summary>
        /// Builds range rules from the layer's altitude zones. If every zone legend parses as an
        /// integer, that integer is the new value. Otherwise zone position i is used, so zones
        /// 0,1,2 map to 0,1,2.
        /// </summary>
        internal void paramSaveToLayer(
            DRAROVEL_LayerPixel _destination
        )
        {
            int zonesCount;
            int i;
            int legend;
            bool legendsAreInts;
            double newValue;
            DRAROVEL_AltitudeZone zone;

            legendsAreInts = true;
            zonesCount = _destination.AltitudeMapZonesCount;
            for ( i = 0; i < zonesCount; i++ )
            {
                zone = _destination.GetAltitudeMapZone(i);
                // One unparsable legend switches every zone to positional values, so the numbering
                // is never mixed.
                legendsAreInts = legendsAreInts && LorlaRel.RTL.__Global.TryStrToInt(zone.Legend, out legend);
                if (!legendsAreInts)
                    break;
            }

            for ( i = 0; i < zonesCount; i++ )
            {
                zone = _destination.GetAltitudeMapZone(i);
                if (legendsAreInts)
                    newValue = LorlaRel.RTL.__Global.StrToInt(zone.Legend);
                else
                    newValue = i;
                // The zone's MinVal is inclusive and its MaxVal exclusive under classifyValue's
                // range rule.
                AddReclassRange(zone.MinVal, zone.MaxVal, (float)newValue, zone.Color);
            }
        }

        internal static void writeRuleDefinition(
              TObjectList<object> _rules
            , DRAROVEL_ParamsPixel _params
        )
        {
            Internal.DRAROVEL_ReclassificationItem item;
            DRAROVEL_Color color;
            string zone;

            if (_rules == null)
                return;

            foreach (object rule in _rules)
            {
                // Every entry is cast to the base item type; both rule lists hold only items added
                // by the AddReclass methods.
                item = rule as Internal.DRAROVEL_ReclassificationItem;
                color = item.Color;
                if (color == DRAROVEL_Color.None)
                    continue;

                zone = __Global.ConstructParamAltitudeMapZone(
                          item.NewValue()
                        , item.NewValue()
                        , color
                        , LorlaRel.RTL.__Global.DotFloatToStr(item.NewValue())
                        , false
                        , 0
                       );
                _params.AltitudeMapZones.Add(zone);
            }
        }

        /// <summary>
        /// Must run after all rules are added and before any classifyValue call.
        /// </summary>
        internal void paramsSort()
        {
            // Description: sort the rules
            reclassValues.Sort(new TListSortCompare(__Global.CompareReclassificationItems));
            reclassRanges.Sort(new TListSortCompare(__Global.CompareReclassificationItems));
        }

        #region Lifecycle

        /// <inheritdoc/>
        protected internal override void doDestroy
        (
        )
        {
            object obj;

            base.doDestroy();

            obj = reclassValues;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            reclassValues = (TObjectList<object>)obj;

            obj = reclassRanges;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            reclassRanges = (TObjectList<object>)obj;

            obj = busyEventMgr;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            busyEventMgr = (DRAROVEL_BusyEventManager)obj;
        }

        /// <summary>
        ///   Create an instance.
        /// </summary>
        public DRAROVEL_Reclassification()
        {
            // Rule lists start empty. With no rules, every non-no-data pixel misses. Unless
            // UseNoDataForMissingValues is turned off, such pixels become destination no-data.
            reclassValues = new TObjectList<object>();
            reclassRanges = new TObjectList<object>();

            // The default here is true, unlike DEF_USE_NO_DATA_FOR_MISSING_VALUES.
            useNoDataForMissingValues = true;
            reclassNoDataOverloaded = false;
            reclassNoDataValue = DEFAULT_RECLASS_NO_DATA_VALUE;

            busyEventMgr = new DRAROVEL_BusyEventManager(this) ;
        }

        #endregion Lifecycle

        #region ReclassificationMethods
        /// <summary>
        ///   Adds a reclassification rule to the List. The rule assigns a
        ///   value to the given range (minimum inclusive, maximum exclusive).
        /// </summary>
        /// <param name="_startValue">
        ///   Start value of the range.
        /// </param>
        /// <param name="_endValue">
        ///   End value of the range.
        /// </param>
        /// <param name="_newValue">
        ///   Assigned value.
        /// </param>
        /// <param name="_color">
        ///   Assigned color. None to pixel color.
        ///   </param>
        public void AddReclassRange(
                  float _startValue
                , float _endValue
                , float _newValue
                , DRAROVEL_Color _color
            )
        {
            reclassRanges.Add( new Internal.DRAROVEL_ReclassificationRange( _startValue, _endValue, _newValue, _color ) );
        }

        /// <summary>
        ///   Adds a reclassification rule to the List. The rule assigns a
        ///   value to the given range (minimum inclusive, maximum exclusive).
        /// </summary>
        /// <param name="_startValue">
        ///   Start value of the range.
        /// </param>
        /// <param name="_endValue">
        ///   End value of the range.
        /// </param>
        /// <param name="_newValue">
        ///   Assigned value.
        /// </param>
        public void AddReclassRange(
                  float _startValue
                , float _endValue
                , float _newValue
        )
        {
            AddReclassRange(
                  _startValue
                , _endValue
                , _newValue
                , DRAROVEL_Color.None
            );
        }

        /// <summary>
        ///   Adds a reclassification rule to the List. The rule assigns a
        ///   value to the given value.
        /// </summary>
        /// <param name="_oldValue">
        ///   Value to reclass.
        /// </param>
        /// <param name="_newValue">
        ///   Assigned value.
        /// </param>
        /// <param name="_color">
        ///   Assigned color. None to pixel color.
        ///   </param>
        public void AddReclassValue(
                  float _oldValue
                , float _newValue
                , DRAROVEL_Color _color
        )
        {
            reclassValues.Add( new Internal.DRAROVEL_ReclassificationValue( _oldValue, _newValue, _color) );
        }

        /// <summary>
        ///   Adds a reclassification rule to the List. The rule assigns a
        ///   value to the given value.
        /// </summary>
        /// <param name="_oldValue">
        ///   Value to reclass.
        /// </param>
        /// <param name="_newValue">
        ///   Assigned value.
        /// </param>
        public void AddReclassValue(
                  float _oldValue
                , float _newValue
        )
        {
            AddReclassValue(
                  _oldValue
                , _newValue
                , DRAROVEL_Color.None
            );
        }

        /// <summary>
        ///   Cleares the rules of reclassification.
        /// </summary>
        public void ClearReclassDefinitions()
        {
            reclassValues.Clear();
            reclassRanges.Clear();
            // Clearing also resets the no-data override, so the destination no-data value applies
            // again until ReclassNoDataValue is set.
            reclassNoDataValue = DEFAULT_RECLASS_NO_DATA_VALUE;
            reclassNoDataOverloaded = false;
        }

        /// <summary>
        ///   Reclassifies the contents of the _source using the reclassification
        ///   definition.
        /// </summary>
        /// <param name="_source">
        ///   Source layer.
        /// </param>
        /// <param name="_extent">
        ///   Expected sector of the source to be reclassified.
        /// </param>
        /// <param name="_destination">
        ///   Resulting layer.
        /// </param>
        /// <param name="_useAltitudeMapZones">
        ///   If True, current rules are cleared and replaced by ranges built
        ///   from the altitude map zones of the source layer.
        /// </param>
        public void Generate(
                DRAROVEL_LayerPixel _source,
                DRAROVEL_Extent _extent,
                DRAROVEL_LayerPixel _destination,
                bool _useAltitudeMapZones = false
            )
        {
            int x, y;
            int rx, ry;
            int cx, cy;
            float value, newValue;
            bool no;
            int i1, i2;
            float minVal, maxVal;
            float nodataSource, nodataDestination;
            DRAROVEL_LayerPixelLock lockSource;
            DRAROVEL_LayerPixelLock lockDest;
            DRAROVEL_Extent expExtent;

            if ( !_source.IsGrid() )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERNOTGRID ),
                                          _source.Name, 0 ) ;
            if ( !_destination.IsGrid() )
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_LAYERNOTGRID ),
                                          _destination.Name, 0 ) ;

            // This replaces any rules added by hand with ranges taken from the source's own
            // altitude zones.
            if ( _useAltitudeMapZones )
            {
                // clear reclassification list
                ClearReclassDefinitions();
                // add rules from AltitudeMapZone definition
                paramSaveToLayer(_source);
            }

            // sort the reclassification definition
            paramsSort();

            // These start at about ±float max. If every pixel is no-data, the destination's
            // Min/MaxHeight are left at these sentinel values.
            minVal = 3.4e+38f;
            maxVal = -3.4e+38f;

            nodataSource = _source.NoDataValue;
            nodataDestination = _destination.NoDataValue;

            // Both layers need a coordinate system, or neither; with exactly one there is no way
            // to map the extent.
            if (_source.CS == null && _destination.CS != null ||
                _source.CS != null && _destination.CS == null    )
            {
                throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_CS_NOTCONVERTIBLE ),
                                          "", 0 );
            }

            if ( _destination.CS != null )
                expExtent = _destination.CS.ExtentFromCS( _source.CS, _extent );
            else
                expExtent = _extent;

            // The source is locked for reading and the destination for writing over the extent
            // converted into its own coordinate system.
            lockSource = _source.LockPixels( _extent, _source.CS, false );
            lockDest = _destination.LockPixels( expExtent, _destination.CS, true );

            busyEventMgr.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_RECLASSIFY ),
                                     lockSource.Bounds.Width * lockSource.Bounds.Height, null );

            try
            {
                // rx and ry carry the last hit between pixels for classifyValue's fast path. cx
                // counts rows and cy counts columns within the locked window. The names look
                // swapped, but the indexing below uses them consistently.
                rx = -1;  // result indexes
                ry = -1;
                cx = -1;
                for ( y = lockSource.Bounds.Top; y <= lockSource.Bounds.Bottom; ++y )
                {
                    ++cx;

                    cy = -1;
                    for ( x = lockSource.Bounds.Left; x <= lockSource.Bounds.Right; ++x )
                    {
                        ++cy;

                        value = lockSource.Grid[y][x];
                        no = false;
                        if ( __Global.GisIsSameValue( value, nodataSource, 0 ) )
                        {
                            // An overridden no-data result counts as real data, so it enters the
                            // min/max range.
                            if ( reclassNoDataOverloaded )
                                newValue = reclassNoDataValue;
                            else
                            {
                                newValue = nodataDestination;
                                // it's no_data so act as no_data value
                                no = true;
                            }
                        } else {

                            // search for the class
                            newValue = classifyValue(value, DRAROVEL_ReclassificationType.Value, ref rx);
                            // Exact value rules take priority. Range rules are tried only when no
                            // value rule matches.
                            if (rx == -1)
                                newValue = classifyValue(value, DRAROVEL_ReclassificationType.Range, ref ry);

                            // A pixel that matches neither kind of rule is either no-data or
                            // passed through unchanged.
                            if ((rx == -1) && (ry == -1))   // no rules are valid
                            {
                                if (UseNoDataForMissingValues)
                                {
                                    newValue = nodataDestination;
                                    no = true;
                                }
                                else
                                {
                                    newValue = value;
                                }
                            }
                        }

                        // save result
                        i1 = lockDest.Bounds.Left + cy;
                        // The destination is written at the same row and column offset from its
                        // locked window's top-left. This assumes the destination window is at
                        // least as large as the source window.
                        i2 = lockDest.Bounds.Top + cx;

                        lockDest.Grid[i2][i1] = newValue;

                        if ( !no )
                        {
                            minVal = LorlaRel.RTL.__Global.Min( minVal, newValue );
                            maxVal = LorlaRel.RTL.__Global.Max( maxVal, newValue );
                        }

                        // A true return cancels the run; the finally block still unlocks both
                        // layers and writes partial statistics and the legend.
                        if ( busyEventMgr.PushEvent() )
                            return;
                    }
                }
            }
            finally
            {
                // The height range covers only the pixels written so far; no-data pixels are left
                // out.
                _destination.MinHeight = minVal;
                _destination.MaxHeight = maxVal;

                _source.UnlockPixels( ref lockSource );
                _destination.UnlockPixels( ref lockDest );

                // redo _destination.Params
                paramSave( _destination ) ;
                busyEventMgr.EndEvent();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        ///   Value assigned to source no-data pixels. Once set, it is used
        ///   instead of the no-data value of the resulting layer.
        /// </summary>
        public float ReclassNoDataValue
        {
            get
            {
                return reclassNoDataValue;
            }
            set
            {
                // Any assignment, even of the current value, turns the override on.
                fset_ReclassNoDataValue( value );
            }
        }

        /// <summary>
        ///   Determine if value not included in reclass rule should be
        ///   substituted by No_Data value or left unchanged.
        /// </summary>
        public bool UseNoDataForMissingValues
        {
            get
            {
                return useNoDataForMissingValues;
            }
            set
            {
                useNoDataForMissingValues = value;
            }
        }
        #endregion

        #region IGIS_BusyEventHandler

        /// <summary>
        ///   Event called by the algorithms.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent
        {
            // Handlers are forwarded to the busy-event manager, which raises progress for
            // Generate.
            add    { updateDef( value ); }
            remove { removeDef( value ); }
        }

        #endregion IGIS_BusyEventHandler
    }
}

namespace Internal
{
   internal class DRAROVEL_ReclassificationMapValue
   {
      private object unique;
      private LorlaRel.RENNORIX.DRAROVEL_Point3D pVal;

      public DRAROVEL_ReclassificationMapValue( object _unique )
      {
         unique = _unique;
      }

      public DRAROVEL_ReclassificationMapValue(
            double _x
          , double _y
          , double _z
          , double _m
      )
      {
          pVal = LorlaRel.RENNORIX.__Global.GisPoint3D(_x, _y, _z, _m);
      }

      public object Unique
      {
         get
         {
              return unique;
         }
         set
         {
              unique = value;
         }
      }

      public LorlaRel.RENNORIX.DRAROVEL_Point3D Point
      {
         get
         {
              return pVal;
         }
         set
         {
              pVal = value;
         }
      }
   }

   /// <summary>
   /// The comparison and data are held in static fields, so building a new comparer replaces them
   /// for every instance. Data and Average return whatever the last constructor call stored.
   /// </summary>
   internal class DRAROVEL_ReclassificationComparer<T>
         : IComparer<T>
   {
      private static System.Comparison<T> comparison_;
      private static double[][] data_;
      private static double[] average_;
      public DRAROVEL_ReclassificationComparer(
              System.Comparison<T> comparison
            , double[][] data
            , double[] average
      )
      {
          comparison_ = comparison;
          data_ = data;
          average_ = average;
      }
      
      public int Compare( T x, T y )
      {
          return comparison_(x,y) ;
      }

      public static double[][] Data
      {
         get
         {
              return data_;
         }
      }

      public static double[] Average
      {
         get
         {
              return average_;
         }
      }
   };
} // end of namespace
