/*
 * Builds a map from operation name to that operation's endpoints by walking the children of an
 * operations metadata element. For each ows:Operation child, Parse goes down through ows:DCP and
 * ows:HTTP and turns every element child there into a WmtsOperationEndpoint holding its xlink:href
 * and the text of its allowed value. An endpoint whose lookup throws is freed and skipped.
 * getOperations returns the dictionary itself, which later parsing keeps filling.
 */
namespace Internal {
using System;
using System.Collections.Generic ;
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS Service OperationsMetadata section content class.
/// </summary>
internal class WmtsOperationsMetadata : Internal.T_WMTSItem {

private LorlaRel.RTL.TDictionary<string,LorlaRel.RTL.TList<Internal.WmtsOperationEndpoint>> operations ;

public WmtsOperationsMetadata(
    ) : base()  {
    // OrdinalIgnoreCase makes "gettile" and "GetTile" find the same entry.
    operations = new LorlaRel.RTL.TDictionary< string,LorlaRel.RTL.TList< Internal.WmtsOperationEndpoint >>( (object)System.StringComparer.OrdinalIgnoreCase as
                                           IEqualityComparer<string> ) ;
}

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    LorlaRel.XML.IXMLNode it ;
    LorlaRel.XML.IXMLNode http ;
    string name ;
    LorlaRel.RTL.TList<Internal.WmtsOperationEndpoint >list ;
    Internal.WmtsOperationEndpoint tmp ;
    object obj ;

    int i,
        stop;
    int k,
        stop_ ;

    if ( node == null ) {
        return;
    }
    stop = node.ChildNodes.Count - 1 ;
    for( i=0 ; i<=stop ; i++ ) {
        it = node.ChildNodes[ i ] ;
        if ( it.NodeName == "ows:Operation" ) {
            name = LorlaRel.RTL.__Global.VarToString( GetAttribute( it, "name") );
            // These lookups sit outside any try, so if they throw, Parse ends and the map keeps
            // only the operations added before this one.
            http = it.ChildNodes["ows:DCP"].ChildNodes["ows:HTTP"];
            list = new LorlaRel.RTL.TList<Internal.WmtsOperationEndpoint>();
            stop_ = http.ChildNodes.Count - 1 ;
            for( k=0 ; k<=stop_ ; k++ ) {
                // The variable it is reused for the HTTP children. The outer loop reads
                // node.ChildNodes[i] again on each pass, so overwriting it here doesn't disturb
                // that loop.
                it = http.ChildNodes[ k ] ;
                // Non-element children, such as text between tags, are passed over.
                if ( it.NodeType != LorlaRel.XML.TNodeType.ntElement ) {
                    continue;
                }
                tmp = new Internal.WmtsOperationEndpoint();
                try
                {
                    tmp.setUrl( LorlaRel.RTL.__Global.VarToString( GetAttribute(it, "xlink:href") ) );
                    // If any step in this chain of child lookups throws, the catch frees tmp and
                    // drops only this endpoint.
                    tmp.setEncoding( it.ChildNodes["ows:Constraint"].ChildNodes["ows:AllowedValues"].ChildNodes["ows:Value"].Text );

                    list.Add(tmp);
                }
                catch ( Exception unused )
                {
                    obj = tmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    tmp = (Internal.WmtsOperationEndpoint)obj ;
                    continue;
                }
            }
            // The operation is stored even when no endpoint survived, leaving it with an empty
            // list.
            operations.Add( name, list );
        }
    }
}

[SpecialName]public LorlaRel.RTL.TDictionary<string,LorlaRel.RTL.TList<Internal.WmtsOperationEndpoint>> getOperations()
{
    return operations;
}

}
}
