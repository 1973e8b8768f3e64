// One label class of a QGIS layer (a rule of rule-based labeling), as DRAROVEL_ProjectQgis reads
// it through T_maplayer.GetClassLabeling: its filter expression, the name shown in the legend and
// its own label settings. Written from that caller; its reader twin is tRule
// (src/Internal/DalnoTec_Tunnel_QGIS_layers_XML.cs: description, filter, settings).
namespace LorlaRel.Internal
{
  using System;

  using LorlaRel.RENNORIX;

  /// <summary>
  /// A label class: filter expression, legend name and label settings.
  /// </summary>
  internal class StClassLabelingLayer
  {
    private String fname ;
    private String ffilter ;
    private T_labelattrs flabeling ;

    public StClassLabelingLayer( String _name, String _filter, T_labelattrs _labeling )
    {
      fname = _name ;
      ffilter = _filter ;
      flabeling = _labeling ;
    }

    /// <summary>
    /// Filter expression that picks the features of the class.
    /// </summary>
    public String Filter
    {
      get { return ffilter ; }
    }

    /// <summary>
    /// Name of the class, shown in the legend.
    /// </summary>
    public String getLabelingClassLayerName()
    {
      return fname ;
    }

    /// <summary>
    /// Label settings of the class.
    /// </summary>
    public T_labelattrs GetLabeling()
    {
      return flabeling ;
    }
  }
}
