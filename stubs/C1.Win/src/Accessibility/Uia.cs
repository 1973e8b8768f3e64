// Stand-in (C1.Win accessibility): the UI automation items a control lists for its inner parts; only what the
// ribbon's popups call.
using System;
using System.Collections.Generic;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Windows.Forms;

namespace C1.Win.Accessibility
{
    /// <summary>A control that hands UI automation the items it holds.</summary>
    public interface ISupportUia
    {
    }

    /// <summary>A part that lists the automation items inside it.</summary>
    public interface ISupportUiaContainer
    {
        IEnumerable<UiaItem> InnerItems { get; }
    }

    /// <summary>One automation item: a name, a control type and the control that hosts it.</summary>
    public class UiaItem : IRawElementProviderSimple
    {
        public UiaItem(UiaItemContainer parent, Control control, string name)
        {
            Parent = parent;
            Control = control;
            Name = name;
        }

        public UiaItemContainer Parent { get; private set; }

        public Control Control { get; protected set; }

        public virtual string Name { get; set; }

        protected virtual ControlType ControlType
        {
            get { return ControlType.Custom; }
        }

        public ProviderOptions ProviderOptions
        {
            get { return ProviderOptions.ServerSideProvider; }
        }

        public IRawElementProviderSimple HostRawElementProvider
        {
            get
            {
                Control c = Control;
                return c != null && c.IsHandleCreated ? AutomationInteropProvider.HostProviderFromHandle(c.Handle) : null;
            }
        }

        public virtual object GetPatternProvider(int patternId)
        {
            return null;
        }

        public virtual object GetPropertyValue(int propertyId)
        {
            if (propertyId == AutomationElementIdentifiers.NameProperty.Id)
                return Name;
            if (propertyId == AutomationElementIdentifiers.ControlTypeProperty.Id)
                return ControlType.Id;
            return null;
        }
    }

    /// <summary>An automation item that holds other items.</summary>
    public class UiaItemContainer : UiaItem
    {
        private readonly List<UiaItem> _items = new List<UiaItem>();

        public UiaItemContainer(UiaItemContainer parent, Control control, string name)
            : base(parent, control, name)
        {
        }

        public IList<UiaItem> Items
        {
            get { return _items; }
        }
    }
}

namespace C1.Win.Accessibility.Items
{
    /// <summary>A list of automation items, filled from the part that holds them.</summary>
    public class UiaList : UiaItemContainer
    {
        private readonly ISupportUiaContainer _source;

        public UiaList(UiaItemContainer parent, Control control, ISupportUia owner, ISupportUiaContainer source,
            ISelectionProvider selection, object scroll, object view)
            : base(parent, control, parent != null ? parent.Name : null)
        {
            _source = source;
            Selection = selection;
        }

        public ISelectionProvider Selection { get; private set; }

        protected override ControlType ControlType
        {
            get { return ControlType.List; }
        }

        /// <summary>Takes the items the source lists now.</summary>
        public void Initialize()
        {
            Items.Clear();
            if (_source != null)
                foreach (UiaItem item in _source.InnerItems)
                    Items.Add(item);
        }

        public override object GetPatternProvider(int patternId)
        {
            return patternId == SelectionPatternIdentifiers.Pattern.Id ? Selection : null;
        }
    }

    /// <summary>An item of a <see cref="UiaList"/>, named after the element that shows it.</summary>
    public class UiaListItem : UiaItem
    {
        public UiaListItem(UiaList list, C1.Framework.Element element, object invoke, object selection,
            object toggle, object expand, object value)
            : base(list, list != null ? list.Control : null, element != null ? element.UiaName : null)
        {
            Element = element;
        }

        public C1.Framework.Element Element { get; private set; }

        protected override ControlType ControlType
        {
            get { return ControlType.ListItem; }
        }
    }
}
