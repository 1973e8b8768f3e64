using System;

namespace  LorlaRel.RENNORIX
{
    /// <summary>
    /// Exception class.
    /// </summary>
    public class EZLibError : System.Exception
    {
        #region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "info">Serialization info</param>
            /// <param name = "context">Serialization context</param>
            public EZLibError( System.Runtime.Serialization.SerializationInfo info,
                               System.Runtime.Serialization.StreamingContext context ) :
                                   base( info, context ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            /// <param name = "innerException">Inner exception</param>
            public EZLibError( String message,
                               System.Exception innerException ) :
                                   base( message, innerException ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            public EZLibError( String message ) :
                                   base( message ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            public EZLibError() :
                                   base( ) { }

        #endregion Constructors

    }

    /// <summary>
    /// Exception class.
    /// </summary>
    public class EZCompressionError : EZLibError
    {
        #region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "info">Serialization info</param>
            /// <param name = "context">Serialization context</param>
            public EZCompressionError( System.Runtime.Serialization.SerializationInfo info,
                                      System.Runtime.Serialization.StreamingContext context ) :
                                          base( info, context ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            /// <param name = "innerException">Inner exception</param>
            public EZCompressionError( String message,
                                      System.Exception innerException ) :
                                          base( message, innerException ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            public EZCompressionError( String message ) :
                                          base( message ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            public EZCompressionError() :
                                          base( ) { }

        #endregion Constructors
    }

    /// <summary>
    /// Exception class.
    /// </summary>
    public class EZDecompressionError : EZLibError
    {
        #region Constructors
            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "info">Serialization info</param>
            /// <param name = "context">Serialization context</param>
            public EZDecompressionError( System.Runtime.Serialization.SerializationInfo info,
                                        System.Runtime.Serialization.StreamingContext context ) :
                                            base( info, context ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            /// <param name = "innerException">Inner exception</param>
            public EZDecompressionError( String message,
                                        System.Exception innerException ) :
                                            base( message, innerException ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            /// <param name = "message">Exception message</param>
            public EZDecompressionError( String message ) :
                                            base( message ) { }

            /// <summary>
            /// Constructor.
            /// </summary>
            public EZDecompressionError(  ) :
                                            base(  ) { }

        #endregion Constructors
    }

}
