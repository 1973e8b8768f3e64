/*
 * An entity plus its selected peers; UpdateSelections applies the given property definitions to
 * the selections and returns a bool.
 */
using DALRINOR.Entity.Storage;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IMultiEditableCollection<T> where T : ISelectable
    {
        bool UpdateSelections(IEnumerable<PropertyDefinitionWrapper> propertyDescriptor);
        T Entity { get; }
        IEnumerable<T> Selections { get; }
    }
}
