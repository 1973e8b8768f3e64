using System;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Common.PCL;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.ComponentModel;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
  public class LocalEnumViewBuilder : IViewBuilder<PropertyGrid, PropertyEnumerator>
  {
    /// <summary>
    /// The model side of the sync; it is subscribed for the builder's whole lifetime and never
    /// unsubscribed here.
    /// </summary>
    INotifyPropertyChanged _EnumContainer;
    string _EnumProp;

    /// <summary>
    /// The grid side changes on every CreateView, so the previous subscription is dropped before a
    /// new one is taken.
    /// </summary>
    INotifyPropertyChanged _GridContainer;
    string _GridProp;

    /// <summary>
    /// Creates a view builder that keeps an enum property in sync with a property grid entry
    /// </summary>
    /// <param name="container">The object that holds the enum property</param>
    /// <param name="property">The name of the enum property on the container</param>
    public LocalEnumViewBuilder(INotifyPropertyChanged container, string property)
    {
      _EnumContainer = container;
      _EnumContainer.PropertyChanged += EnumPropertyChanged;
      _EnumProp = property;
    }

    public void CreateView(PropertyMetaData pmd, PropertyGrid grid, PropertyEnumerator parentProperty, string nestedProperty, object bindingContext,
                           out PropertyEnumerator createdProperty)
    {
      //Remove event handler, will select a whole new thing
      if (_GridContainer != null)
        _GridContainer.PropertyChanged -= GridPropertyChanged;
      // If the binding context does not raise change notifications, the previous grid container is
      // unsubscribed but kept, and later model changes still write to it.
      if (bindingContext != null && bindingContext is INotifyPropertyChanged)
      {
        _GridContainer = (INotifyPropertyChanged)bindingContext;
        _GridContainer.PropertyChanged += GridPropertyChanged;
        _GridProp = nestedProperty;
      }

      //Get list of enums that we need to display
      var selectionList = new List<string>();
      // The cast assumes the binding context is an ObjectPropertyInstance holding an enum value;
      // anything else throws here.
      foreach (var val in System.Enum.GetValues(((ObjectPropertyInstance) bindingContext).Value.GetType()))
      {

        var displayName = ((Enum)val).GetType()
                                  .GetMember(val.ToString())
                                  .FirstOrDefault()?.GetCustomAttribute<DisplayAttribute>()?
                                  .GetName();

        // The enum name is used when a member has no Display name, keeping one entry per enum
        // value in declaration order.
        selectionList.Add(displayName ?? val.ToString());
      }
      //Append the enum selection to the grid
      createdProperty = grid.AppendProperty(parentProperty, pmd.Order, pmd.Label, bindingContext, nestedProperty, pmd.Description,
                                            new PropertyValueDisplayedAsAttribute(false, selectionList.ToArray()));
    }

    //Change event handler to watch enum property
    void GridPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == _GridProp)
      {
        // The opposite handler is detached while copying so the write does not echo back into this
        // handler and loop.
        _EnumContainer.PropertyChanged -= EnumPropertyChanged;
        _EnumContainer.GetType().GetProperty(_EnumProp).SetValue(_EnumContainer, sender.GetType().GetProperty(e.PropertyName).GetValue(sender));
        _EnumContainer.PropertyChanged += EnumPropertyChanged;
      }
    }

    //Change event handler to watch nested property
    void EnumPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == _EnumProp && _GridContainer != null)
      {
        // Nothing is copied until CreateView has bound a grid container.
        _GridContainer.PropertyChanged -= GridPropertyChanged;
        _GridContainer.GetType().GetProperty(_GridProp).SetValue(_GridContainer, sender.GetType().GetProperty(e.PropertyName).GetValue(sender));
        _GridContainer.PropertyChanged += GridPropertyChanged;
      }
    }
  }
}
