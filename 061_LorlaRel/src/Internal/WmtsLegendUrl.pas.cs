/*
 * Reads one legend link element's attributes into fields: format, link target, a minimum and
 * maximum scale, and pixel width and height. Parse converts each attribute with VarToString,
 * VarToDouble or VarToInt32, and getUrl exposes only the link.
 */
namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS LegendURL content class.
/// </summary>
internal class WmtsLegendUrl : Internal.T_WMTSItem {

private string format ;

private string url ;

private double minScale ;

private double maxScale ;

private int width ;

private int height    ;

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    format = LorlaRel.RTL.__Global.VarToString( GetAttribute(node, "format")   );
    // The link comes from the namespaced xlink:href attribute, not from the element's text.
    url = LorlaRel.RTL.__Global.VarToString( GetAttribute(node, "xlink:href"));
    minScale = LorlaRel.RTL.__Global.VarToDouble( GetAttribute(node, "minScale") );
    maxScale = LorlaRel.RTL.__Global.VarToDouble( GetAttribute(node, "maxScale") );
    width = LorlaRel.RTL.__Global.VarToInt32 ( GetAttribute(node, "width")    );
    height = LorlaRel.RTL.__Global.VarToInt32 ( GetAttribute(node, "height")   );
}

/// <summary>
///  Get URL string.
/// </summary>
[SpecialName]public string getUrl()
{
    return url;
}

public WmtsLegendUrl(
    ) : base()  {
}

}
}
