/*
 * Data record carrying an object version and weight, both fixed by the constructor and not read
 * back by any member here. Its reported length and stored length are both the constant 8,
 * replacing the base value of -1.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

#pragma warning disable 1591

namespace Internal
{
    internal class ObjectInfoRecord : Internal.DataRecord
    {
        #region Export
        private int objectVersion ;
        private int objectWeight ;
        #endregion // Export
        #region Public
        public override int GetLength(  // get length of object
                            )
        {
            int res = 8 ;

            return res ;
        }

        public override int GetStoredLength(  // get stored length of object
                            )
        {
            int res = 8 ;

            return res ;
        }
        #endregion // Public
        #region Constructor
        public ObjectInfoRecord( int _objectVersion, int _objectWeight ) : base() {
            objectVersion = _objectVersion ;
            objectWeight = _objectWeight ;
        }
        #endregion
    } // eof Class ObjectInfoRecord
}
