using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.SmartPropertyGrid;
using WeifenLuo.WinFormsUI.Docking;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    /// A dock content bound to one object: assigning BindingContext raises BindingContextChanged, on which
    /// the window builds its view of the object. With settings it remembers its size under SizeSettingKey.
    /// </summary>
    public class BindingDockContent : DockContent
    {
        private object _BindingContext;

        public BindingDockContent() : this(null)
        {
        }

        public BindingDockContent(ICTTSettings settings)
        {
            Settings = settings;
            HasSettings = settings != null;
        }

        /// <summary>
        /// Applies saved field view settings (Remodelable's settings text) to a property list: a
        /// field set hidden is taken out, the others are put in the saved order; fields the
        /// settings don't name keep their place after the named ones.
        /// </summary>
        public static void ApplySettingsToPropertyList(string settings, PropertyListBase properties)
        {
            if (string.IsNullOrEmpty(settings) || properties == null)
            {
                return;
            }

            var saved = new Dictionary<string, IRemodelable>();
            foreach (var setting in settings.ParseSettingsString())
            {
                saved[setting.Name] = setting;
            }

            IRemodelable found;
            Func<PropertyMetaData, IRemodelable> find = p => saved.TryGetValue(p.Property, out found) || saved.TryGetValue(p.Name, out found) ? found : null;
            var ordered = properties.Properties.Where(p => find(p)?.Visible ?? true).OrderBy(p => find(p)?.Index ?? int.MaxValue).ToList();
            properties.Properties.Clear();
            properties.Properties.AddRange(ordered);
        }

        /// <summary>
        /// Enables or disables every row the model built (a row whose Tag is its PropertyMetaData);
        /// with an expansion state, each row named in it is expanded or collapsed as it says.
        /// </summary>
        public static void EnableAllProperties(VisualHint.SmartPropertyGrid.PropertyGrid grid, PropertyListBase properties, bool enable, Dictionary<string, bool> expansionState = null)
        {
            if (grid == null || properties == null)
            {
                return;
            }

            for (var row = grid.FirstProperty; row.Property != null; row.MoveNext())
            {
                if (!(row.Property.Tag is PropertyMetaData))
                {
                    continue;
                }

                grid.EnableProperty(row, enable);
                bool expanded;
                if (expansionState != null && expansionState.TryGetValue(row.Property.DisplayName, out expanded))
                {
                    grid.ExpandProperty(row, expanded);
                }
            }
        }

        /// <summary>Handles the exceptions of the windows' own housekeeping (the size kept in the settings); unset, they are traced.</summary>
        public static Action<Exception> BaseFormExceptionHandler { get; set; }

        public ICTTSettings Settings { get; protected set; }

        /// <summary>Whether the window reads and writes its size in Settings.</summary>
        protected bool HasSettings { get; set; }

        /// <summary>The settings key of the window's size.</summary>
        protected virtual string SizeSettingKey => GetType().FullName + "Size";

        /// <summary>The key the dock panel saves and restores the window's place under.</summary>
        public string PersistString => GetPersistString();

        /// <summary>Raised as an object is bound (BindingContext is set), and only then.</summary>
        public new event EventHandler BindingContextChanged;

        /// <summary>The object the window shows.</summary>
        public new object BindingContext
        {
            get { return _BindingContext; }
            set
            {
                _BindingContext = value;
                BindingContextChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Housekeeping(() =>
            {
                var saved = Settings.GetCustomSetting(SizeSettingKey, string.Empty);
                var parts = (saved ?? string.Empty).Split(',');
                if (parts.Length == 2
                    && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out var width)
                    && int.TryParse(parts[1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var height)
                    && width > 0 && height > 0)
                {
                    Size = new Size(width, height);
                }
            });
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && WindowState == FormWindowState.Normal)
            {
                Housekeeping(() => Settings.SetCustomSetting(SizeSettingKey, Width.ToString(CultureInfo.InvariantCulture) + "," + Height.ToString(CultureInfo.InvariantCulture)));
            }
        }

        private void Housekeeping(Action action)
        {
            if (!HasSettings || Settings == null)
            {
                return;
            }

            try
            {
                action();
            }
            catch (Exception ex)
            {
                if (BaseFormExceptionHandler != null)
                {
                    BaseFormExceptionHandler(ex);
                }
                else
                {
                    Trace.WriteLine(ex.ToString(), GetType().Name);
                }
            }
        }
    }
}
