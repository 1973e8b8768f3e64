namespace LorlaRel.RENNORIX
{
    using System;
    using global::Internal;
    using LorlaRel.RTL;

    /// <summary>
    ///   Class for a hydrologic analysis such as watershed delineation.
    /// </summary>
    public class DRAROVEL_Hydrology : DRAROVEL_BaseObjectDisposable
    {
        #region Private

        /// <summary>
        ///   Default value of the slope application when filling sinks.
        /// </summary>
        internal const bool DEFAULT_APPLY_SLOPE = true;

        /// <summary>
        ///   Default value of the flat area resolving in flow direction.
        /// </summary>
        internal const bool DEFAULT_RESOLVE_FLAT = false;

        /// <summary>
        ///   Default basin threshold.
        /// </summary>
        internal const int DEFAULT_BASIN_THRESHOLD = 0;

        /// <summary>
        ///   Default stream order method.
        /// </summary>
        internal const DRAROVEL_HydrologyStreamOrderMethod DEFAULT_STREAM_ORDER_METHOD =
          DRAROVEL_HydrologyStreamOrderMethod.Strahler;

        /// <summary>
        ///   Default stream order threshold.
        /// </summary>
        internal const int DEFAULT_STREAM_ORDER_THRESHOLD = -1;

        /// <summary>
        ///   Default polyline simplification threshold.
        /// </summary>
        internal const int DEFAULT_POLYLINE_THRESHOLD = 0;

        /// <summary>
        ///   Default order field name.
        /// </summary>
        internal const string DEFAULT_ORDER_FIELD = "";

        /// <summary>
        ///   Busy event manager.
        /// </summary>
        internal DRAROVEL_BusyEventManager busyEventManager;

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field is copied to a local and written back;
            // after this the field holds whatever FreeObject left in the reference.
            object manager = busyEventManager;
            LorlaRel.RTL.__Global.FreeObject( ref manager );
            busyEventManager = (DRAROVEL_BusyEventManager)manager;
            base.doDestroy();
        }

        #endregion

        #region Internal

        /// <summary>
        ///   Add a new event handler.
        /// </summary>
        /// <param name="_value">DRAROVEL_BusyEvent type implementation.</param>
        internal void addBusyEvent( DRAROVEL_BusyEvent _value )
        {
            // Handlers are kept by the manager, not by this class, so every worker that is handed
            // the same manager reports to the same subscribers.
            busyEventManager.BusyEvent += _value;
        }

        /// <summary>
        ///   Remove an existing event handler.
        /// </summary>
        /// <param name="_value">DRAROVEL_BusyEvent type implementation.</param>
        internal void removeBusyEvent( DRAROVEL_BusyEvent _value )
        {
            busyEventManager.BusyEvent -= _value;
        }

        #endregion

        #region Constructor and Destructor

        /// <summary>
        ///   Class constructor.
        /// </summary>
        public DRAROVEL_Hydrology(
        )
            : base()
        {
            // One manager per instance; every public operation passes this same manager to its
            // worker, so BusyEvent subscribers see progress from all of them.
            busyEventManager = new DRAROVEL_BusyEventManager( this );
        }

        #endregion

        #region Public

        /// <summary>
        ///   Identifies the watersheds of different order for a given flow
        ///   direction grid.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_basins">
        ///   resulting basins grid
        /// </param>
        /// <param name="_threshold">
        ///   accumulation threshold to generate subwatersheds
        /// </param>
        public void Basin(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _basins,
          int _threshold = 0
          )
        {
            // A new worker is created for each call and freed in the finally block, so no state
            // carries over between calls, even when the worker throws.
            var basin = new TZB();
            try
            {
                // The busy manager is assigned before the run so that progress is reported from
                // the very start.
                basin.FBusyManager = busyEventManager;
                // The threshold is set before HwV runs; it has no effect if set afterwards.
                basin.Threshold = _threshold;

                basin.HwV( _flowDir, _extent, _basins );
            }
            finally
            {
                // FreeObject needs a ref object, hence the local copy of the worker.
                object obj = basin;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Performs the filling of sinks in a given DEM layer to produce
        ///   continuous flow directions and accumulations.
        /// </summary>
        /// <param name="_dem">
        ///   DEM grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_hydroDem">
        ///   resulting DEM
        /// </param>
        /// <param name="_applySlope">
        ///   if true then the each cell of _hydroDem will
        ///   be at least one unit higher than the highest adjacent cell.
        ///   This is the classic approach to filling sinks. If false, then
        ///   the processing will try to avoid excess “filling” and limit it
        ///   to the areas close to sinks. Value false is suitable for calculating
        ///   the flow direction (slower processing).
        /// </param>
        public void Fill(
          DRAROVEL_LayerPixel _dem,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _hydroDem,
          bool _applySlope = true
          )
        {
            // Same pattern as Basin: one worker per call, always freed in finally.
            var fill = new CZO();
            try
            {
                fill.FBusyManager = busyEventManager;
                // ApplySlope must be set before ehZ; see the _applySlope parameter for what each
                // value means.
                fill.ApplySlope = _applySlope;

                fill.ehZ( _dem, _extent, _hydroDem );
            }
            finally
            {
                object obj = fill;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Calculates the flow accumulation of each cell. The cell value
        ///   will contain a weight (the default weight is 1), which is the
        ///   sum of cell values from all up-stream. The stream accumulation
        ///   uses the flow direction values.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_flowAcc">
        ///   resulting accumulation grid
        /// </param>
        public void FlowAccumulation(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _flowAcc
          )
        {
            // A worker used only for this call and freed in finally.
            var accumulation = new HydrologyFlowAccumulation();
            try
            {
                accumulation.FBusyManager = busyEventManager;

                accumulation.FlowAccumulation( _flowDir, _extent, _flowAcc );
            }
            finally
            {
                object obj = accumulation;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Calculates the flow direction for each cell.
        /// </summary>
        /// <param name="_dem">
        ///   DEM grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_flowDir">
        ///   resulting flow direction grid
        /// </param>
        /// <param name="_resolveFlat">
        ///    if true, function will also process the inner flat areas
        ///    (the algorithm of Garbrecht and Martz).
        ///    Time-consuming and rarely needed method; if false only the edge
        ///    of the flat area will be resolved in order to avoid outflow
        /// </param>
        public void FlowDirection(
          DRAROVEL_LayerPixel _dem,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _flowDir,
          bool _resolveFlat = false
          )
        {
            // A worker used only for this call and freed in finally.
            var direction = new LZ4();
            try
            {
                direction.FBusyManager = busyEventManager;
                // ResolveFlat must be set before QhK is called.
                direction.ResolveFlat = _resolveFlat;

                direction.QhK( _dem, _extent, _flowDir );
            }
            finally
            {
                object obj = direction;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Resolves the flat areas of a DEM (elevation) layer.
        /// </summary>
        /// <param name="_dem">
        ///   DEM grid layer
        /// </param>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_alteredDem">
        ///   resulting DEM
        /// </param>
        public void ResolveFlat(
          DRAROVEL_LayerPixel _dem,
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _alteredDem
          )
        {
            // A worker used only for this call; the DEM and the flow direction grid are both
            // passed in.
            var resolve = new HydrologyResolveFlat();
            try
            {
                resolve.FBusyManager = busyEventManager;

                resolve.ResolveFlat( _dem, _flowDir, _extent, _alteredDem );
            }
            finally
            {
                object obj = resolve;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Identifies the sinks of a given DEM layer.
        /// </summary>
        /// <param name="_dem">
        ///   DEM grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_sinks">
        ///   resulting sinks grid
        /// </param>
        public void Sink(
          DRAROVEL_LayerPixel _dem,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _sinks
          )
        {
            // A worker used only for this call and freed in finally.
            var sink = new HydrologySink();
            try
            {
                sink.FBusyManager = busyEventManager;

                sink.Sink( _dem, _extent, _sinks );
            }
            finally
            {
                object obj = sink;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Classifies river networks by the algorithm of Strahler or
        ///   Shreve.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_flowAcc">
        ///   flow accumulation grid layer
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_streams">
        ///   river network to create
        /// </param>
        /// <param name="_method">
        ///   rank method: Strahler or Shreve
        /// </param>
        /// <param name="_threshold">
        ///   accumulation threshold to generate network join cells. Default value -1
        ///   means value is calculated as maximum of accumulation value devided by 100.
        /// </param>
        public void StreamOrder(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_LayerPixel _flowAcc,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _streams,
          DRAROVEL_HydrologyStreamOrderMethod _method = DRAROVEL_HydrologyStreamOrderMethod.Strahler,
          int _threshold = -1
          )
        {
            int threshold;

            // A worker used only for this call and freed in finally.
            var order = new LFJ();
            try
            {
                order.FBusyManager = busyEventManager;

                order.Method = _method;
                // Only -1 triggers the automatic threshold; any other value, including 0 or other
                // negatives, is passed through unchanged.
                if ( _threshold == -1 )
                    threshold = (int)( LorlaRel.RTL.__Global.RoundS( _flowAcc.MaxHeight / 100f ) );
                else
                    threshold = _threshold;
                // Example: with MaxHeight 12345 the automatic threshold is RoundS(123.45) = 123.
                order.Threshold = threshold;

                // The threshold and method must be set before ywR runs.
                order.BDZ( _flowDir, _flowAcc, _extent, _streams );
            }
            finally
            {
                object obj = order;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Convert river network generated by StreamOrder function to the
        ///   polyline layer.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_streamsPix">
        ///   river network generated by StreamOrder function
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_streamsVec">
        ///   resulting polyline layer
        /// </param>
        /// <param name="_orderField">
        ///   order field name
        /// </param>
        /// <param name="_threshold">
        ///   distance in sumplified polyline less then threshold will be removed. Default value 0
        ///   means not to remove any vertex.
        /// </param>
        public void StreamToPolyline(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_LayerPixel _streamsPix,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerVector _streamsVec,
          String _orderField = "",
          int _threshold = 0
          )
        {
            // A worker used only for this call and freed in finally.
            var stream = new HydrologyStreams();
            try
            {
                stream.FBusyManager = busyEventManager;

                // 0 (the default) keeps every vertex.
                stream.Threshold = _threshold;

                stream.Generate( _flowDir, _streamsPix, _extent, _streamsVec, _orderField );
            }
            finally
            {
                object obj = stream;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Determines the entire watershed upstream of the specified
        ///   outlet.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_outlets">
        ///   vector layer representing the point or points where the
        ///   watershed(s) will be delineated.
        /// </param>
        /// <param name="_field">
        ///   the name of the field of integer type with outlet identification numbers
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_watershed">
        ///   resulting grid layer
        /// </param>
        public void Watershed(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_LayerVector _outlets,
          String _field,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _watershed
          )
        {
            // The vector outlet overload; outlet ids come from the integer field _field.
            var watershed = new HydrologyWatershed();
            try
            {
                watershed.FBusyManager = busyEventManager;

                watershed.GenerateFromVector( _flowDir, _outlets, _field, _extent, _watershed );
            }
            finally
            {
                object obj = watershed;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }

        /// <summary>
        ///   Determines the entire watershed upstream of the specified
        ///   outlet.
        /// </summary>
        /// <param name="_flowDir">
        ///   flow direction grid layer
        /// </param>
        /// <param name="_outlets">
        ///   pixel layer representing the point or points where the
        ///   watershed(s) will be delineated.
        /// </param>
        /// <param name="_extent">
        ///   processing extent
        /// </param>
        /// <param name="_watershed">
        ///   resulting grid layer
        /// </param>
        public void Watershed(
          DRAROVEL_LayerPixel _flowDir,
          DRAROVEL_LayerPixel _outlets,
          DRAROVEL_Extent _extent,
          DRAROVEL_LayerPixel _watershed
          )
        {
            // The pixel outlet overload; it shares the DZe worker type with the vector overload
            // but calls rw1.
            var watershed = new HydrologyWatershed();
            try
            {
                watershed.FBusyManager = busyEventManager;

                watershed.GenerateFromGrid( _flowDir, _outlets, _extent, _watershed );
            }
            finally
            {
                object obj = watershed;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }
        #endregion

        #region Properties

        /// <summary>
        ///   Bind for an event handler.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent
        {
            // Subscriptions are forwarded to the shared busy manager, which outlives any single
            // operation.
            add { addBusyEvent(value); }
            remove { removeBusyEvent(value); }
        }
        #endregion

    }

}
