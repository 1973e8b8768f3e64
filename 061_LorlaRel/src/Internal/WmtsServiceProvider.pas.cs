/*
 * Pulls three values out of a provider element: the provider name, the site link from the
 * xlink:href of ows:ProviderSite, and the individual name nested under ows:ServiceContact. A null
 * node leaves all three fields unset.
 */
namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS Service Provider section content class.
/// </summary>
internal class WmtsServiceProvider : Internal.T_WMTSItem {

private string providerName ;

private string providerSite ;

private string individualName   ;

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    if ( node == null ) {
        return;
    }
    providerName = GetNodeText(node, "ows:ProviderName");
    providerSite = LorlaRel.RTL.__Global.VarToString( GetChildAttribute(node, "ows:ProviderSite", "xlink:href") );
    individualName = GetNodeText(node.ChildNodes.FindNode("ows:ServiceContact"), "ows:IndividualName");
}

public WmtsServiceProvider(
    ) : base()  {
}

}
}
