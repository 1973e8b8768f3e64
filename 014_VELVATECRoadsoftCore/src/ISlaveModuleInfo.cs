/*
 * Descriptive data for a slave module, comparable with others through IEquatable.
 */
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Windows.Forms;
namespace VELVATEC.Roadsoft.Core
{
    public interface ISlaveModuleInfo : IEquatable<ISlaveModuleInfo>
    {
        string DefinedBy { get; }
        DateTime DefinedDate { get; }
        Guid GUID { get; }
        int ID { get; }
        DateTime LastModified { get; }
        string Name { get; }
        string TTKLayerName { get; }

        
    }
}
