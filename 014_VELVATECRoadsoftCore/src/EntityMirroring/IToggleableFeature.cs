/*
 * A disposable feature with a name, a description, a category and an image.
 */
using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    public interface IToggleableFeature : IDisposable
    {
        string Description { get; }
        string Name { get; }
        ToggleableFeatureCategory Category { get; }
        System.Drawing.Image Image { get; }
    }
}
