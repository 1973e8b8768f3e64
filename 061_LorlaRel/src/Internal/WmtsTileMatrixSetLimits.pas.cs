/*
 * Accepts one of two elements. A TileMatrixSet element's text becomes the set name, and each
 * TileMatrixLimits child of a TileMatrixSetLimits element becomes a parsed WmtsTileMatrixLimits in
 * limits. Filling both parts therefore takes one Parse call per element on the same instance, and
 * any other node name is ignored.
 */
namespace Internal {
using System;
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  WMTS TileMatrixSetLimits section content class.
/// </summary>
internal class WmtsTileMatrixSetLimits : Internal.T_WMTSItem {

private string tileMatrixSet ;

private LorlaRel.RTL.TList< Internal.WmtsTileMatrixLimits > limits   ;

public WmtsTileMatrixSetLimits(
    ) : base()  {
    limits = new LorlaRel.RTL.TList< Internal.WmtsTileMatrixLimits >() ;
}

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    LorlaRel.XML.IXMLNode it ;
    Internal.WmtsTileMatrixLimits tmp ;
    object obj ;
    int i,
        stop;

    if ( node == null ) {
        return;
    }
    // Parse branches on the node's own name, not on its children's names, which is why repeated
    // calls can fill both fields.
    if ( node.NodeName == "TileMatrixSet" ) {
        tileMatrixSet = node.Text;
    } else if ( node.NodeName == "TileMatrixSetLimits" ) {
        stop = node.ChildNodes.Count - 1 ;
        for( i=0 ; i<=stop ; i++ ) {
            it = node.ChildNodes[ i ] ;
            if ( it.NodeName == "TileMatrixLimits" ) {
                tmp = new Internal.WmtsTileMatrixLimits() ;
                try
                {
                    tmp.Parse(it);
                    limits.Add(tmp);
                }
                catch ( Exception unused )
                {
                    // A limits entry whose Parse throws is freed and left out, so the list holds
                    // only entries that parsed without an exception.
                    obj = tmp ;
                    LorlaRel.RTL.__Global.FreeObject( ref obj );
                    tmp = (Internal.WmtsTileMatrixLimits)obj ;
                    continue;
                }
            }
        }
    }
}

public string TileMatrixSet
{
    get {return tileMatrixSet ; }
}


[SpecialName]public LorlaRel.RTL.TList<Internal.WmtsTileMatrixLimits> getLimits()
{
    return limits;
}

}
}
