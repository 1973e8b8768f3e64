/*
 * Design-time contract: an implementer receives its parent through SetParent, is called after
 * deserialization with the writer context, and exposes text, all hidden from editor browsing.
 */
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;

[EditorBrowsableAttribute(EditorBrowsableState.Never)]
interface IDesignTimeParent
{
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	void SetParent(object o);
	
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	void AfterDeserialization(DocumentWriterBase context);
	
	[EditorBrowsableAttribute(EditorBrowsableState.Never)]
	string Text { get; set; }
}
