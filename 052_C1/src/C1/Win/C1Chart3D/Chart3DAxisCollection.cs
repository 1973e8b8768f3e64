/*
 * Holds the area's three axes in fixed slots 0, 1 and 2 for X, Y and Z, and returns them by index
 * or by letter. Replacing axes through SetAxes also updates the parent area's XAxis, YAxis and
 * ZAxis references, reattaches every axis, recomputes scales and invalidates the area. The font
 * properties read and write the area's view directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Collections; 
using System.ComponentModel;
using System.Drawing.Design;
 

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Chart 3D axis collection
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter)), Editor(typeof(Chart3DAxisCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]	
	public class Chart3DAxisCollection : System.Collections.ReadOnlyCollectionBase 
	{
		#region ** fiedls
		/// <summary>
		/// Must be set before SetAxes, RefreshAxes, DrawAxes or the font properties are used; the
		/// parameterless constructor leaves it null.
		/// </summary>
		internal Chart3DArea ParentArea;
		#endregion

#region ** ctor
		internal Chart3DAxisCollection()
		{
		}
		internal Chart3DAxisCollection(Chart3DArea ca)
		{
			ParentArea = ca;
		}
		#endregion

		#region ** object model
		/// <summary>
		/// Returns a single axis by its index in axis collection
		/// </summary>
		public Chart3DAxis this [int index]
		{
			get
			{
				return (Chart3DAxis) InnerList[index];
			}
		}
		public Chart3DAxis this [string name]
		{
			get
			{
				// Only the single letters X, Y and Z in either case match, so a name such as
				// "xaxis" returns null, and a null name throws.
				if(name.Equals("X") || name.Equals("x"))
					return this[0];
				else if(name.Equals("Y") || name.Equals("y"))
					return this[1];
				else if (name.Equals("Z") || name.Equals("z"))
					return this[2];
				return null;
			}
		}
		internal void AddAxis(Chart3DAxis axis)
		{
			this.InnerList.Add(axis);
		}
		internal void SetAxes(Chart3DAxis x, Chart3DAxis y, Chart3DAxis z)
		{			
			if(x != null)
			{
				// Assigning by index needs all three slots to exist, so AddAxis must have been
				// called three times first; a null argument leaves that slot unchanged.
				this.InnerList[0] = x;
				this.ParentArea.XAxis = x;
			}
			if(y != null)
			{
				this.InnerList[1] = y;
				this.ParentArea.YAxis = y;
			}
			if(z != null)
			{
				this.InnerList[2] = z;
				this.ParentArea.ZAxis = z;
			}
			
			// Reattaches all three axes, not only the replaced ones, before RefreshAxes recomputes
			// their scales.
			foreach(Chart3DAxis axis in this)
				axis.Attach(ParentArea.Chart2, ParentArea);
				
			this.RefreshAxes();
		}
		[LocalizedDescription("Gets the axis title font")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Font AxisTitleFont
		{
			get {return ParentArea.View.AxisTitleFont;}
			set {ParentArea.View.AxisTitleFont = value; }
		}
		[LocalizedDescription("Gets the axis label font")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Font AxisFont
		{
			get {return ParentArea.View.AxisFont;}
			set {ParentArea.View.AxisFont = value;}
		}

		#endregion

		public override string ToString() {return "(Collection)";}

		internal void RefreshAxes()
		{
			foreach(Chart3DAxis axis in this)
				axis.UpdateScale();
			ParentArea.Invalidate();
		}

		internal void DrawAxes(System.Drawing.Graphics g, bool mirror)
		{
			// Reads the area's axis references rather than the inner list; SetAxes keeps the two
			// the same.
			ParentArea.XAxis.DrawGridLines(g, mirror);
			ParentArea.YAxis.DrawGridLines(g, mirror);
			ParentArea.ZAxis.DrawGridLines(g, mirror);
		}
		public void CopyTo(Chart3DAxis[] array, int index)
		{
			this.InnerList.CopyTo(array, index);
		}

	}		
}
