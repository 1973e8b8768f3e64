/*
 * Collects the "maplayer" children of an XML node into a dictionary keyed by each layer's Id;
 * children with other names are skipped.
 */
using oA6 = LorlaRel.RENNORIX.T_maplayer;
namespace Internal
{
	using System;

	using LorlaRel.RTL;
	using LorlaRel.XML;
	using LorlaRel.RENNORIX;

	internal class ProjectLayers
	{
		private TDictionary<string, oA6> layers;

		public void Load(LorlaRel.XML.IXMLNode node)
		{
			layers = new TDictionary<string, oA6>();
			IXMLNode o;
			int i;
			for (i = 0; i<node.ChildNodes.Count;i++) {
				o = node.ChildNodes[i];
				if (o.NodeName == "maplayer") {
					oA6 x = new oA6();
					try {
						x.readXML(o);
						layers.Add(x.Id, x);
					}
					catch (Exception) {
						// If reading or adding a layer throws, that layer is freed and dropped,
						// and the loop goes on with the next child.
						object obj = x;
						LorlaRel.RTL.__Global.FreeObject(ref obj);
					}
				}
			}
		}

		public TDictionary<string, oA6> Layers 
		{
			
			get {
				return layers;
			}
		}
	}
}
