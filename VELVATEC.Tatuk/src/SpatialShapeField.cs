namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A field of a layer's shape as a property grid shows it: the grid binds to <see cref="FieldValue"/>.
    /// </summary>
    public class SpatialShapeField
    {
        private readonly string _FieldName;
        private readonly long _Uid;
        private readonly string _LayerName;

        public SpatialShapeField(string fieldName, string fieldValue, long uid, string layerName)
        {
            _FieldName = fieldName;
            FieldValue = fieldValue;
            _Uid = uid;
            _LayerName = layerName;
        }

        /// <summary>
        /// Name of the field.
        /// </summary>
        public string FieldName { get { return _FieldName; } }

        /// <summary>
        /// The field's value as text.
        /// </summary>
        public string FieldValue { get; set; }

        /// <summary>
        /// Uid of the shape that holds the field.
        /// </summary>
        public long Uid { get { return _Uid; } }

        /// <summary>
        /// Name of the layer that holds the shape.
        /// </summary>
        public string LayerName { get { return _LayerName; } }
    }
}
