namespace Internal
{
	using LorlaRel.RTL;
	using LorlaRel.XML;
	using LorlaRel.RENNORIX;

	/// <summary>
	/// Loads canvas, legend and layer list in that order from the child nodes of a project node.
	/// </summary>
	internal class ProjectDocument
	{
		private ProjectLayers projectLayers;
		private GAH mapCanvas;
		private UAY legend;

		public void Load(LorlaRel.XML.IXMLNode node)
		{
			mapCanvas = new GAH();
			mapCanvas.n53z(node.ChildNodes.FindNode("mapcanvas"));
			legend = new UAY();
			legend.P5mA(node.ChildNodes.FindNode("legend"));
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
