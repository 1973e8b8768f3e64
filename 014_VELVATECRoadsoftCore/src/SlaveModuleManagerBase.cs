/*
 * Base for a slave module manager. It holds the module info it was initialized with and a master
 * reference that only callers going through ISlaveModuleManager can set. It finds its map layer in
 * the current view by matching that module info.
 */
using System.Linq;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core;

public abstract class SlaveModuleManagerBase : ModuleManagerBase, ISlaveModuleManager
{
  private ISlaveModuleInfo _ModuleInfo;
  private IMasterModuleManager _MasterModuleManager;

  public IMasterModuleManager MasterModuleManager => _MasterModuleManager;

  IMasterModuleManager ISlaveModuleManager.MasterModuleManager
  {
    get => MasterModuleManager;

    set
    {
      if (_MasterModuleManager != value)
      {
        _MasterModuleManager = value;
        OnPropertyChanged("MasterModuleManager");
      }
    }
  }

  public virtual ISlaveModuleInfo SlaveModuleInfo
  {
    get => _ModuleInfo;
    protected set
    {
      // Both sides are interface-typed, so != compares references; a distinct but equal module
      // info still raises the event, under the name "ModuleInfo".
      if (_ModuleInfo != value)
      {
        _ModuleInfo = value;
        OnPropertyChanged("ModuleInfo");
      }
    }
  }

  public override string Name => SlaveModuleInfo.Name;

  ///<summary>
  /// Slave module managers need to have access to the master layer to reference the DirtyRowsCommand for saving data.
  ///</summary>
  protected override RSMapLayer GetModuleLayer()
  {
    var layerType = VELVATEC.Roadsoft.Shared.SharedUtils.GetLayerForModule(ImplementsModule());

    if (layerType == RoadsoftLayerType.Unknown)
      return null;

    // Layers of the module's type are cast to SlaveModuleMapLayer, which throws if one isn't; the
    // first whose ModuleInfo equals this manager's is returned, otherwise null.
    return ViewManager.CurrentView.MapLayers
      .Where(ml => ml.RSLayerType == layerType)
      .Cast<SlaveModuleMapLayer>().FirstOrDefault(sml => sml.ModuleInfo.Equals(SlaveModuleInfo));
  }

  public virtual void Initialize(ViewManager viewManager, ISlaveModuleInfo slaveModuleInfo)
  {
    // This is set before base initialization, so Name and SlaveModuleInfo are already in place
    // when it runs.
    SlaveModuleInfo = slaveModuleInfo;
    base.Initialize(viewManager);
  }
}
