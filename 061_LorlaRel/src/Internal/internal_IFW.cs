/*
 * Reads spatial metadata from an XML node tree. ReadMetadata on xml_meta2 first stores the "units"
 * text, then builds an extent from the xmin, ymin, xmax and ymax children of "extent". Last, it
 * passes the "destinationsrs" node to the inherited read, which stores the srid found under its
 * "spatialrefsys" child. The results stay in fields until the next read and are exposed through
 * read-only properties.
 */
namespace Internal
{
    using System;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using LorlaRel.RENNORIX;
    using static LorlaRel.RTL.__Global;

    internal class xml_crs4
    {
        private int mySrid ;

        protected internal void read(
            IXMLNode _node
            )
        {
            // Srid is reset first, so a null node, a missing "spatialrefsys" child or an absent
            // "srid" leaves it at -1. If several srid children exist, the last one wins.
            mySrid = -1 ;
            var child = _node?.ChildNodes.FindNode( "spatialrefsys" );
            if( child == null )
            {
                return;
            }

            var cnt = child.ChildNodes.Count ;
            for( var i = 0 ; i < cnt ; ++i )
            {
                var definedCrs = child.ChildNodes[i];

                if( definedCrs.NodeName == "srid" )
                {
                    mySrid = StrToInt( definedCrs.Text );
                }
            }
        } // read

        public int  Srid { get { return mySrid; } }
    }

    internal class xml_meta2 : xml_crs4
    {
        private String unitsData ;
        private DRAROVEL_Extent extentData ;

        internal void readExtent(
            IXMLNode _node
        )
        {
            // Any missing coordinate child keeps its default, so an extent node with no children
            // yields GisExtent(1, 1, -1, -1), with left greater than right.
            double left   = 1;
            double bottom = 1;
            double right  = -1;
            double top    = -1;

            var cnt = _node.ChildNodes.Count ;
            for( var i = 0 ; i < cnt ; ++i )
            {
                var child =  _node.ChildNodes[i];

                if( child.NodeName == "xmin" )
                {
                    left = DotStrToFloat( child.Text );
                }
                else if( child.NodeName == "ymin" )
                {
                    bottom = DotStrToFloat( child.Text );
                }
                else if( child.NodeName == "xmax" )
                {
                    right = DotStrToFloat( child.Text );
                }
                else if( child.NodeName == "ymax" )
                {
                    top = DotStrToFloat( child.Text );
                }
            }

            extentData = LorlaRel.RENNORIX.__Global.GisExtent( left, bottom, right, top );
        } // readExtent

        public void ReadMetadata(
            IXMLNode _node
        ){
            xml_meta2 obj = this;

            unitsData = (_node.ChildNodes.FindNode( "units" )).Text;
            obj.readExtent( _node.ChildNodes.FindNode( "extent" ) );
            // Srid is read last; read tolerates a missing "destinationsrs" node through its
            // null-conditional access.
            obj.read( _node.ChildNodes.FindNode( "destinationsrs" ) );
        }

        public String Units           { get { return unitsData; } }
        public DRAROVEL_Extent Extent     { get { return extentData; } }
    }
}
