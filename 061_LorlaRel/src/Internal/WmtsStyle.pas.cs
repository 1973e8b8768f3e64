/*
 * Reads a style element: an isDefault flag from its attribute, and an identifier, title, abstract
 * and legend links from its children. Parse matches each child by its exact node name, so a
 * repeated text child overwrites the earlier one. Every LegendURL child becomes a WmtsLegendUrl
 * appended to legendUrls, and one whose parsing throws is freed and dropped. The constructor
 * creates the list, and getLegendUrls hands it out as is.
 */
namespace Internal {
using System;
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS Style section content class.
/// </summary>
internal class WmtsStyle : Internal.T_WMTSItem {

private string identifier ;

private string title ;

private string abstractInfo ;

private bool isDefault ;

private LorlaRel.RTL.TList< Internal.WmtsLegendUrl > legendUrls    ;

public WmtsStyle(
    ) : base()  {
    legendUrls = new LorlaRel.RTL.TList< Internal.WmtsLegendUrl >() ;
}

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    LorlaRel.XML.IXMLNode it ;
    Internal.WmtsLegendUrl tmp ;
    object obj ;
    int i,
        stop;

    if ( node == null ) {
        return ;
    }
    // Only the exact lowercase text "true" sets the flag; "True" or "1" leave it false.
    isDefault = LorlaRel.RTL.__Global.VarToString( GetAttribute(node, "isDefault"   ) ) == "true";
    stop = node.ChildNodes.Count - 1 ;
    for( i=0 ; i<=stop ; i++ ) {
        it = node.ChildNodes[ i ] ;
        if ( it.NodeName == "ows:Identifier" ) {
            identifier = it.Text;
        } else if ( it.NodeName == "ows:Title" ) {
            title = it.Text;
        } else if ( it.NodeName == "ows:Abstract" ) {
            abstractInfo = it.Text;
        } else if ( it.NodeName == "LegendURL" ) {
            tmp = new Internal.WmtsLegendUrl() ;
            try
            {
                tmp.Parse(it);

                legendUrls.Add(tmp);
            }
            catch ( Exception unused )
            {
                obj = tmp ;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                tmp = (Internal.WmtsLegendUrl)obj ;
                continue;
            }
        }
    }
}

/// <summary>
///  Get Style identifier.
/// </summary>
public string Identifier
{
    get {return identifier ; }
}


/// <summary>
///  Get Style title.
/// </summary>
public string Title
{
    get {return title ; }
}


/// <summary>
///  Get Style abstract.
/// </summary>
public string Abstract
{
    get {return abstractInfo ; }
}


/// <summary>
///  Get info if style is default
/// </summary>
[SpecialName]public  bool getIsDefault()
{
    return isDefault;
}


[SpecialName]public LorlaRel.RTL.TList<Internal.WmtsLegendUrl> getLegendUrls()
{
    return legendUrls;
}

}
}
