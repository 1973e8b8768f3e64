/*
 * Supplies a drop-down list for picking a VehicleClass in a property grid. The constructor fills a
 * list box from a class list that is fetched once and shared by every instance. EditValue
 * preselects the current value, shows the list and returns the pick.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Layout;

namespace VELVATEC.Roadsoft.TrafficCount
    {
    public class VehicleClassListBoxEditor : DALRINOR.SmartPropertyGrid.ListBoxEditor
        {

        /// <summary>
        /// Loaded only on first construction, so later editors reuse this list, whose order must
        /// match the list box items for IndexOf.
        /// </summary>
        private static IList<VehicleClass> _class;

        public VehicleClassListBoxEditor()
            {
            if (_class == null)
                {
                _class = VehicleClass.GetVehicleClass();
                }

            // Visible rows are capped at 10: 25 classes give a height of 10 font heights, and 4
            // classes give 4.
            int pixels = _class.Count;
            if (pixels > 10)
                pixels = 10;

            this.ListBoxControl.Size = new Size(0, this.ListBoxControl.Font.Height * pixels);
            foreach (var c in _class)
                {
                this.ListBoxControl.Items.Add(c);
                }

            this.ListBoxControl.DisplayMember = "ClassDescription";
            this.ListBoxControl.ValueMember = "VehicleClassID";
            }

        public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
            {
            this.Service = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));

            if (this.Service == null)
                return value;

            if (value != null)
                {
                IgnoredSelectedIndexChanged = true;
                // IndexOf yields -1 for a value not in the cached list, which clears the selection
                // just as a null value does.
                this.ListBoxControl.SelectedIndex = _class.IndexOf((VehicleClass)value);
                IgnoredSelectedIndexChanged = false;
                }
            else
                {
                IgnoredSelectedIndexChanged = true;
                this.ListBoxControl.SelectedIndex = -1;
                IgnoredSelectedIndexChanged = false;
                }

            // Blocks until the drop-down closes; without a selected VehicleClass, the original
            // value is returned.
            this.Service.DropDownControl(ListBoxControl);

            if (this.ListBoxControl.SelectedItem != null)
                {
                var c = this.ListBoxControl.SelectedItem as VehicleClass;
                if (c != null)
                    return c;
                }
            return value;
            }

        }
    }
