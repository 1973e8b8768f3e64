/*
 * Reads the row and column bounds for one tile matrix from a limits element. Parse matches the
 * children TileMatrix, MinTileRow, MaxTileRow, MinTileCol and MaxTileCol by name and exposes each
 * through a read-only property. A field whose child is absent keeps its previous value, and a
 * later duplicate child overwrites an earlier one.
 */
namespace Internal {
using System.Runtime.CompilerServices ;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using p = LorlaRel.RENNORIX;
/// <summary>
///  TileMatrixLimits content class.
/// </summary>
internal class WmtsTileMatrixLimits : Internal.T_WMTSItem {

private string tileMatrix ;

private int minTileRow ;

private int maxTileRow ;

private int minTileCol ;

private int maxTileCol    ;

public void Parse(
      LorlaRel.XML.IXMLNode node
    )
{
    LorlaRel.XML.IXMLNode it ;
    int i,
       stop;

    if ( node == null ) {
        return ;
    }
    stop = node.ChildNodes.Count - 1 ;
    for( i=0 ; i<=stop ; i++ ) {
        it = node.ChildNodes[ i ] ;
        if ( it.NodeName == "TileMatrix" ) {
            tileMatrix = it.Text;
        } else if ( it.NodeName == "MinTileRow" ) {
            // If StrToInt throws on the text, the exception leaves Parse.
            // WmtsTileMatrixSetLimits.Parse catches it and drops the entry.
            minTileRow = LorlaRel.RTL.__Global.StrToInt( it.Text           );
        } else if ( it.NodeName == "MaxTileRow" ) {
            maxTileRow = LorlaRel.RTL.__Global.StrToInt( it.Text           );
        } else if ( it.NodeName == "MinTileCol" ) {
            minTileCol = LorlaRel.RTL.__Global.StrToInt( it.Text           );
        } else if ( it.NodeName == "MaxTileCol" ) {
            maxTileCol = LorlaRel.RTL.__Global.StrToInt( it.Text           );
        }
    }
}

public string TileMatrix
{
    get {return tileMatrix ; }
}


public int MinTileRow
{
    get {return minTileRow ; }
}


public int MaxTileRow
{
    get {return maxTileRow ; }
}


public int MinTileCol
{
    get {return minTileCol ; }
}


public int MaxTileCol
{
    get {return maxTileCol ; }
}

public WmtsTileMatrixLimits(
    ) : base()  {
}

}
}
