/*
 * A map layer that exposes the info of the slave module it belongs to.
 */
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Core
{
    public interface ISlaveModuleMapLayer
    {
        ISlaveModuleInfo ModuleInfo { get; }
    }
}
