/*
 * Function that maps an integer offset and an index to an integer result.
 */
namespace Internal {
    internal delegate int    OffsetIndexFunction (      int       _offset 
                                                      ,int       _index  
                                                 ) ;
} // namespace
