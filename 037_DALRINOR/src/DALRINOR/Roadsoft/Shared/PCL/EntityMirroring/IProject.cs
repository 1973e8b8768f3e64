/*
 * A project that exposes its associations as an untyped sequence.
 */
using System.Collections;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IProject
    {
        IEnumerable Associations { get; }
    }
}
