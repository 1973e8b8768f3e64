/*
 * Collects the Layer and TileMatrixSet children of a WMTS Contents element into two lists. It
 * creates and parses one new object for each such child and appends it to its list.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace Internal
{
	internal class WmtsContents : WmtsElement
	{
		private TList<WmtsLayer> layers;

		private TList<WmtsTileMatrixSet> tileMatrixSets;

		public WmtsContents()
		{
			layers = new TList<WmtsLayer>();
			tileMatrixSets = new TList<WmtsTileMatrixSet>();
		}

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
				if (childNode.NodeName == "Layer")
				{
					// If Parse throws, the new layer is freed and left out of the list, and the
					// loop goes on to the next child, so one bad layer does not stop the rest.
					// Tile matrix sets follow the same rule below. The lists are never cleared, so
					// parsing twice appends the entries again.
					WmtsLayer layer = new WmtsLayer();
					try
					{
						layer.Parse(childNode);
						layers.Add(layer);
					}
					catch (Exception)
					{
						object obj = layer;
						__Global.FreeObject(ref obj);
						layer = (WmtsLayer)obj;
					}
				}
				else if (childNode.NodeName == "TileMatrixSet")
				{
					WmtsTileMatrixSet tileMatrixSet = new WmtsTileMatrixSet();
					try
					{
						tileMatrixSet.Parse(childNode);
						tileMatrixSets.Add(tileMatrixSet);
					}
					catch (Exception)
					{
						object obj = tileMatrixSet;
						__Global.FreeObject(ref obj);
						tileMatrixSet = (WmtsTileMatrixSet)obj;
					}
				}
				if (num != node.ChildNodes.Count - 1)
				{
					num++;
					continue;
				}
				break;
			}
		}

		public TList<WmtsLayer> Layers
		{
			get
			{
				return layers;
			}
		}

		public TList<WmtsTileMatrixSet> TileMatrixSet
		{
			get
			{
				return tileMatrixSets;
			}
		}
	}
}
