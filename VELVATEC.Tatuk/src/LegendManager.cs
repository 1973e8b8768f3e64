using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using DALRINOR.MapComponent;

namespace VELVATEC.Tatuk
{
    /// <summary>
    /// The legend of a map layer: a list of items, each drawing the shapes its query selects in its own way.
    /// </summary>
    public class LegendManager : BindingList<VectorLayerLegendParameters>, INotifyPropertyChanged, IDisposable
    {
        private readonly VectorType _LayerVectorType;
        private MapLayer _MapLayer;
        private readonly LabelParameters _Labels = new LabelParameters();
        /// <summary>The legend files offered by the file dialogs (extension chosen: .legend, an XML file).</summary>
        private const string LEGEND_FILE_FILTER = "Legend files (*.legend)|*.legend|All files (*.*)|*.*";

        private string _Name = string.Empty;
        private string _SavedLegendPath = string.Empty;
        private bool _IsDisposed;

        public LegendManager(VectorType layerVectorType)
        {
            _LayerVectorType = layerVectorType;
        }

        public LegendManager(VectorType layerVectorType, MapLayer mapLayer)
            : this(layerVectorType)
        {
            _MapLayer = mapLayer;
        }

        /// <summary>
        /// Raised when a property of the legend (not its items) changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised after the legend was applied to its layer.</summary>
        public event EventHandler Applied;

        /// <summary>Raised after the legend was saved.</summary>
        public event EventHandler Saved;

        /// <summary>Raised after a stored legend was loaded.</summary>
        public event EventHandler Loaded;

        /// <summary>Raised after the legend was cleared.</summary>
        public event EventHandler Cleared;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tells the listeners the legend was saved under <paramref name="name"/> by its own store.
        /// </summary>
        protected virtual void OnAltSave(string name)
        {
            OnSaved();
        }

        protected virtual void OnApplied() { Raise(Applied); }

        protected virtual void OnSaved() { Raise(Saved); }

        protected virtual void OnLoaded() { Raise(Loaded); }

        /// <summary>
        /// Tells the listeners the legend named <paramref name="name"/> was loaded by its own store.
        /// </summary>
        protected virtual void OnLoaded(string name)
        {
            OnLoaded();
        }

        protected virtual void OnCleared() { Raise(Cleared); }

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public VectorType LayerVectorType { get { return _LayerVectorType; } }

        /// <summary>
        /// The layer the legend draws; null for an unbound legend.
        /// </summary>
        public MapLayer MapLayer { get { return _MapLayer; } }

