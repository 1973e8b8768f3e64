/*
 * A Defined flag followed by seven double parameters; a default instance has Defined false and all
 * seven values zero.
 */
namespace Internal {
    internal struct TransformParameters {
            public bool Defined ;
            public double Param1 ;
            public double Param2 ;
            public double Param3 ;
            public double Param4 ;
            public double Param5 ;
            public double Param6 ;
            public double Param7 ;
        }
} // namespace
