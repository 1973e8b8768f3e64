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
    ///   List of multi channel (dband) color zones. All values within the zone are
    ///   converted into Gray color 0-255.
    ///   Access via DRAROVEL_LayerPixel.PixelChannelZones
    /// </summary>
    public class DRAROVEL_PixelChannelZones : DRAROVEL_PixelZoneListAbstract
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_PixelChannelZones(
        )
            : base()
        {
            // Owns the zone list, which is freed in doDestroy.
            zones = new TObjectList<DRAROVEL_PixelChannelZone>() ;
        }

        #region private

        internal  TObjectList<DRAROVEL_PixelChannelZone> zones ;

        protected internal override  void doDestroy(
            ) {
            // FreeObject clears through a ref object, so the field is passed via a local and
            // written back.
            object obj = zones ;
            FreeObject( ref obj );
            zones = ( TObjectList<DRAROVEL_PixelChannelZone> )obj ;
        }

        protected internal override int fget_Count(
            ) {
            return zones.Count;
        }

        protected internal override string fget_Strings(
            int _idx ) {
            // Uses AsString, which always gives four decimal values.
            return zones[_idx].AsString() ;
        }


        protected internal DRAROVEL_PixelChannelZone fget_Objects(
            int _idx ) {
            return zones[_idx];
        }
        #endregion private

        #region public methods

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_fromValueStart">
        ///   Start value for value/value conversion on From channel.
        /// </param>
        /// <param name="_fromValueStop">
        ///   Stop value for value/value conversion on From channel.
        /// </param>
        /// <param name="_toValueStart">
        ///   Start value for value/value conversion on Gray channel.
        /// </param>
        /// <param name="_toValueStop">
        ///   Stop value for value/value conversion on Gray channel.
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public int Add(
           uint _fromValueStart,
           uint _fromValueStop,
           uint _toValueStart,
           uint _toValueStop
        )
        {
            var obj  = new DRAROVEL_PixelChannelZone();
            obj.FromValueStart = _fromValueStart;
            obj.FromValueStop  = _fromValueStop;
            obj.ToValueStart   = _toValueStart;
            obj.ToValueStop    = _toValueStop;
            // Listeners are notified only after the zone is in the list, so they see the new
            // Count.
            var val = zones.Add( obj );
            if (FOnChange != null )
        FOnChange(this) ;
            return val;
        }

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_text">
        ///   text representation.
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public override int Add(
            String _text
            )
        {
            // Starts as null so the catch block can free a half-built element.
            DRAROVEL_PixelChannelZone elm = null ;
            int val ;
            try
            {
                elm = new DRAROVEL_PixelChannelZone() ;
                elm.FromString( _text ) ;
                // Short text does not throw, so a zone with zero values is still added.
                val = zones.Add( elm );
                if (FOnChange != null )
            FOnChange(this) ;
            }
            catch
            { // on exception delete not fully initialized element
                // If the handler throws after the add, this frees a zone that is still listed.
                object obj = elm ;
                FreeObject( ref obj );
                // Cleanup happens before the exception is passed on.
                throw ;
            }
            return val;
        }

        /// <summary>
        ///   Clear current list.
        /// </summary>
        public override void Clear()
        {
            // Raises FOnChange even when nothing was removed.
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
            // An index out of range is rejected by the list before the notification.
            zones.Delete( _idx );
            if (FOnChange != null )
        FOnChange(this) ;
        }

        #endregion public methods

        #region public properties
        /// <summary>
        ///   Return i-th DRAROVEL_PixelChannelZone object properties.
        /// </summary>
        /// <param name="_idx">
        ///   Element index.
        /// </param>
        /// <returns>
        ///   Object properties.
        /// </returns>
        [IndexerName("Objects")]
        public DRAROVEL_PixelChannelZone this[int _idx]
        {
            get
            {
                // Returns the stored zone itself. Changes to its fields are not announced.
                return fget_Objects( _idx ) ;
            }
        }
        #endregion public properties
    }
}
