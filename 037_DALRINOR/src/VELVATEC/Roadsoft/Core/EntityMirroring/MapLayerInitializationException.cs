using System;
using System.Linq;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// An exception that is derived from an exception throw during processing of a create script to create a map layer.
    /// This is often used to add some additional application logic messaging or processing.
    /// </summary>
    internal class MapLayerInitializationException:Exception
    {
        public MapLayerInitializationException():base(){}
        public MapLayerInitializationException(string message):base(message){}
        /// <summary>
        /// The inner-exception overload keeps the original create-script failure as InnerException,
        /// so callers can add their own message without losing it.
        /// </summary>
        public MapLayerInitializationException(string message, Exception innerException):base(message, innerException){}
    }
}
