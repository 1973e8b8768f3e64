using System;
using System.Runtime.Serialization;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Raised when a map layer can't do what is asked of it.
    /// </summary>
    [Serializable]
    public class MapLayerException : VELVATECTatukException
    {
        public MapLayerException() { }
        public MapLayerException(string message) : base(message) { }
        public MapLayerException(string message, Exception innerException) : base(message, innerException) { }
        protected MapLayerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
