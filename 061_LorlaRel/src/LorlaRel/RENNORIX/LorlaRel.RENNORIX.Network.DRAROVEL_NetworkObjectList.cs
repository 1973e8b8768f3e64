using System ;
using System.Collections.Generic ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   List of network objects sorted by uid.
    /// </summary>
    public class DRAROVEL_NetworkObjectList : RTL.TObjectList<Object>
    {
        #region .ctor
            /// <summary>
            ///   Default constructor.
            /// </summary>
            public DRAROVEL_NetworkObjectList()
                : base()
            {
            }
        #endregion // .ctor
        /// <summary>
        ///   Add uid-sorted object to the list.
        /// </summary>
        /// <param name="_obj">
        ///   object to be added
        /// </param>
        public void Add( DRAROVEL_NetworkObject _obj )
        {
            // FindItem leaves pos at the insertion point when the uid is absent, so Insert keeps
            // the list sorted by uid; an object whose uid is already present is silently not
            // added.
            int pos = 0;

            if( !FindItem( _obj.ObjectId, ref pos ) )
                Insert(pos, _obj);
        }

        /// <summary>
        ///   Find index of object with given uid.
        /// </summary>
        /// <param name="_id">
        ///   uid of the object to find
        /// </param>
        /// <param name="_ipos">
        ///   returned index of the object or pos for insert the item
        /// </param>
        /// <returns>
        ///   true if found; false if not
        /// </returns>
        public bool FindItem( uint _id, ref int _ipos )
        {
            // Binary search over a list kept ascending by uid; an empty list returns false with
            // _ipos 0, so the first insert goes to the front.
            _ipos = 0;
            bool Result = false;
            int l = 0;
            int h = Count - 1;

            while ( l <= h )
            {
                // Midpoint of l and h; for l 4 and h 9 this probes index 6.
                _ipos = (h + l) / 2;
                // Every item is assumed to be a DRAROVEL_NetworkObject; any other type gives null here
                // and the ObjectId read throws.
                var obj = (this[_ipos] as DRAROVEL_NetworkObject);
                uint uiX = obj.ObjectId ;
                if (uiX < _id)
                {
                    l = _ipos + 1;
                    // Moving _ipos past the probe makes it the insertion point when the search
                    // ends on this branch; for uids 10, 20, 30 and a search for 25 it ends at 2.
                    _ipos = l;
                }
                else if ( uiX > _id )
                    h = _ipos - 1;
                else
                {
                    Result = true ;
                    break ;
                }
            }
            
            return Result ;
        }

        /// <summary>
        ///   Get certain DRAROVEL_NetworkObject.
        /// </summary>
        /// <param name="_id">
        ///   internal unique if of object
        /// </param>
        /// <returns>
        ///   TNetworkObject with given uid
        /// </returns>
        public DRAROVEL_NetworkObject Get(uint _id)
        {
            int pos = 0;
            // Returns null both for a missing uid and for a found item that is not a
            // DRAROVEL_NetworkObject.
            if (FindItem(_id, ref pos))
                return this[pos] as DRAROVEL_NetworkObject;
            else
                return null;
        }
        
    }
}
//==================================== END =====================================
