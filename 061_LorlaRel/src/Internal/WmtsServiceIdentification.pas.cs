namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS Service Identification section content class.
/// </summary>
internal class WmtsServiceIdentification : Internal.T_WMTSItem {

private string title ;

private string abstractInfo  ;

private string serviceType ;

private string serviceTypeVersion   ;

/// <summary>
/// Reads the ServiceIdentification child elements. A null node leaves every field unset.
/// </summary>
public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    if ( node == null ) {
        return;
    }
    title = GetNodeText(node, "ows:Title");
    abstractInfo = GetNodeText(node, "ows:Abstract");
    serviceType = GetNodeText(node, "ows:ServiceType");
    serviceTypeVersion = GetNodeText(node, "ows:ServiceTypeVersion");
}

/// <summary>
///  Get Service Title.
/// </summary>
public string Title
{
    get {return title ; }
}


/// <summary>
///  Get Service Abstract.
/// </summary>
public string Abstract
{
    get {return abstractInfo ; }
}


/// <summary>
///  Get Service ServiceType.
/// </summary>
public string ServiceType
{
    get {return serviceType ; }
}


/// <summary>
///  Get Service ServiceTypeVersion.
/// </summary>
public string ServiceTypeVersion
{
    get {return serviceTypeVersion ; }
}

public WmtsServiceIdentification(
    ) : base()  {
}

}
}
