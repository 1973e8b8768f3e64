/*
 * Turns SAX events from a GPX document into calls on one layer object, which holds all the parse
 * state. StartElement raises section flags for wpt, rte or trk elements that the DataType bits
 * enable, or for metadata, and collects lat and lon attributes as points. Characters hands text to
 * the layer under the last recorded element name. EndElement flushes the collected pairs and
 * points into pWzP and then unlocks it.
 */
namespace Internal
{
	internal class TAM : LorlaRel.XML.DRAROVEL_SAXContentHandler
	{
		public override void StartElement(string uri, string localName, string qualifiedName, LorlaRel.XML.IVBSAXAttributes attributes)
		{
			base.StartElement(uri, localName, qualifiedName, attributes);
			// Bit 1 enables wpt, bit 2 enables rte and bit 4 enables trk. With DataType 5, an rte
			// element fails this test and opens no section.
			if (localName == "wpt" && (0x01 & (int)layer.DataType) != 0 ||
				localName == "rte" && (0x02 & (int)layer.DataType) != 0 ||
				localName == "trk" && (0x04 & (int)layer.DataType) != 0)
			{
				layer.SWzD = true;
				layer.BWzj.Clear();
			}
			else if (localName == "metadata")
			{
				layer.OWzF = true;
			}
			if (layer.SWzD)
			{
				if (localName == "wpt") layer.xWz9(localName);
				else if (localName == "rte" || localName == "trk") layer.AWzM(localName);
				if (localName == "trkseg")
				{
					layer.SWz6();
					layer.FWzI = true;
				}

				if (localName == "rtept" || localName == "trkpt")
				{
					layer.GWzc = true;
					layer.cWz2.Clear();
				}

				if (attributes.Length > 0)
				{
					for (int index = 0, last = attributes.Length - 1 ; index <= last ; index++)
					{
						if (attributes.GetLocalName(index) == "lat")
						{
							// lat sets Y and lon sets X. Other attributes leave cWzL unchanged but
							// still set sWzr below.
							layer.cWzL.Y = LorlaRel.RTL.__Global.DotStrToFloat(attributes.GetValue(index));
						}
						else if (attributes.GetLocalName(index) == "lon")
						{
							layer.cWzL.X = LorlaRel.RTL.__Global.DotStrToFloat(attributes.GetValue(index));
						}
						layer.sWzr = true;
					}
					// Only point elements that carry attributes are queued in gWzv. Attributes on
					// rte and trk update cWzL without queuing it.
					if (localName == "wpt" || localName == "rtept" || localName == "trkpt")
					{
						layer.gWzv.Add(layer.cWzL);
					}
				}
				else
				{
					// Only elements without attributes become AWz4, the name that Characters
					// passes along with its text.
					layer.AWz4 = localName;
				}
			}
			else if (layer.OWzF)
			{
				layer.AWz4 = localName;
			}
		}

