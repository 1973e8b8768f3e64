/*
 * Reads one rule node into a name, a rewritten filter expression and a QgisLabelSettings loaded
 * from its settings child.
 */
namespace Internal
{
	/// <summary>
	/// Internal use only.
	/// </summary>
	internal class QgisLabelRule
	{

		private string name;
		private string filter;
		private QgisLabelSettings settings;

		public QgisLabelRule()
		{
			mbd.rbKt();
		}
		
		public string Name
		{
			get
			{
				return name;
			}
		}

		public string Filter
		{
			get
			{
				return filter;
			}
		}

		public QgisLabelSettings Settings
		{
			get
			{
				return settings;
			}
		}

		public void LoadFromXml(LorlaRel.XML.IXMLNode node)
		{
			// Nodes not named rule are ignored, which leaves every field null.
			if (node.NodeName == "rule")
				{
				name = LorlaRel.RTL.__Global.VarToString(node["description"]);
				filter = LorlaRel.RTL.__Global.VarToString(node["filter"]);
				// $area becomes GIS_AREA and CRLF pairs are removed, so a filter written over
				// several lines becomes one line.
				filter = LorlaRel.RTL.__Global.StringReplaceAll(filter,"$area","GIS_AREA");
				filter = LorlaRel.RTL.__Global.StringReplaceAll(filter,"\r\n","");
				settings = new QgisLabelSettings();
				settings.LoadFromXml(node.ChildNodes["settings"]);
				}
		}
	}
}
