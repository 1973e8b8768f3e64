namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
using Res = LorlaRel.RTL.Res;
/// <summary>
///  WMTS Service Identification section content class.
/// </summary>
internal class WmtsServiceIdentification : Internal.r8x {

private string title ;

private string abstractInfo  ;

private string serviceType ;

private string serviceTypeVersion   ;

/// <summary>
/// Reads the ServiceIdentification child elements. A null node leaves every field unset.
/// </summary>
public void Parse(
      LorlaRel.RTL.XML.IXMLNode node
    )
{
    if ( node == null ) {
        return;
    }
    title = bNMR(node, "ows:Title");
    abstractInfo = bNMR(node, "ows:Abstract");
    serviceType = bNMR(node, "ows:ServiceType");
    serviceTypeVersion = bNMR(node, "ows:ServiceTypeVersion");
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
