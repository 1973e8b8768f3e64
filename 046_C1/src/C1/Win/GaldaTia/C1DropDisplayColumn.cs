using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Resources;
using System.Security.Permissions;
using System.Runtime.CompilerServices;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Design;
using C1.Win.GaldaTia.Localization;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Display column used by the drop-down control.
	/// </summary>
	[TypeConverter(typeof(DropDisplayColumnConverter))]
	public class C1DropDisplayColumn : C1DisplayColumn
	{
		internal C1DropDisplayColumn()
		{
		}
	
		internal C1DropDisplayColumn(BaseGrid.View v, C1DataColumn dc) : base(v, dc)
		{
		}
	
		internal C1DropDisplayColumn(BaseGrid.View v) : base(v)
		{
		}
	
		internal C1DropDisplayColumn(BaseGrid.View v, C1DisplayColumn cdc) : base(v, cdc)
		{
		}
					
		/// <summary>
		///Gets or sets index of the data column the display column is linked to.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		protected override int DCIdx
		{
			get { return base.DCIdx; }
			set { base.DCIdx = value; }
		}
	}
}
