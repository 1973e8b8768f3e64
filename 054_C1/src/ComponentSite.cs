/*
 * A minimal ISite that passes service requests on to a supplied provider. It reports no container,
 * no name and no design mode, and it ignores any name that is assigned.
 */
using System;
using System.ComponentModel;

/// <summary>
/// Implementation of site for newely created objects.
/// </summary>
internal class ComponentSite : ISite, IServiceProvider
{
	private IComponent _component;

	private IServiceProvider _serviceProvider;

	/// <summary>
	/// While a lookup is in progress, a nested GetService call on this site returns null instead of
	/// calling the provider again.
	/// </summary>
	private bool _getServiceReentrancyFlag;

	internal ComponentSite(IServiceProvider serviceProvider, IComponent component)
	{
		this._component = component;
		this._serviceProvider = serviceProvider;
	}

	public object GetService(Type serviceType)
	{
		object obj = null;
		if (_getServiceReentrancyFlag == false && this._serviceProvider != null)
		{
			try
			{
				this._getServiceReentrancyFlag = true;
				obj = this._serviceProvider.GetService(serviceType);
			}
			finally
			{
				// Resetting in finally keeps the site usable after the provider throws.
				this._getServiceReentrancyFlag = false;
			}

		}
		return obj;
	}

	public IComponent Component
	{
		get
		{
			return this._component;
		}
	}

	public IContainer Container
	{
		get
		{
			return null;
		}
	}

	public bool DesignMode
	{
		get
		{
			return false;
		}
	}

	public string Name
	{
		get
		{
			return null;
		}
		set
		{
			// site names not supported
		}
	}
}