        /// <summary>
        /// Detaches the legend from its layer, so changes to it no longer reach the layer.
        /// </summary>
        public void UnbindFromMapLayer()
        {
            _MapLayer = null;
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                if (_Name != value)
                {
                    _Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// The file the legend was last saved to or loaded from; empty when none.
        /// </summary>
        public string SavedLegendPath
        {
            get { return _SavedLegendPath; }
            set
            {
                string path = value ?? string.Empty;
                if (_SavedLegendPath != path)
                {
                    _SavedLegendPath = path;
                    OnPropertyChanged("SavedLegendPath");
                }
            }
        }

        /// <summary>
        /// The items as the legend window lists them.
        /// </summary>
        public List<LegendItemInfo> GetLegendItemList()
        {
            return Items.Select(i => new LegendItemInfo(i, _LayerVectorType)).ToList();
        }

        /// <summary>
        /// Shows the window that builds the legend from the values of one of the layer's fields; the legend takes
        /// its items and is applied to the layer when the window is accepted.
        /// </summary>
        public virtual void ShowLegendBuilder()
        {
            if (_MapLayer == null) throw new InvalidOperationException("The legend is not bound to a map layer.");
            using (LegendBuilderForm form = new LegendBuilderForm(this))
            {
                if (form.ShowDialog() != DialogResult.OK) return;
                SetItems(form.Items);
            }
            Reapply();
        }

        /// <summary>
        /// The label settings kept with the legend.
        /// </summary>
        public LabelParameters Labels { get { return _Labels; } }

        public bool IsDisposed { get { return _IsDisposed; } }

        /// <summary>
        /// Adds an item for the query, drawn as the layer is by default.
        /// </summary>
        public VectorLayerLegendParameters AddQuery(LegendQuery query)
        {
            VectorLayerLegendParameters item = new VectorLayerLegendParameters(query);
            if (_MapLayer != null)
            {
                VectorLayerParameters target = item;
                _MapLayer.VectorParameters.CopyValuesTo(ref target, VectorType.All);
            }
            Add(item);
            return item;
        }

        /// <summary>
        /// Replaces the items with copies of those of <paramref name="copyFrom"/>.
        /// </summary>
        public void SetItems(IEnumerable<VectorLayerLegendParameters> copyFrom)
        {
            List<VectorLayerLegendParameters> items = copyFrom.Select(i => i.Copy()).ToList();
            bool raise = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            try
            {
                ClearItems();
                foreach (VectorLayerLegendParameters item in items) Add(item);
            }
            finally
            {
                RaiseListChangedEvents = raise;
            }
            ResetBindings();
        }

        public void SetLabels(LabelParameters labels)
        {
            if (labels == null) return;
            FeatureParameters.CopyValues(labels, _Labels);
        }

        /// <summary>
        /// Sets each item visible when its field is still one of the layer's legend fields.
        /// </summary>
        public virtual void InspectForVisibility()
        {
            foreach (VectorLayerLegendParameters item in Items)
            {
                item.Visible = item.Query != null && item.Query.MinValue != null;
            }
        }

        /// <summary>
        /// Applies the legend to its layer again.
        /// </summary>
        public virtual void Reapply()
        {
            InspectForVisibility();
            if (_MapLayer != null) _MapLayer.Update();
            OnApplied();
        }

        public virtual void ClearLegend()
        {
            Clear();
            Name = string.Empty;
            SavedLegendPath = string.Empty;
            OnCleared();
        }

        public virtual LegendManager Clone()
        {
            return Clone(null);
        }

        public virtual LegendManager Clone(MapLayer mapLayer)
        {
            LegendManager clone = new LegendManager(_LayerVectorType, mapLayer);
            clone.Name = Name;
            clone.SetItems(this);
            clone.SetLabels(_Labels);
            return clone;
        }

        /// <summary>
        /// Copies the name and items into <paramref name="copyTo"/> (made when null).
        /// </summary>
        public virtual void CopyValuesTo(ref LegendManager copyTo)
        {
            if (copyTo == null) copyTo = new LegendManager(_LayerVectorType);
            copyTo.Name = Name;
            copyTo.SetItems(this);
            copyTo.SetLabels(_Labels);
        }

        /// <summary>
        /// Takes the items of another legend, and the labels given.
        /// </summary>
        public void ImportFromLegendManager(LegendManager copyFrom)
        {
            ImportFromLegendManager(copyFrom, copyFrom == null ? null : copyFrom.Labels);
        }

        public virtual void ImportFromLegendManager(LegendManager copyFrom, LabelParameters labels)
        {
            if (copyFrom == null) throw new ArgumentNullException("copyFrom");
            Name = copyFrom.Name;
            SetItems(copyFrom);
            SetLabels(labels);
            if (_MapLayer != null && labels != null)
            {
                FeatureParameters.CopyValues(labels, _MapLayer.VectorParameters.Labels);
            }
        }

        /// <summary>
        /// Loads a legend file that the user picks.
        /// </summary>
        public virtual void Load()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Load Legend", Filter = LEGEND_FILE_FILTER, FileName = SavedLegendPath })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                Load(dialog.FileName);
            }
        }

        /// <summary>
        /// Loads a legend saved to a file by <see cref="Save(string)"/>: its name, items and labels.
        /// </summary>
        public virtual void Load(string path)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            XElement root = XDocument.Load(path).Root;
            if (root == null || root.Name != "Legend") throw new FormatException("'" + path + "' is not a legend file.");

            List<VectorLayerLegendParameters> items = new List<VectorLayerLegendParameters>();
            foreach (XElement element in root.Elements("Item"))
            {
                LegendField field = new LegendField((LegendFieldType)Enum.Parse(typeof(LegendFieldType), (string)element.Attribute("FieldType")),
                    (string)element.Attribute("Field"), (string)element.Attribute("FieldFriendlyName"));
                string maxValue = (string)element.Attribute("MaxValue");
                LegendQuery query = new LegendQuery(field, new LegendValue((string)element.Attribute("MinValue"), (string)element.Attribute("Label")),
                    maxValue == null ? null : new LegendValue(maxValue));
                VectorLayerLegendParameters item = new VectorLayerLegendParameters(query);
                item.Visible = (bool)element.Attribute("Visible");
                item.MinVisibleScale = (double)element.Attribute("MinVisibleScale");
                item.MaxVisibleScale = (double)element.Attribute("MaxVisibleScale");
                ReadFeature(element.Element("Point"), item.Point);
                ReadFeature(element.Element("Line"), item.Line);
                ReadFeature(element.Element("Polygon"), item.Polygon);
                items.Add(item);
            }
            XElement labels = root.Element("Labels");
            if (labels != null)
            {
                _Labels.Visible = (bool)labels.Attribute("Visible");
                _Labels.Field = (string)labels.Attribute("Field");
                ReadFeature(labels, _Labels);
            }
            Name = (string)root.Attribute("Name") ?? string.Empty;
            SetItems(items);
            SavedLegendPath = path;
            OnLoaded(Name);
        }

