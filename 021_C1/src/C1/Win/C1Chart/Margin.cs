using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using C1.Win.C1ChartBase;
using C1.Win.C1Chart;
using C1.Util;
using C1.Util.Licensing;
using ns = System.Collections.Specialized;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// The chart margin.
    /// </summary>
    [TypeConverter(typeof(Margin.TypeConverter))]
	public class Margin
	{
		/// <summary>
		/// Left null by the parameterless constructor; members other than the constructors
		/// dereference it and need a model attached first.
		/// </summary>
		internal Margins2 model;

		internal Margin()
		{
		}
		internal Margin(Margins2 margins)
		{
			model = margins;
		}
		/// <summary>
		/// Gets or sets the top margin of the object.  If &lt; 0, then the margin is calculated automatically
		/// </summary>
		[LocalizedDescription("Gets or sets the top margin of the object.  If < 0, then the margin is calculated automatically")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Top
		{
			get { return model.Top; }
			set { model.Top = value; }
		}
		/// <summary>
		/// Gets or sets the left margin of the object.  If &lt; 0, then the margin is calculated automatically
		/// </summary>
		[LocalizedDescription("Gets or sets the left margin of the object.  If < 0, then the margin is calculated automatically")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Left
		{
			get{ return model.Left; }
			set{ model.Left = value; }
		}
		/// <summary>
		/// Gets or sets the bottom margin of the object.  If &lt; 0, then the margin is calculated automatically
		/// </summary>
		[LocalizedDescription("Gets or sets the bottom margin of the object.  If < 0, then the margin is calculated automatically")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Bottom
		{
			get { return model.Bottom; }
			set { model.Bottom = value; }
		}
		/// <summary>
		/// Gets or sets the right margin of the object.  If &lt; 0, then the margin is calculated automatically
		/// </summary>
		[LocalizedDescription("Gets or sets the right margin of the object.  If < 0, then the margin is calculated automatically")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public int Right
		{
			get{ return model.Right; }
			set{ model.Right = value; }
		}
		internal bool IsAutomatic()
		{
			// Automatic means the underlying margins are unset; negative individual sides also
			// mean automatic per the property docs.
			return model.IsUnset;
		}

        internal static Margin FromModel(Margins2 margins)
        {
            if (margins == null) return null;
            return new Margin(margins);
        }

        internal void CopyFrom(Margin objectToBeCloned)
        {
            // Copies values into this instance's existing model instead of sharing the source's,
            // so the two margins stay independent.
            model.CopyFrom(objectToBeCloned.model);
        }

		/// <summary>
		/// Sets the margins values.
		/// </summary>
		/// <param name="left">Specifies left margin.</param>
		/// <param name="top">Specifies top margin.</param>
		/// <param name="right">Specifies right margin.</param>
		/// <param name="bottom">Specifies bottom margin.</param>
		public void SetMargins(int left, int top, int right, int bottom)
		{
			// Each side is assigned separately, so any per-side change handling in the model runs
			// once per side.
			model.Left = left;
			model.Top = top;
			model.Right = right;
			model.Bottom = bottom;
		}
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class TypeConverter : c1ChartToStringTypeConverter
		{
			protected override object ObjFromString(object obj, string str)
			{
				// A context object of type Margin is created first so the base parser has a target
				// to fill from the string.
				object ret = this.CreateContextObject(obj, typeof(Margin));
				return base.ObjFromString(ret, str);
			}
		}
	}
}
