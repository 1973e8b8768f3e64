/*
 * Lets a design-time property grid pick a data type from a drop-down list of the short names of
 * SupportedTypes, and converts between a Type and that short name in both directions. The base
 * editor fills the list through FillListBox and maps entries with stringFromObject and
 * objectFromString, while GetEditStyle turns the drop-down off for point data.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;

namespace C1.Win.C1Chart
{
	public class DataTypeEditor : C1.Win.C1ChartBase.BaseEnumEditor
	{
		private string[] GetTypeNames()
		{
			// return the names of the supported data types
			string[] ret = new string[SupportedTypes.Length];
			for (int i = 0; i < SupportedTypes.Length; i++)
			{
				ret[i] = SupportedTypes[i].Name;
			}
			return ret;
		}

		/// <summary>
		/// The order here is the order shown in the list; each entry's Name, such as Single for
		/// float, is the text the editor displays.
		/// </summary>
		internal static Type[] SupportedTypes = {	typeof(float), 
						   typeof(double), 
						   typeof(DateTime), 
						   typeof(short),
						   typeof(int),
						   typeof(long),
						   typeof(decimal)};


		#region Fill/Draw code

		protected override string stringFromObject(object o)
		{
			return ((Type)o).Name;
		}

		protected override object objectFromString(string s)
		{
			// Names from stringFromObject lack the namespace, so Double becomes System.Double
			// before Type.GetType resolves it; a name already prefixed is left as it is.
			if (!s.StartsWith("System."))
				s = "System." + s;
			
			return Type.GetType(s);
		}

		public DataTypeEditor() : base()
		{
		}
		
		protected override void FillListBox(ListBox box, ITypeDescriptorContext context)
		{
			string[] typeNames = GetTypeNames();
			box.Items.AddRange(typeNames);
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null)
			{
				// point data types are read-only, so we pass "None" here
				if (context.Instance is ChartDataArray)
				{
					if (((ChartDataArray)context.Instance).ArrayIndex == SeriesData._arrayIndexEnum.PointData)
						return UITypeEditorEditStyle.None;
				}
				else if (context.Instance is ChartCoordArray && ((ChartCoordArray)context.Instance).kind == ChartCoordData.CoordKind.PointF)
					return UITypeEditorEditStyle.None;

				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		#endregion
	}

}
