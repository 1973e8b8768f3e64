/*
 * Type-descriptor context that also exposes an ObjectXmlSerializer; hidden from editor browsing.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
interface IDesignTimeContext : ITypeDescriptorContext
{
	ObjectXmlSerializer DesignContext { get; }
}
