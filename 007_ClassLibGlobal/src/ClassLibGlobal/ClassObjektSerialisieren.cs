using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace ClassLibGlobal
{
	/// <summary>
	/// <para>Diese Klasse dient der auf Dateisystem- bzw. Stringrepräsentation</para>
	/// <para>von noch nicht in der Datenbank vorhandenen bzw. bereits vorhandenen</para>
	/// <para>Objekten.</para>
	/// </summary>
	public class ClassObjektSerialisieren
	{
		/// <summary>
		/// Object serialisieren
		/// </summary>
		/// <param name="Objekt">das zu serialisierende Objekt</param>
		/// <param name="Typ">der zu erstellende Typ</param>
		/// <returns>die serialisierten Daten</returns>
		public byte[] SerialisiereObjekt(Object Objekt, Type Typ)
		{
			// Null overrides and null namespaces make the full overload use a plain XmlSerializer
			// with its default namespace declarations.
			return SerialisiereObjekt(Objekt, Typ, null, null);
		}

		/// <summary>
		/// Object serialisieren
		/// </summary>
		/// <param name="Objekt">das zu serialisierende Objekt</param>
		/// <param name="Typ">der zu erstellende Typ</param>
		/// <param name="AttrOverrides">Attribut überschreiben</param>
		/// <param name="Namespace">die Namensräume</param>
		/// <returns>die serialisierten Daten</returns>
		public byte[] SerialisiereObjekt(Object Objekt, Type Typ,
		 XmlAttributeOverrides AttrOverrides,
		 XmlSerializerNamespaces Namespace)
		{
			//Objektserialisierung
			byte[] bData = null;
			// Objekt must be assignable to Typ, otherwise Serialize throws; Typ also fixes the
			// root element name, so the same type must be used to read the bytes back.
			XmlSerializer xmlSerialize;

			//Das Objekt serialisieren
			if (AttrOverrides != null)
				xmlSerialize = new XmlSerializer(Typ, AttrOverrides);
			else
				xmlSerialize = new XmlSerializer(Typ);


			// No try here: serializer construction or write errors reach the caller, unlike the
			// file and string overloads.
			using (MemoryStream msOutput = new MemoryStream())
			{
				using (XmlTextWriter txtWriter =
				  new XmlTextWriter(msOutput, Encoding.UTF8))
				{
					// Indenting changes only whitespace, which readers ignore, but it does change
					// the byte length of the result.
					txtWriter.Formatting = Formatting.Indented;

					// Without a namespace set XmlSerializer writes its default xsi/xsd
					// declarations on the root element; a caller-supplied set replaces them.
					if (Namespace == null)
					{
						xmlSerialize.Serialize(txtWriter, Objekt);
					}
					else
					{
						xmlSerialize.Serialize(txtWriter, Objekt, Namespace);
					}
					// The writer buffers, so it must be flushed or closed before the stream
					// contents are taken.
					txtWriter.Flush();
					txtWriter.Close();
				}
				// Closing the writer also closes msOutput; MemoryStream.ToArray still works on a
				// closed stream, so this call can come after the using block.
				bData = msOutput.ToArray();
			}
			//Rückgabe der serialisierten Werte
			return bData;
		}

		/// <summary>
		/// Objekt serialisieren (z.B. für die Bild-Übergabe MessageBox)
		/// </summary>
		/// <param name="Objekt">das Objekt</param>
		/// <param name="Typ">der Typ</param>
		/// <param name="Datei">die Datei (wird immer überschrieben)</param>
		/// <returns>Flag</returns>
		public bool SerialisiereObjekt(Object Objekt, Type Typ, String Datei)
		{
			// Same defaults as the byte-array variant: no overrides, default namespaces.
			return SerialisiereObjekt(Objekt, Typ, Datei, null, null);
		}

		/// <summary>
		/// Object serialisieren
		/// </summary>
		/// <param name="Objekt">das zu serialisierende Objekt</param>
		/// <param name="Typ">der zu erstellende Typ</param>
		/// <param name="Datei">Dateiname</param>
		/// <param name="AttrOverrides">Attribut überschreiben</param>
		/// <param name="Namespace">die Namensräume</param>
		/// <returns>true, wenn die Datei geschrieben wurde</returns>
		public bool SerialisiereObjekt(Object Objekt, Type Typ, String Datei,
		  XmlAttributeOverrides AttrOverrides, XmlSerializerNamespaces Namespace)
		{
			// Stays false if anything throws (serializer construction, opening or writing the
			// file); no exception reaches the caller.
			bool bSerialisiert = false;
			//Objektserialisierung
			try
			{
				XmlSerializer xmlSerialize;

				//Das Objekt serialisieren
				if (AttrOverrides != null)
				{
					xmlSerialize = new XmlSerializer(Typ, AttrOverrides);
				}
				else
				{
					xmlSerialize = new XmlSerializer(Typ);
				}

				// Passing a path creates or truncates the file, so an existing file is always
				// overwritten; a failure after this point can leave a partly written file while
				// false is returned.
				using (XmlTextWriter txtWriter = new XmlTextWriter(Datei, Encoding.UTF8))
				{
					txtWriter.Formatting = Formatting.Indented;

					if (Namespace == null)
					{
						xmlSerialize.Serialize(txtWriter, Objekt);
					}
					else
					{
						xmlSerialize.Serialize(txtWriter, Objekt, Namespace);
					}
					txtWriter.Flush();
					txtWriter.Close();
				}
				xmlSerialize = null;
				// Set only after the writer is closed, so true means the whole document reached
				// the file.
				bSerialisiert = true;
			}
			catch
			{
			}
			return bSerialisiert;
		}


        /// <summary>
        /// <para> Object serialisieren und in einen String wandeln, am Ende</para>
        /// <para> Bereinigung des XML von unwichtigem Rest.</para>
        /// <para>Diese Methode benutzt für die XML-Datei-Endung z.B. die</para>
        /// <para>Feldkompatibilität von System.Windows.Forms wegen Unicode!</para>
        /// <para></para>
        /// <para>Beispiel:</para>
        /// <para>Person p = new Person();</para>
        /// <para>p.firstname = "vorname";</para>
        /// <para>p.workplace = "arbeitsplatz";</para>
        /// <para>string xml_str =</para>
        /// <para>  new ClassObjektSerialisieren().</para>
        /// <para>    SerialisiereObjektInString(p, typeof(Person));</para>
        /// </summary>
        /// <param name="Objekt">das zu serialisierende Objekt</param>
        /// <param name="Typ">der zu erstellende Typ</param>
        /// <returns>fertiger string</returns>
        public string SerialisiereObjektInString(Object Objekt, Type Typ)
        {
            // Defaults as in the other overloads: no overrides, default namespaces.
            return SerialisiereObjektInString(Objekt, Typ, null, null);
        }


        /// <summary>
        /// <para> Object serialisieren und in einen String wandeln, am Ende</para>
        /// <para> Bereinigung des XML von unwichtigem Rest.</para>
        /// <para>Diese Methode benutzt für die XML-Datei-Endung z.B. die</para>
		/// <para>Feldkompatibilität von System.Windows.Forms wegen Unicode!</para>
		/// <para></para>
		/// <para>Beispiel:</para>
		/// <para>Person p = new Person();</para>
        /// <para>p.firstname = "vorname";</para>
        /// <para>p.workplace = "arbeitsplatz";</para>
        /// <para>p.dt_birth = DateTime.Now;</para>
        /// <para>p.image = getImage48();</para>
        /// <para>XmlAttributeOverrides xml_ao = new XmlAttributeOverrides();</para>
        /// <para>XmlAttributes xml_a = new XmlAttributes();</para>
        /// <para>xml_a.XmlElements.Add(new XmlElementAttribute("Image_Foto"));</para>
        /// <para>xml_ao.Add(typeof(Person), "Image", xml_a);</para>
        /// <para></para>
        /// <para>string xml_str =</para>
        /// <para>  new ClassObjektSerialisieren().</para>
        /// <para>    SerialisiereObjektInString(p, typeof(Person),</para>
        /// <para>      xml_ao, null);</para>
        /// </summary>
        /// <param name="Objekt">das zu serialisierende Objekt</param>
        /// <param name="Typ">der zu erstellende Typ</param>
        /// <param name="AttrOverrides">Attribut überschreiben</param>
        /// <param name="Namespace">die Namensräume</param>
        /// <returns>fertiger string</returns>
        public string SerialisiereObjektInString(Object Objekt, Type Typ,
          XmlAttributeOverrides AttrOverrides, XmlSerializerNamespaces Namespace)
        {
            // Empty is also the result for every failure below, never null.
            string sXml =
                string.Empty;
            // Objektserialisierung
            try
            {
                XmlSerializer xmlSerialize;

                // Das Objekt serialisieren
                if (AttrOverrides != null)
                {
                    xmlSerialize =
                      new XmlSerializer(Typ, AttrOverrides);
                }
                else
                {
                    xmlSerialize = new XmlSerializer(Typ);
                }

                using (MemoryStream myStream =
                  new MemoryStream())
                {
                    // Encoding.Unicode is UTF-16 little-endian; the decode below must use the same
                    // encoding, and the XML declaration then names utf-16.
                    using (XmlTextWriter txtWriter =
                    new XmlTextWriter(myStream, Encoding.Unicode))
                    {
                        txtWriter.Formatting = Formatting.Indented;

                        if (Namespace == null)
                        {
                            xmlSerialize.Serialize(txtWriter, Objekt);
                        }
                        else
                        {
                            xmlSerialize.Serialize(txtWriter, Objekt, Namespace);
                        }
                        // Flushed here, not at disposal, because the stream is read inside this
                        // block while the writer is still open.
                        txtWriter.Flush();
                        byte[] bData = (myStream.ToArray());
                        // new UnicodeEncoding() defaults to little-endian, matching
                        // Encoding.Unicode; GetString keeps the byte order mark as a character, so
                        // it has to be trimmed.
                        sXml =
                          (new UnicodeEncoding().
                          GetString(bData)).Trim().TrimStart('\uFEFF'); // Encoding.Unicode schreibt eine BOM voran, an der LoadXml scheitert
                        txtWriter.Close();
                    }
                    myStream.Close();
                }
                // The document is parsed only as a check; the parsed result is discarded and sXml
                // is returned as text.
                XmlDocument xmldoc =
                  new XmlDocument();
                try
                {
                    xmldoc.LoadXml(sXml);

                }
                catch
                {
                    // On a parse failure the first 38 characters are dropped and the rest is
                    // returned without another check; a string shorter than that throws here and
                    // the outer catch returns empty.
                    sXml =
                        sXml.Substring(38);
                }
            }
            catch
            {
                sXml = string.Empty;
            }
            return sXml;
        }

        /// <summary>
        /// wandelt ein Bild in einen String, aus dem man nachher das Bild
        /// mit der Methode
        /// public Image DeserialisiereImageAusString(string xml_string)
        /// wieder herstellen kann
        /// </summary>
        /// <param name="dasImage">das Bild</param>
        /// <returns>string, aus dem man nachher das Bild wieder herstellen kann</returns>
        public string SerialisiereImageInString( Image dasImage)
        {
            // Two stages: BinaryFormatter bytes, then XmlSerializer over that byte[]; the result
            // is XML text whose element holds the bytes as base64. DeserialisiereImageAusString
            // reverses both stages. Exceptions are not caught here.
            string b64String = string.Empty;
            
            using (MemoryStream pFirstMemStream =
                new MemoryStream())
            using (MemoryStream pStream = new MemoryStream())
            {
                // eerst die Serialisierung des Bildes vornehmen!
                BinaryFormatter formatter = new BinaryFormatter();

                // auf erster Stufe zunächst das Image über den BinaryFormatter
                // serialisieren
                formatter.Serialize(pFirstMemStream, dasImage);

                // Den Stream positionieren, damit man am Anfang öffnet
                pFirstMemStream.Position = 0;

                // das ganze in ein binär-serialisiertes Array umwandeln
                byte[] iArr = pFirstMemStream.ToArray();

                // und das Byte-Array auf zweiter Stufe im xmlstream ablegen/serialisieren
                XmlSerializer ser =
                  new XmlSerializer(iArr.GetType());
                // XmlSerializer.Serialize(Stream) writes UTF-8, which the StreamReader below
                // decodes by default.
                ser.Serialize(pStream, iArr);
                // dann den Stream in neuen MemoryStream übertragen
                // und diesen auf base64String unter Umwandlung in eine Mime64-Ausgabe
                // umwandeln - dies ist der finale,
                // für den Trampolinserver gedachte Weg
                // Wenn base64Kodiert, dann eben nichts dran rumbasteln 
                // sonst geht's nicht! (hat man gestestet)

                pStream.Position = 0;
                StreamReader pReader =
                    new StreamReader(pStream);
                using (pReader)
                {
                    // aus dem xmlstream lesen und b64 string zurückgeben
                    pReader.BaseStream.Position = 0;
                    b64String =
                      pReader.ReadToEnd();
                    // pFirstMemStream is disposed again by the outer using; repeated Close/Dispose
                    // on a MemoryStream is allowed.
                    pFirstMemStream.Close();
                    pReader.Close();
                }
            }
            return b64String;

        }

        /// <summary>
        /// Object deserialisieren
        /// </summary>
        /// <param name="Objekt">zu deserialisierendes Objekt</param>
        /// <param name="Typ">der erzeugende Typ</param>
        /// <returns>das deserialisierte Objekt</returns>
        public object DeserialisiereObjekt(byte[] Objekt, Type Typ)
        {
            // No overrides: element names must match the plain attributes of Typ.
            return DeserialisiereObjekt(Objekt, Typ, null);
        }

        /// <summary>
        /// Object deserialisieren
        /// </summary>
        /// <param name="Objekt">zu deserialisierendes Objekt</param>
        /// <param name="Typ">der erzeugende Typ</param>
        /// <param name="AttrOverrides">Attribut überschreiben</param>
        /// <returns> das deserialisierte Objekt</returns>
        public object DeserialisiereObjekt(byte[] Objekt, Type Typ,
        XmlAttributeOverrides AttrOverrides)
        {
            // Only Deserialize is inside the try: a null array or a Typ the serializer cannot
            // handle throws to the caller instead of returning null.
            object o = null;

            using (MemoryStream memoryStream =
              new MemoryStream(Objekt))
            using (XmlReader reader =
              XmlReader.Create(memoryStream))
            {
                XmlSerializer xmlSerialize;

                // The overrides must match those used when serializing, or element names will not
                // match and null is returned.
                if (AttrOverrides != null)
                {
                    xmlSerialize =
                      new XmlSerializer(Typ, AttrOverrides);
                }
                else
                {
                    xmlSerialize = new XmlSerializer(Typ);
                }

                try
                {
                    o = xmlSerialize.Deserialize(reader);
                }
                // Daten konnten nicht deserialisiert werden,
                // deshalb null zurückliefern
                catch (Exception)
                {
                    o = null;
                }
                finally
                {
                    reader.Close();
                }
            }
            return o;
        }

        /// <summary>
        /// Objecttyp aus einer XMLDatei deserialisieren und als Objekt übergeben
        /// </summary>
        /// <param name="Datei">das zu deserialisierende Objekt</param>
        /// <param name="Typ">der erzeugte Typ</param>
        /// <returns>das deserialisierte Objekt</returns>
        public object DeserialisiereObjekt(String Datei, Type Typ)
        {
            Object objReturn = null;
            // The reader is created outside the try, so a missing or locked file throws to the
            // caller; only deserialization failures give null.
            XmlReader xmlFile = XmlReader.Create(Datei);
            // No overrides are possible here, so files written with overrides may not read back
            // through this overload.
            XmlSerializer xmlSerialize = new XmlSerializer(Typ);
            try
            {
                objReturn = xmlSerialize.Deserialize(xmlFile);
            }
            // Daten konnten nicht deserialisiert werden,
            // deshalb null zurückliefern
            catch (Exception)
            {
                objReturn = null;
            }
            finally
            {
                xmlFile.Close();
            }
            return objReturn;
        }


        /// <summary>
        /// Objecttyp aus einer XMLDatei deserialisieren und als Objekt übergeben
        /// </summary>
        /// <param name="Datei">das zu deserialisierende Objekt</param>
        /// <param name="Typ">der erzeugte Typ</param>
        /// <param name="ReaderSettings">Readereinstellungen</param>
        /// <returns>das deserialisierte Objekt</returns>
        public object DeserialisiereObjekt(String Datei, Type Typ,
          XmlReaderSettings ReaderSettings)
        {
            Object objReturn = null;
            XmlReader xmlFile;

            // Null settings mean the XmlReader defaults.
            if (ReaderSettings != null)
            {
                xmlFile = XmlReader.Create(Datei, ReaderSettings);
            }
            else
            {
                xmlFile = XmlReader.Create(Datei);
            }

            XmlSerializer xmlSerialize = new XmlSerializer(Typ);
            try
            {
                objReturn = xmlSerialize.Deserialize(xmlFile);
            }
            // Daten konnten nicht deserialisiert werden,
            // deshalb null zurückliefern
            catch (Exception)
            {
                objReturn = null;
            }
            finally
            {
                xmlFile.Close();
                xmlFile.Dispose();
            }
            return objReturn;
        }


        /// <summary>
        /// <para>Eine Objektrepräsentation eines im Ausgabestring befindlichen</para>
        /// <para>XML-Maskeninhalts liefern - z.B. für den Trampolinserver</para>
        /// <para>sLastXml="...&lt;tableprimarykey Direkt_id>4&lt;/tableprimarykey>..."</para>
        /// <para>(Die &lt;-Zeichen sind ein bisschen anders, da sonst der Postinghost meckert).</para>
        /// <para>XmlDocument xdoc = new XmlDocument();</para>
        /// <para>Form_Main fm = new Form_Main(xdoc);</para>
        /// <para>fm.FormName = "Form_Main";</para>
        /// <para>fm.ResultCLOB = sLastXml;</para>
        /// <para>iId = </para>
        /// <para>  Convert.ToInt32(xdoc.GetElementsByTagName("tableprimarykey")[0].FirstChild.Value);</para>
        /// </summary>
        /// <param name="xml_string">der XML-String</param>
        /// <param name="Typ">der erzeugte Typ</param>
        /// <returns>das deserialisierte Objekt</returns>
        public object DeserialisiereObjektAusString( string xml_string, Type Typ)
        {
            // A null xml_string makes StringReader throw inside the try, so the result is null
            // rather than an exception.
            Object objReturn = null;
            XmlSerializer xmlSerialize = new XmlSerializer(Typ);
            try
            {
                using (TextReader pTextReader =
                  new StringReader(xml_string))
                using (XmlReader xmlReader =
                  XmlReader.Create(pTextReader))
                {
                    objReturn = xmlSerialize.Deserialize(xmlReader);
                }
            }
            // Daten konnten nicht deserialisiert werden,
            // deshalb null zurückliefern
            catch (Exception)
            {
                objReturn = null;
            }
            finally
            {
                xmlSerialize = null;
            }
            return objReturn;
        }



        /// <summary>
        /// gewandelt ein Bild aus einem string, der vorher mit der Methode
        /// public string SerialisiereImageInString( Image dasImage)
        /// erstellt wurde
        /// </summary>
        /// <param name="xml_string">string</param>
        /// <returns>das Bild</returns>
        public Image DeserialisiereImageAusString(string xml_string)
        {
            // Returns null on any failure, including a payload type other than Bitmap.
            Image pImage = null;
            try
            {
                // String 1:1 in den MemoryStream übernehmen
                using (MemoryStream memoryStream =
                  new MemoryStream())
                using (StreamWriter streamWriter =
                  new StreamWriter(memoryStream))
                {
                    // StreamWriter defaults to UTF-8, matching the encoding XmlSerializer wrote in
                    // SerialisiereImageInString.
                    streamWriter.Write(xml_string);
                    // Close flushes the writer and closes memoryStream; ToArray below still works
                    // on the closed stream.
                    streamWriter.Close();
                    // neuen Stream bilden
                    using (MemoryStream memoryStream_zweit =
                    new MemoryStream(memoryStream.ToArray()))
                    {
                        // Only the type of the array (byte[]) is used; the array itself, as long
                        // as the stream, is allocated and discarded.
                        memoryStream_zweit.Position = 0;

                        // einen neuen MemoryStream bilden
                        using (MemoryStream memoryStream_dritt =
                          new MemoryStream((byte[])
                          (new
                          System.Xml.Serialization.XmlSerializer(new byte[memoryStream_zweit.Length].GetType()))
                          .Deserialize(memoryStream_zweit)))
                        {
                            // die Deserialisierung vornehmen, so das der
                            // berechenbar ist
                            pImage = (Image)
                              (new
                              System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new BildBinder() }.Deserialize(memoryStream_dritt));
                            memoryStream_dritt.Close();
                        }

                        memoryStream_zweit.Close();
                    }
                    memoryStream.Close();
                }
            }
            catch
            {
            }
            return pImage;

        }

        /// <summary>
        /// lässt beim Deserialisieren eines Bildes nur den Bitmap-Typ zu
        /// </summary>
        private sealed class BildBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Only the full type name is compared; assemblyName is ignored, so the
                // System.Drawing version recorded in the data does not matter.
                if (typeName == typeof(Bitmap).FullName)
                    return typeof(Bitmap);
                throw new SerializationException(typeName);
            }
        }

    }
}
