/*
 * Turns a WMTS capabilities XML element into four section objects. The sections are created in the
 * constructor, so the accessors return objects even when Parse is never called. Parse walks the
 * element's direct children once and passes each recognised child to the matching section's own
 * Parse; it ignores any other child.
 */
using LorlaRel.XML;

namespace Internal
{
	internal class WmtsCapabilities : WmtsElement
	{
		private WmtsServiceIdentification serviceIdentification;

		private WmtsServiceProvider serviceProvider;

		private WmtsOperationsMetadata operationsMetadata;

		private WmtsContents contents;

		public WmtsCapabilities()
		{
			serviceIdentification = new WmtsServiceIdentification();
			serviceProvider = new WmtsServiceProvider();
			operationsMetadata = new WmtsOperationsMetadata();
			contents = new WmtsContents();
		}

		/// <summary>
		/// Child names are matched literally, prefix included: the three ows: names need that
		/// prefix, while Contents must have none. A null or childless node returns with the
		/// sections untouched. A repeated child is parsed again into the same section object.
		/// </summary>
		public void Parse(IXMLNode node)
		{
			if (node == null)
			{
				return;
			}
			int num = 0;
			if (0 > node.ChildNodes.Count - 1)
			{
				return;
			}
			while (true)
			{
				IXMLNode childNode = node.ChildNodes[num];
				if (childNode.NodeName == "ows:ServiceIdentification")
				{
					serviceIdentification.Parse(childNode);
				}
				else if (childNode.NodeName == "ows:ServiceProvider")
				{
					serviceProvider.Parse(childNode);
				}
				else if (childNode.NodeName == "ows:OperationsMetadata")
				{
					operationsMetadata.Parse(childNode);
				}
				else if (childNode.NodeName == "Contents")
				{
					contents.Parse(childNode);
				}
				if (num != node.ChildNodes.Count - 1)
				{
					num++;
					continue;
				}
				break;
			}
		}

		public WmtsServiceIdentification ServiceIdentification
		{
			get
			{
				return serviceIdentification;
			}
		}

		public WmtsServiceProvider ServiceProvider
		{
			get
			{
				return serviceProvider;
			}
		}

		public WmtsOperationsMetadata OperationsMetadata
		{
			get
			{
				return operationsMetadata;
			}
		}

		public WmtsContents Contents
		{
			get
			{
				return contents;
			}
		}
	}
}
