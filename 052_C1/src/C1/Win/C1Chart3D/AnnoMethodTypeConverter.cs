/*
 * Supplies the property grid's list of annotation-method choices, narrowing it to Values and
 * ValueLabels when the edited object is a Z axis.
 */
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// Summary description for AnnoMethodTypeConverter.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	
	public class AnnoMethodTypeConverter : EnumConverter
	{
		public AnnoMethodTypeConverter() : base(typeof(AnnotationMethodEnum))
		{
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			// A null context, a non-axis instance or an X or Y axis falls through to the base list
			// of every enum value.
			if (context != null && context.Instance is Chart3DAxis && ((Chart3DAxis)context.Instance).AxisType == AxisTypeEnum.AxisZ)
			{
				return new TypeConverter.StandardValuesCollection(new AnnotationMethodEnum[] { AnnotationMethodEnum.Values, AnnotationMethodEnum.ValueLabels });  
			}
			return base.GetStandardValues(context);
		}
	}
}
