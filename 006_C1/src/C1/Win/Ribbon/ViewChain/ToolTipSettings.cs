using System;
using System.ComponentModel;
using System.Drawing;
using System.Xml;
using C1.Framework;
using C1.Win.C1SuperTooltip;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The settings of a ribbon control's own tooltip (the one it uses while no external tooltip is set): its
    /// appearance and the images its texts name. They can be written to and read back from a "toolTipSettings"
    /// XML element (the tooltip editor keeps them so that Cancel puts them back).
    /// </summary>
    public class ToolTipSettings
    {
        private readonly C1SuperTooltipBase _tooltip;

        internal ToolTipSettings(C1SuperTooltipBase tooltip)
        {
            _tooltip = tooltip;
        }

        /// <summary>Gets the images the tooltip texts name by key.</summary>
        public ImageCollection Images
        {
            get { return _tooltip.Images; }
        }

        /// <summary>Writes the settings and images as a "toolTipSettings" element.</summary>
        internal void Save(XmlWriter writer)
        {
            writer.WriteStartElement("toolTipSettings");
            foreach (PropertyDescriptor pd in Settings())
                writer.WriteAttributeString(pd.Name, pd.Converter.ConvertToInvariantString(pd.GetValue(_tooltip)));
            foreach (ImageEntry entry in Images)
            {
                writer.WriteStartElement("image");
                writer.WriteAttributeString("key", entry.Key);
                XmlUtil.WriteImage(writer, "data", entry.Image);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>Reads the settings and images back from a "toolTipSettings" element.</summary>
        internal void Load(XmlNode node)
        {
            foreach (PropertyDescriptor pd in Settings())
            {
                XmlAttribute a = node.Attributes[pd.Name];
                if (a != null)
                    pd.SetValue(_tooltip, pd.Converter.ConvertFromInvariantString(a.Value));
            }
            Images.Clear();
            foreach (XmlNode child in node.SelectNodes("image"))
                Images.Add(new ImageEntry { Key = XmlUtil.Read(child, "key", string.Empty), Image = XmlUtil.ReadImage(child, "data") });
        }

        /// <summary>The tooltip's plain settings (the ones a string holds; images and fonts aside).</summary>
        private System.Collections.Generic.IEnumerable<PropertyDescriptor> Settings()
        {
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(_tooltip))
            {
                if (!pd.IsReadOnly && pd.PropertyType != typeof(Font) && !typeof(Image).IsAssignableFrom(pd.PropertyType)
                    && pd.GetValue(_tooltip) != null && pd.Converter.CanConvertTo(typeof(string)) && pd.Converter.CanConvertFrom(typeof(string)))
                    yield return pd;
            }
        }
    }

    internal partial interface IRibbonControl
    {
        /// <summary>Gets the tooltip the control shows: the external one when set, else its own.</summary>
        C1SuperTooltipBase EffectiveTooltip { get; }

        /// <summary>Gets whether an external tooltip is set.</summary>
        bool IsExternalTooltip { get; }

        /// <summary>Gets the settings of the control's own tooltip.</summary>
        ToolTipSettings ToolTipSettings { get; }
    }

    public abstract partial class RibbonControl
    {
        private ToolTipSettings _toolTipSettings;

        bool IRibbonControl.IsExternalTooltip
        {
            get { return SuperTooltip != null; }
        }

        ToolTipSettings IRibbonControl.ToolTipSettings
        {
            get { return _toolTipSettings ?? (_toolTipSettings = new ToolTipSettings(InnerTooltip)); }
        }
    }
}
