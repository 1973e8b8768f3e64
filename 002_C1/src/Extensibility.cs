/*
 * Substitutes designers that cannot be loaded at design time. For sited components whose types
 * share an assembly with the registered type, the provider wraps the type descriptor, and the
 * wrapper swaps each unresolvable designer attribute on a control for the standard control
 * designer.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;


#region ** LicenseInfoProvider
// This provider wraps the type descriptors of sited components from the same assembly,
// so that designer attributes whose designer type cannot be resolved are replaced
// by the default control designer.

internal sealed class LicenseAwareTypeDescriptionProvider : TypeDescriptionProvider
{
	private Type _t;

	internal LicenseAwareTypeDescriptionProvider(Type t, TypeDescriptionProvider d) : base(d)
	{
		_t = t;
	}

	public override ICustomTypeDescriptor GetTypeDescriptor(Type t, object o)
	{
		// Components from other assemblies, and unsited ones, get the base descriptor unchanged.
		if (t.Assembly == _t.Assembly)
		{
			IComponent component = o as IComponent;
			if (component != null && component.Site != null)
			{
				return new DesignerAttributeDescriptor(base.GetTypeDescriptor(t, o), component);
			}
		}
		return base.GetTypeDescriptor(t, o);
	}
}

internal sealed class DesignerAttributeDescriptor : CustomTypeDescriptor
{
	private IServiceProvider _sp;
	private IComponent _co;

	internal DesignerAttributeDescriptor(ICustomTypeDescriptor d, IComponent o) : base(d)
	{
		if (o != null)
		{
			_co = o;
			_sp = o.Site;
		}
	}
	public override AttributeCollection GetAttributes()
	{
		AttributeCollection coll = base.GetAttributes();
		var list = new System.Collections.Generic.List<Attribute>();

		foreach (Attribute a in coll)
		{
			if (a is DesignerAttribute)
			{
				DesignerAttribute da = (DesignerAttribute) a;
				// Only designers declared for the general designer base are considered; other
				// designer kinds pass through untouched.
				if (da.DesignerBaseTypeName.StartsWith ("System.ComponentModel.Design.IDesigner"))
				{
					ITypeResolutionService service = null;
					if (_sp != null)
					{
						service = (ITypeResolutionService)
							_sp.GetService (typeof(ITypeResolutionService));
					}

					// Without a site or type resolution service nothing is replaced; an
					// unresolvable designer on a Control is replaced by ControlDesigner at the
					// same list position.
					if (service != null && service.GetType (da.DesignerTypeName) == null &&
						_co is System.Windows.Forms.Control)
					{
						DesignerAttribute control = new DesignerAttribute ("System.Windows.Forms.Design.ControlDesigner, System.Design");
						list.Add (control);
						continue;
					}
				}
			}

			list.Add (a);
		}

		return new AttributeCollection (list.ToArray());
	}
}
#endregion
