/*
 * Two CollectionEditor subclasses open the standard designer collection dialog with the Add and
 * Remove buttons hidden. Both also refuse removal and instance creation, so existing items can
 * only be edited in place. Before the dialog runs, each editor saves its chart with
 * SaveChartToString and remembers its BackgroundImage. After the dialog, that image is put back.
 * On Cancel, the saved text is reloaded with LoadChartFromString. For web charts, the state
 * captured at OK is reloaded once the dialog closes. The first editor keeps Up and Down enabled
 * whenever the property grid has a selection, while the second hides them too. Derived classes
 * provide the chart, caption and reorder behaviour through the protected fields and virtual hooks.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;

namespace C1.Win.C1ChartBase
{
    /// <summary>
    /// Its Up and Down clicks are routed to the virtual OnUpButtonClick and OnDownButtonClick,
    /// which do nothing here. These run as extra Click handlers next to whatever the dialog itself
    /// does.
    /// </summary>
    public class c1ReadOnlyCollectionEditor : CollectionEditor
    {
        /// <summary>
        /// Both are taken from the dialog's upButton and downButton controls in
        /// CreateCollectionForm and stay null until a form has been built.
        /// </summary>
        protected internal Control m_upButton, m_downButton;
        /// <summary>
        /// This is the dialog's property grid; GetCurrentObject reads its SelectedObject to tell
        /// whether an item is selected.
        /// </summary>
        protected internal PropertyGrid m_propGrid;
        protected internal Form m_form;
        /// <summary>
        /// This is the chart saved and restored around the edit, and every chart step in EditValue
        /// and the OK and Cancel handlers is skipped while it is null.
        /// </summary>
        protected baseChart m_chart;
        /// <summary>
        /// Holds the chart serialized as text; an empty string means there is nothing to restore,
        /// which the Cancel and web paths check with Length &gt; 0.
        /// </summary>
        protected string m_savedChart = string.Empty;

        public c1ReadOnlyCollectionEditor(Type type)
            : base(type)
        {
		}
        /// <summary>
        /// Returning null keeps whatever caption the base CollectionForm already set.
        /// </summary>
        protected virtual string getFormCaption()
        {
            return null;
        }
        protected virtual void OnUpButtonClick(object sender, EventArgs e)
        {
        }
        protected virtual void OnDownButtonClick(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Runs whenever either button's Enabled changes, and while the grid has a selection it
        /// switches both buttons back on, so nothing else can leave them disabled. Setting Enabled
        /// raises EnabledChanged again, but the !Enabled checks stop the repeat once both are on.
        /// </summary>
        protected virtual void OnEnabledChanged(object sender, EventArgs e)
        {
            if (GetCurrentObject() == null)
                return;

            if (!m_upButton.Enabled)
                m_upButton.Enabled = true;
            if (!m_downButton.Enabled)
                m_downButton.Enabled = true;
        }
        /// <summary>
        /// Returns null before a form exists and also when the grid has no selection.
        /// </summary>
        protected object GetCurrentObject()
        {
            object o = null;
            if (m_propGrid != null)
                o = m_propGrid.SelectedObject;
            return o;
        }
        /// <summary>
        /// Builds the base dialog, then finds its child controls by name to hide Add and Remove and
        /// to attach this editor's handlers. The m_ fields are overwritten each time, so they
        /// always refer to the most recently created form.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm f = base.CreateCollectionForm();

            string caption = getFormCaption();
            if (caption != null)
                f.Text = caption;

            // Passing true searches nested containers as well, not only the form's direct
            // children.
            Control[] cs = f.Controls.Find("addButton", true);
            if (cs != null)
                cs[0].Visible = false;
            cs = f.Controls.Find("removeButton", true);
            if (cs != null)
                cs[0].Visible = false;

            cs = f.Controls.Find("upButton", true);
            if (cs != null)
            {
                m_upButton = cs[0];
                cs[0].EnabledChanged += new EventHandler(OnEnabledChanged);
                cs[0].Click += new EventHandler(OnUpButtonClick);
            }
            cs = f.Controls.Find("downButton", true);
            if (cs != null)
            {
                m_downButton = cs[0];
                cs[0].EnabledChanged += new EventHandler(OnEnabledChanged);
                cs[0].Click += new EventHandler(OnDownButtonClick);
            }
            cs = f.Controls.Find("propertyBrowser", true);
            if (cs != null)
            {
                this.m_propGrid = (PropertyGrid)cs[0];
                // Shows the description pane under the grid.
                m_propGrid.HelpVisible = true;
                // Keeps the Up and Down enabled state in step with the selected item.
                this.m_propGrid.SelectedObjectsChanged += new System.EventHandler(this.OnSelectedObjectsChanged);
            }
            cs = f.Controls.Find("cancelButton", true);
            if (cs != null)
                cs[0].Click += new System.EventHandler(OnCancelButtonClick);
            cs = f.Controls.Find("okButton", true);
            if (cs != null)
                cs[0].Click += new System.EventHandler(OnOkButtonClick);

            return f;
        }
        /// <summary>
        /// Reloads the snapshot taken in EditValue, undoing edits already applied to the live
        /// chart. It then clears the snapshot so the web path in EditValue does not reload anything
        /// again.
        /// </summary>
        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null && m_savedChart.Length > 0)
            {
                m_chart.LoadChartFromString(m_savedChart);
                m_savedChart = string.Empty;
            }

        }
        /// <summary>
        /// For web charts, this replaces the start-of-edit snapshot with the state accepted at OK,
        /// and EditValue reloads it after the dialog closes. For other charts, the snapshot is left
        /// alone, and EditValue does not reload it.
        /// </summary>
        protected virtual void OnOkButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_chart.m_isWeb)
                    m_savedChart = m_chart.SaveChartToString();
            }
        }

        /// <summary>
        /// Before the dialog, takes the snapshot, reads the image and, for non-web charts only,
        /// raises ChangeSuppressCount. After the dialog, it puts the image back and then either
        /// reloads the snapshot (web) or lowers the count again (non-web), so the count is
        /// balanced. Example on a web chart: after Cancel the snapshot is empty, so obj is returned
        /// without a reload; after OK the OK-time state is loaded.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Image img = null;
            if (m_chart != null)
            {
                m_savedChart = m_chart.SaveChartToString();
                img = m_chart.BackgroundImage;
                if (!m_chart.m_isWeb)
                    m_chart.ChangeSuppressCount++;
            }

            // Shows the dialog; the OK and Cancel handlers above run inside this call.
            object obj = base.EditValue(context, provider, value);
            if (m_chart != null)
            {
                // Whatever the edit did to the background image, the image read before the dialog
                // is assigned back at this point.
                if (img != m_chart.BackgroundImage)
                    m_chart.BackgroundImage = img;
                if (m_chart.m_isWeb)
                {
                    if (m_savedChart.Length > 0)
                    {
                        m_chart.LoadChartFromString(m_savedChart);
                        m_savedChart = string.Empty;
                        return obj;
                    }
                }
                else
                    m_chart.ChangeSuppressCount--;
            }
            return obj;
        }

        /// <summary>
        /// Returning false keeps every item in the collection.
        /// </summary>
        protected override bool CanRemoveInstance(object obj)
        {
            return false;
		}

        /// <summary>
        /// Up and Down are enabled only while the grid shows an object; with no selection both are
        /// turned off.
        /// </summary>
        protected virtual void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            bool ok = GetCurrentObject() != null;

            if (m_upButton != null)
                m_upButton.Enabled = ok;
            if (m_downButton != null)
                m_downButton.Enabled = ok;
        }

        /// <summary>
        /// Returning null means no new item can be made, which matches the hidden Add button.
        /// </summary>
        protected override object CreateInstance(Type type)
        {
            return null;
        }
    }

    /// <summary>
    /// Uses the same snapshot and restore flow as c1ReadOnlyCollectionEditor, but also hides Up and
    /// Down so item order cannot be changed in the dialog. Its grid is configured through a local
    /// variable, and no selection handler is attached.
    /// </summary>
    public class c1PreorderedReadOnlyCollectionEditor : CollectionEditor
    {
        protected internal PropertyGrid m_propGrid;
        protected baseChart m_chart;
        protected string m_savedChart = string.Empty;

        public c1PreorderedReadOnlyCollectionEditor(Type type)
            : base(type)
        {
		}
        protected virtual string getFormCaption()
        {
            return null;
        }
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm f = base.CreateCollectionForm();

            string caption = getFormCaption();
            if (caption != null)
                f.Text = caption;

            Control[] cs = f.Controls.Find("addButton", true);
            if (cs != null)
                cs[0].Visible = false;
            cs = f.Controls.Find("removeButton", true);
            if (cs != null)
                cs[0].Visible = false;

            cs = f.Controls.Find("upButton", true);
            // Hidden here, unlike the first editor, which keeps both buttons and forces them
            // enabled.
            if (cs != null)
                cs[0].Visible = false;
            cs = f.Controls.Find("downButton", true);
            if (cs != null)
                cs[0].Visible = false;

            cs = f.Controls.Find("propertyBrowser", true);
            if (cs != null)
            {
                PropertyGrid propGrid = (PropertyGrid)cs[0];
                propGrid.HelpVisible = true;
            }
            cs = f.Controls.Find("cancelButton", true);
            if (cs != null)
                cs[0].Click += new System.EventHandler(OnCancelButtonClick);
            cs = f.Controls.Find("okButton", true);
            if (cs != null)
                cs[0].Click += new System.EventHandler(OnOkButtonClick);

            return f;
        }
        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null && m_savedChart.Length > 0)
            {
                m_chart.LoadChartFromString(m_savedChart);
                m_savedChart = string.Empty;
            }
        }
        protected virtual void OnOkButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_chart.m_isWeb)
                    m_savedChart = m_chart.SaveChartToString();
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Image img = null;
            if (m_chart != null)
            {
                m_savedChart = m_chart.SaveChartToString();
                img = m_chart.BackgroundImage;
                if (!m_chart.m_isWeb)
                    m_chart.ChangeSuppressCount++;
            }

            object obj = base.EditValue(context, provider, value);
            if (m_chart != null)
            {
                if (img != m_chart.BackgroundImage)
                    m_chart.BackgroundImage = img;
                if (m_chart.m_isWeb)
                {
                    if (m_savedChart.Length > 0)
                    {
                        m_chart.LoadChartFromString(m_savedChart);
                        m_savedChart = string.Empty;
                        return obj;
                    }
                }
                else
                    m_chart.ChangeSuppressCount--;
            }
            return obj;
        }

        /// <summary>
        /// Looks up a public property named Expanded on the item's runtime type by reflection and
        /// sets it to false when found. Items without it are left as they are. Any exception from
        /// the lookup or the setter, including a null item, is swallowed.
        /// </summary>
        internal static void CollapseItem(object item)
        {
            try
            {
                PropertyInfo p = item.GetType().GetProperty("Expanded");
                if (p != null)
                    p.SetValue(item, false, null);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returning false means no item can be removed.
        /// </summary>
        protected override bool CanRemoveInstance(object obj)
        {
            return false;
        }

        protected override object CreateInstance(Type type)
        {
            return null;
        }
    }
}
