/*
 * Design-time collection editors for charts. All three take a string snapshot of the chart before
 * editing, suspend chart-change processing for non-web charts while the dialog is open, and
 * restore the background image afterwards. The Cancel button reloads the snapshot. They customise
 * the standard CollectionForm by finding its child controls by name and attaching handlers or
 * hiding buttons. c1CollectionEditor allows editing and can remove items from the collection at
 * once; the two read-only editors forbid adding and removing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3DBase
{
    public class c1CollectionEditor : CollectionEditor
    {
        /// <summary>
        /// The collection being edited, passed on to OnEditObjectChanged and used by the remove
        /// handler.
        /// </summary>
        protected object m_value;
        protected baseChart m_chart;
        protected CollectionForm m_collectionForm;
        /// <summary>
        /// When set, the form is kept and the remove button's handler removes items from the live
        /// collection straight away.
        /// </summary>
        protected bool m_removeOldItems = false;
        /// <summary>
        /// Clones taken by SaveItems and consumed by RestoreItems.
        /// </summary>
        protected object[] m_objs;

        public c1CollectionEditor(Type type) : base(type)
        {}

        protected virtual string getFormCaption()
        {
            return null;
        }

        protected virtual void OnEditObjectChanged(object value)
        {
        }

        /// <summary>
        /// Chart state serialised when editing starts. It is used by Cancel to revert, and an empty
        /// string means there is nothing to restore.
        /// </summary>
        protected string m_savedChart = String.Empty;

        /// <summary>
        /// Sets the caption when a subclass supplies one, wires Cancel to reload the snapshot and
        /// shows the property grid's help pane. When m_removeOldItems is set, it also keeps the
        /// form and hooks the remove button.
        /// </summary>
        protected override System.ComponentModel.Design.CollectionEditor.CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();
            string caption = getFormCaption();
            if (caption != null)
            {
                cf.Text = caption;
            }
            if (m_removeOldItems)
            {
                m_collectionForm = cf;
            }
            Control[] ctrls = cf.Controls.Find("cancelButton", true);
            if (ctrls != null)
            {
                ctrls[0].Click += new EventHandler(this.OnCancelButtonClick);
            }

            ctrls = cf.Controls.Find("propertyBrowser", true);
            if (ctrls != null)
            {
                ((PropertyGrid)ctrls[0]).HelpVisible = true;
            }

            if (m_removeOldItems)
            {
                ctrls = cf.Controls.Find("removeButton", true);
                if (ctrls != null)
                {
                    ctrls[0].Click += new EventHandler(remButton_Click);
                }
            }
            return cf;
        }

        /// <summary>
        /// The snapshot, the background image and the suspend-count increment all happen before the
        /// dialog opens. They are undone after it closes, so the increment and decrement must stay
        /// paired for non-web charts. OnEditObjectChanged receives the collection once editing
        /// ends.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {   
            Image bgIm = null;
            if (m_chart != null)
            {
                m_savedChart = m_chart.SaveChartToString();
                
                bgIm = m_chart.BackgroundImage;
                if (!m_chart.m_isWeb)
                {
                    m_chart.chartChangeSuspendCount++;
                }
            }
            m_value = value;
            object res = base.EditValue(context, provider, value);
            
            this.OnEditObjectChanged(m_value);        

            if (m_chart != null)
            {
                if (bgIm != m_chart.BackgroundImage)
                    m_chart.BackgroundImage = bgIm;
                
                if (!m_chart.m_isWeb)
                {
                    m_chart.chartChangeSuspendCount--;
                }
            }
            return res;
        }

        /// <summary>
        /// An ArgumentException from destroying the instance is ignored, so the edited collection
        /// is still reported as changed.
        /// </summary>
        protected override void DestroyInstance(object inst)
        {
            try
            {
                base.DestroyInstance(inst);
            }
            catch (ArgumentException)
            {
            }
            OnEditObjectChanged(m_value);
        }

        /// <summary>
        /// Reverts the chart to its state when editing began, then empties the snapshot so it is
        /// not applied twice.
        /// </summary>
        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_savedChart.Length > 0)
                {
                    m_chart.LoadChartFromString(m_savedChart);
                    m_savedChart = String.Empty;
                }
            }
        }

        /// <summary>
        /// Reads the form's non-public removedItems list through reflection. Each listed item is
        /// removed from the collection at the first position where Equals matches, and items with
        /// no match are skipped. The list is then cleared and the field set to null.
        /// </summary>
        void remButton_Click(object sender, EventArgs e)
        {
            if (m_removeOldItems)
            {
                if (m_collectionForm != null)
                {
                    FieldInfo fi = m_collectionForm.GetType().GetField("removedItems",System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.GetField);
                    ArrayList ril = (ArrayList)fi.GetValue(m_collectionForm);
                    if ((ril != null) && (ril.Count > 0))
                    {
                        CollectionBase cb = (CollectionBase)m_value;
                        if (cb != null)
                        {
                            foreach (object o in ril)
                            {
                                int ii = 0;
                                foreach (object I in cb)
                                {
                                    if (I.Equals(o))
                                    {
                                        break;
                                    }
                                    ii++;
                                }
                                // The inner loop leaves ii equal to Count when nothing matched.
                                if (ii < cb.Count)
                                {
                                    cb.RemoveAt(ii);
                                }
                            }
                            ril.Clear();
                            fi.SetValue(m_collectionForm, null);
                        }
                    }
                }
            }
        }

        protected virtual void OnOkButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_chart.m_isWeb)
                {
                    m_savedChart = m_chart.SaveChartToString();
                }
            }
        }

        /// <summary>
        /// Keeps a clone of each ICloneable element. A slot stays null for any element that cannot
        /// be cloned, and a value that is not an IList clears the snapshot.
        /// </summary>
        protected virtual void SaveItems(object value)
        {
            IList l = value as IList;
            if (l != null)
            {            
                int ii = l.Count;
                m_objs = new object[l.Count];
                for (int i = 0; i < ii; i++)
                {
                    ICloneable c = l[i] as ICloneable;
                    if (c != null)
                    {
                        m_objs[i] = c.Clone();
                    }
                }
            }
            else
            {
                m_objs = null;
            }
        }

        /// <summary>
        /// Replaces the list's contents with the saved clones and leaves out null slots. For
        /// example, saving [A (cloneable), B (not)] gives [A', null], and restoring yields [A']
        /// alone. The snapshot is discarded even when the value is not an IList.
        /// </summary>
        protected virtual void RestoreItems(object value)
        {
            if (m_objs != null)
            {
                IList l = value as IList;
                if (l != null)
                {
                    l.Clear();
                    int ii = m_objs.Length;
                    for (int i = 0; i < ii; i++)
                    {
                        if (m_objs[i] != null)
                        {
                            l.Add(m_objs[i]);
                        }
                    }
                }
                m_objs = null;
            }
        }
    }

    /// <summary>
    /// An editor that only lets existing items be inspected and reordered: the Add and Remove
    /// buttons are hidden, and instances can be neither created nor removed. Up and Down call
    /// virtual handlers for subclasses to implement.
    /// </summary>
    public class c1ReadOnlyCollectionEditor : CollectionEditor
    {
        protected internal Control m_upButton;
        protected internal Control m_downButton;
        protected internal PropertyGrid m_propGrid;
        protected internal Form m_form;
        protected baseChart m_chart;

        public c1ReadOnlyCollectionEditor(Type type)
            : base(type)
        {}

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
        /// Whenever either button's Enabled state changes while an object is selected, both are
        /// switched back on. This overrides the form's own enabling. Setting Enabled raises this
        /// event again, but by then both buttons are already on, so it stops.
        /// </summary>
        protected virtual void OnEnabledChanged(object sender, EventArgs e)
        {
            if (GetCurrentObject() != null)
            {
                if (!m_upButton.Enabled)
                {
                    m_upButton.Enabled = true;
                }
                if (!m_downButton.Enabled)
                {
                    m_downButton.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns null when the property grid has not been found or nothing is selected.
        /// </summary>
        protected object GetCurrentObject()
        {
            object obj = null;
            if (m_propGrid != null)
            {
                obj = m_propGrid.SelectedObject;
            }
            return obj;
        }

        /// <summary>
        /// Hides Add and Remove and keeps references to Up, Down and the property grid. It attaches
        /// the handlers that follow to those controls and to OK and Cancel.
        /// </summary>
        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();
            string caption = getFormCaption();
            if (caption != null)
            {
                cf.Text = caption;
            }
            Control[] ctrls = cf.Controls.Find("addButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("removeButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("upButton", true);
            if (ctrls != null)
            {
                m_upButton = ctrls[0];
                ctrls[0].EnabledChanged += new EventHandler(OnEnabledChanged);
                ctrls[0].Click += new EventHandler(OnUpButtonClick);
            }

            ctrls = cf.Controls.Find("downButton", true);
            if (ctrls != null)
            {
                m_downButton = ctrls[0];
                ctrls[0].EnabledChanged += new EventHandler(OnEnabledChanged);
                ctrls[0].Click += new EventHandler(OnDownButtonClick);
            }

            ctrls = cf.Controls.Find("propertyBrowser", true);
            if (ctrls != null)
            {
                m_propGrid = (PropertyGrid)ctrls[0];
                m_propGrid.HelpVisible = true;
                m_propGrid.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);
            }

            ctrls = cf.Controls.Find("cancelButton", true);
            if (ctrls != null)
            {
                ctrls[0].Click += new EventHandler(OnCancelButtonClick);
            }
                        
            ctrls = cf.Controls.Find("okButton", true);
            if (ctrls != null)
            {
                ctrls[0].Click += new EventHandler(OnOkButtonClick);
            }

            return cf;
        }

        protected string m_savedChart = string.Empty;

        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_savedChart.Length > 0)
                {
                    m_chart.LoadChartFromString(m_savedChart);
                    m_savedChart = string.Empty;
                }
            }
        }

        /// <summary>
        /// For web charts, OK replaces the starting snapshot with the edited state, so EditValue
        /// reloads the edited chart rather than the original.
        /// </summary>
        protected virtual void OnOkButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_chart.m_isWeb)
                {
                    m_savedChart = m_chart.SaveChartToString();
                }
            }
        }

        /// <summary>
        /// After the dialog closes, a web chart reloads whatever snapshot remains: the edited state
        /// after OK, or the starting state if the dialog closed some other way. Nothing is reloaded
        /// after Cancel, because Cancel emptied the snapshot. Only non-web charts had their suspend
        /// count raised, so only they lower it here.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Image bgIm = null;
            if (m_chart != null)
            {
                m_savedChart = m_chart.SaveChartToString();
                bgIm = m_chart.BackgroundImage;
                if (!m_chart.m_isWeb)
                {
                    m_chart.chartChangeSuspendCount++;
                }
            }
            object res = base.EditValue(context, provider, value);
            if (m_chart != null)
            {
                if (bgIm != m_chart.BackgroundImage)
                    m_chart.BackgroundImage = bgIm;

                if (m_chart.m_isWeb)
                {
                    if (m_savedChart.Length > 0)
                    {
                        m_chart.LoadChartFromString(m_savedChart);
                        m_savedChart = string.Empty;
                        return res;
                    }
                }
                else
                {
                    m_chart.chartChangeSuspendCount--;
                }
            }
            return res;            
        }

        protected override bool CanRemoveInstance(object obj)
        {
            return false;
        }

        /// <summary>
        /// Up and Down are enabled only while the property grid has a selected object.
        /// </summary>
        protected virtual void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            bool HasItems = (GetCurrentObject() != null);
            if (m_upButton != null)
            {
                m_upButton.Enabled = HasItems;
            }
            if (m_downButton != null)
            {
                m_downButton.Enabled = HasItems;
            }
        }

        protected override object CreateInstance(Type type)
        {
            return null;
        }
    }

    /// <summary>
    /// A read-only editor that also hides Up and Down, so the collection's existing order cannot be
    /// changed. Snapshot handling and the OK and Cancel behaviour are the same as in
    /// c1ReadOnlyCollectionEditor.
    /// </summary>
    public class c1PreorderedReadOnlyCollectionEditor : CollectionEditor
    {
        protected internal PropertyGrid m_propGrid;
        protected baseChart m_chart;

        public c1PreorderedReadOnlyCollectionEditor(Type type)
            : base(type)
        { }

        protected virtual string getFormCaption()
        {
            return null;
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm cf = base.CreateCollectionForm();
            string caption = getFormCaption();
            if (caption != null)
            {
                cf.Text = caption;
            }
            Control[] ctrls = cf.Controls.Find("addButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("removeButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("upButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("downButton", true);
            if (ctrls != null)
            {
                ctrls[0].Visible = false;
            }

            ctrls = cf.Controls.Find("propertyBrowser", true);
            if (ctrls != null)
            {
                ((PropertyGrid)ctrls[0]).HelpVisible = true;
            }
            
            ctrls = cf.Controls.Find("cancelButton", true);
            if (ctrls != null)
            {
                ctrls[0].Click += new EventHandler(OnCancelButtonClick);
            }
            ctrls = cf.Controls.Find("okButton", true);
            if (ctrls != null)
            {
                ctrls[0].Click += new EventHandler(OnOkButtonClick);
            }
            return cf;
        }

        protected string m_savedChart = String.Empty;

        protected virtual void OnCancelButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_savedChart.Length > 0)
                {
                    m_chart.LoadChartFromString(m_savedChart);
                    m_savedChart = String.Empty;
                }
            }
        }

        protected virtual void OnOkButtonClick(object sender, EventArgs e)
        {
            if (m_chart != null)
            {
                if (m_chart.m_isWeb)
                {
                    m_savedChart = m_chart.SaveChartToString();
                }
            }
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            Image bgIm = null;
            if (m_chart != null)
            {
                m_savedChart = m_chart.SaveChartToString();
                bgIm = m_chart.BackgroundImage;
                if (!m_chart.m_isWeb)
                {
                    m_chart.chartChangeSuspendCount++;
                }
            }
            object res = base.EditValue(context, provider, value);
            if (m_chart != null)
            {
                if (bgIm != m_chart.BackgroundImage)
                    m_chart.BackgroundImage = bgIm;
                if (m_chart.m_isWeb)
                {
                    if (m_savedChart.Length > 0)
                    {
                        m_chart.LoadChartFromString(m_savedChart);
                        m_savedChart = String.Empty;
                        return res;
                    }
                }
                else
                {
                    m_chart.chartChangeSuspendCount--;
                }
            }

            return res;
        }

        /// <summary>
        /// Sets a writable boolean "Expanded" property to false when the object's type has one. Any
        /// exception, including one for a null object, is swallowed.
        /// </summary>
        internal static void CollapseItem(object o)
        {
            try
            {
                System.Reflection.PropertyInfo pi = o.GetType().GetProperty("Expanded");
                if (pi != null)
                {
                    pi.SetValue(o, false, null);
                }
            }
            catch
            { }
        }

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