        /// <summary>
        /// Saves the legend to a file that the user picks.
        /// </summary>
        public virtual void Save()
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Title = "Save Legend", Filter = LEGEND_FILE_FILTER, FileName = SavedLegendPath })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                Save(dialog.FileName);
            }
        }

        /// <summary>
        /// Saves the legend to a file (format chosen: an XML file holding per item what the database's saved
        /// legend items hold: field, values, label, drawing and visible scales; and the labels).
        /// </summary>
        public virtual void Save(string path)
        {
            if (string.IsNullOrEmpty(path)) throw new ArgumentNullException("path");
            XElement root = new XElement("Legend", new XAttribute("Name", Name), new XAttribute("VectorType", _LayerVectorType));
            foreach (VectorLayerLegendParameters item in Items)
            {
                XElement element = new XElement("Item",
                    new XAttribute("Field", item.Query.Field.Name ?? string.Empty),
                    new XAttribute("FieldFriendlyName", item.Query.Field.FriendlyName ?? string.Empty),
                    new XAttribute("FieldType", item.Query.Field.Type),
                    new XAttribute("MinValue", item.Query.MinValue == null ? string.Empty : item.Query.MinValue.Text),
                    new XAttribute("Label", item.Query.MinValue == null ? string.Empty : item.Query.MinValue.Description),
                    new XAttribute("Visible", item.Visible),
                    new XAttribute("MinVisibleScale", item.MinVisibleScale),
                    new XAttribute("MaxVisibleScale", item.MaxVisibleScale),
                    WriteFeature("Point", item.Point, new XAttribute("Style", item.Point.Style), new XAttribute("Size", item.Point.Size)),
                    WriteFeature("Line", item.Line, new XAttribute("Style", item.Line.Style), new XAttribute("Width", item.Line.Width)),
                    WriteFeature("Polygon", item.Polygon));
                if (item.Query.MaxValue != null) element.Add(new XAttribute("MaxValue", item.Query.MaxValue.Text));
                root.Add(element);
            }
            root.Add(WriteFeature("Labels", _Labels, new XAttribute("Visible", _Labels.Visible), new XAttribute("Field", _Labels.Field ?? string.Empty)));
            new XDocument(root).Save(path);
            SavedLegendPath = path;
            OnAltSave(Name);
        }

        /// <summary>
        /// Deletes a legend file that the user picks; when it is the file this legend came from, the legend is cleared.
        /// </summary>
        public virtual void Delete()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Title = "Delete Legend", Filter = LEGEND_FILE_FILTER, FileName = SavedLegendPath })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return;
                File.Delete(dialog.FileName);
                if (string.Equals(Path.GetFullPath(dialog.FileName), SavedLegendPath.Length == 0 ? string.Empty : Path.GetFullPath(SavedLegendPath), StringComparison.OrdinalIgnoreCase))
                    ClearLegend();
            }
        }

        private static XElement WriteFeature(string name, FeatureParameters feature, params object[] more)
        {
            XElement element = new XElement(name,
                new XAttribute("Color", feature.Color.ToArgb()),
                new XAttribute("Pattern", feature.Pattern),
                new XAttribute("OutlineColor", feature.OutlineColor.ToArgb()),
                new XAttribute("OutlinePattern", feature.OutlinePattern),
                new XAttribute("OutlineStyle", feature.OutlineStyle),
                new XAttribute("OutlineWidth", feature.OutlineWidth));
            element.Add(more);
            return element;
        }

        private static void ReadFeature(XElement element, FeatureParameters feature)
        {
            if (element == null) return;
            feature.Color = Color.FromArgb((int)element.Attribute("Color"));
            feature.Pattern = (Pattern)Enum.Parse(typeof(Pattern), (string)element.Attribute("Pattern"));
            feature.OutlineColor = Color.FromArgb((int)element.Attribute("OutlineColor"));
            feature.OutlinePattern = (Pattern)Enum.Parse(typeof(Pattern), (string)element.Attribute("OutlinePattern"));
            feature.OutlineStyle = (LineStyle)Enum.Parse(typeof(LineStyle), (string)element.Attribute("OutlineStyle"));
            feature.OutlineWidth = (int)element.Attribute("OutlineWidth");
            PointParameters point = feature as PointParameters;
            if (point != null)
            {
                point.Style = (PointStyle)Enum.Parse(typeof(PointStyle), (string)element.Attribute("Style"));
                point.Size = (int)element.Attribute("Size");
            }
            LineParameters line = feature as LineParameters;
            if (line != null)
            {
                line.Style = (LineStyle)Enum.Parse(typeof(LineStyle), (string)element.Attribute("Style"));
                line.Width = (int)element.Attribute("Width");
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            _IsDisposed = true;
        }
    }
}
