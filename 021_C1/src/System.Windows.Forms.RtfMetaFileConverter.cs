using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

// Each image (a metafile is saved as an enhanced metafile) is encoded in base64.

internal class ImageXmlSerializer
{
	[System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
	static extern UInt32 GetEnhMetaFileBits(IntPtr emf, UInt32 cbBuffer, byte[] lpbBuffer);

	[System.Runtime.InteropServices.DllImport("gdi32.dll", SetLastError = true)]
	static extern UInt32 DeleteEnhMetaFile(IntPtr emf);

	private const string _c1strBackgroundimagename = "Chart-BackgroundImage";

	/// <summary>
	/// Returns null when the image cannot be encoded or gives no bytes. The caller then writes an
	/// empty element.
	/// </summary>
	private static string img2Text(Image img)
	{
		byte[] data = null;

		if (img is Metafile)
		{
			try
			{
				// Getting the bits of a EMF in memory is harder. We need to use the win32 API function:
				// GetEnhMetaFileBits().
				// This function requires an ENH-Handle, which we can retrieve from the Metafile object.

				IntPtr emf = (img as Metafile).GetHenhmetafile();
				// Get size of data
				UInt32 size = GetEnhMetaFileBits(emf, 0, null);
				// The first call, with a zero buffer, only returns the size in bytes that is
				// needed.
				data = new byte[size];
				// Get actual data
				size = GetEnhMetaFileBits(emf, size, data);
				// Destroy native metafile handle
				DeleteEnhMetaFile(emf);
			}
			catch
			{
				data = null;
			}
		}
		else
		{
			try
			{
				// Write image into "file" (MemoryStream)
				MemoryStream fileout = new MemoryStream();
				// RawFormat keeps the image's own encoding, so it decodes back to the same format.
				// An image created in memory has no such encoding and is saved as PNG.
				img.Save(fileout, img.RawFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : img.RawFormat);

				// Get bytes
				data = new byte[fileout.Length];
				fileout.Seek(0, SeekOrigin.Begin);
				fileout.Read(data, 0, (int)fileout.Length);
				fileout.Close();
			}
			catch
			{
				data = null;
			}
		}

		if (data == null || data.Length == 0)
			return null;

		// Base64 encoding
		string res = Convert.ToBase64String(data);
		return res;
	}

	private static Image text2Img(string txt)
	{
		byte[] data = null;
		Image img = null;
		try
		{
			// Base64 decoding
			data = Convert.FromBase64String(txt);

			// Create image
			if (data != null)
			{
				// Write bytes into "file" (MemoryStream)
				MemoryStream filein = new MemoryStream();
				filein.Write(data, 0, data.Length);
				data = null;
				filein.Seek(0, SeekOrigin.Begin);

				// Read image from "file"
				img = Image.FromStream(filein);
			}
		}
		catch
		{
			data = null;
		}
		return img;
	}

	/// <summary>
	/// The text is split into lines of 80 characters, each indented by four spaces. For example,
	/// 200 characters give lines of 80, 80 and 40.
	/// </summary>
	private static string FormatAsMultiLines(string out_)
	{
		StringBuilder res = new StringBuilder();
		int lnSize = 80;
		for (int i = 0; i < out_.Length; i += lnSize)
		{
			int toGet = i + lnSize < out_.Length ? lnSize : out_.Length - i;
			res.AppendLine("    " + out_.Substring(i, toGet));
		}
		return res.ToString();
	}

	/// <summary>
	/// This strips the layout whitespace added by FormatAsMultiLines so the text decodes as base64
	/// again.
	/// </summary>
	private static string TrimAllEmbeddedNewlineCharacters(string v)
	{
		StringBuilder res = new StringBuilder(v);
		v = res.Replace(" ", "")
			.Replace("\t", "")
			.Replace("\r", "")
			.Replace("\n", "")
			.Replace("\f", "")
			.ToString();
		return v;
	}

	///<summary>
	/// Converts a list of images into a string. The background image, if any, comes first.
	///</summary>
	///<param name="img">
	/// Background image.
	///</param>
	///<param name="imgNames">
	/// Names of attached images. 
	/// The name must be unique within a chart.
	///</param>
	/// <param name="imgObjects">
	/// Array of additional images, stored in base 64 encoding.
	///</param>
	/// <param name="addLines">
	/// Whether line breaks and indentation are added for readability.
	/// </param>
	///<returns>
	/// One or more images serialized into base 64 encoded strings 
	/// and embedded into an xml document, or null if there is no image.
	///</returns>
	public static string SerializeImages(Image img, string[] imgNames, Image[] imgObjects, bool addLines)
	{
		// Check arguments, return null means no picture
		if (imgNames == null || imgNames.Length == 0 ||
			imgObjects == null || imgObjects.Length != imgNames.Length)
		{
			// Null is returned only when there is no background image and the name and image
			// arrays are missing or differ in length.
			if (img == null)
			{
				return null;
			}
		}

		// Serialize images
		int bgdImgExt = img != null ? 1 : 0;
		// Slot 0 holds the background image when there is one, and the extra images follow in
		// order.
		string[] outStrs = new string[(imgObjects == null ? 0 : imgObjects.Length) + bgdImgExt];
		for (int i = 0; i < outStrs.Length; i++)
		{
			string out_ = img2Text(i < bgdImgExt ? img : imgObjects[i - bgdImgExt]);
			if (out_ != null && addLines)
			{
				out_ = FormatAsMultiLines(out_);
			}
			outStrs[i] = out_;
		}

		// Build result
		StringBuilder sb = new StringBuilder();
		XmlWriter xs = XmlWriter.Create(sb);
		if (addLines)
			xs.WriteWhitespace("\r\n"); // for better readability

		xs.WriteStartElement("images");
		for (int i = 0; i < outStrs.Length; i++)
		{
			if (addLines)
				xs.WriteWhitespace("\r\n  "); // for better readability
			xs.WriteStartElement("image");
			// The background gets a fixed name, and DeserializeImages uses that name to tell it
			// apart.
			string iName = i < bgdImgExt ? _c1strBackgroundimagename : imgNames[i - bgdImgExt];
			xs.WriteAttributeString("imagename", iName);
			if (addLines)
				xs.WriteWhitespace("\r\n"); // for better readability
			// An image that failed to encode still gets an element, so the positions of the names
			// stay aligned.
			if (outStrs[i] != null)
				xs.WriteString(outStrs[i]);
			if (addLines)
				xs.WriteWhitespace("  "); // for better readability
			xs.WriteEndElement();
		}
		if (addLines)
			xs.WriteWhitespace("\r\n"); // for better readability
		xs.WriteEndElement();
		if (addLines)
			xs.WriteWhitespace("\r\n"); // for better readability

		xs.Close();

		return sb.ToString();

	}

	/// <summary>
	/// Reads images from an XML-encoded image string.
	/// </summary>
	/// <param name="val">
	/// XML-encoded image string.
	/// </param>
	/// <param name="img">
	/// Background image.
	///</param>
	///<param name="imgNames">
	/// Names of attached images.
	///</param>
	/// <param name="imgObjects">
	/// Array of additional images.
	///</param>
	///<returns>
	/// Returns true on success.
	///</returns>
	public static bool DeserializeImages(string val, ref Image img, ref string[] imgNames, ref Image[] imgObjects)
	{
		// Reset
		img = null;

		if (val == null || val.Length == 0)
		{
			imgNames = null;
			imgObjects = null;
			return true; // true means it's okay for val to be empty/null
		}

		// Create XML Reader
		MemoryStream mem = new MemoryStream(System.Text.Encoding.Unicode.GetBytes(val));
		XmlReader r = XmlReader.Create(mem);
		List<string> imgNamesList = new List<string>();
		List<string> imgList = new List<string>();
		// The image elements are collected in document order, each name paired with its text.
		r.ReadStartElement("images");
		do
		{
			if (r.IsStartElement() && r.Name == "image")
			{
				string iName = r.GetAttribute("imagename");
				string iImg = r.ReadInnerXml();
				imgNamesList.Add(iName);
				imgList.Add(iImg);
				r.MoveToElement();
			}
		} while (r.IsStartElement());

		// Close XML Reader
		r.Close();
		mem.Close();

		// Deserialize images to img and imgObjects (refer to code in img2Text)
		int idxStart = 0;

		// The background is only recognised when it is the first element and carries the fixed
		// name.
		if ((imgNamesList[0] as String) == _c1strBackgroundimagename)
		{
			idxStart = 1;
			imgNamesList.RemoveAt(0);
		}

		imgNames = imgNamesList.ToArray();
		imgObjects = new Image[imgList.Count - idxStart];

		for (int i = 0; i < imgList.Count; i++)
		{
			string iImgStr = imgList[i];
			// Only text that contains a space is cleaned, which is the case for the indented
			// layout FormatAsMultiLines writes.
			if (iImgStr != null && iImgStr.Length > 0 && iImgStr.IndexOf(' ') >= 0)
			{
				iImgStr = TrimAllEmbeddedNewlineCharacters(imgList[i]);
			}
			// Empty or undecodable text gives a null entry, so each image keeps its index.
			Image iImg = (iImgStr == null || iImgStr.Length == 0) ? null : text2Img(iImgStr);
			if (i < idxStart)
			{
				img = iImg;
			}
			else
			{
				imgObjects[i - idxStart] = iImg;
			}
		}

		return true;
	}

	/// <summary>
	/// Attempt to find the image text block between <?xml and just before the chart tag.
	/// </summary>
	///<param name="rtfText">
	/// Text to search.
	///</param>
	///<param name="firstTag">
	/// The root tag of the XML file that begins the section.
	///</param>
	///<returns>
	/// If a block is found, return that substring of rtfText.
	/// If no block is found, return null.
	///</returns>
	public static string FindImageSection(string rtfText, string firstTag)
	{
		const string _c1strStartOfSection = "<?xml version";

		if (rtfText == null || rtfText.Length == 0)
		{
			return null;
		}

		// Look for all <?xml in the file.
		int idxStart = 0;
		string strResult = null;

		do
		{
			// Attempt to find the start of the image section (denoted by <?xml in an RTF file
			idxStart = rtfText.IndexOf(_c1strStartOfSection, idxStart, StringComparison.OrdinalIgnoreCase);

			// If we couldn't find any XML start block, then give up
			if (idxStart < 0)
				break;

			// If we found an image, look for the next instance of <?xml.
			var idxNext = rtfText.IndexOf(_c1strStartOfSection, idxStart + _c1strStartOfSection.Length, StringComparison.OrdinalIgnoreCase);

			// No more XML? Then jump to the end of the file (we know we found an image)
			if (idxNext < 0)
				idxNext = rtfText.Length;

			// Advance the index from position of <?xml into the <?xml string itself, past the fixed text.
			var pos = rtfText.IndexOf("?>", idxStart + _c1strStartOfSection.Length);

			if (pos >= 0)
			{
				// Look for entities like \rquot that may not immediately follow <images>
				pos = rtfText.IndexOf('<', pos);

				if (pos >= 0)
				{
					// Need a secondary test: the value is not just <?xml>, but also the root element ie <images>

					if (string.Compare(rtfText.Substring(pos + 1, firstTag.Length), firstTag, true) == 0)
					{
						// The tag must be followed by whitespace or '>', so a longer name that
						// only starts with firstTag is not taken.
						char cNext = rtfText[pos + 1 + firstTag.Length];
						if (Char.IsWhiteSpace(cNext) || cNext == '>')
							strResult = rtfText.Substring(idxStart, idxNext - idxStart);
					}
				}
			}
			idxStart = idxNext;

		} while (strResult == null && idxStart < rtfText.Length);

		return strResult;
	}
}
