/*
 * Loads every maplayer child of a node into a dictionary keyed by layer Id; QgisMapLayer here
 * aliases T_maplayer.
 */
using QgisMapLayer = LorlaRel.RENNORIX.T_maplayer;
using System;

namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisProjectLayers
	{

		private LorlaRel.RTL.TDictionary<string, QgisMapLayer> layers;

		public QgisProjectLayers()
		{
			mbd.rbKt();
		}
		
		public LorlaRel.RTL.TDictionary<string, QgisMapLayer> Layers
		{
			get
			{
				return layers;
			}
		}

		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
			// A new dictionary replaces the previous one on each call.
			layers = new LorlaRel.RTL.TDictionary<string, QgisMapLayer>();
			QgisMapLayer layer;
			LorlaRel.XML.IXMLNode child;
			int i;
			int last = node.ChildNodes.Count-1;
			i = 0;
	    	if (i<=last)
					{
					last++;
					do
						{
						child = node.ChildNodes[i];
						if (child.NodeName == "maplayer")
							{
							layer = new QgisMapLayer();
							// If readXML or Add throws, that layer is freed and skipped, and the
							// other maplayer children still load.
							try
								{
								layer.readXML(child);
								layers.Add(layer.Id,layer);
								}
							catch (System.Exception)
								{
								object obj = layer;
								LorlaRel.RTL.__Global.FreeObject(ref  obj);
								layer = (QgisMapLayer) obj;
								}
							}
						i++;
						} while (!(i==last));
					}
		}
	}
}
