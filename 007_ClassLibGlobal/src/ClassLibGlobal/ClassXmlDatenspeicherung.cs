using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ClassLibGlobal
{
	/// <summary>
	/// <para>Klasse, die das Speichern von Objektwerten in XML-Strings und -Files </para>
	/// <para>ermöglicht gemäß der Einstellungen der Attribute der Menbervariablen </para>
	/// <para>in GlobalVariables.</para>
	/// </summary>
	public static class ClassXmlDatenspeicherung
	{

        /// <summary>
        /// Prüft, ob der angegebene Key in der XML-Datei vorhanden ist.
        /// </summary>
        /// <param name="keyname">der Name des Schlüssels (XML-Tag)</param>
        /// <param name="dateipfad">der Name der XML-Datei</param>
        /// <returns>bool, true: der Schlüssel ist vorhanden</returns>
        public static bool ist_key_vorhanden(string keyname, string dateipfad)
        {
            // Missing or unparsable file yields false. GetElementsByTagName matches the exact,
            // case-sensitive name at any depth.
            bool b_key_vorhanden = false;

            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                if (xml_doc.GetElementsByTagName(keyname).Count > 0)
                {
                    b_key_vorhanden = true;
                }
            }
            catch
            {
            }
            return b_key_vorhanden;
        }

        /// <summary>
        /// Prüft, ob der angegebene Key im xml_string vorhanden ist.
        /// </summary>
        /// <param name="keyname">der Name des Schlüssels (XML-Tag)</param>
        /// <param name="string_xml">der Stringwert</param>
        /// <returns>bool, true: der Schlüssel ist vorhanden</returns>
        public static bool ist_key_vorhanden_aus_xml_string(string keyname, string string_xml)
        {
            bool b_key_vorhanden = false;

            // An unparsable string yields false, the same as an absent key.
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.InnerXml = string_xml;
                if (xml_doc.GetElementsByTagName(keyname).Count > 0)
                {
                    b_key_vorhanden = true;
                }
            }
            catch
            {
            }
            return b_key_vorhanden;
        }

        /// <summary>
        /// <para>Den Wert aus Key-Element holen und in gewünschtem Format zurückgeben. </para>
        /// <para>Den Wunsch gewüschtes Format dem Aufrufer überlassen, z.B. </para>
        /// <para>Convert.ToInt16(tbPpsBeginn.Text.Trim())</para>
        /// <para>oder</para>
        /// <para>Global.sPositionPics = </para>
        /// <para>  clsDatenZuXML.get_keywert("su_xml_focusElem", Global.sXmlDatei);</para>
        /// <para>oder</para>
        /// <para>Convert.ToDateTime(tbPpsDatumVon.Text.Trim())</para>
        /// <para>usw.</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        /// <returns>Feldwert als String</returns>
        public static string get_keywert(string keyname, string dateipfad)
        {
            // Returns empty for an absent key, an unreadable file or an empty element alike. Only
            // the first match in document order is read, and InnerText joins all descendant text.
            string wert = string.Empty;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist = xml_doc.GetElementsByTagName(keyname);
                if (nodelist.Count > 0)
                {
                    wert = nodelist[0].InnerText;
                }
            }
            catch
            {
            }
            return wert;
        }

        /// <summary>
        /// <para>Den Wert eines Key-Elementes aus einem XML-String holen und als string </para>
        /// <para>zurückgeben.</para>
        /// <para>Beipiele</para>
        /// <para>string myvar = "Skyline_belegt:" + get_keywert_aus_xml_string(</para>
        /// <para>   "Skyline_belegt", xml_string_grundeinstellungen) + "</para>
        /// <para>";</para>
        /// <para></para>
        /// <para>int iPpsMemory =</para>
        /// <para>  Convert.ToInt16(get_keywert_aus_xml_string(</para>
        /// <para>    "iPpsMemory", xml_string_skyline));</para>
        /// <para></para>
        /// <para>DateTime d = Convert.ToDateTime(get_keywert_aus_xml_string(</para>
        /// <para>  "dt_user_datum", xml_string));</para>
        /// <para></para>
        /// <para>usw.</para>
        /// </summary>
        /// <param name="keyname">der Keyname</param>
        /// <param name="string_xml">der XML-String</param>
        /// <returns>Feldwert als String</returns>
        public static string get_keywert_aus_xml_string(string keyname, string string_xml)
        {
            // Same rules as get_keywert, but the XML comes from the string; unparsable input
            // yields empty.
            string wert = string.Empty;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.InnerXml = string_xml;
                XmlNodeList nodelist = xml_doc.GetElementsByTagName(keyname);
                if (nodelist.Count > 0)
                {
                    wert = nodelist[0].InnerText;
                }
            }
            catch
            {
            }
            return wert;
        }


        /// <summary>
        /// <para>Den Wert eines Key-Elementes aus einem XmlNodeList holen und als string </para>
        /// <para>zurückgeben.</para>
        /// <para>Beipiele</para>
        /// <para>string myvar = "Skyline_belegt:" + get_keywert_aus_nodelist(</para>
        /// <para>   "Skyline_belegt", my_xmlnodelist) + "</para>
        /// <para>";</para>
        /// <para></para>
        /// <para>int iPpsMemory =</para>
        /// <para>  Convert.ToInt16(get_keywert_aus_nodelist(</para>
        /// <para>    "iPpsMemory", xmlnodelist));</para>
        /// <para></para>
        /// <para>DateTime d = Convert.ToDateTime(get_keywert_aus_nodelist(</para>
        /// <para>  "dt_user_datum", xmlnodelist));</para>
        /// <para></para>
        /// <para>usw.</para>
        /// </summary>
        /// <param name="keyname">der Keyname</param>
        /// <param name="wurzelliste">die NodeList</param>
        /// <returns>Feldwert als String</returns>
        public static string get_keywert_aus_nodelist(string keyname, XmlNodeList wurzelliste)
        {
            string wert = string.Empty;
            // Unlike the document-based lookups, names here are compared lowercased and trimmed,
            // so "Key " matches "key". Only the listed nodes are searched, not their descendants.
            // There is no try: a null keyname or list throws to the caller.
            keyname = keyname.ToLower().Trim();
            for (int i = 0; i < wurzelliste.Count; i++)
            {
                if (wurzelliste[i].Name.ToLower().Trim() == keyname)
                {
                    wert = wurzelliste[i].InnerText;
                    break;
                }
            }
            return wert;
        }


        /// <summary>
        /// <para>Das Attribut Wert aus Key-Element holen und als String zurückgeben. </para>
        /// <para>Den Wunsch gewüschtes Format dem Aufrufer überlassen, z.B. </para>
        /// <para>Convert.ToInt16(Global.sPositionPics)</para>
        /// <para>oder</para>
        /// <para>Convert.ToDateTime(</para>
        /// <para>   clsDatenZuXML.get_keyeigenschaft(</para>
        /// <para>     "dt_user_datum", "xmltype", Global.sXmlDatei))</para>
        /// <para>oder</para>
        /// <para>usw.</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="attributname">Attributname</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        /// <returns>Feldwert als String</returns>
        public static string get_keyeigenschaft(string keyname,
                                                string attributname,
                                                string dateipfad)
        {
            string wert = string.Empty;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist =
                  xml_doc.GetElementsByTagName(keyname);
                if (nodelist.Count > 0)
                {
                    // If the first match lacks the attribute, the indexer gives null, the access
                    // throws, and the catch returns empty.
                    wert = nodelist[0].Attributes[attributname].InnerText;
                }
            }
            catch
            {
            }
            return wert;
        }


        /// <summary>
        /// <para>einen Knoten aus einem XmlNodeList holen, der dem Kriterium entspricht</para>
        /// <para></para>
        /// <para>Beispiel:</para>
        /// <para>XmlNode xn = get_knoten_aus_nodelist("key3", my_xmlnodelist);</para>
        /// <para>... und dann</para>
        /// <para>string s = xn["key3_3"].InnerText;</para>
        /// <para>usw</para>
        /// </summary>
        /// <param name="knotenname">der gesuchte Knoten/der gesuchte Schlüssel</param>
        /// <param name="wurzelliste">die XmlNodeList</param>
        /// <returns>der XmlNode</returns>
        public static XmlNode get_knoten_aus_nodelist
            (string knotenname, XmlNodeList wurzelliste)
        {
            XmlNode xnode_ret = null;
            // Same case-insensitive, trimmed name rule as get_keywert_aus_nodelist; null if
            // nothing matches.
            knotenname = knotenname.ToLower().Trim();
            for (int i = 0; i < wurzelliste.Count; i++)
            {
                if (wurzelliste[i].Name.ToLower().Trim() == knotenname)
                {
                    xnode_ret = (wurzelliste[i]);
                    break;
                }
            }
            return xnode_ret;
        }


        /// <summary>
        /// <para>Alle Key-Elemente bei mehrfach vorhandenen Keys als Liste zurückgeben. </para>
        /// <para>Der Aufrufer hat wahrscheinlich mehrere Personen o.ä. als Datensätze </para>
        /// <para>anzuzeigen.</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        /// <returns>XmlNodeList</returns>
        public static XmlNodeList get_alle_keys(string keyname, string dateipfad)
        {
            // Null, not an empty list, when nothing matches. The list belongs to a document that
            // is never saved, so changes made through it do not reach the file.
            XmlNodeList nodelist = null;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist_noch_nicht =
                  xml_doc.GetElementsByTagName(keyname);
                if (nodelist_noch_nicht.Count > 0)
                {
                    nodelist = nodelist_noch_nicht;
                }
            }
            catch
            {
            }
            return nodelist;
        }


        /// <summary>
        /// <para>Alle ChildNodes des Key-Elementes zurückgeben.</para>
        /// <para>Der Aufrufer hat wahrscheinlich mehrere Elemente.</para>
        /// </summary>
        /// <param name="keyname">Schlüsselname (Knoten)</param>
        /// <param name="dateipfad">Pfad zur XML-Datei</param>
        /// <returns>die ChildNodes des ersten gefundenen Knotens</returns>
        public static XmlNodeList get_childnodes(string keyname, string dateipfad)
        {
            // Null when the key is absent or its first match has no children; the list holds text
            // nodes as well as elements.
            XmlNodeList nodelist = null;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist_noch_nicht =
                  xml_doc.GetElementsByTagName(keyname);
                if (nodelist_noch_nicht.Count > 0)
                {
                    if (nodelist_noch_nicht[0].HasChildNodes)
                    {
                        nodelist = nodelist_noch_nicht[0].ChildNodes;
                    }
                }
            }
            catch
            {
            }
            return nodelist;
        }


        /// <summary>
        /// <para>Alle ChildNodes des Key-Elementes zurückgeben.</para>
        /// <para>Der Aufrufer hat wahrscheinlich mehrere Elemente.</para>
        /// </summary>
        /// <param name="keyname">Schlüsselname (Knoten)</param>
        /// <param name="string_xml">String-Xml</param>
        /// <returns>die ChildNodes des ersten gefundenen Knotens</returns>
        public static XmlNodeList get_childnodes_aus_xml_string(string keyname, string string_xml)
        {
            // Same as get_childnodes for a file; unparsable input yields null.
            XmlNodeList nodelist = null;
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.InnerXml = string_xml;
                XmlNodeList nodelist_noch_nicht =
                  xml_doc.GetElementsByTagName(keyname);
                if (nodelist_noch_nicht.Count > 0)
                {
                    if (nodelist_noch_nicht[0].HasChildNodes)
                    {
                        nodelist = nodelist_noch_nicht[0].ChildNodes;
                    }
                }
            }
            catch
            {
            }
            return nodelist;
        }


        /// <summary>
        /// <para>Alle ChildNodes des Key-Elementes zurückgeben.</para>
        /// <para>Der Aufrufer hat wahrscheinlich mehrere Elemente.</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="wurzelliste">XmlNodeList</param>
        /// <returns>die in der Wurzelliste enthaltenen ChildNodes</returns>
        public static XmlNodeList get_childnodes(string keyname, XmlNodeList wurzelliste)
        {
            // No try: a null list or keyname throws. A match without children gives an empty list,
            // not null.
            XmlNodeList nodelist = null;
            keyname = keyname.ToLower().Trim();
            for (int i = 0; i < wurzelliste.Count; i++)
            {
                if (wurzelliste[i].Name.ToLower().Trim() == keyname)
                {
                    nodelist = wurzelliste[i].ChildNodes;
                    break;
                }
            }
            return nodelist;
        }


        /// <summary>
        ///  <para>Den XmlNode holen, der den angebenen Attributwert hat.</para>
        /// <para>Danach kann unter anderem auch ein Index abgefragt</para>
        /// <para>werden: </para>
        /// <para>XmlNode xnode =</para>
        /// <para>  clsDatenZuXML.get_knoten_mit_attributwert(</para>
        /// <para>    "User", "iUserId", "2", Global.sXmlDatei);</para>
        /// <para>int iduser =</para>
        /// <para>   Convert.ToInt32(xnode["User_id"].InnerText);</para>
        /// </summary>
        /// <param name="keyname">der gesuchte Schlüsselname</param>
        /// <param name="attributname">der Name des gesuchten Attributes</param>
        /// <param name="attributwert">der Wert</param>
        /// <param name="dateipfad">XML-Datei</param>
        /// <returns>den gesuchten Xmlnode</returns>
        public static XmlNode get_knoten_mit_attributwert
            (string keyname, string attributname,
             string attributwert, string dateipfad)
        {
            XmlNode xnode = null;
            XmlDocument xml_doc = new XmlDocument();
            // Only the value is compared ignoring case and surrounding spaces; keyname and
            // attributname must match exactly. A matching element that has attributes but not this
            // one makes the access throw, which ends the whole search with null, even if a later
            // element would match.
            attributwert = attributwert.ToLower().Trim();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist = xml_doc.GetElementsByTagName(keyname);
                for (int i = 0; i < nodelist.Count; i++)
                {
                    if (nodelist[i].Attributes.Count > 0)
                    {
                        if (nodelist[i].Attributes[attributname].Value.ToLower().Trim() == attributwert)
                        {
                            xnode = (nodelist[i]);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return xnode;
        }


        /// <summary>
        /// <para>Den XmlNode holen, der den angebenen Wert hat.</para>
        /// <para>Danach kann unter anderem auch ein Index abgefragt</para>
        /// <para>werden: </para>
        /// <para>XmlNode xnode =</para>
        /// <para>  clsDatenZuXML.get_knoten_mit_wert(</para>
        /// <para>    "User", "id", "2", Global.sXmlDatei);</para>
        /// <para>int iduser =</para>
        /// <para>   Convert.ToInt32(xnode["user_id"].InnerText);</para>
        /// </summary>
        /// <param name="keyname">der gesuchte Schlüsselname</param>
        /// <param name="wert">der Wert</param>
        /// <param name="dateipfad">XML-Datei</param>
        /// <returns>den gesuchten Xmlnode</returns>
        public static XmlNode get_knoten_mit_wert
            (string keyname,
             string wert, string dateipfad)
        {
            XmlNode xnode = null;
            XmlDocument xml_doc = new XmlDocument();
            // A null wert throws here, before the try, so it reaches the caller. Matching uses the
            // joined text of all descendants.
            wert = wert.ToLower().Trim();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist = xml_doc.GetElementsByTagName(keyname);
                for (int i = 0; i < nodelist.Count; i++)
                {
                    if (nodelist[i].InnerText != null)
                    {
                        if (nodelist[i].InnerText.ToLower().Trim() == wert)
                        {
                            xnode = nodelist[i];
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
            return xnode;
        }


        /// <summary>
        /// <para>In einem gewünscht Key den neuen Wert reinschreiben</para>
        /// <para>und in der XML-Datei abspeichern.</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="wert">der neue Wert</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        public static void set_keywert(string keyname, string wert, string dateipfad)
        {
            // Only the first match is changed. If the key is absent, a new element is appended
            // under the root. Any failure leaves the file as it was and is not reported.
            XmlDocument xml_doc_set_keywert = new XmlDocument();
            try
            {
                xml_doc_set_keywert.Load(dateipfad);
                XmlNodeList nodelist =
                    xml_doc_set_keywert.GetElementsByTagName(keyname);

                if (nodelist.Count > 0)
                {
                    if (!string.IsNullOrEmpty(wert))
                    {
                        // Only the first text child is replaced, so child elements of the key
                        // survive; assigning InnerText to the element would remove them all.
                        if (nodelist[0].HasChildNodes)
                        {
                            bool bisChild = false;
                            XmlNodeList xnl = nodelist[0].ChildNodes;
                            foreach (XmlNode xn in nodelist[0].ChildNodes)
                            {
                                // "#text" is the Name of XmlText nodes; CDATA or whitespace nodes
                                // do not match, and the fallback replaces all content.
                                if (xn.Name == "#text")
                                {
                                    xn.InnerText = wert;
                                    bisChild = true;
                                    break;
                                }
                            }
                            if (!bisChild)
                            {
                                nodelist[0].InnerText = wert;
                            }
                        }
                        else
                        {
                            nodelist[0].InnerText = wert;
                        }
                    }
                    else
                    {
                        // A null or empty value also removes any child elements.
                        nodelist[0].InnerText = string.Empty;
                    }
                }
                else
                {
                    // aus https://stackoverflow.com/questions/9545299/c-sharp-how-to-create-xmlnode-without-xmlelement
                    // eine Id/ein Pk braucht man nicht!
                    // erst mal nur ein normaler Knoten
                    XmlNode xnode =
                        xml_doc_set_keywert.CreateNode(XmlNodeType.Element,
                        keyname, string.Empty);

                    // A null wert is stored as an empty element, the same as an empty string.
                    if (!string.IsNullOrEmpty(wert))
                    {
                        xnode.InnerText = wert;
                    }
                    else
                    {
                        xnode.InnerText = string.Empty;
                    }

                    xml_doc_set_keywert.DocumentElement.AppendChild(xnode);
                }


                // Saved even when nothing changed; without PreserveWhitespace the original layout
                // of the file is not kept.
                xml_doc_set_keywert.Save(dateipfad);
            }
            catch
            {
            }
        }


        /// <summary>
        /// <para>in einem vorhandenen keyname einen neues childname</para>
        /// <para>mit dessen Wert anlegen</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="addkeyname">das einzufügende Childelement</param>
        /// <param name="wert">der Wert</param>
        /// <param name="dateipfad">der Dateipfad</param>
        public static void add_key_to_key
          (string keyname, string addkeyname, string wert, string dateipfad)
        {
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist =
                    xml_doc.GetElementsByTagName(keyname);
                if (nodelist.Count > 0)
                {

                    // Appended as the last child of the first match; calling twice adds two
                    // elements of the same name. Nothing is saved when keyname is absent.
                    XmlElement attUser = xml_doc.CreateElement(addkeyname);

                    if (!string.IsNullOrEmpty(wert))
                    {
                        attUser.InnerText = wert;
                    }
                    else
                    {
                        attUser.InnerText = string.Empty;
                    }

                    XmlNode xn = nodelist[0].AppendChild(attUser);
                    xml_doc.Save(dateipfad);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// <para>in einem vorhandenen keyname einen neues childname</para>
        /// <para>mit dessen Wert im String-XML anlegen</para>
        /// </summary>
        /// <param name="keyname">Feldschlüsselname(ist auch Beschriftung, wenn vorhanden)</param>
        /// <param name="addkeyname">das einzufügende Childelement</param>
        /// <param name="wert">der Wert</param>
        /// <param name="string_xml">der String-XML</param>
        /// <returns>der ergänzte String-XML</returns>
        public static string str_add_key_to_key
            (string keyname, string addkeyname, string wert, string string_xml)
        {
            // Returns empty, not the unchanged input, when keyname is absent or the string does
            // not parse.
            XmlDocument xml_doc = new XmlDocument();
            string s_ret = string.Empty;
            try
            {
                xml_doc.InnerXml = string_xml;
                XmlNodeList nodelist =
                    xml_doc.GetElementsByTagName(keyname);
                XmlNode xnode_ret;
                if (nodelist.Count > 0)
                {
                    XmlElement attAddkeyname = xml_doc.CreateElement(addkeyname);

                    if (!string.IsNullOrEmpty(wert))
                    {
                        attAddkeyname.InnerText = wert;
                    }
                    else
                    {
                        attAddkeyname.InnerText = string.Empty;
                    }

                    xnode_ret = nodelist[0].AppendChild(attAddkeyname);

                    s_ret = xml_doc.InnerXml;
                }
            }
            catch
            {
            }
            return s_ret;
        }


        /// <summary>
        /// Liste von Schlüsseln zu Schlüsseln hinzufügen
        /// </summary>
        /// <param name="keyname">der Knotenname</param>
        /// <param name="addkeys">die nodeliste mit den Schlüsseln</param>
        /// <param name="dateipfad">der Pfad</param>
        public static void add_keylist_to_key
          (string keyname, XmlNodeList addkeys,
           string dateipfad)
        {
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist =
                    xml_doc.GetElementsByTagName(keyname);
                if (nodelist.Count > 0)
                {
                    foreach (XmlNode xn_fremd in addkeys)
                    {
                        XmlNode xn_neu =
                            xml_doc.ImportNode(xn_fremd, true);
                        XmlNode xn = nodelist[0].AppendChild(xn_neu);
                    }
                    xml_doc.Save(dateipfad);
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// alle childnodes des Keynames entfernen
        /// </summary>
        /// <param name="keyname">der übergeordnete Knotenname</param>
        /// <param name="dateipfad">der Dateipfad</param>
        public static void delete_childkeys_from_key(string keyname, string dateipfad)
        {
            XmlDocument xml_doc = new XmlDocument();
            try
            {
                xml_doc.Load(dateipfad);
                XmlNodeList nodelist = xml_doc.GetElementsByTagName(keyname);
                // RemoveAll also removes the attributes of the key. An absent key makes this
                // throw, and the file is left unchanged.
                nodelist[0].RemoveAll();
                xml_doc.Save(dateipfad);
            }
            catch
            {
            }
        }


        /// <summary>
        /// <para>Aus dem Key-Element (was einen Base64-Codierten Bildstream hält) </para>
        /// <para>ein Bild (Image) zurückgeben.</para>
        /// </summary>
        /// <param name="key">der Schlüssel</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        /// <returns>das Bild</returns>
        public static Image image_aus_xml(string key, string dateipfad)
        {
            Image image = null;
            // get_keywert returns empty, never null, on any failure, so no image is produced then.
            string stringBild = get_keywert(key, dateipfad);

            try
            {
                if (!string.IsNullOrEmpty(stringBild))
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                    {
                        // The value must be XML that XmlSerializer can read as byte[], with
                        // binary-formatted content inside; anything else ends in the catch and
                        // null.
                        if (!stringBild.StartsWith("<root_xml"))
                        {
                            streamWriter.Write("<root_xml>" + stringBild);
                        }
                        else
                        {
                            streamWriter.Write(stringBild);
                        }
                        streamWriter.Close();

                        using (MemoryStream memoryStream_zweit =
                          new MemoryStream(memoryStream.ToArray()))
                        {
                            memoryStream_zweit.Position = 0;

                            using (MemoryStream memoryStream_dritt =
                              new MemoryStream((byte[])
                              (new
                              System.Xml.Serialization.XmlSerializer(new byte[memoryStream_zweit.Length].GetType()))
                              .Deserialize(memoryStream_zweit)))
                            {
                                // The binder also admits Icon and Size, so the cast to Image can
                                // throw InvalidCastException, which is caught and gives null.
                                image =
                                    (Image)
                                    (new
                                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BildSerializationBinder() }.Deserialize(memoryStream_dritt));
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return image;
        }


        /// <summary>
        ///  <para>Aus dem Key-Element (was einen Base64-Codierten Bildstream hält) </para>
        /// <para>eine Ikone (Icon) zurückgeben.</para>
        /// </summary>
        /// <param name="key">der Schlüssel</param>
        /// <param name="dateipfad">XML Datei-Pfadname</param>
        /// <returns>das Bild</returns>
        public static Icon icon_aus_xml(string key, string dateipfad)
        {
            Icon image = null;
            string stringBild = get_keywert(key, dateipfad);

            try
            {
                // Length is enough because get_keywert never returns null.
                if (stringBild.Length > 0)
                {
                    using (MemoryStream memoryStream = new MemoryStream())
                    using (StreamWriter streamWriter = new StreamWriter(memoryStream))
                    {
                        if (!stringBild.StartsWith("<root_xml"))
                        {
                            streamWriter.Write("<root_xml>" + stringBild);
                        }
                        else
                        {
                            streamWriter.Write(stringBild);
                        }
                        streamWriter.Close();

                        using (MemoryStream memoryStream_zweit =
                          new MemoryStream(memoryStream.ToArray()))
                        {
                            memoryStream_zweit.Position = 0;

                            using (MemoryStream memoryStream_dritt =
                              new MemoryStream((byte[])
                              (new
                              System.Xml.Serialization.XmlSerializer(new byte[memoryStream_zweit.Length].GetType()))
                              .Deserialize(memoryStream_zweit)))
                            {
                                // Same decoding as image_aus_xml; a Bitmap payload fails the cast
                                // to Icon and gives null.
                                image =
                                    (Icon)
                                    (new
                                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BildSerializationBinder() }.Deserialize(memoryStream_dritt));
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            return image;
        }



        /// <summary>
        /// Lässt beim Deserialisieren nur Bild- und Ikonentypen zu.
        /// </summary>
        private sealed class BildSerializationBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Types are matched by full name only, ignoring the assembly; any other type
                // throws, which the callers catch and turn into null.
                if (typeName == "System.Drawing.Bitmap") return typeof(Bitmap);
                if (typeName == "System.Drawing.Icon") return typeof(Icon);
                if (typeName == "System.Drawing.Size") return typeof(Size);
                throw new System.Runtime.Serialization.SerializationException(typeName);
            }
        }


        // ---------- Die Umwandlung von Feldwerten im String-Format --------------------------------------

        /// <summary>
        /// <para>Methode, die einen Feldwert vom Typ Numerisch nehmen und in einen</para>
        /// <para>string aufbereitet zurückliefert</para>
        /// </summary>
        /// <param name="feldwert">der Feldwert</param>
        /// <returns>aufbereitet string</returns>
        public static string feldwert_numerisch_in_string(object feldwert)
        {
            // Only DBNull gives empty. A null reference is not DBNull and converts to 0, giving
            // "0.00". Non-numeric text throws to the caller.
            if (!Convert.IsDBNull(feldwert))
            {
                double iWert = Convert.ToDouble(feldwert);
                // Always two decimals with a point and no thousands separator, e.g. 1234.5 becomes
                // "1234.50".
                return iWert.ToString("F02", CultureInfo.InvariantCulture);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// <para>Methode, um einen Datumsfeldwert nehmen und in einen </para>
        /// <para>aufbereiteten String liefern.</para>
        /// </summary>
        /// <param name="feldwert">der Datumswert</param>
        /// <returns>aufbereitet als string</returns>
        public static string feldwert_datetime_in_string(object feldwert)
        {
            if (!Convert.IsDBNull(feldwert))
            {
                // A null reference converts to DateTime.MinValue and returns "01.01.0001"; any
                // time part is dropped.
                DateTime dDat = Convert.ToDateTime(feldwert);
                return
                  dDat.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// <para>einen Zahlenstring in einen von Datumsnachkomma- und Tausendertrennzeichen </para>
        /// <para>befreiten int String wandeln</para>
        /// </summary>
        /// <param name="zahlenstring">zu wandelnder String</param>
        /// <returns>gewandelter int string</returns>
        public static string string_in_int(string zahlenstring)
        {
            if (!string.IsNullOrEmpty(zahlenstring))
            {
                // Integer style allows a sign and surrounding spaces but no separators: " 007 "
                // gives "7", while "1.234" or "1,234" throws FormatException to the caller.
                return Int32.Parse(zahlenstring, CultureInfo.InvariantCulture).ToString();
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// <para>einen Zahlenstring in einen von Datumsnachkomma- und Tausendertrennzeichen </para>
        /// <para> befreiten double String wandeln</para>
        /// </summary>
        /// <param name="zahlenstring">zu wandelnder String</param>
        /// <returns>gewandelter double string</returns>
        public static string string_in_double(string zahlenstring)
        {
            if (!string.IsNullOrEmpty(zahlenstring))
            {
                // Parsing is invariant, but the output uses the current culture: "1,234.5" gives
                // "1234.5", or "1234,5" under a German culture. Invalid text throws to the caller.
                return Double.Parse(zahlenstring, CultureInfo.InvariantCulture).ToString();
            }
            else
            {
                return string.Empty;
            }
        }


        /// <summary>
        /// <para>ein Datumstringfeld in ein Datum ohne Zeitangabe und ohne die</para>
        /// <para>übliche Formatierung dd.MM.yyyy wandeln</para>
        /// <para>z.B. 25.10.2005</para>
        /// </summary>
        /// <param name="datumstring">das String-Datum</param>
        /// <returns>im Format gewandeltes Datum</returns>
        public static string string_in_datetime(string datumstring)
        {
            if (!string.IsNullOrEmpty(datumstring))
            {
                DateTime dDat;
                // "d.M.yyyy" accepts one- or two-digit day and month, so "5.3.2005" gives
                // "05.03.2005". Other input falls back to invariant Parse, e.g. "2005-10-25", and
                // throws FormatException if that fails too.
                if (!DateTime.TryParseExact(datumstring, "d.M.yyyy", CultureInfo.InvariantCulture,
                                            DateTimeStyles.None, out dDat))
                {
                    dDat = DateTime.Parse(datumstring, CultureInfo.InvariantCulture);
                }
                return
                  dDat.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture);
            }
            else
            {
                return string.Empty;
            }
        }
	}
}
