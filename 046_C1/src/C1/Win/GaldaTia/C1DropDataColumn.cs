using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Data column used by the drop-down control; its converter
	/// hides editing related properties from the properties grid.
	/// </summary>
	[TypeConverter(typeof(DropDataColumnConverter))]
	public class C1DropDataColumn : C1DataColumn
	{
		/// <summary>
		/// Both constructors pass straight through to the base column.
		/// </summary>
		public C1DropDataColumn(PropertyDescriptor p, BaseGrid.Frame owner)
			:base(p, owner)
		{
		}

		public C1DropDataColumn() : base()
		{
		}
	}
}
