/*
 * Supplies a minimal type-descriptor context to editors and converters. It has no instance or
 * property descriptor and never vetoes changes. Services come only from the chart designer
 * constructor, and the container only from the component constructor.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using C1.Win.C1Chart.Designer;

internal class DesignerContext : ITypeDescriptorContext, IServiceProvider
{

	IChartDesigner chartDesigner;
	IComponent site;

	public DesignerContext(IChartDesigner cd)
	{
		this.chartDesigner = cd;
	}

	public DesignerContext(IComponent com)
	{
		site = com;
	}

	#region ITypeDescriptorContext	Members

	public IContainer Container
	{
		get
		{
			// When built from an IChartDesigner, site is null and there is no container.
			if(site!=null)
				return site.Site.Container;
			return null;
		}
	}

	public object Instance
	{
		get
		{
			return null;
		}
	}

	public PropertyDescriptor PropertyDescriptor
	{
		get
		{
			return null;
		}
	}

	public void OnComponentChanged()
	{
	}

	public bool OnComponentChanging()
	{
		return true;
	}


	#endregion

	#region IServiceProvider	Members

	public object GetService(Type serviceType)
	{
		// When built from a component, there is no designer, so every service request returns
		// null.
		if(chartDesigner!=null)
			return chartDesigner.GetServiceInternal(serviceType);
		return null;
	}

	#endregion
}
