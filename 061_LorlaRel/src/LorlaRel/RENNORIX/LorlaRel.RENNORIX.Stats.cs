namespace LorlaRel.RENNORIX
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Linq;
	using LorlaRel.RTL;
	
	#region DRAROVEL_StatisticsLayerResult
    /// <summary>
    ///   Calculates basic statistical indicators on layer's attributes data.
    /// </summary>
    /// <remarks>
    /// <para>
    ///   Instance on <see cref="DRAROVEL_LayerAbstract"/> level exists always.
    /// </para>
	/// </remarks>
    public class DRAROVEL_StatisticsLayerResult : DRAROVEL_StatisticsResult
    {
        /// <summary>
        /// The layer decides whether Bessel correction applies when it carries a statistics object.
        /// </summary>
        internal DRAROVEL_LayerAbstract oLayer ;

        /// <summary>
        /// The layer's statistics setting overrides the local one whenever both the layer and its
        /// statistics object exist.
        /// </summary>
        internal override bool getUseBesselCorrection() { 
            var lv = oLayer as DRAROVEL_Layer;
            if ( ( lv!=null ) && ( lv.Statistics!=null ) )
                return lv.Statistics.UseBesselCorrection ;
            else
                return base.getUseBesselCorrection() ;
        }

        /// <summary>
        /// When the layer's statistics object exists, the override is ignored and its setting wins.
        /// </summary>
        internal override void setUseBesselCorrection( bool _value ) { 
            var lv = oLayer as DRAROVEL_Layer;
            if ( ( lv!=null ) && ( lv.Statistics!=null ) )
                return ;
			else
                base.setUseBesselCorrection( _value ) ;
        }

        /// <summary>
        /// Create statistics for layer.
        /// </summary>
        /// <remarks>
        /// Instance on DRAROVEL_LayerAbstract level exists always.
        /// </remarks>
        /// <param name="_layer">
        /// layer
        /// </param>
        /// <param name="_dataset_type">
        /// data type of dataset
        /// </param>
        /// <param name="_name">
        /// name of a attribute
        /// </param>
        /// <param name="_functions">
        /// default results
        /// </param>
        /// <param name="_ignore_value">
        /// value to ignore
        /// </param>
        public DRAROVEL_StatisticsLayerResult( DRAROVEL_LayerAbstract        _layer ,
                                      DRAROVEL_FieldType            _dataset_type    ,
                                      string                    _name    ,
                                      DRAROVEL_StatisticalFunctions _functions   ,
                                      object                    _ignore_value
                               )
                          : base(
                              _dataset_type,
                              _name, _functions, _ignore_value
                          )

        {
            oLayer = _layer;
        }

        /// <summary>
        ///   Layer being analyzed
        /// </summary>
        public DRAROVEL_LayerAbstract Layer
        {
            get
            {
                return oLayer ;
            }
        } // Layer

               #region DRAROVEL_StatisticsLayerResultMetaClass

        /// <summary>
        /// MetaClass methods/properties
        /// </summary>
        public new class MetaClass : DRAROVEL_StatisticsResult.MetaClass
        {
            /// <summary> Generate new instance of a class. </summary>
            /// <returns> New instance. </returns>
            public object @new(
                                DRAROVEL_LayerAbstract        _layer ,
                                DRAROVEL_FieldType            _dataset_type    ,
                                string                    _name    ,
                                DRAROVEL_StatisticalFunctions _functions   ,
                                object                    _ignore_value
                              )         
            {
                return new DRAROVEL_StatisticsLayerResult(
                             _layer, _dataset_type, _name, _functions , _ignore_value
                                                 );
            }

            /// <summary>
            ///   Access to MetaClass instance.
            /// </summary>
            public static readonly MetaClass Instance ;

            /// <summary>
            /// MetaClass constructor.
            /// </summary>
            protected internal MetaClass(
                                ) :
                base()
            { }

            static MetaClass()
            {
                Instance = new MetaClass();
            } // MetaClass

            /// <inheritdoc/>
            override public Type ActualType()
            {
                return typeof( DRAROVEL_StatisticsLayerResult );
            }
        }

        /// <inheritdoc/>
        override public DRAROVEL_StatisticsResult.MetaClass GetMetaClass()
        {
            // Returns the shared single instance, so every result of this type reports the same
            // meta object.
            return (DRAROVEL_StatisticsResult.MetaClass)DRAROVEL_StatisticsLayerResult.MetaClass.Instance ;
        }

	    #endregion //DRAROVEL_StatisticsLayerResultMetaClass
	}
    #endregion //DRAROVEL_StatisticsLayerResult

    #region DRAROVEL_StatisticsAbstract

    /// <summary>
    ///   Abstract class for calculation of basic statistical indicators on layer's attribute data.
    /// </summary>
    /// <seealso cref="DRAROVEL_StatisticsFieldResult"/>
    /// <seealso cref="DRAROVEL_StatisticsLayer"/>
    /// <seealso cref="DRAROVEL_StatisticsVector"/>
    public abstract class DRAROVEL_StatisticsAbstract : DRAROVEL_BaseObjectDisposable
    {
        #region Private Methods

        internal LorlaRel.RTL.TList<String> oGlobalAvailableStatisticList;

        internal LorlaRel.RTL.TList<String> oGlobalDefinedStatisticList;

        internal bool bBesselCorrection;

        internal DRAROVEL_BusyEventManager bBusyEvent;

        internal DRAROVEL_LayerAbstract fLayer;

        internal DateTime lAge;

        internal bool bFastStatistics;

        internal DRAROVEL_Extent eExtent;

        internal DRAROVEL_ShapeAbstract fShape;

        internal string sDe9im;

        internal bool bSetAllValues;

        internal DRAROVEL_BusyEvent eBusyEvent;

        internal LorlaRel.RTL.TDictionary<String, DRAROVEL_StatisticsLayerResult> dStatisticResults;


        internal abstract bool MakeCalculation() ;

        internal abstract object GetIgnoreValue() ;

        internal abstract int GetFastStatisticsSize() ;

        internal abstract DRAROVEL_FieldType VerifyField(                        string _name
                                 );

        internal abstract bool CheckField(                        string _name,
                                ref DRAROVEL_FieldType _type
                                 );

        /// <summary>
        ///   Add all the fields.
        /// </summary>
        public abstract void AddAll() ;

        /// <summary>
        ///   Add all the fields.
        /// </summary>
        /// <param name="_functions">
        ///   functions to apply
        /// </param>
        public abstract void AddAll( DRAROVEL_StatisticalFunctions _functions ) ;

/// <summary>
/// Raise a busy event.
/// </summary>
/// <param name="_sender">
/// the event payload (sender)
/// </param>
/// <param name="_e">
/// the event payload (arguments)
/// </param>
internal void DoBusyEvent(object _sender, DRAROVEL_BusyEventArgs _e)
{
    // Adapts the event-args form to the ref-bool form, so a handler that sets abort is seen by the
    // caller.
    var abort = _e.Abort;
    DoBusyEvent(_sender, (int)_e.Pos, (int)_e.EndPos, ref abort);
    _e.Abort = abort;
}


        internal void DoBusyEvent( Object    _sender  ,
                                  int    _pos     ,
                                  int    _end_pos ,
                              ref bool   _abort     )
        {
            // The sender is expected to be a DRAROVEL_BusyEventManager. The innermost level decides
            // the action: position -1 ends the event, 0 starts one with that level's name, size
            // and sender, and any other position pushes progress.
            var mgr = _sender as DRAROVEL_BusyEventManager ;

            var lvl = mgr.Count - 1;

            switch ( mgr.get_Position(lvl) )
            {
                case -1  : bBusyEvent.EndEvent();
                           break;

                case  0  : bBusyEvent.StartEvent( mgr.get_Name(lvl),
                                                 mgr[ lvl ],
                                                 mgr.get_Sender(lvl)
                                               );
                           break;
                default  : bBusyEvent.PushEvent();
                           break;
            }
        } // DoBusyEvent

        /// <summary>
        /// Results are calculated in defined order, and the first one whose Calculate returns true
        /// stops the loop and empties the available list. The loop treats that return value as an
        /// interruption, not as success.
        /// </summary>
        internal bool CalculateLayerStatistics() {
            bool result = false;

            DRAROVEL_StatisticsLayerResult statistic;

            bBusyEvent.StartEvent( __Global._rsrc( __Global.GIS_RS_BUSY_STATISTICS_COMPLETE ),
                                  oGlobalDefinedStatisticList.Count,
                               null
                                 );
            try
            {
                if (oGlobalDefinedStatisticList != null)
                {
                    foreach ( string statisticName in oGlobalDefinedStatisticList)
                    {
                        statistic = dStatisticResults[statisticName];
                        // The progress threshold is turned off on each result, so every step is
                        // reported through the forwarding handler.
                        statistic.XBusyEvent.UseProgressThreshold = false;
                        result = statistic.doComplete();
                        if (result)
                        {
                            oGlobalAvailableStatisticList.Clear();
                            result = true;
                            break;
                        }
                        else
                        {
                            // Only results that finished without interruption are recorded as
                            // available.
                            oGlobalAvailableStatisticList.Add(statisticName);

                        }
                    }
                }
            }
            finally
            {
                bBusyEvent.EndEvent();
            }

            return result;
        } // CalculateLayerStatistics

        /// <summary>
        /// SQL layers are never reported obsolete. Other layers are obsolete when the stored age is
        /// older than the layer's age. The age starts at 1899-12-30, so results that were never
        /// calculated count as obsolete.
        /// </summary>
        internal bool ObsoleteStatistics() {
            if ( fLayer is DRAROVEL_LayerSqlAbstract )
                return false;
            else
                return ( LorlaRel.RTL.__Global.CompareDateTime( lAge, (fLayer as DRAROVEL_Layer).Age ) < 0 ) ;
        }

        /// <summary>
        /// Any defined result that is missing from the available list makes the whole set modified.
        /// Available results are compared one function at a time, calculated against requested.
        /// </summary>
        internal bool ModifiedStatistics() {
            var result = false ;
            DRAROVEL_StatisticsResult statistic;

            if  ( oGlobalDefinedStatisticList != null ) {
                foreach (string sname in oGlobalDefinedStatisticList ) {
                    if ( oGlobalAvailableStatisticList.Contains( sname ) ) {
                        statistic = dStatisticResults[sname];
                        if ( !result)
                            result = ( statistic.Average.Calculated != statistic.Average.Requested ) ||
                            ( statistic.Count.Calculated != statistic.Count.Requested ) ||
                            ( statistic.CountMissings.Calculated != statistic.CountMissings.Requested ) ||
                            ( statistic.Majority.Calculated != statistic.Majority.Requested ) ||
                            ( statistic.Max.Calculated != statistic.Max.Requested ) ||
                            ( statistic.Median.Calculated != statistic.Median.Requested ) ||
                            ( statistic.Min.Calculated != statistic.Min.Requested ) ||
                            ( statistic.Minority.Calculated != statistic.Minority.Requested ) ||
                            ( statistic.Percentile.Calculated != statistic.Percentile.Requested ) ||
                            ( statistic.Range.Calculated != statistic.Range.Requested ) ||
                            ( statistic.Sample.Calculated != statistic.Sample.Requested ) ||
                            ( statistic.StandardDeviation.Calculated != statistic.StandardDeviation.Requested ) ||
                            ( statistic.Sum.Calculated != statistic.Sum.Requested ) ||
                            ( statistic.Unique.Calculated != statistic.Unique.Requested ) ||
                            ( statistic.Variance.Calculated != statistic.Variance.Requested ) ||
                            ( statistic.Variety.Calculated != statistic.Variety.Requested ) ;
                    }
                    else
                        result = true ;
                }
            }

            return result ;
        }

        /// <summary>
        /// Each result's handler is detached before the result is freed, so a freed result never
        /// raises events into this object. The dictionary entries themselves stay in place.
        /// </summary>
        internal void UnregisterEvents()
        {
            if (oGlobalDefinedStatisticList != null)
            
            {
                DRAROVEL_StatisticsLayerResult statistic ;

                foreach (string statisticName in oGlobalDefinedStatisticList)
                {
                    if ( dStatisticResults.TryGetValue(statisticName,out statistic) )
                    {
                        statistic.BusyEvent -= DoBusyEvent;
                        object oObj = statistic;
                        LorlaRel.RTL.__Global.FreeObject(ref oObj);
                        statistic = (DRAROVEL_StatisticsLayerResult)oObj;
                    }
                }
            }
        }// UnRegisterEvents


        /// <summary>
        /// With fast mode off, the limit is set to 16777216 (2 to the power 24) rather than the
        /// subclass sample size.
        /// </summary>
        internal void PrepareStatisticResults()
        {
            var stat = this;

            var dres = dStatisticResults.Values;
            if (dres != null)
            {
                foreach (DRAROVEL_StatisticsLayerResult statistic in dres)
                {
                    if (stat.FastStatistics)
                    {
                        statistic.fListSize = GetFastStatisticsSize();
                    }
                    else
                    {
                        statistic.fListSize = 16777216;
                    }

                }
            }
        } // PrepareStatisticResults

        internal void ResetAvailableStatisticsList()
        {
            if (oGlobalDefinedStatisticList != null)
            {
                
                foreach (string name in oGlobalDefinedStatisticList)
                {
                    oGlobalAvailableStatisticList.Add(name);
                }

            }

        } // ResetAvailableStatisticsList

        /// <summary>
        /// This frees and removes the named result from the dictionary and from both lists. An
        /// unknown name does nothing.
        /// </summary>
        internal void remove(string _name)
        {
            DRAROVEL_StatisticsLayerResult statistic;

            if (dStatisticResults.TryGetValue(_name, out statistic))
            {
                object oObj = statistic;
                LorlaRel.RTL.__Global.FreeObject(ref oObj);
                statistic = (DRAROVEL_StatisticsLayerResult)oObj;
            }
               

            dStatisticResults.Remove(_name);


            oGlobalDefinedStatisticList.Remove(_name);
            oGlobalAvailableStatisticList.Remove(_name);
        } // remove

        /// <summary>
        /// Passes the sampled share, from 0 to 1, on to every result.
        /// </summary>
        internal void RegisterStatistic(                        double _per_cent
                                )
        {
            var values = dStatisticResults.Values;
            if (values != null)
            {
                
                foreach (DRAROVEL_StatisticsLayerResult statistic in values)
                {
                    statistic.setWeight(_per_cent);
                }
            }
        } // RegisterStatistic

        #endregion // Private Methods

        #region Protected Methods

        /// <summary>
        ///   Create an instance.
        /// </summary>
        protected internal DRAROVEL_StatisticsAbstract()
        {
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // Events are removed and results freed before the dictionary itself is freed, so no
            // handler outlives its result.
            var stat = this;
            
            stat.UnregisterEvents();
            object oObj = dStatisticResults;
            LorlaRel.RTL.__Global.FreeObject(ref oObj);
            dStatisticResults = (LorlaRel.RTL.TDictionary<String, DRAROVEL_StatisticsLayerResult>)oObj;

            oObj = oGlobalAvailableStatisticList;
            LorlaRel.RTL.__Global.FreeObject(ref oObj);
            oGlobalAvailableStatisticList = (LorlaRel.RTL.TList<String>)oObj;

            oObj = oGlobalDefinedStatisticList;
            LorlaRel.RTL.__Global.FreeObject(ref oObj);
            oGlobalDefinedStatisticList = (LorlaRel.RTL.TList<String>)oObj;

            oObj = bBusyEvent;
            LorlaRel.RTL.__Global.FreeObject(ref oObj);
            bBusyEvent = (DRAROVEL_BusyEventManager)oObj;
            base.doDestroy();
        } // doDestroy

        /// <summary>
        ///   Create an instance.
        /// </summary>
        protected internal void doCreate( DRAROVEL_LayerAbstract _layer )
        {

            if (_layer == null)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_BADPARAM), "_layer", 0);
            }

            // The start date is used as the "never calculated" age.
            lAge = LorlaRel.RTL.__Global.EncodeDate(1899, 12, 30);
            fLayer = _layer;

            // Fast mode starts on, so a Calculate call with no arguments samples large layers.
            bFastStatistics= true;
            bBesselCorrection = false;

            oGlobalAvailableStatisticList = new LorlaRel.RTL.TList<String>();
            oGlobalDefinedStatisticList = new LorlaRel.RTL.TList<String>();

            bBusyEvent = new DRAROVEL_BusyEventManager(fLayer);
            bSetAllValues = true;
            dStatisticResults = new LorlaRel.RTL.TDictionary<String, DRAROVEL_StatisticsLayerResult>();
      }// doCreate

        #endregion //ProtectedMethods

        #region Public Methods

    /// <summary>
    /// Add a statistic field based on its name.
    /// The <see cref="DRAROVEL_StatisticalFunctions.StandardStatistics"/> set is used.
	/// </summary>
    /// <param name="_name">
    /// name of a field to add,the FQN may be specified in a form
    /// Table_Name.Field_Name
    /// </param>
        public void Add(string _name)
        {
            var stat = this;
            
            stat.Add(_name, DRAROVEL_StatisticalFunctions.StandardStatistics());
        } // Add

    /// <summary>
    /// Add a statistic field based on its name.
    /// </summary>
    /// <param name="_name">
    /// name of a field to add,the FQN may be specified in a form
    /// Table_Name.Field_Name
    /// </param>
    /// <param name="_functions">
    /// list of results to add for a given field
    /// </param>
		public void Add(                    string                  _name      ,
                            DRAROVEL_StatisticalFunctions _functions
                       )
        {
            var stat = this;
            object oObj = stat.GetIgnoreValue();
            stat.Add(_name, _functions, oObj);
        }// Add


    /// <summary>
    /// Add a statistic field based on its name.
    /// </summary>
    /// <param name="_name">
    /// name of a field to add,the FQN may be specified in a form
    /// Table_Name.Field_Name
    /// </param>
    /// <param name="_functions">
    /// list of results to add for a given field
    /// </param>
    /// <param name="_ignore_value">
    /// value that will be treated as an empty value (so it will be ignored)
    /// </param>
		public void Add(                    string                  _name      ,
                            DRAROVEL_StatisticalFunctions _functions ,
                                          object                  _ignore_value
                       )
        {
            object dummy;
            
            DRAROVEL_FieldType type;

            DRAROVEL_StatisticsLayerResult statistic ;

            // Adding a name that already exists merges the new functions into the existing result.
            // Its type and ignore value are kept, and no second handler is attached.
            if( dStatisticResults.ContainsKey(_name ))
            {
                statistic = dStatisticResults[ _name ];
                statistic.addFunctions(_functions);
            }else
            {
                // The field is checked before any state changes, so an unknown field throws and
                // leaves the dictionary and lists as they were.
                type = VerifyField(_name);

                // A null ignore value falls back to the subclass default.
                if ( LorlaRel.RTL.__Global.VarIsNull( _ignore_value ) )
                    dummy = this.GetIgnoreValue();
                else
                    dummy = _ignore_value;
                
                statistic = new DRAROVEL_StatisticsLayerResult( fLayer, 
                                      type, 
                                      _name, 
                                      _functions,
                                      dummy
                                );
                statistic.BusyEvent += DoBusyEvent;
                dStatisticResults.Add(_name ,  statistic);
                oGlobalDefinedStatisticList.Add(_name);
            }
        } // Add

        /// <summary>
        /// Add a statistic field based on its name with a given function which requires parameters
        /// for example <see cref="DRAROVEL_StatisticalFunction.Percentile"/>.
        /// </summary>
        /// <param name="_name">
        /// name of a field to add,the FQN may be specified in a form
        /// Table_Name.Field_Name
        /// </param>
        /// <param name="_function">
        /// required statistical function
        /// </param>
        /// <param name="_params">
        /// required parameters (array of a variant type)
        /// </param>
        /// <param name="_ignore_value">
        /// value that will be treated as an empty value (so it will be ignored)
        /// </param>
        /// <example>
        /// Add('WorldRel',[DRAROVEL_StatisticalFunction.Percentile],[97,113],0);
        /// </example>
				public void Add(                     string                 _name          ,
                             DRAROVEL_StatisticalFunction _function      ,
                               Object[]                _params        ,
                               Object                  _ignore_value
                               )
      {
            // The functions are registered first and the parameters attached afterwards, since Get
            // returns null until Add has created the result. Functions other than Percentile,
            // Sample and Unique leave their parameters unset.
            var stats = new DRAROVEL_StatisticalFunctions(_function);
            Add(_name, stats, _ignore_value);
            var results = Get(_name);
            switch (_function)
            {
                case DRAROVEL_StatisticalFunction.Percentile:
                    results.Percentile.Params = _params;
                    break;
                case DRAROVEL_StatisticalFunction.Sample:
                    results.Sample.Params = _params;
                    break;
                case DRAROVEL_StatisticalFunction.Unique:
                    results.Unique.Params = _params;
                    break;
            }

           
      } // Add

    /// <summary>
    /// Calculate all statistical results.
    /// </summary>
        virtual public void Calculate()
        {
            var stats =this;
            var layer = fLayer as DRAROVEL_Layer;

            // The available list is emptied at the start, so after an early return no result is
            // reported available.
            oGlobalAvailableStatisticList.Clear();

            if (dStatisticResults.Count == 0)
                return;

            // When the call came without a filter, the filter is widened to the whole world with
            // no shape. The flag stays true, so later plain calls also ignore any filter set
            // earlier.
            if (bSetAllValues)
            {
                eExtent = __Global.GisWholeWorld();
                fShape = null;
                sDe9im = "";
                bSetAllValues = true;
            }

            // The extent is cut down to the layer's extent. If the two do not overlap, the method
            // returns without collecting anything and without updating the age.
            if (__Global.GisIsCommonExtent(eExtent, layer.Extent))
                eExtent = __Global.GisCommonExtent(eExtent, layer.Extent);
            else
                return;

            PrepareStatisticResults();


            // Two top-level steps are announced: data collection and the layer-level calculation.
            bBusyEvent.StartEvent(__Global._rsrc(__Global.GIS_RS_BUSY_STATISTICS_CALCULATE), 2, null);
            try
            {

                if ( stats.MakeCalculation( ) ) return ;

                // Age is stamped only when neither stage returns true, that is, when nothing was
                // interrupted.
                if (CalculateLayerStatistics()) return;
                    lAge = LorlaRel.RTL.__Global.Now();
            }
            finally
            {
                bBusyEvent.EndEvent();
            }
        }

    /// <summary>
    /// Calculate all statistical results.
    /// </summary>
    /// <param name="_extent">
    /// calculations full extent, given parameter is used to determine
    /// which elements will be analyzed, if empty whole extent will be used
    /// </param>
    /// <param name="_shape">
    /// optional calculations area
    /// </param>
    /// <param name="_de9im">
    /// DE-9IM relation for analysis extent or shape;
    /// valid only if shape is not null
    /// </param>
    /// <param name="_fast_statistics">
    /// method of determining statistics; if this parameter is true then
    /// statistics are calculated using first part of data; if it's false then
    /// large integer or unique values are calculated using all data; this
    /// mode of calculations is significantly slower especially for Unique
    /// </param>
        virtual public void Calculate(                DRAROVEL_Extent       _extent         ,
                                    DRAROVEL_ShapeAbstract _shape          ,
                                    string             _de9im          ,
                                    bool             _fast_statistics
                              )
        {
            // These filters apply only to the next call. The parameterless overload keeps them
            // because bSetAllValues is false.
            bFastStatistics   = _fast_statistics;
            eExtent           = _extent;
            fShape            = _shape;
            sDe9im            = _de9im;
            
            bSetAllValues     = false;
            Calculate();
        } // Calculate

    /// <summary>
    /// Get statistical results.
    /// </summary>
    /// <param name="_name">
    ///  name of the statistics
    /// </param>
    /// <returns>
    /// An object containing statistical results or null if there
    /// are no statistical results for a given field
    /// </returns>
    public DRAROVEL_StatisticsLayerResult Get( string _name )
        {
            DRAROVEL_StatisticsLayerResult oRes = null ;
            dStatisticResults.TryGetValue ( _name, out oRes );
            return oRes ;
        } // Get

    /// <summary>
    /// Load statistics from a file and populate current object.
    /// </summary>
    /// <returns>
    /// True if success.
    /// </returns>
    /// <remarks>
    /// The file has the same name as a layer, with an extension
    /// ".ttkstats".
    /// </remarks>
    virtual public bool LoadFromFile()
    {
        var stat = this;
        // Existing results and their handlers are cleared before loading.
        stat.Reset();

        var lv = fLayer as DRAROVEL_Layer;
        string path = lv.Path + ".ttkstats";
        bool result = LoadFromFile(path);

        return result;
    } // LoadFromFile

        /// <summary>
        /// Load statistics from a file and populate current object.
        /// </summary>
        /// <param name="_path">
        /// path to a file with statistics
        /// </param>
        /// <returns>
        /// True if success.
        /// </returns>
		virtual public bool LoadFromFile( string _path )
        {
            var stat = this;
            
            stat.Reset() ;

            var result = T_StatisticsIO.ReadTtkStats( _path, fLayer as DRAROVEL_Layer ) ;

            return result ;
        } // LoadFromFile


        /// <summary>
        /// Clear statistic results and reset all results.
        /// </summary>
        public void Reset()
        {
            var stat = this;

            stat.UnregisterEvents();
            dStatisticResults.Clear();
            oGlobalAvailableStatisticList.Clear();
            oGlobalDefinedStatisticList.Clear();
        } // Reset

    /// <summary>
    /// Remove those statistics, all that cannot be calculate (for example because on data change)
    /// </summary>
		public void ResetModified()
		{
			// Results that are not available are freed and removed. Available ones keep their
			// flags, since each branch only sets false on a flag that is already false.
			if ( ! Modified )
				return ;

            DRAROVEL_StatisticsLayerResult statistic ;

			LorlaRel.RTL.TList<String> names_to_remove = new LorlaRel.RTL.TList<string>();
			
			try {
				if (oGlobalDefinedStatisticList != null)
				{
					// Names are collected during the loop and removed from the defined list only
					// afterwards, because removing entries from a list while a foreach runs over
					// it throws.
					foreach (string sname in oGlobalDefinedStatisticList)
						if ( dStatisticResults.TryGetValue(sname ,out statistic))
					        if ( oGlobalAvailableStatisticList.Contains( sname ) ) {
								if ( ( !statistic.Average.Calculated ) && ( statistic.Average.Requested == true ) )
					    	        statistic.Average.calculated = false ;
								if ( ( !statistic.Count.Calculated ) && ( statistic.Count.Requested == true ) )
					    	        statistic.Count.calculated = false ;
								if ( ( !statistic.CountMissings.Calculated ) && ( statistic.CountMissings.Requested == true ) )
					    	        statistic.CountMissings.calculated = false ;
								if ( ( !statistic.Majority.Calculated ) && ( statistic.Majority.Requested == true ) )
					    	        statistic.Majority.calculated = false ;
								if ( ( !statistic.Max.Calculated ) && ( statistic.Max.Requested == true ) )
					    	        statistic.Max.calculated = false ;
								if ( ( !statistic.Median.Calculated ) && ( statistic.Median.Requested == true ) )
					    	        statistic.Median.calculated = false ;
								if ( ( !statistic.Min.Calculated ) && ( statistic.Min.Requested == true ) )
					    	        statistic.Min.calculated = false ;
								if ( ( !statistic.Minority.Calculated ) && ( statistic.Minority.Requested == true ) )
					    	        statistic.Minority.calculated = false ;
								if ( ( !statistic.Percentile.Calculated ) && ( statistic.Percentile.Requested == true ) )
					    	        statistic.Percentile.calculated = false ;
								if ( ( !statistic.Range.Calculated ) && ( statistic.Range.Requested == true ) )
					    	        statistic.Range.calculated = false ;
								if ( ( !statistic.Sample.Calculated ) && ( statistic.Sample.Requested == true ) )
					    	        statistic.Sample.calculated = false ;
								if ( ( !statistic.StandardDeviation.Calculated ) && ( statistic.StandardDeviation.Requested == true ) )
					    	        statistic.StandardDeviation.calculated = false ;
								if ( ( !statistic.Sum.Calculated ) && ( statistic.Sum.Requested == true ) )
					    	        statistic.Sum.calculated = false ;
								if ( ( !statistic.Unique.Calculated ) && ( statistic.Unique.Requested == true ) )
					    	        statistic.Unique.calculated = false ;
								if ( ( !statistic.Variance.Calculated ) && ( statistic.Variance.Requested == true ) )
					    	        statistic.Variance.calculated = false ;
								if ( ( !statistic.Variety.Calculated ) && ( statistic.Variety.Requested == true ) )
					    	        statistic.Variety.calculated = false ;
					        }
							else {
								object oObj = statistic;
								LorlaRel.RTL.__Global.FreeObject(ref oObj);
								statistic = (DRAROVEL_StatisticsLayerResult)oObj;
								dStatisticResults.Remove( sname ) ;

								names_to_remove.Add( sname );
							}
				}

				if ( names_to_remove!=null ) {
				
					foreach ( string l_name in names_to_remove )
						oGlobalDefinedStatisticList.Remove( l_name ) ;
				}
	   	   	} finally {
                object oObj = names_to_remove;
                LorlaRel.RTL.__Global.FreeObject(ref oObj);
                names_to_remove = (LorlaRel.RTL.TList<string>)oObj;
            }
			return ;
		} // ResetModified

        /// <summary>
        /// Save the current object to a file.
        /// </summary>
        /// <remarks>
        /// The file has the same name as a layer, with an extension
        /// ".ttkstats".
        /// </remarks>
    public void SaveToFile()
    {
        DRAROVEL_StatisticsAbstract stat=this ;
        var lv = fLayer as DRAROVEL_Layer;
        string path = (fLayer as DRAROVEL_Layer).Path+".ttkstats";
        stat.SaveToFile(path);
    } // SaveToFile


        /// <summary>
        /// Save the current object to a file.
        /// </summary>
        /// <param name="_path">
        /// a new path
        /// </param>
	   public void SaveToFile (string _path)
        {
            // Server paths are skipped silently with no file written.
            if (__Global.IsServerPath( _path ))
                return ;

            T_StatisticsIO.SaveTtkStats( _path, fLayer as DRAROVEL_Layer ) ;
    } // SaveToFile


        #endregion // PublicMethods

        #region Public Properties

        /// <summary>
        ///   Date-time representation of statistics.
        /// </summary>
        public DateTime Age{
            get {  return lAge;}
        }

        /// <summary>
        ///   Available results list.
        /// </summary>
        public LorlaRel.RTL.TList<String> AvailableResults{
            get { return oGlobalAvailableStatisticList;}
        }

        /// <summary>
        ///   List of defined results.
        /// </summary>
        /// <remarks>
        ///   DefinedResults could be note be equal to AvailableResults
        ///   because some of statistics could not be calculated
        /// </remarks>
        public LorlaRel.RTL.TList<String> DefinedResults{
            get { return oGlobalDefinedStatisticList;}
        }

        /// <summary>
        ///   Method of determining parameters.
        /// </summary>
        /// <remarks>
        /// If this parameter is true, then
        /// statistics are calculated using first part of data; if it's false;
        /// then large integer or unique values are calculated using all data;
        /// this mode of calculations is significantly slower especially
        /// for unique values.
        /// </remarks>
        public bool FastStatistics{
            get { return bFastStatistics;}
        }

        /// <summary>
        /// Calculate with Bessel correction for Variance and Standard Deviation calculation.
        /// <remarks>
        /// <para>
        /// Default: False.
        /// Ignored if DateTime or OLE type.
        /// </para>
        /// <para>
        /// One should consider reading this article for more comprehensive background on the issue:
        ///  - basic math: https://en.wikipedia.org/wiki/Bessel%27s_correction
        ///  - typical discussion on the subject: https://stats.stackexchange.com/q/3931
        ///  - closer look to the exact math covering bias: https://stats.stackexchange.com/a/110314/98244
        /// </para>
        /// </remarks>
        /// </summary>
        public bool UseBesselCorrection {
            get { return bBesselCorrection;} 
            set { bBesselCorrection = value;}
        }

        /// <summary>
        /// Check if statistics contains modified results.
        /// </summary>
        /// <remarks>
        /// Modified results are available if the layer has been modified, so
        /// previous results cannot calculate all required results.
        /// </remarks>
        public bool Modified{
            get {
                var stat = this;
                return stat.ModifiedStatistics();
            }
        }

        /// <summary>
        /// Check if statistics are obsolete.
        /// </summary>
        /// <remarks>
        /// Obsolete statistics are statistics that are outdated. That is, there is
        /// some newer versions of layer that requires recalculation of some statistics.
        /// Obsolete statistics may be for example loaded from file.
        /// </remarks>
        public bool Obsolete{
            get {
                var stat = this;
                return stat.ObsoleteStatistics();
            }
        }

        #endregion // PublicProperties
    } // DRAROVEL_StatisticsAbstract
    #endregion //DRAROVEL_StatisticsAbstract

    #region DRAROVEL_StatisticsLayer

    /// <summary>
    ///   Calculates basic statistical indicators on layer's attributes data.
    /// </summary>
    public abstract class DRAROVEL_StatisticsLayer : DRAROVEL_StatisticsAbstract
    {
        internal void AddBusyEvent( DRAROVEL_BusyEvent _value )
        {
            bBusyEvent.BusyEvent += _value;
        }

        internal void RemoveBusyEvent( DRAROVEL_BusyEvent _value )
        {
            bBusyEvent.BusyEvent -= _value;
        }

        #region Lifecycle

        /// <summary>
        ///   Generate aggregated attribute statistics for a layer.
        /// </summary>
        /// <param name="_layer">
        /// source layer
        /// </param>
        public DRAROVEL_StatisticsLayer( DRAROVEL_LayerAbstract       _layer)
       {
           doCreate(_layer) ;
       }

        #endregion //Lifecycle
        /// <summary>
        ///   Layer being analysed.
        /// </summary>
        public DRAROVEL_LayerAbstract Layer
        {
            get { 
                return fLayer;
            }
        }

        /// <inheritdoc/>
        public event DRAROVEL_BusyEvent BusyEvent

        {
            add {
                var stat = this;
                stat.AddBusyEvent(value);
            }
            remove {
                var stat = this;
                stat.RemoveBusyEvent(value);
            }
        }

        #region DRAROVEL_StatisticsLayerMetaClass

        /// <summary>
        /// MetaClass methods/properties
        /// </summary>
        public class MetaClass
        {
            /// <summary> Generate new instance of a class. </summary>
            /// <returns> New instance. </returns>
            virtual public object @new(
                                DRAROVEL_LayerAbstract _layer
                                )         
            {
                throw new System.Exception( "abstract method" );
            }

            /// <summary>
            ///   Access to MetaClass instance.
            /// </summary>
            public static readonly MetaClass Instance ;

            /// <summary>
            /// MetaClass constructor.
            /// </summary>
            protected internal MetaClass(
                                ) : 
                base()                             
            { }

            static MetaClass() 
            {
                Instance = new MetaClass();
            } // MetaClass

            /// <inheritdoc/>
            virtual public Type ActualType()
            {
                return typeof( DRAROVEL_StatisticsLayer );
            }

            /// <summary>
            /// Allow implicit conversion.
            /// </summary>
            /// <param name="aInst">Meta object.</param>
            /// <returns>Meta object.</returns>
            public static implicit operator Type( MetaClass aInst )
            {
                return aInst.ActualType();
            }
        }

        /// <inheritdoc/>
        virtual public MetaClass GetMetaClass()
        {
            // The base meta object cannot create instances, and its @new throws; subclasses supply
            // their own.
            return DRAROVEL_StatisticsLayer.MetaClass.Instance ;
        }
        
            

	    #endregion //StatisticsLayerMetaClass
	}
    #endregion //DRAROVEL_StatisticsLayer

    #region DRAROVEL_StatisticsVector

    /// <summary>
    ///   Calculates basic statistical indicators on vector layer's attributes data.
    ///   Do not use this class directly. Use instance from DRAROVEL_LayerVector.StatisticsNET instead.
    ///   For backward compatibility: use GetStatistics global method.
    /// </summary>
    public class DRAROVEL_StatisticsVector : DRAROVEL_StatisticsLayer
    {

        /// <summary>
        /// These two constants set the sampling threshold and the sample size. A layer with at most
        /// 10000 uids is always read in full.
        /// </summary>
        internal const bool sc4_QuickCalculatingStatistics = false;
        internal const int sc_QuickLimitTo = 10000;

        internal string sWhereClause;
        internal bool bUseSelected=false ;

    #region Private Methods
        internal override bool MakeCalculation()
        {
            var stats = this;
            bool result = false;

            DRAROVEL_LayerVector layer;

            int step;
            bool quick;
            double percent;

            int i;
            int pos;

            object test_data;

            DRAROVEL_RandomSampleGenerator num1gen;

            DRAROVEL_Shape shp;

            DRAROVEL_LayerVectorEnumerator enm_;

            // Returns false without touching any result when the last uid is zero, so an empty
            // layer yields no collected data and Calculate goes on to CalculateLayerStatistics.
            layer = this.Layer as DRAROVEL_LayerVector;
            var last_uid = (int)layer.GetLastUid();
            if ( last_uid == 0 )
                return false ;

            // Sampling is used only when fast mode is on and the layer has more than
            // sc_QuickLimitTo uids. For example 50000 uids gives step 10000 and percent 0.2; 8000
            // uids gives step 8000 and percent 1.0.
            if ( this.FastStatistics && ( last_uid > sc_QuickLimitTo ) )
            {
                step  = sc_QuickLimitTo;
                percent = 1.0*step/last_uid;
                quick = true ;
            }
            else
            {
                step     = last_uid;
                percent     = 1.0;
                quick   = false ;
                // A layer too small to sample turns fast mode off, so the FastStatistics property
                // then reports that all data was used.
                bFastStatistics = false ;
            }

            // Each result is told the share of data it will see before any value is submitted, so
            // it can scale its figures to the sample size.
            this.RegisterStatistic( percent );

            DRAROVEL_StatisticsResult statistic = null ;

            // The enumerator applies the extent, where clause, shape and DE-9IM filters together,
            // so sampling picks only among features that pass them.
            enm_ = layer.Loop(eExtent, sWhereClause, (fShape as DRAROVEL_Shape), sDe9im).GetEnumerator();

            bBusyEvent.StartEvent( __Global._rsrc(__Global.GIS_RS_BUSY_STATISTICS_COLLECT), step, null ) ;

            var stat_pos = new LorlaRel.RTL.TDictionary<String, Int32>();

            // The generator chooses step positions out of last_uid; with fast mode off step equals
            // last_uid, and its numbers are consulted only in quick mode.
            num1gen = new DRAROVEL_RandomSampleGenerator(step, last_uid, false);

            try
            {
                #region DRAROVEL_StatisticsMethodsMakeCalculationSetList

                // If the generator cannot start, the method returns false before any field is
                // bound or any value collected.
                if (quick)
                {
                    if (!num1gen.InitGenerator())
                        return false;
                }

                // collect statistics positions
                if (dStatisticResults != null)
                {
                    // Field positions are bound once before the loop, so each feature reads its
                    // values by index and not by name lookup.
                    foreach (var p in dStatisticResults)
                        stat_pos.Add(p.Key, enm_.BindField(p.Key));
                }
                #endregion // DRAROVEL_StatisticsMethodsMakeCalculationSetList

                // i counts enumerated features from zero, and sampling is matched against this
                // count and not against the feature uid.
                i=-1;
                while ( enm_.MoveNext() ) {
                    i++ ;
                    // A true result from PushEvent means the user aborted; the last result that
                    // got data is submitted and the method returns true, which makes Calculate
                    // stop before the layer-level pass and before the age is stamped.
                    if ( bBusyEvent.PushEvent() ) {
                        result = true ;
                        if ( statistic!=null )
                            statistic.Complete() ;

                        return result ;
                    }

                    // In quick mode only the feature whose position equals the generator's next
                    // number is used; every other feature is skipped.
                    if (quick && i != num1gen.GetNextNumber())
                        continue;

                    shp = enm_.GetCurrent() as DRAROVEL_Shape;

                    // The selection filter runs after sampling, so in quick mode a skipped
                    // unselected feature still uses up a sample slot.
                    if ( bUseSelected && !shp.IsSelected )
                        continue ;

                    #region DRAROVEL_StatisticsMethodsMakeCalculationGetList

                    if (dStatisticResults != null)
                    {
                        foreach (var p in dStatisticResults)
                        {
                            pos = stat_pos[ p.Key ] ;
                            test_data = enm_.GetField( pos ) ;
                            statistic = p.Value as DRAROVEL_StatisticsResult;
                            statistic.Update(test_data);
                        }
                    }
                    #endregion // DRAROVEL_StatisticsMethodsMakeCalculationGetList

                    // The generator is set up again after each used feature; if that fails,
                    // collection ends early and the results keep what they have so far.
                    if ( quick && !num1gen.InitGenerator() )
                        break ;
                } // while enm_.moveNext
            }
            finally
            {
                // The generator, the enumerator and the position map are freed, and the busy level
                // is closed, even when collection ends by return or exception.
                object oObj = num1gen;
                LorlaRel.RTL.__Global.FreeObject(ref oObj);
                num1gen = (DRAROVEL_RandomSampleGenerator)oObj;
                oObj = enm_;
                LorlaRel.RTL.__Global.FreeObject(ref oObj);
                enm_ = (DRAROVEL_LayerVectorEnumerator)oObj;

                oObj = stat_pos;
                LorlaRel.RTL.__Global.FreeObject(ref oObj);
                stat_pos = (LorlaRel.RTL.TDictionary<String, Int32>)oObj;
                bBusyEvent.EndEvent();
            }
            return result;
        }
        /// <summary>
        /// The vector default ignore value is a null variant.
        /// </summary>
        internal override object GetIgnoreValue()
        {
            object res = LorlaRel.RTL.__Global.NullVar();
            return res;
        }

        internal override int GetFastStatisticsSize()
        {
            
            int result = sc_QuickLimitTo;
            return result;
        }

        internal override DRAROVEL_FieldType VerifyField(                        string _name
                               )
        {
            DRAROVEL_FieldType res = default(DRAROVEL_FieldType);

            if (!CheckField(_name, ref res))
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_FIELDNOEXIST), _name, 0);

            return res;
        }
        /// <summary>
        /// Used when a field is not found on the layer. The join table's columns are matched
        /// against the name without case, after the virtual join part is removed. Returns false
        /// when there is no join or no matching column.
        /// </summary>
        internal static bool JoinFieldCheckForMissingMetadata(ref VF v, ref DRAROVEL_FieldType _type)
        {
            // Read field from the join

            bool Result;
            bool joined;
            string name;
            System.Data.DataTable dt;
            int i;

            // removing virtual part of name
            name = __Global.FromJoinFieldName(v._name);

            joined = false;
            Result = false;
            // The joined flag is always false here, so the join table is searched whenever one
            // exists.
            if (!joined && v.lv.JoinNET != null)
            {
                joined = true;
                dt = (System.Data.DataTable)v.lv.JoinNET;
                int stop = dt.Columns.Count - 1;
                for (i = 0; i <= stop; i++)
                {
                    if (LorlaRel.RTL.__Global.CompareText(dt.Columns[i].ColumnName, name) == 0) {
                        Result = __Global.JoinFieldType(dt.Columns[i].DataType, ref _type);
                        break;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns true with _type set from the layer's own field first. Otherwise it falls back to
        /// the join table, and an unmatched name returns false.
        /// </summary>
        internal override bool CheckField(                        string _name
                                 , ref DRAROVEL_FieldType _type
                                 )
        {
            VF v;
            int index;
            bool Result;

            v = default(VF);

            v._name = _name;
            bool dummy = true;
            v.lv = this.fLayer as DRAROVEL_LayerVector;
            index = v.lv.FindField(v._name);
            if (index >= 0)
                _type = v.lv.FieldInfo(index).FieldType;
            else
                if (!JoinFieldCheckForMissingMetadata(ref v, ref _type)) dummy = false;
            Result = dummy;
            return Result;
        }
    #endregion // Private Methods

   #region Constructors

    /// <summary>
    /// Generate aggreated attribute statistics for a vector layer.
    /// </summary>
    /// <param name="_layer">source vector layer</param>
        public DRAROVEL_StatisticsVector( DRAROVEL_LayerAbstract       _layer )
            : base(_layer)
    {
        // Non-vector layers are rejected after the base constructor has already run.
        if (!(_layer is DRAROVEL_LayerVector))
            throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYERBADFORMAT), (_layer as DRAROVEL_Layer).Name, 0);


        sWhereClause = "";
        bUseSelected = false;
    } // Create
    #endregion //Constructors

    #region Public Methods

    /// <summary>
    ///   Add all the fields.
    /// </summary>
    override public void AddAll()
    {
        var stat = this;
        
        stat.AddAllFields();
    } // AddAll

    /// <summary>
    ///   Add all the fields.
    /// </summary>
    /// <param name="_functions">
    ///   functions to apply
    /// </param>
    override public void AddAll(               DRAROVEL_StatisticalFunctions
                                      _functions
                               )
    {
        var stat = this;
        
        stat.AddAllFields( _functions );
    } // AddAll

        /// <summary>
        ///   Add all the fields.
        /// </summary>
        public void AddAllFields()
        {
            var stat = this;
            
            stat.AddAllFields(DRAROVEL_StatisticalFunctions.StandardStatistics());
        }// AddAllFields

        /// <summary>
        ///   Add all the fields with given functions.
        /// </summary>
        /// <param name="_functions">
        /// list of functions to be applied to all fields
        /// </param>
		public void AddAllFields(                          DRAROVEL_StatisticalFunctions
                                        _functions
                                )
        {
            var stat = this;
            // Any earlier results are cleared, so the result set holds exactly the layer's current
            // fields.
            stat.Reset();

            int i;
            var layer = fLayer as DRAROVEL_LayerVector;
            DRAROVEL_FieldInfo fieldInfo;
            int stop0 = layer.Fields.Count - 1;
            for (i = 0; i <= stop0; i++)
            {
                fieldInfo = layer.Fields[i];
                // Fields are keyed by NewName, which is the name that BindField and later Get
                // calls must use.
                stat.Add(fieldInfo.NewName, _functions);
            }
        }// AddAllFields

    /// <summary>
    /// Calculate all statistical results using filters.
    /// </summary>
    /// <param name="_extent">
    /// calculations analysis extent
    /// </param>
    /// <param name="_shape">
    /// optional calculations area
    /// </param>
    /// <param name="_de9im">
    /// DE-9IM relation for analysis extent or shape;
    /// valid only if shape is not null
    /// </param>
    /// <param name="_fast_statistics">
    /// method of determining statistics
    /// </param>
    /// <param name="_query">
    /// additional SQL query to limit available shapes
    /// </param>
    /// <param name="_use_selected">
    /// if true only selected shapes will be taken into calculation
    /// </param>
		public virtual void Calculate(                DRAROVEL_Extent       _extent         ,
                                    DRAROVEL_ShapeAbstract _shape          ,
                                        string             _de9im          ,
                                        bool               _fast_statistics,
                                        string             _query          ,
                                        bool               _use_selected
                              )
        {
            // The query and selection filters are stored on the object and stay in force for later
            // calls that leave them out.
            sWhereClause        = _query;
            bUseSelected        = _use_selected;
            base.Calculate( _extent, _shape, _de9im, _fast_statistics);
        } // Calculate


        /// <inheritdoc/>
        override public DRAROVEL_StatisticsLayer.MetaClass GetMetaClass()
        {
            return (DRAROVEL_StatisticsLayer.MetaClass)DRAROVEL_StatisticsVector.MetaClass.Instance ;
        }

	    #endregion //Public Methods

    #region DRAROVEL_StatisticsVectorMetaClass

    /// <summary>
    /// MetaClass methods/properties
    /// </summary>
    public new class MetaClass : DRAROVEL_StatisticsLayer.MetaClass
    {
            /// <summary> Generate new instance of a class. </summary>
            /// <returns> New instance. </returns>
            public override object @new(
                                DRAROVEL_LayerAbstract _layer
                                )         
            {
                return new DRAROVEL_StatisticsVector(
                             _layer
                                                 );
            }

        /// <summary>
        ///   Access to MetaClass instance.
        /// </summary>
        public static new readonly MetaClass Instance ;

        /// <summary>
        /// MetaClass constructor.
        /// </summary>
        protected internal MetaClass(
                            ) : 
            base()                             
        { }

        static MetaClass() 
        {
            Instance = new MetaClass();
        } // MetaClass

        /// <inheritdoc/>
        override public Type ActualType()
        {
            return typeof( DRAROVEL_StatisticsVector );
        }
    }
	#endregion //DRAROVEL_StatisticsVectorMetaClass


    /// <summary>
    /// Holds the field name and layer passed into the join-table lookup.
    /// </summary>
    internal struct VF
        {
            public  String           _name   ; // field name
            public DRAROVEL_LayerVector lv ; // DRAROVEL_LayerVector
            
        } // VF

    } // DRAROVEL_StatisticsVector
#endregion //DRAROVEL_StatisticsVector
}
