/*
 * Reads parts of a project XML tree into small holder objects: a spatial reference id, map units
 * and extent, and a flat list of legend entries. mapSettings extends srsLayer, so its ReadFromXML
 * fills units, then the extent from the "extent" child, then the srid through the inherited
 * readXML on the "destinationsrs" child. __legend walks child elements, building one __legendLayer
 * per "legendlayer" element and recursing into "legendgroup" elements, so nested groups end up in
 * one list.
 */
using LorlaRel.XML;
using System;
using System.Linq;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.Internal
{
    internal class srsLayer
    {
        /// <summary>
        /// Holds -1 until a "srid" child is read, and stays -1 when no such child exists.
        /// </summary>
        private int srid;

        /// <summary>
        /// Reads the spatial reference id from the given node.
        /// </summary>
        protected internal void readXML( LorlaRel.XML.IXMLNode srsLayer)
        {

            // Reset first, so a missing node or a missing "srid" child leaves -1 rather than an id
            // from an earlier call.
            srid = -1;
            // A null node makes spatial null through the null-conditional, so the method returns
            // with srid at -1.
            var spatial = srsLayer?.ChildNodes.FindNode("spatialrefsys");
            if (spatial == null)
                return;

            int i;
            // The loop does not stop at the first match, so when several "srid" children exist the
            // last one wins.
            for (i = 0; i <= spatial.ChildNodes.Count - 1; ++i)
            {
                var sridNode = spatial.ChildNodes[i];
                if (sridNode.NodeName == "srid")
                {
                    var s = sridNode.Text;
                    srid = LorlaRel.RTL.__Global.StrToInt(s);
                }
            }
        }

        /// <summary>
        /// Spatial reference id.
        /// </summary>
        public int Srid { get { return srid; } }

    }

    /// <summary>
    /// Holds the map canvas units and extent, and inherits the srid reading from srsLayer.
    /// </summary>
    internal class mapSettings : LorlaRel.Internal.srsLayer
    {

        #region Params

        string units;
        DRAROVEL_Extent extent;

        #endregion Params

        private void readMapsettings(LorlaRel.XML.IXMLNode proj)
        {
            int i;
            LorlaRel.XML.IXMLNode ch;
            // Fallbacks for missing bounds: with no bound children the extent is built from (1, 1,
            // -1, -1), where each minimum is greater than its maximum.
            double dX = 1, dY = 1, dMaxX =-1, dMaxY = -1;
            // The result is used without a null check, so proj is expected to have an "extent"
            // child.
            var mapsettings = proj.ChildNodes.FindNode( "extent");
            for (i = 0; i <= mapsettings.ChildNodes.Count - 1; ++i)
            {
                ch = mapsettings.ChildNodes[i];
                if (ch.NodeName == "xmin")
                {
                    dX = LorlaRel.RTL.__Global.DotStrToFloat(ch.Text);
                }
                else if (ch.NodeName == "ymin")
                {
                    dY = LorlaRel.RTL.__Global.DotStrToFloat(ch.Text);
                }
                else if (ch.NodeName == "xmax")
                {
                    dMaxX = LorlaRel.RTL.__Global.DotStrToFloat(ch.Text);
                }
                else if (ch.NodeName == "ymax")
                {
                    dMaxY = LorlaRel.RTL.__Global.DotStrToFloat(ch.Text);
                }

            }

            // The four values are passed in the order xmin, ymin, xmax, ymax.
            extent = LorlaRel.RENNORIX.__Global.GisExtent(dX, dY, dMaxX, dMaxY);
              
        }

        /// <summary>
        /// Reads units, extent and spatial reference of the map.
        /// </summary>
        /// <param name="proj">
        ///   The <see cref="IXMLNode"/> node
        /// </param>
        public void ReadFromXML(LorlaRel.XML.IXMLNode proj)
        {
            // Units are read before the extent and srid, and the "units" child is used without a
            // null check.
            units = proj.ChildNodes.FindNode("units").Text;

            readMapsettings(proj);
            // If there is no "destinationsrs" child, readXML receives null and srid stays -1.
            readXML(proj.ChildNodes.FindNode("destinationsrs"));

        }

        /// <summary>
        /// Map units.
        /// </summary>
        /// <returns></returns>
        public string Units { get { return units; } }

        public DRAROVEL_Extent Extent { get { return extent; } }
    }

    internal class __legendLayer
     {
        #region Params

        int drawingOrder ;
        bool open ;
        bool isActive ;
        string name;
        string layerInLegend;        

        #endregion Params

        public void ReadFromXML(LorlaRel.XML.IXMLNode node)
        {
            drawingOrder = LorlaRel.RTL.__Global.VarToInt32(node["drawingOrder"]);
            open = LorlaRel.RTL.__Global.VarToBoolean(node["open"]);
            // Active only when the "checked" attribute is exactly "Qt::Checked". Any other value
            // gives false.
            isActive = (LorlaRel.RTL.__Global.VarToString(node["checked"]) == "Qt::Checked"); 
            name = LorlaRel.RTL.__Global.VarToString(node["name"]);
            var fileGroup = node.ChildNodes.FindNode("filegroup");
            // The early returns leave layerInLegend null, while the fields above are already set.
            if (fileGroup == null)
                return;
            
            var legendLayerFile = fileGroup.ChildNodes.FindNode("legendlayerfile");
            if (legendLayerFile == null)
                return;

            // The layerid value links this legend entry to a map layer.
            layerInLegend = LorlaRel.RTL.__Global.VarToString(legendLayerFile["layerid"]);
            
        }
        /// <summary>
        /// Order of the legend layer within its group.
        /// </summary>
        /// <returns></returns>
        public int GetDrawingOrder()
        {
            return drawingOrder;
        }

        /// <summary>
        /// State of the legend tree node (open or closed).
        /// </summary>
        public bool Open { get { return open; } }

        public bool GetIsActive()
        {
            return isActive;
        }

        public string Name { get { return name; } }

        public string GetLayerInLegend()
        {
            return layerInLegend;
        }

    }

    internal class __legend
    {
        private TList<__legendLayer> layerList;

        public __legend()
        {
            layerList = new TList<__legendLayer>();
        }

        //Collects all legend layers recursively, descending into legend groups,
        //in document order.
        /// <param name="node">
        ///   The <see cref="IXMLNode"/> node
        /// </param>
        public void ReadFromXML(LorlaRel.XML.IXMLNode node)
        {
            int i;
            LorlaRel.XML.IXMLNode ch;
            __legendLayer layer;

            for (i = 0; i <= node.ChildNodes.Count - 1; ++i)
            {
                ch = node.ChildNodes[i];
                if (ch.NodeName == "legendlayer")
                {
                    layer = new __legendLayer();
                    // The entry is added only after a full read. If reading throws, the partly
                    // read object is freed, the entry is skipped and the loop goes on.
                    try
                    {
                        layer.ReadFromXML(ch);
                        layerList.Add(layer);
                    }
                    catch (Exception )
                    {
                        object obj = layer;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                }
                else if (ch.NodeName == "legendgroup")
                {
                    // Recursion appends to the same list at the group's position. For example, A,
                    // group{B, C}, D yields A, B, C, D.
                    ReadFromXML(ch);
                }
            }
        }

        /// <summary>
        /// Returns the field itself, the same list that ReadFromXML appends to.
        /// </summary>
        public TList<__legendLayer> GetGroupsList()
        {
            return layerList;
        }
    }
}
