/*
 * Turns a JSON description of an IFC element tree into DRAROVEL_IfcElement objects. ReadElement
 * reads the whole stream and parses it once, then hands the root object to readElement.
 * readElement copies the scalar fields, the optional extent and the property sets, then recurses
 * into the Elements array, giving each child its own new element. The parsed JSON is released
 * after reading ends, whether or not reading succeeded.
 */
using System;
using System.IO ;

using LorlaRel.RENNORIX;

namespace Internal
{
internal class IfcJsonReader  {
		/// <summary>
		/// Fills the element the caller passes in rather than creating one. Arrays are sized to the
		/// JSON counts with Array.Resize, so an empty JSON array leaves a zero-length array.
		/// Nesting depth in the JSON equals recursion depth here.
		/// </summary>
		internal void readElement( LorlaRel.RENNORIX.DRAROVEL_JSONObject json, LorlaRel.RENNORIX.DRAROVEL_IfcElement element ) {
			IfcJsonReader reader = this;
			LorlaRel.RENNORIX.DRAROVEL_JSONArray propertySets, elements, properties;
			int count, propCount;

			element.Id = json.GetValue<int>( "Id") ;
			element.Name = json.GetValue<string>( "Name") ;
			element.IfcType = json.GetValue<string>( "IfcType") ;
			element.Guid = json.GetValue<string>( "Guid") ;

			// Extent is optional: when the key is absent, the element keeps its current extent
			// values.
			LorlaRel.RENNORIX.DRAROVEL_JSONObject extent = json.FindObject("Extent");
			if (extent != null ) {
				element.Extent.XMin = extent.GetValue<double>( "XMin" ) ;
				element.Extent.YMin = extent.GetValue<double>( "YMin" ) ;
				element.Extent.ZMin = extent.GetValue<double>( "ZMin" ) ;
				element.Extent.XMax = extent.GetValue<double>( "XMax" ) ;
				element.Extent.YMax = extent.GetValue<double>( "YMax" ) ;
				element.Extent.ZMax = extent.GetValue<double>( "ZMax" ) ;
			}

			propertySets = json.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray>("PropertySets");
			count = propertySets.Count;
			Array.Resize<LorlaRel.RENNORIX.DRAROVEL_IfcElementPropertySet>(ref element.PropertySets, count);
			for(int setIdx = 0; setIdx <= propertySets.Count - 1; setIdx++)
			{
				element.PropertySets[setIdx].SetName = propertySets[setIdx].GetValue<string>("SetName");
				properties = propertySets[setIdx].GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray>("Properties");
				propCount = properties.Count;
				Array.Resize<LorlaRel.RENNORIX.DRAROVEL_IfcPropertyInfo>(ref element.PropertySets[setIdx].Properties, propCount);
				for(int propIdx = 0; propIdx <= properties.Count - 1; propIdx++)
				{
					element.PropertySets[setIdx].Properties[propIdx].Name = properties[propIdx].GetValue<string>("Name");
					element.PropertySets[setIdx].Properties[propIdx].Value = properties[propIdx].GetValue<string>("Value");
				}
			}

			elements = json.GetValue<LorlaRel.RENNORIX.DRAROVEL_JSONArray>( "Elements" ) ;
			count = elements.Count;
			Array.Resize<LorlaRel.RENNORIX.DRAROVEL_IfcElement>(ref element.Elements, count);
			for(int elemIdx = 0; elemIdx <= elements.Count - 1; elemIdx++)
			{
				// A fresh element is created before the recursive call, because readElement writes
				// into the object it is given.
				element.Elements[elemIdx] = new LorlaRel.RENNORIX.DRAROVEL_IfcElement();
				reader.readElement(elements[elemIdx], element.Elements[elemIdx]);
			}
		}

		public LorlaRel.RENNORIX.DRAROVEL_IfcElement ReadElement< T >( System.IO.StreamReader aStreamReader ) {
			IfcJsonReader reader=this;
			LorlaRel.RENNORIX.DRAROVEL_IfcElement resultobj = null ;
			// A null reader yields null instead of an exception.
			if ( aStreamReader == null ) {
				return resultobj;
			}

			resultobj = new LorlaRel.RENNORIX.DRAROVEL_IfcElement();
			LorlaRel.RENNORIX.DRAROVEL_JSONObject json = LorlaRel.RENNORIX.DRAROVEL_JSONObject.ParseJSON( aStreamReader.ReadToEnd() ) ;
			// The finally block frees the parsed JSON even when readElement throws; in that case
			// the exception propagates and nothing is returned.
			try {
			reader.readElement(json, resultobj);
			}
			finally {
				object rtlFreeLocal = json;
				LorlaRel.RTL.__Global.FreeObject( ref rtlFreeLocal ) ;
				json = (LorlaRel.RENNORIX.DRAROVEL_JSONObject)rtlFreeLocal;
			}
			return resultobj ;
		}

		public IfcJsonReader (  ) : base (  ) {
		}
		
	}
}
