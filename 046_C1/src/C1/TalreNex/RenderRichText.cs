/*
 * A render object that holds rich text as a raw RTF string and a DetectUrls flag. The string is
 * loaded whole from a file or stream, or assigned through Rtf, and it is written natively only
 * when non-empty. The object splits vertically if needed, and its width defaults to the parent's
 * width. An automatic width is rejected when set.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Windows.Forms;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	//----------------------------------------
	internal class RenderRichText
		: RenderObject
	{
		/// <summary>
		/// May be null. The Rtf getter reports null as "", the setter stores "" for null, and
		/// HasRtf treats both as having no RTF.
		/// </summary>
		private string _rtf;

		[XmlAttribute("DetectUrls")]
		[DefaultValue(false)]
		private bool _detectUrls;

		[EditorBrowsable(EditorBrowsableState.Never)] internal const int RtfTagId = 1001;
		private const int _NS_Rtf = 1001;
		private const int _NS_DetectUrls = 1002;

		public RenderRichText() : this((C1PrintDocument)null) { }
		public RenderRichText(string rtf, Style style) : this((C1PrintDocument)null, rtf, style) { }
		public RenderRichText(string rtf) : this((C1PrintDocument)null, rtf) { }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRichText(C1PrintDocument document) : base(document) { }
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRichText(C1PrintDocument document, string rtf, Style style)
			: this(document)
		{
			Rtf = rtf;
			if (style != null)
				Style.AssignNonInheritedFrom(style);
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderRichText(C1PrintDocument document, string rtf)
			: this(document, rtf, null)
		{
		}

		#region Native serialization

		internal override void NS_Serialize(NativeWriter stream)
		{
			base.NS_Serialize(stream);
			// The flag is written only when it differs from false.
			stream.WriteStringFieldIfNotEmpty(_NS_Rtf, _rtf);
			stream.WriteBooleanFieldIfChanged(_NS_DetectUrls, _detectUrls, false);
		}

		internal override void NS_DeserializeProp(NativeReader stream)
		{
			switch (stream.Position)
			{
				case _NS_Rtf: { string rtf = stream.ReadString(); _rtf = rtf; break; }
				case _NS_DetectUrls: { _detectUrls = stream.ReadBoolean(); break; }
				default: { base.NS_DeserializeProp(stream); break; }
			}
		}

		/// <summary>
		/// Exposes the raw field, without Rtf's null-to-empty mapping, under the XML element name
		/// Rtf.
		/// </summary>
		[XmlElement("Rtf")]
		[SerializationType(C1TypeSerializationEnum.None)]
		private string SerializeRtf
		{
			get { return _rtf; }
			set { _rtf = value; }
		}

		#endregion

		#region RenderObject

		protected override RenderObject CreateSame()
		{
			return new RenderRichText(Document);
		}
		protected override int GetDefaultFlags()
		{
			return base.GetDefaultFlags() | 1; 
		}
		protected override SplitBehaviorEnum GetDefaultSplitVertBehavior()
		{
			return SplitBehaviorEnum.SplitIfNeeded;
		}
		protected override Unit GetDefaultWidth()
		{
			return new Unit(LengthRef.Predefined.ParentWidth);
		}
		protected override void SetWidthValue(Unit value)
		{
			// Rejecting an automatic width here means it never reaches the base setter.
			if (value.IsAuto)
				throw new Exception("MS RichEdit control doesn't give an ability to support AutoWidth.");
			base.SetWidthValue(value);
		}
		public override void AssignFrom(RenderObject ro, 
			bool style, bool anchors, bool inner, bool events, bool customLayout, bool links)
		{
			base.AssignFrom(ro, style, anchors, inner, events, customLayout, links);

			RenderRichText other = ro as RenderRichText;
			if (other != null)
			{
				// Only the RTF text and the flag are copied here; the base handles style, anchors
				// and the rest.
				_rtf = other._rtf;
				_detectUrls = other._detectUrls;
			}
		}
		#endregion

		#region Public interface

		public void Load(String fileName)
		{
			Load(fileName, RichTextBoxStreamType.RichText);
		}
		/// <summary>
		/// Opens the file read-only, allowing other readers, and replaces _rtf with its whole text.
		/// A missing file throws from the FileStream constructor.
		/// </summary>
		public void Load(String fileName, RichTextBoxStreamType streamType)
		{
			using(FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				using(StreamReader sr = new StreamReader(fs))
				_rtf = sr.ReadToEnd();
		}
		public void Load(Stream stream)
		{
			Load(stream, RichTextBoxStreamType.RichText);
		}
		public void Load(Stream stream, RichTextBoxStreamType streamType)
		{
			// Disposing the StreamReader also closes the caller's stream, so the stream cannot be
			// read again after Load.
			using (StreamReader sr = new StreamReader(stream))
				_rtf = sr.ReadToEnd();
		}
		public bool HasRtf
		{
			get { return _rtf != null && _rtf.Length > 0; }
		}

		public string Rtf
		{
			get { return (_rtf == null) ? string.Empty : _rtf; }
			set
			{
				if (value == null)
					value = string.Empty;
				_rtf = value;
			}
		}

		public bool DetectUrls
		{
			get { return _detectUrls; }
			set { _detectUrls = value; }
		}

		#endregion
	}
}
