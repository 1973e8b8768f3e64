namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   List of pixel color based on altitude zones. All values from all zones within
    ///   range supplied are converted into color.
    ///   Access via DRAROVEL_LayerPixel.Altitudes
    /// </summary>
    public class DRAROVEL_PixelAltitudeZones : DRAROVEL_PixelZoneListAbstract
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_PixelAltitudeZones(
        )
            : base()
        {
            // The list is created here and freed in doDestroy.
            zones = new TObjectList<DRAROVEL_PixelAltitudeZone>() ;
        }

        #region private

        internal  TObjectList<DRAROVEL_PixelAltitudeZone> zones ;

        protected internal override  void doDestroy(
            ) {
            // FreeObject needs a ref object, so the field goes through a local and is written
            // back.
            object obj = zones ;
            FreeObject( ref obj );
            zones = ( TObjectList<DRAROVEL_PixelAltitudeZone> )obj ;
        }

        protected internal override int fget_Count(
            ) {
            return zones.Count;
        }

        protected internal override string fget_Strings(
            int _idx ) {
            // Uses the Default text, with the legend included only when it is non-blank.
            return zones[_idx].AsString() ;
        }


        protected internal DRAROVEL_PixelAltitudeZone fget_Objects(
            int _idx ) {
            return zones[_idx];
        }
        #endregion private

        #region public methods

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_fromValueStart">
        ///   start value
        /// </param>
        /// <param name="_fromValueStop">
        ///   stop value
        /// </param>
        /// <param name="_toColor">
        ///   destination color
        /// </param>
        /// <param name="_legend">
        ///   legend for interval
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public int Add(
           double _fromValueStart,
           double _fromValueStop,
           DRAROVEL_Color _toColor,
           String _legend
        )
        {
            var obj  = new DRAROVEL_PixelAltitudeZone();
            obj.FromValueStart = _fromValueStart;
            obj.FromValueStop  = _fromValueStop;
            obj.ToColor        = _toColor;
            obj.Legend         = _legend;
            // The zone is stored, then announced. The legend is kept untrimmed.
            var val = zones.Add( obj );
            if (FOnChange != null )
        FOnChange(this) ;
            return val;
        }

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_text">
        ///   Text value.
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public override int Add(
            String _text
            )
        {
            // Starts as null so the catch block can free it.
            DRAROVEL_PixelAltitudeZone elm = null ;
            int val ;
            try
            {
                elm = new DRAROVEL_PixelAltitudeZone() ;
                // Text with fewer than two tokens still adds a catch-all zone with the widest
                // range.
                elm.FromString( _text ) ;
                val = zones.Add( elm );
                if (FOnChange != null )
            FOnChange(this) ;
            }
            catch
            { // on exception delete not fully initialized element
                // This also frees a zone that is already listed if the handler throws.
                object obj = elm ;
                FreeObject( ref obj );
                throw ;
            }
            return val;
        }

        /// <summary>
        ///   Clear current list.
        /// </summary>
        public override void Clear()
        {
            // Notifies even when nothing was removed.
            zones.Clear();
            if (FOnChange != null )
        FOnChange(this) ;
        }

        /// <summary>
        ///   Delete zone from the supplied index.
        /// </summary>
        /// <param name="_idx">
        ///   Element index.
        /// </param>
        public void Delete(
            int _idx
            )
        {
            // Index checking is done by the list.
            zones.Delete( _idx );
            if (FOnChange != null )
        FOnChange(this) ;
        }

        #endregion public methods

        #region public properties
        /// <summary>
        ///   Return i-th DRAROVEL_PixelAltitudeZone object properties.
        /// </summary>
        /// <param name="_idx">
        ///   Element index.
        /// </param>
        /// <returns>
        ///   Object properties.
        /// </returns>
        [IndexerName("Objects")]
        public DRAROVEL_PixelAltitudeZone this[int _idx]
        {
            get
            {
                // Returns the stored zone. Changes to its fields are not announced.
                return fget_Objects( _idx ) ;
            }
        }
        #endregion public properties
    }
}
