/*
 * Round-trips a settings object through XML text. Derived classes prepare the serializer in
 * Serialize. ToXml writes the object through ObjectXmlSerializer into memory and returns the text.
 * FromXml deserializes text into an object of the same type and passes it to OnDeserialized, and
 * OnLoadFinished runs afterwards. Reload replays the text last given to XmlSource.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System.Xml;
using System.IO;

using C1.Win.C1Chart3DBase;

[Browsable(false)]
internal class XmlSettingsBase
{
	#region private data
	//
	// Data
	//
	private string _persiststring = string.Empty;
	//
	#endregion

	#region Constructor(s)
	//
	// Constructor(s)
	//
	public XmlSettingsBase()
	{}
	#endregion

	#region Public Interface
	//
	// Persistence implementation; overriden by derived classes
	//
	public virtual void Serialize(ObjectXmlSerializer objPersist)
	{}

	public virtual string ToXml(bool isxml)
	{
		MemoryStream ms = new MemoryStream();			
		ObjectXmlSerializer objPersist = new ObjectXmlSerializer();
		// Only the true case, which SaveToFile uses, gets indented output with two spaces per
		// level.
		if (isxml)
		{
			objPersist.Formatting = Formatting.Indented;
			objPersist.Indentation = 2;
		}
		this.Serialize(objPersist);
		XmlTextWriter wr;
		string strxml = "";
		objPersist.SerializeToStreamWithWriter(ms, this, null, out wr);
		// Rewinds before reading, because writing left the stream position at its end.
		ms.Seek(0, SeekOrigin.Begin);
		StreamReader rdr = new StreamReader(ms);
		strxml = rdr.ReadToEnd();
		rdr.Close();
		wr.Close();
		return strxml;
	}

	public virtual string ToXml()
	{
		return ToXml(false);
	}

	public virtual void FromXml(string strpersist)
	{
		// Null or empty text returns before the try, so OnLoadFinished is not called in that case.
		if (strpersist == null || strpersist.Length == 0)
			return;
		try
		{
			MemoryStream ms = new MemoryStream();			
			StreamWriter swr = new StreamWriter(ms);
			swr.Write(strpersist);
			swr.Flush();
			ms.Seek(0, SeekOrigin.Begin);
			ObjectXmlSerializer objPersist = new ObjectXmlSerializer();
			this.Serialize(objPersist);				
			XmlSettingsBase crstyle = (XmlSettingsBase)objPersist.Deserialize(ms, this.GetType());
			swr.Close();
			ms.Close();			
			this.OnDeserialized(crstyle);							
		}
		finally
		{ 
			// Runs even when deserialization throws, so derived classes can finish loading either
			// way.
			this.OnLoadFinished();
		}
	}

	public virtual void Reload()
	{
		this.FromXml(_persiststring);
	}

	protected virtual void OnDeserialized(XmlSettingsBase renpers)
	{}

	protected virtual void OnLoadFinished()
	{}

	public virtual void LoadFromFile(string strfile)
	{
		StreamReader rdr = File.OpenText(strfile);
		string text = rdr.ReadToEnd();
		rdr.Close();
		this.FromXml(text);
	}

	public virtual void SaveToFile(string strfile)
	{
		StreamWriter swr = File.CreateText(strfile);
		swr.Write(this.ToXml(true));
		swr.Close();
	}		
	#endregion

	#region Public Properties
	//
	// Properties
	//
	public string XmlSource
	{
		set 
		{ 
			_persiststring = value; 
		}
	}		
	#endregion
}
