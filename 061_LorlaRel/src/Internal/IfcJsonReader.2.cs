/*
 * Builds a DRAROVEL_IfcElement tree from JSON text. ParseElement reads the whole stream, parses it
 * into a JSON object and passes that root with a fresh element to readElement. readElement copies
 * the scalar fields, the optional extent and the property sets with their name/value pairs. It
 * then recurses into each object of the "Elements" array, so the element tree follows the JSON
 * nesting. The parsed JSON root is freed once filling ends, whether it succeeded or threw.
 */
using System;
using System.IO;
using System.Diagnostics.CodeAnalysis;

using LorlaRel.RENNORIX;
namespace Internal
{
    internal class IfcJsonReader
    {
        /// <summary>
        /// Fills E in place rather than creating it, so callers must pass an existing element. When
        /// F has no "Extent" object, E.Extent keeps whatever value it already had.
        /// </summary>
        internal void readElement(DRAROVEL_JSONObject F, DRAROVEL_IfcElement E)
        {
            E.Id = F.GetValue<int>("Id");
            E.Name = F.GetValue<string>("Name");
            E.IfcType = F.GetValue<string>("IfcType");
            E.Guid = F.GetValue<string>("Guid");
            DRAROVEL_JSONArray PropertySets, ChildElements, Props;
            DRAROVEL_JSONObject ExtentObj = F.FindObject("Extent");
            if (ExtentObj != null)
            {
                E.Extent.XMin = ExtentObj.GetValue<double>("XMin");
                E.Extent.YMin = ExtentObj.GetValue<double>("YMin");
                E.Extent.ZMin = ExtentObj.GetValue<double>("ZMin");
                E.Extent.XMax = ExtentObj.GetValue<double>("XMax");
                E.Extent.YMax = ExtentObj.GetValue<double>("YMax");
                E.Extent.ZMax = ExtentObj.GetValue<double>("ZMax");
            }
            PropertySets = F.GetValue<DRAROVEL_JSONArray>("PropertySets");
            // Array.Resize on the ref field creates the array if it is null and sets its length to
            // the JSON count, so an empty JSON array gives a zero-length array rather than null.
            System.Array.Resize<DRAROVEL_IfcElementPropertySet>(ref E.PropertySets, PropertySets.Count);
            for (int J = 0; J < PropertySets.Count; J++)
            {
                E.PropertySets[J].SetName = PropertySets[J].GetValue<string>("SetName");
                Props = PropertySets[J].GetValue<DRAROVEL_JSONArray>("Properties");
                System.Array.Resize<DRAROVEL_IfcPropertyInfo>(ref E.PropertySets[J].Properties, Props.Count);
                for (int K = 0; K < Props.Count; K++)
                {
                    E.PropertySets[J].Properties[K].Name = Props[K].GetValue<string>("Name");
                    E.PropertySets[J].Properties[K].Value = Props[K].GetValue<string>("Value");
                }
            }
            ChildElements = F.GetValue<DRAROVEL_JSONArray>("Elements");
            // Each child slot gets a new element before the recursive call because readElement
            // only writes into an element it is given.
            System.Array.Resize<DRAROVEL_IfcElement>(ref E.Elements, ChildElements.Count);
            for (int J = 0; J < ChildElements.Count; J++)
            {
                E.Elements[J] = new DRAROVEL_IfcElement();
                // Recursion depth equals the nesting depth of "Elements" arrays in the JSON.
                readElement(ChildElements[J], E.Elements[J]);
            }
        }
        /// <summary>
        /// Returns null only when no reader is given; otherwise the reader is consumed to its end.
        /// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_IfcElement ParseElement<T>(StreamReader _sr)
        {
            DRAROVEL_JSONObject ifcRoot;
            DRAROVEL_IfcElement result;
            result = null;
            if (_sr == null)
                return result;
            result = new DRAROVEL_IfcElement();
            ifcRoot = DRAROVEL_JSONObject.ParseJSON(_sr.ReadToEnd());
            // The try starts after ParseJSON, so only a root that was actually parsed is freed; if
            // readElement throws, the partly filled result is never returned.
            try
            {
                readElement(ifcRoot, result);
            }
            finally
            {
                object obj = ifcRoot;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }

            return result;
        }
    }
}
