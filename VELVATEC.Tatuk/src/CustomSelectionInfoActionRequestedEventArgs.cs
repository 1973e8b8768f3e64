using System;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// Asks the layer's owner to run the layer's own selection-info action on a shape.
    /// </summary>
    public class CustomSelectionInfoActionRequestedEventArgs : EventArgs
    {
        private readonly DRAROVEL_Shape _Shape;
        private readonly int _ShapeUID;

        public CustomSelectionInfoActionRequestedEventArgs(DRAROVEL_Shape shape)
        {
            if (shape == null) throw new ArgumentNullException("shape");
            _Shape = shape;
            _ShapeUID = (int)shape.Uid;
        }

        public DRAROVEL_Shape Shape { get { return _Shape; } }

        public int ShapeUID { get { return _ShapeUID; } }
    }
}
