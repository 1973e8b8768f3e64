/*
 * Design-time support for the dropdown control: it adds context-menu verbs to rebuild or clear
 * columns and show the about box, enables the column verbs according to the control's state each
 * time the menu opens, and supplies the smart-tag action list. After a column rebuild or clear it
 * reports a change of the PropBag property, so the designer marks the form as modified and
 * re-serializes the control.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using System.Reflection;
using System.Windows.Forms;
using C1.Util;
using System.Drawing.Design;

namespace C1.Win.GaldaTia
{
    internal class DropdownDesigner : ControlDesigner
    {
        private Assembly _assembly;
        private DesignerVerb _retriverFieldVerb;
        private DesignerVerb _clearFieldVerb;

        private DesignerActionListCollection _actionLists;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);
            // Stored here but not read anywhere in this class.
            _assembly = Assembly.GetAssembly(component.GetType());

            _retriverFieldVerb = new DesignerVerb(Localization.DesignStrings.RetrieveFields,
                new EventHandler(OnClickRetrieveFields));
            _clearFieldVerb = new DesignerVerb(Localization.DesignStrings.ClearFields,
                new EventHandler(OnClickClearFields));
 
            Verbs.Add(_retriverFieldVerb);
            Verbs.Add(_clearFieldVerb);

            Verbs.Add(new DesignerVerb(Localization.DesignStrings.AboutTrueDBDropdown, new EventHandler(this.OnClickAbout)));
            C1TrueDBDropdown grid = Component as C1TrueDBDropdown;
            if (grid != null)
            {
                // Brings the control's layout up to date as soon as the designer attaches.
                grid.UpdateLayout();
            }
        }
        protected override void OnContextMenu(int x, int y)
        {
            C1TrueDBDropdown grid = Control as C1TrueDBDropdown;
            if (grid != null)
            {
                // Verb states are recomputed every time the menu opens, before the base class
                // shows it: retrieving fields needs a data source, and clearing is offered only
                // once the column layout is marked Modified.
                _retriverFieldVerb.Enabled = (grid.dataSource != null);
                _clearFieldVerb.Enabled = (grid.columnLayoutState == LayoutEnum.Modified);
            }

            base.OnContextMenu(x, y);
        }

        #region ActionLists
        /// <summary>
        /// Gets the design-time action lists supported by the 
        /// component associated with the designer.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // Built once on first access and cached; the cast throws if the designed control
                // is not a C1TrueDBDropdown.
                if (_actionLists == null)
                {
                    _actionLists = new DesignerActionListCollection();
                    _actionLists.Add(new GridDropdownActionList(this, (C1TrueDBDropdown)Control,
                        (ISelectionService)GetService(typeof(ISelectionService))));
                }
                return _actionLists;
            }
        }

        private void OnClickAbout(object sender, EventArgs e)
        {
            C1.Util.Licensing.ProviderInfo.ShowAboutBox(Control);
     }
        private void OnClickRetrieveFields(object sender, EventArgs e)
        {
            C1TrueDBDropdown grid = Control as C1TrueDBDropdown;
            if (grid != null)
            {
                grid.RebuildColumns();
                // Column changes do not go through a property setter, so the change has to be
                // announced by hand.
                FireComponentChanged();
            }
        }

        private void OnClickClearFields(object sender, EventArgs e)
        {
            C1TrueDBDropdown grid = Control as C1TrueDBDropdown;
            if (grid != null)
            {
                grid.ClearAllColumns();
                FireComponentChanged();
            }
        }
 
        private void FireComponentChanged()
        {
            IComponentChangeService ichanger = (IComponentChangeService)GetService(typeof(IComponentChangeService));
            if (ichanger != null)
            {

                // PropBag is named as the changed member because the column rebuild and clear are
                // not tied to a single property of their own; old and new values are passed as
                // null.
                PropertyDescriptor tableProperty = TypeDescriptor.GetProperties(typeof(C1TrueDBDropdown))["PropBag"];

                // Changing is raised before Changed, as the change service expects for every edit.
                ichanger.OnComponentChanging(Control, tableProperty);
                ichanger.OnComponentChanged(Control, tableProperty, null, null);
            }
        }
        #endregion
    }
}
