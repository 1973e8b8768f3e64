using System;
using System.Collections.Generic;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// A field a layer can be labelled by.
    /// </summary>
    public class LabelField
    {
        /// <summary>
        /// The entry for "no label".
        /// </summary>
        public static readonly LabelField EMPTY = new LabelField(string.Empty, "<none>");

        private readonly string _FieldName;
        private readonly string _FriendlyName;

        public LabelField(string fieldName, string friendlyName)
        {
            _FieldName = fieldName;
            _FriendlyName = friendlyName;
        }

        public string FieldName { get { return _FieldName; } }

        public string FriendlyName { get { return _FriendlyName; } }

        public override string ToString() { return _FriendlyName; }
    }

    /// <summary>
    /// Chooses which field labels the shapes of a map layer.
    /// </summary>
    public class LabelManager
    {
        /// <summary>
        /// Tells which label field was chosen.
        /// </summary>
        public class LabelChangedEventArgs : EventArgs
        {
            private readonly string _LabelFieldName;

            public LabelChangedEventArgs(string labelFieldName)
            {
                _LabelFieldName = labelFieldName;
            }

            public string LabelFieldName { get { return _LabelFieldName; } }
        }

        private readonly MapLayer _MapLayer;
        private List<LabelField> _LabelFieldList;
        private string _UserLabelFieldName;

        public LabelManager(MapLayer mapLayer)
        {
            if (mapLayer == null) throw new ArgumentNullException("mapLayer");
            _MapLayer = mapLayer;
        }

        public event EventHandler<LabelChangedEventArgs> LabelChanged;

        public MapLayer MapLayer { get { return _MapLayer; } }

        /// <summary>
        /// The label field the user chose, or null/empty when the layer's default applies.
        /// </summary>
        public string UserLabelFieldName
        {
            get { return _UserLabelFieldName; }
            set { _UserLabelFieldName = value; }
        }

        /// <summary>
        /// The fields the layer can be labelled by (loaded on first use).
        /// </summary>
        public List<LabelField> LabelFieldList
        {
            get
            {
                if (_LabelFieldList == null) LoadLabelFields();
                return _LabelFieldList;
            }
            protected set { _LabelFieldList = value; }
        }

        /// <summary>
        /// Lists the visible fields of the kernel layer, after the empty entry.
        /// </summary>
        protected virtual void LoadLabelFields()
        {
            List<LabelField> fields = new List<LabelField>();
            fields.Add(LabelField.EMPTY);
            DRAROVEL_LayerVector layer = _MapLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            if (layer != null)
            {
                foreach (DRAROVEL_FieldInfo field in layer.Fields)
                {
                    if (field.Deleted || field.Hidden) continue;
                    fields.Add(new LabelField(field.NewName, field.NewName));
                }
            }
            _LabelFieldList = fields;
        }

        /// <summary>
        /// Labels the layer's shapes by the field (none when empty), and tells the listeners.
        /// </summary>
        public virtual void ApplyLabelFieldDataToLayer(string labelFieldName)
        {
            string field = labelFieldName ?? string.Empty;
            _MapLayer.VectorParameters.Labels.Field = field;
            DRAROVEL_LayerVector layer = _MapLayer.DRAROVELLayer as DRAROVEL_LayerVector;
            if (layer != null)
            {
                layer.Params.Labels.Field = field;
            }
            OnLabelChanged(new LabelChangedEventArgs(field));
            _MapLayer.Update();
        }

        protected virtual void OnLabelChanged(LabelChangedEventArgs e)
        {
            EventHandler<LabelChangedEventArgs> handler = LabelChanged;
            if (handler != null) handler(this, e);
        }
    }
}
