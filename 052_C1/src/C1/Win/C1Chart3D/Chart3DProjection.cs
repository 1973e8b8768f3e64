/*
 * Exposes two flags for projected drawing, contours and zones, and reports changes to either one
 * through the owning area. Both setters call NotifyChanges, and that method is overridden here to
 * forward the notice to the Contour of the area's first group. IsProjected is true when either
 * flag is set.
 */
#region Using directives

using System.ComponentModel;
using System.Xml.Serialization;

#endregion

namespace C1.Win.C1Chart3D
{
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class Chart3DProjection : Notifier
	{
		internal bool contoured;
		internal bool zoned;

		internal Chart3DProjection() : base(null)
		{
		}

		internal Chart3DProjection(INotifyChanges owner) : base(owner)
		{
		}

		#region Properties

		/// <include file='CodeComments/Chart3DProjection.xml' path='//Member[@name="IsContoured"]/*'/>
		[DefaultValue(false), XmlAttribute(), LocalizedDescription("Gets or sets whether projected contours are to be drawn.")]
		public bool IsContoured
		{
			get
			{
				return contoured;
			}
			set
			{
				contoured = value;
				NotifyChanges();
			}
		}

		/// <include file='CodeComments/Chart3DProjection.xml' path='//Member[@name="IsZoned"]/*'/>
		[DefaultValue(false), XmlAttribute(), LocalizedDescription("Gets or sets whether the chart is zoned.")]
		public bool IsZoned
		{
			get
			{
				return zoned;
			}
			set
			{
				zoned = value;
				NotifyChanges();
			}
		}

		#region Not in help reference

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)] 
		public override void NotifyChanges()
		{
			// An owner that is not a Chart3DArea makes the explicit cast throw; a null owner skips
			// the notice, so a projection made with the parameterless constructor changes its
			// flags silently.
			Chart3DArea area = ((Chart3DArea)(m_owner));
			if (area != null)
				area.Groups[0].Contour.NotifyChanges();
		}

		#endregion Not in help reference
		#endregion Properties

		#region Internal properties

		internal bool IsProjected
		{
			get
			{
				return this.contoured || this.zoned;
			}
		}

		#endregion Internal properties

		#region Not in help reference

		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)] 
		internal class ProjectionStringConverter : C1.Win.C1Chart3DBase.c1ChartToStringTypeConverter
		{
			/// <summary>
			/// Wraps the incoming context in a context object for Chart3DProjection before handing
			/// the text to the base parser.
			/// </summary>
			protected override object ObjFromString(object context, string txt)
			{
				object contextObj = CreateContextObject(context, typeof(Chart3DProjection));
				return base.ObjFromString(contextObj, txt);
			}
		}

		#endregion Not in help reference
	}


}
