/*
 * Reads a project from an XML node: the "mapcanvas", "legend" and "projectlayers" children each
 * fill a newly created object, exposed through read-only properties. Each property returns null
 * until Load runs, and every later Load replaces all three objects.
 */
using GAH = LorlaRel.RENNORIX.T_mapcanvas;
using UAY = LorlaRel.RENNORIX.T_legend;
namespace Internal
{
	using LorlaRel.RTL;
	using LorlaRel.XML;
	using LorlaRel.RENNORIX;

	internal class ProjectDocument
	{
		private ProjectLayers projectLayers;
		private GAH mapCanvas;
		private UAY legend;

		public void Load(LorlaRel.XML.IXMLNode node)
		{
			mapCanvas = new GAH();
			mapCanvas.readXML(node.ChildNodes.FindNode("mapcanvas"));
			legend = new UAY();
			legend.readXML(node.ChildNodes.FindNode("legend"));
			projectLayers = new ProjectLayers();
			projectLayers.Load(node.ChildNodes.FindNode("projectlayers"));
		}

		public GAH MapCanvas
		{
			get {
				return mapCanvas;
			}
		}

		public ProjectLayers Layers
		{
			get {
				return projectLayers;
			}
		}

		public UAY Legend 
		{
			
			get {
				return legend;
			}
		}
	}
}
