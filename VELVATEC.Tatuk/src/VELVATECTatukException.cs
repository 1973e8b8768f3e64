using System;
using System.Runtime.Serialization;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Base exception of the map kernel: raised when a map layer or shape can't be read or made.
    /// </summary>
    [Serializable]
    public class VELVATECTatukException : Exception
    {
        public VELVATECTatukException() { }
        public VELVATECTatukException(string message) : base(message) { }
        public VELVATECTatukException(string message, Exception innerException) : base(message, innerException) { }
        protected VELVATECTatukException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
