/*
 * Declares two public interfaces: one for components that supply their elements and designer data,
 * and one for XML loading and saving.
 */
using System.ComponentModel;
using System.Xml;

namespace C1.Win.BrataRel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IInputComponent
    {
        bool Initializing { get; }
        IContainer Container { get; }
        InputComponentCollection GetComponents();
        C1.Framework.ElementList GetElements();
        NewItemType[] GetEditorNewItemTypes();
        int GetDefaultNewTypeIndex();
        string GetEditorCaption();
    }

    /// <summary>
    /// Load reads state from an XmlNode while Save writes through an XmlWriter, so an implementer
    /// must read back the same layout it writes.
    /// </summary>
    public interface IInputXmlSerializable
    {
        void Load(XmlNode node);
        void Save(XmlWriter writer);
    }
}
