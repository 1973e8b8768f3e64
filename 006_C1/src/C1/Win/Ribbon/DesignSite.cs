/*
 * Gives a component a minimal site that passes service requests to a wrapped provider and reports
 * no container, no name and design mode off. A lookup that starts while another is still running
 * returns null.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.Ribbon
{
  internal class DesignSite : ISite, IServiceProvider
  {
    IComponent _component;
    IServiceProvider _serviceProvider;
    bool _inGetService;

    // Methods
    internal DesignSite(IServiceProvider serviceProvider, IComponent component)
    {
      this._component = component;
      this._serviceProvider = serviceProvider;
    }

    public object GetService(Type serviceType)
    {
      object service = null;
      // The flag makes a nested call during a lookup return null instead of recursing, and the
      // finally block clears it even when the provider throws.
      if (!this._inGetService && (this._serviceProvider != null))
      {
        try
        {
          this._inGetService = true;
          service = this._serviceProvider.GetService(serviceType);
        }
        finally
        {
          this._inGetService = false;
        }
      }
      return service;
    }

    // Properties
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
      }
    }
  }
}
