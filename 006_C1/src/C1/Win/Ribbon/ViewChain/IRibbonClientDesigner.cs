using System.ComponentModel;
using System.ComponentModel.Design;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The designer of a ribbon control (the ribbon's, the status bar's), as the ribbon's parts and
    /// editors reach it at design time: the design services, change notifications, and the
    /// floating editors it shows for the parts.
    /// </summary>
    internal interface IRibbonClientDesigner
    {
        bool Initialized { get; }
        bool UndoInProgress { get; }
        IComponentChangeService ChangeService { get; }
        IDesignerHost DesignerHost { get; }
        ISelectionService SelectionService { get; }
        bool Changing(Component component, PropertyDescriptor pd);
        void Changed(Component component, PropertyDescriptor pd);
        void ResetGlyphsIfNotHovered();
        void DeselectQatItem(object item);
        void SmartClear(RibbonGroup group);
        void SmartClear(RibbonTab tab);
        void SmartClear(RibbonContextualTabGroup tabGroup);
        void ClearFloatieOwners();
        void AddQatFloatieOwner(RibbonQat qat);
        void AddConfigToolBarFloatieOwner(RibbonConfigToolBar configToolBar);
        void AddTopToolBarFloatieOwner(RibbonTopToolBar topToolBar);
        void AddBottomToolBarFloatieOwner(RibbonBottomToolBar bottomToolBar);
        void AddAppMenuFloatieOwner(RibbonApplicationMenu appMenu);
        void AddStatusBarPaneFloatieOwner(bool isRightPane);
        void AddTabGroupFloatieOwner(RibbonContextualTabGroup tabGroup);
        void AddTabFloatieOwner(RibbonTab tab);
        void AddGroupFloatieOwner(RibbonGroup group);
        void AddItemFloatieOwner(RibbonItem item);
        void RemoveFloatieOwner(object element);
        void SelectComponent(Component component);
    }

    internal partial interface IRibbonControl
    {
        /// <summary>Gets the control's designer at design time, or null.</summary>
        IRibbonClientDesigner ClientDesigner { get; }
    }

    public partial class MellaRa
    {
        IRibbonClientDesigner IRibbonControl.ClientDesigner
        {
            get
            {
                IDesignerHost host = Site != null ? (IDesignerHost)Site.GetService(typeof(IDesignerHost)) : null;
                return host != null ? host.GetDesigner(this) as IRibbonClientDesigner : null;
            }
        }
    }
}
