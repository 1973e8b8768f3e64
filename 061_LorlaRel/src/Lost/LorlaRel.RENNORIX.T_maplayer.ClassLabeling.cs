// Class labeling (rule-based labels) of a QGIS map layer, as DRAROVEL_ProjectQgis asks for it
// when a labelled layer has no single label settings. The list of label classes is held here;
// the reading of the rules (labeling/rules) is lost from T_maplayer.readXML, so nothing in the
// tree fills it yet and IsClassLabeling answers false.
namespace LorlaRel.RENNORIX
{
  using LorlaRel.Internal;

  internal partial class T_maplayer
  {
    internal LorlaRel.RTL.TList<StClassLabelingLayer> flabelingclasses ;

    /// <summary>
    /// True when the layer holds label classes.
    /// </summary>
    public bool IsClassLabeling()
    {
      return ( flabelingclasses != null ) && ( flabelingclasses.Count > 0 ) ;
    }

    /// <summary>
    /// Label classes of the layer; null when there are none.
    /// </summary>
    public LorlaRel.RTL.TList<StClassLabelingLayer> GetClassLabeling()
    {
      return flabelingclasses ;
    }
  }
}
