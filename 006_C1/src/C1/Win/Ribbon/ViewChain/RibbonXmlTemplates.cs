using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// Provides data for the <see cref="RibbonControl.ItemDeserialized"/> event.
    /// </summary>
    public class ItemDeserializedEventArgs : EventArgs
    {
        /// <summary>Initializes a new instance of the <see cref="ItemDeserializedEventArgs"/> class.</summary>
        public ItemDeserializedEventArgs(RibbonItem item)
        {
            Item = item;
        }

        /// <summary>Gets the item read from an XML template (a pasted item).</summary>
        public RibbonItem Item { get; private set; }
    }

    internal partial interface IRibbonControl
    {
        /// <summary>Tells that an item was read from an XML template.</summary>
        void RaiseItemDeserialized(ItemDeserializedEventArgs e);
    }

    public abstract partial class RibbonControl
    {
        /// <summary>Occurs when an item was read from an XML template (pasted at design time).</summary>
        public event EventHandler<ItemDeserializedEventArgs> ItemDeserialized;

        void IRibbonControl.RaiseItemDeserialized(ItemDeserializedEventArgs e)
        {
            ItemDeserialized?.Invoke(this, e);
        }
    }

    /// <summary>
    /// The XML template of an item (what copy and paste in the designer carry): an "item" element with the item's
    /// class in "type", its name in "id", its text in "text", its other plain settings as attributes (images as
    /// base64 PNG), and a "list" element for each of its item lists holding the items of that list.
    /// </summary>
    public abstract partial class RibbonItem
    {
        /// <summary>Writes the item, with the items of its lists, as an "item" element.</summary>
        internal void Save(XmlWriter writer)
        {
            writer.WriteStartElement("item");
            writer.WriteAttributeString("type", GetType().Name);
            XmlUtil.Write(writer, "id", Name, string.Empty);
            XmlUtil.Write(writer, "text", Text, string.Empty);
            foreach (PropertyDescriptor pd in TemplateProperties())
            {
                object value = pd.GetValue(this);
                if (value is Image)
                    XmlUtil.WriteImage(writer, pd.Name, (Image)value);
                else if (value != null && pd.ShouldSerializeValue(this))
                    writer.WriteAttributeString(pd.Name, pd.Converter.ConvertToInvariantString(value));
            }
            SaveLists(this, writer);
            writer.WriteEndElement();
        }

        /// <summary>Writes a "list" element for each item list of an item or control that holds items.</summary>
        internal static void SaveLists(object owner, XmlWriter writer)
        {
            foreach (PropertyDescriptor pd in TemplateLists(owner))
            {
                IList list = (IList)pd.GetValue(owner);
                if (list == null || list.Count == 0)
                    continue;
                writer.WriteStartElement("list");
                writer.WriteAttributeString("name", pd.Name);
                foreach (RibbonItem item in list)
                    item.Save(writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the item's settings and the items of its lists from its "item" element (the item itself was made
        /// from the node's "type" and "id" by <see cref="Create"/>, or is a new tab or group).
        /// </summary>
        internal void Load(XmlNode node, IRibbonControl control)
        {
            Text = XmlUtil.Read(node, "text", Text);
            foreach (PropertyDescriptor pd in TemplateProperties())
            {
                if (node.Attributes[pd.Name] == null)
                    continue;
                if (typeof(Image).IsAssignableFrom(pd.PropertyType))
                    pd.SetValue(this, XmlUtil.ReadImage(node, pd.Name));
                else
                    pd.SetValue(this, pd.Converter.ConvertFromInvariantString(node.Attributes[pd.Name].Value));
            }
            LoadLists(this, node, control);
        }

        /// <summary>Adds to the item lists of an item or control the items its "list" elements hold.</summary>
        internal static void LoadLists(object owner, XmlNode node, IRibbonControl control)
        {
            PropertyDescriptorCollection lists = TypeDescriptor.GetProperties(owner);
            foreach (XmlNode listNode in node.ChildNodes)
            {
                PropertyDescriptor pd = listNode.Name == "list" ? lists[XmlUtil.Read(listNode, "name", string.Empty)] : null;
                IList list = pd != null && IsItemList(pd.PropertyType) ? pd.GetValue(owner) as IList : null;
                if (list == null)
                    continue;
                foreach (XmlNode itemNode in listNode.ChildNodes)
                {
                    RibbonItem item = itemNode.Name == "item" ? Create(itemNode, control) : null;
                    if (item == null)
                        continue;
                    list.Add(item);
                    item.Load(itemNode, control);
                }
            }
        }

        /// <summary>The settings a template carries: the writable ones the designer saves that a string or an image holds.</summary>
        private System.Collections.Generic.IEnumerable<PropertyDescriptor> TemplateProperties()
        {
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(this))
            {
                if (pd.IsReadOnly || pd.SerializationVisibility != DesignerSerializationVisibility.Visible || pd.Name == "Name" || pd.Name == "Text")
                    continue;
                if (typeof(Image).IsAssignableFrom(pd.PropertyType)
                    || (pd.Converter.CanConvertTo(typeof(string)) && pd.Converter.CanConvertFrom(typeof(string))))
                    yield return pd;
            }
        }

        /// <summary>The item lists a template carries; the toolbars' and menus' link lists (the QAT's) only point at other items.</summary>
        internal static System.Collections.Generic.IEnumerable<PropertyDescriptor> TemplateLists(object owner)
        {
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(owner))
            {
                if (pd.SerializationVisibility == DesignerSerializationVisibility.Content && IsItemList(pd.PropertyType)
                    && !typeof(RibbonQatItemCollection).IsAssignableFrom(pd.PropertyType))
                    yield return pd;
            }
        }

        private static bool IsItemList(Type type)
        {
            for (; type != null; type = type.BaseType)
            {
                if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(RibbonCollection<>))
                    return true;
            }
            return false;
        }
    }

    public partial class C1StatusBar
    {
        /// <summary>Writes the panes' items to an XML template file (a "statusBar" element).</summary>
        internal void Save(string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("statusBar");
                RibbonItem.SaveLists(this, writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the panes' items from an XML template file in place of the items they held; false (and the panes
        /// as they were) when the file holds no status bar template.
        /// </summary>
        internal bool Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException)
            {
                return false;
            }
            XmlNode root = doc.SelectSingleNode("statusBar");
            if (root == null)
                return false;
            LeftPaneItems.ClearAndDispose();
            RightPaneItems.ClearAndDispose();
            RibbonItem.LoadLists(this, root, this);
            RefreshPanes();
            return true;
        }
    }

    public partial class MellaRa
    {
        /// <summary>Writes the ribbon's tabs, contextual tab groups and item lists to an XML template file (a "ribbon" element).</summary>
        internal void Save(string fileName)
        {
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                writer.WriteStartElement("ribbon");
                RibbonItem.SaveLists(this, writer);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Reads the ribbon's tabs, contextual tab groups and item lists from an XML template file in place of
        /// those it held; false (and the ribbon as it was) when the file holds no ribbon template.
        /// </summary>
        internal bool Load(string fileName)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(fileName);
            }
            catch (XmlException)
            {
                return false;
            }
            XmlNode root = doc.SelectSingleNode("ribbon");
            if (root == null)
                return false;
            foreach (PropertyDescriptor pd in RibbonItem.TemplateLists(this))
            {
                IList list = (IList)pd.GetValue(this);
                foreach (IDisposable item in new ArrayList(list))
                {
                    list.Remove(item);
                    item.Dispose();
                }
            }
            RibbonItem.LoadLists(this, root, this);
            return true;
        }
    }
}
