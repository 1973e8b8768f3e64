/*
 * Event data naming the property whose map was removed, set once at construction.
 */
using DALRINOR.Entity.Storage;
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring;

public class MapRemovedEventArgs : EventArgs
{
    public MapRemovedEventArgs(PropertyDefinitionWrapper property)
    {
        Property = property;
    }

    public PropertyDefinitionWrapper Property { get; private set; }
}
