/*
 * Map layer for one slave module. The module-info constructor names the layer after the module's
 * TTKLayerName, uses its Name as the display name, and sets it up as a subset layer with image
 * point symbols. The other constructor leaves ModuleInfo unset for derived classes.
 */
using System.Drawing;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Tatuk;

namespace VELVATEC.Roadsoft.Core;

public abstract class SlaveModuleMapLayer : BuiltinMapLayer, ISlaveModuleMapLayer
{
  private ISlaveModuleInfo _ModuleInfo;

  protected SlaveModuleMapLayer(RoadsoftLayerType layerType, ISlaveModuleInfo moduleInfo)
    : base(layerType, moduleInfo.TTKLayerName, -1)
  {
    _ModuleInfo = moduleInfo;
    Load(_ModuleInfo);
  }

  protected SlaveModuleMapLayer(RoadsoftLayerType layerType, string ttkLayerName, int viewLayerID)
    : base(layerType, ttkLayerName, viewLayerID)
  {
  }

  public ISlaveModuleInfo ModuleInfo
  {
    get => _ModuleInfo;
    protected set => _ModuleInfo = value;
  }

  protected override void Load(int id)
  {
    // An id of -1 skips base loading; the module-info constructor also passes -1 to the base.
    if (id != -1)
      base.Load(id);
  }

  private void Load(ISlaveModuleInfo moduleInfo)
  {
    LayerName = moduleInfo.TTKLayerName;
    DisplayName = moduleInfo.Name;

    Type = LayerType.SubSet;
    VectorTypes = VectorType.All;

    VectorParameters.Point.Color = Color.Wheat;
    VectorParameters.Point.OutlineColor = Color.Black;
    VectorParameters.Point.OutlinePattern = Pattern.Solid;
    VectorParameters.Point.OutlineStyle = LineStyle.Solid;
    VectorParameters.Point.OutlineWidth = -1;
    VectorParameters.Point.Pattern = Pattern.Solid;

    VectorParameters.Point.Size = -8;
    VectorParameters.Point.Style = PointStyle.Image;
  }
}
