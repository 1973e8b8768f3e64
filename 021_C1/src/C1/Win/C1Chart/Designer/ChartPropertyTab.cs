/*
 * Adds a property-grid tab for C1Chart objects that shows the properties of one chart element at a
 * time instead of the chart's own. GetProperties builds the list: first a SelectedElement entry
 * that picks the element, then each property of that element, wrapped so reads and writes go to
 * the element, with the element's Style property replaced by its own properties. Changing
 * SelectedElement stores the choice and calls a Refresh method on the last context passed to
 * GetProperties, so the grid asks for the list again. The element is looked up from Components[0]
 * on every access.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Windows.Forms.Design;
using System.Drawing;
using C1.Win.C1Chart;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;

namespace C1.Win.C1Chart.Designer
{
	#region ** ChartPropertyTab class

	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class ChartPropertyTab: PropertyTab
	{
		/// <summary>
		/// Last context handed to GetProperties; it is null after the two shorter overloads, and
		/// then an element change refreshes nothing.
		/// </summary>
		private object _context;
		/// <summary>
		/// Element whose properties are shown; it starts as Header, the enum's first value, so a
		/// new tab shows the chart header.
		/// </summary>
		private ChartElement _elem;
		// public
		public ChartPropertyTab() {}

		public override Bitmap Bitmap 
		{
			get
			{
				// Loads the tab icon from a manifest resource of this assembly and builds a new
				// Bitmap on every read.
				System.Reflection.Assembly asm = System.Reflection.Assembly.GetExecutingAssembly();
				System.IO.Stream strm = asm.GetManifestResourceStream(
					"C1.Win.C1Chart.ChartPropertyTab.bmp");
				return new Bitmap(strm);
			}
		}
		
		public override string TabName 
		{
			get { return "Chart Tab"; }
		}

		public override bool CanExtend(object o) 
		{
			// Only C1Chart instances get this tab.
			return o is C1Chart;
		}

		public override PropertyDescriptorCollection GetProperties(object component) 
		{
			return GetProperties(null, component, null);
		}

		public override PropertyDescriptorCollection GetProperties(object component, Attribute[] attrs) 
		{
			return GetProperties(null, component, attrs);
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object component, Attribute[] attrs) 
		{
			C1Chart chart = component as C1Chart;
			// Stored even when component is not a chart, so a later element change refreshes
			// whichever context asked last.
			_context = context;
			if (chart == null)
			{
				// For anything other than a chart, the properties come from the component's type
				// converter, or from TypeDescriptor when there is no converter.
				TypeConverter cnv = TypeDescriptor.GetConverter(component);
				if (cnv != null)
					return cnv.GetProperties(context, component, attrs);
				return TypeDescriptor.GetProperties(component, attrs);
			}
			ArrayList plist = new ArrayList();
			// The element picker always comes first in the list.
			plist.Add(new SelectedElementProperty(this));
			PropertyDescriptorCollection objProps;
			// The properties come from the selected element, not from component; component only
			// decides whether this branch runs.
			objProps = TypeDescriptor.GetProperties(SelectedObject, attrs);
			foreach (PropertyDescriptor p in objProps)
			{
				if (p.Name == "Style")
				{
					PropertyDescriptorCollection	styleProps;
					// A property named Style is replaced by the properties of its current value,
					// and each of them is put in the Style category.
					styleProps = TypeDescriptor.GetProperties(p.GetValue(SelectedObject), attrs);
					foreach (PropertyDescriptor sp in styleProps)
						plist.Add(new StylePropertyDescriptor(this, sp));
				}
				else
				{
					// A property with no ChartPropertyAttribute is shown under Misc; one that has
					// the attribute uses its Category and is left out when Visible is false.
					ChartPropertyAttribute a = (ChartPropertyAttribute)p.Attributes[typeof(ChartPropertyAttribute)];
					string category = (a == null) ? "Misc" : a.Category;
				    if (a == null || a.Visible )
						plist.Add(new WrappedPropertyDescriptor(this, p, category));
				}
			}
			return new PropertyDescriptorCollection(
				(PropertyDescriptor[])plist.ToArray(typeof(PropertyDescriptor)));
		}

		// private
		private ChartElement CurrectElement
		{
			get { return _elem; }
			set
			{
				// Refresh runs only on a real change; setting the same element again does nothing.
				if (_elem != value)
				{
					_elem = value;
					if (_context != null)
					{
						// Looks up a public method named Refresh on the stored context by
						// reflection and invokes it with no arguments; if there is no such method,
						// nothing is refreshed.
						MethodInfo mi = _context.GetType().GetMethod("Refresh");
						if (mi != null)
							mi.Invoke(_context, null);
					}
				}
			}
		}

		// fake property which returns current element
		private class SelectedElementProperty : PropertyDescriptor 
		{
			private ChartPropertyTab _owner;
			/// <summary>
			/// RefreshPropertiesAttribute.All makes the grid query all properties again after the
			/// picker changes.
			/// </summary>
			public SelectedElementProperty(ChartPropertyTab owner):base(
				"SelectedElement", new Attribute[] { CategoryAttribute.Default, RefreshPropertiesAttribute.All })
			{
				_owner = owner;
			}
			public override Type PropertyType { get { return typeof(ChartElement);	} }
			public override Type ComponentType { get { return _owner.SelectedObject.GetType(); } }
			public override bool IsReadOnly { get { return false; } }
			/// <summary>
			/// Reads and writes go to the owner's current element; the component argument is
			/// ignored.
			/// </summary>
			public override object GetValue(object component) { return _owner.CurrectElement; }
			public override void SetValue(object component, object value) { _owner.CurrectElement = (ChartElement)value; }
			public override void ResetValue(object component) {}
			public override bool CanResetValue(object component) { return false; }
			public override bool ShouldSerializeValue(object component) { return false; }
			/// <summary>
			/// The leading space makes this category sort before categories whose names start with
			/// a letter when they are ordered by name.
			/// </summary>
			public override string Category { get { return " Focus"; } }
		}

		// fake properties which returns selected object
		private class SelectedObjectProperty : PropertyDescriptor 
		{
			private ChartPropertyTab _owner;
			public SelectedObjectProperty(ChartPropertyTab  owner):
				base("SelectedObject", new Attribute[] { CategoryAttribute.Default, RefreshPropertiesAttribute.All })
			{
				this._owner = owner;
			}
			public override Type PropertyType { get { return typeof(object); } }
			public override TypeConverter Converter { get { return new ExpandableObjectConverter(); } }
			public override Type ComponentType { get { return typeof(C1Chart); } }
			public override bool IsReadOnly { get { return true; } }
			public override object GetValue(object component)
			{ 
				// Gives an expandable read-only view of the element; only Header, Footer, PlotArea
				// and ChartArea are mapped, and the axis elements give null.
				C1Chart chart = (C1Chart)_owner.Components[0];
				switch (_owner.CurrectElement)
				{
					case ChartElement.Header:
						return chart.Header;
					case ChartElement.Footer:
						return chart.Footer;
					case ChartElement.PlotArea:
						return chart.ChartArea.PlotArea;
					case ChartElement.ChartArea:
						return chart.ChartArea;
				}
				return null;
			}
			public override void SetValue(object component, object value) {}
			public override void ResetValue(object component) {}
			public override bool CanResetValue(object component) { return false; }
			public override bool ShouldSerializeValue(object component) { return false; }
		}

		// selected object properties
		private class WrappedPropertyDescriptor : PropertyDescriptor 
		{
			protected ChartPropertyTab owner;
			protected PropertyDescriptor target;
			protected string category;
			/// <summary>
			/// Wraps a property of the selected element so the grid can show it as a property of
			/// the chart.
			/// </summary>
			public WrappedPropertyDescriptor(ChartPropertyTab owner, PropertyDescriptor inner, string category) :
				base (inner.DisplayName, new Attribute[] { RefreshPropertiesAttribute.All })
			{
				this.owner = owner;
				this.target = inner;
				this.category = category;
			}
			/// <summary>
			/// Attributes, type, converter and read-only state all come from the wrapped property.
			/// </summary>
			public override AttributeCollection Attributes { get { return target.Attributes; } }
			public override Type PropertyType { get { return target.PropertyType; } }
			public override TypeConverter Converter { get { return target.Converter; } }
			public override Type ComponentType { get { return typeof(C1Chart); } }
			public override bool IsReadOnly { get { return target.IsReadOnly; } }
			/// <summary>
			/// Every value operation ignores component and works on TargetObject, which is looked
			/// up again on each call.
			/// </summary>
			public override object GetValue(object component) { return target.GetValue(TargetObject); }
			public override void SetValue(object component, object value) { target.SetValue(TargetObject, value); }
			public override void ResetValue(object component) { target.ResetValue(TargetObject); }
			public override bool CanResetValue(object component) { return target.CanResetValue(TargetObject); }
			public override bool ShouldSerializeValue(object component) {	return target.ShouldSerializeValue(TargetObject); }

			/// <summary>
			/// StylePropertyDescriptor overrides this to send calls to the element's style.
			/// </summary>
			protected virtual object TargetObject {get { return owner.SelectedObject; } }
			public override string Category { get { return category; } }
		}

		// selected object style properties
		private class StylePropertyDescriptor : WrappedPropertyDescriptor 
		{
			/// <summary>
			/// Gives the Style of a Title or Area element; for any other element, the element
			/// itself is the target.
			/// </summary>
			protected override object TargetObject 
			{
				get	
				{
					object p = owner.SelectedObject;
					if (p is Title) return ((Title)p).Style; 
					if (p is Area) return ((Area)p).Style;
					return base.TargetObject;
				}
			}
			public StylePropertyDescriptor(ChartPropertyTab owner, PropertyDescriptor inner) : 
				base(owner, inner, "Style") {}
		}
		public enum ChartElement
		{
			Header,
			Footer,
			PlotArea,
			ChartArea,
			AxisX,
			AxisY,
			AxisY2
		};
		/// <summary>
		/// Maps CurrectElement to the matching part of the chart taken from Components[0]; for
		/// example, AxisY2 gives chart.ChartArea.AxisY2. Any value outside the enum gives null.
		/// </summary>
		public object SelectedObject
		{
			get
			{
				C1Chart chart = (C1Chart)Components[0];
				switch (CurrectElement)
				{
					case ChartElement.Header:
						return chart.Header;
					case ChartElement.Footer:
						return chart.Footer;
					case ChartElement.PlotArea:
						return chart.ChartArea.PlotArea;
					case ChartElement.ChartArea:
						return chart.ChartArea;
					case ChartElement.AxisX:
						return chart.ChartArea.AxisX;
					case ChartElement.AxisY:
						return chart.ChartArea.AxisY;
					case ChartElement.AxisY2:
						return chart.ChartArea.AxisY2;
					default:
						return null;
				}
			}
		}
	}

	#endregion
}
