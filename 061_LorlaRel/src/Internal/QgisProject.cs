/*
 * Reads one node by building a map canvas, a legend and a layer set from its mapcanvas, legend and
 * projectlayers children. Xdj and sd7 alias T_mapcanvas and T_legend.
 */
using Xdj = LorlaRel.RENNORIX.T_mapcanvas;
using sd7 = LorlaRel.RENNORIX.T_legend;
namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisProject
	{

		private QgisProjectLayers layers;
		private Xdj mapCanvas;
		private sd7 legend;

		public QgisProject()
		{
			mbd.rbKt();
		}

		public Xdj MapCanvas
		{
			get
			{
				return mapCanvas;
			}
		}

		public QgisProjectLayers ProjectLayers
		{
			get
			{
				return layers;
			}
		}

		public sd7 Legend
		{
			get
			{
				return legend;
			}
		}

		/// <summary>
		/// Each call creates fresh objects, so the getters return null until it runs and afterwards
		/// reflect only the latest load.
		/// </summary>
		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
			mapCanvas = new Xdj();
			mapCanvas.readXML(node.ChildNodes.FindNode("mapcanvas"));
			legend = new sd7();
			legend.readXML(node.ChildNodes.FindNode("legend"));
			layers = new QgisProjectLayers();
			layers.LoadFromXml(node.ChildNodes.FindNode("projectlayers"));
		}
	}
}
