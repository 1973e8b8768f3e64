using System;


namespace zxing.microqrcode.common.reedsolomon
{
    /// <summary> Thrown when an exception occurs during Reed-Solomon decoding, such as when
    /// there are too many errors to correct.
    /// </summary>
    [SerializableAttribute()]
    sealed class ReedSolomonException : System.Exception
    {
        /// <summary>
        /// Carries only a message; no inner exception can be attached through this constructor.
        /// </summary>
        public ReedSolomonException(System.String message)
            : base(message)
        {
        }
    }
}