		public override void EndElement(string uri, string localName, string qualifiedName)
		{
			base.EndElement(uri, localName, qualifiedName);
			layer.fWzf += 1U;
			// Every 200th closing tag, such as the 200th and the 400th, calls HourglassShake.
			if (layer.fWzf % 200U == 0) layer.HourglassShake();
			if (localName == "wpt" && (0x01 & (int)layer.DataType) != 0 ||
				localName == "rte" && (0x02 & (int)layer.DataType) != 0 ||
				localName == "trk" && (0x04 & (int)layer.DataType) != 0)
			{
				layer.SWzD = false;
				if (layer.pWzP != null)
				{
					// Collected pairs are flushed into pWzP before its points are added and before
					// it is unlocked.
					for (int last = layer.BWzj.Count - 1, index = 0 ; index <= last ; index++) layer.KWzs(layer.BWzj[index].gWzK, layer.BWzj[index].gWz0, layer.pWzP);
					// A trk that contains a trkseg has already flushed its points at each trkseg
					// end. Only the other cases add queued points here.
					if (!(localName == "trk" && layer.FWzI == true) && layer.sWzr == true)
					{
						for (int last = layer.gWzv.Count - 1, index = 0 ; index <= last ; index++) layer.pWzP.AddPoint(layer.gWzv[index]);
						layer.sWzr = false;
						layer.gWzv.Clear();
					}
					layer.BWzj.Clear();
					layer.pWzP.Unlock();
					// Extent is copied from pWzP only when the layer holds exactly one item.
					if (layer.Items.Count == 1) layer.Extent = layer.pWzP.Extent;
				}
			}
			else if (localName == "trkseg" && (0x04 & (int)layer.DataType) != 0)
			{
				if (layer.sWzr == true)
				{
					for (int last = layer.gWzv.Count - 1, index = 0 ; index <= last ; index++) layer.pWzP.AddPoint(layer.gWzv[index]);
					layer.sWzr = false;
					layer.gWzv.Clear();
				}
			}
			else if (localName == "rtept" && (0x02 & (int)layer.DataType) != 0 ||
				localName == "trkpt" && (0x04 & (int)layer.DataType) != 0)
			{
				// Point-level pairs in cWz2 go to JWz5 only when RWza is set. They are cleared in
				// either case.
				if (layer.RWza == true)
				{
					layer.cWzT(layer.cWzL);
					for (int last = layer.cWz2.Count - 1, index = 0 ; index <= last ; index++) layer.KWzs(layer.cWz2[index].gWzK, layer.cWz2[index].gWz0, layer.JWz5);
				}
				layer.GWzc = false;
				layer.cWz2.Clear();
			}
			else if (localName == "metadata")
			{
				// Each pair becomes one line. For example, key name with value Trip appends "name
				// : Trip" followed by CRLF to HWzY.
				for (int last = layer.BWzj.Count - 1, index = 0 ; index <= last ; index++) layer.HWzY = layer.HWzY + layer.BWzj[index].gWzK + " : " + layer.BWzj[index].gWz0 + "\r\n";
				layer.OWzF = false;
			}
		}

		public override void Characters(string chars)
		{
			base.Characters(chars);
			string text = RemoveWhitesFast(chars);
			// Non-blank text goes to QWzH inside an open section or metadata. Blank text reaches
			// wWzp only while hWzS and SWzD are both set, and hWzS is then cleared.
			if (!LorlaRel.RTL.__Global.IsStringEmpty(LorlaRel.RTL.__Global.Trim(text)))
			{
				if (layer.SWzD || layer.OWzF) layer.QWzH(layer.AWz4, text);
			}
			else if (layer.hWzS && layer.SWzD)
			{
				layer.wWzp(layer.AWz4, text, layer.hWzS);
				layer.hWzS = false;
			}
		}

		// <summary>
		// Receive notification of a error from errors manager.
		// </summary>
		// <param name="locator">
		// object to be used for locating points during parsing process
		// </param>
		// <param name="message">
		// information about error
		// </param>
		// <param name="code">
		// error id
		// </param>
		public override void FatalError(LorlaRel.XML.ISAXLocator_ locator, string message, int code)
		{
			if (!LorlaRel.RTL.__Global.IsStringEmpty(message))
			{
				// An empty message is ignored. Otherwise parsing stops with an exception carrying
				// the resource text, the message, sPath and the line number.
				throw new LorlaRel.RENNORIX.EGIS_Exception("" + LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_ERR_TXTFILESTRUCT) + "; " + message, sPath, locator.LineNumber);
			}
		}

		/// <summary>
		/// Creates Callback class.
		/// </summary>
		/// <param name="gpxLayer">
		/// base layer
		/// </param>
		public TAM(LorlaRel.RENNORIX.DRAROVEL_LayerGPX gpxLayer) : base()
		{
			layer = gpxLayer;
		}

#region private
		private LorlaRel.RENNORIX.DRAROVEL_LayerGPX layer;
#endregion private
	}
}
