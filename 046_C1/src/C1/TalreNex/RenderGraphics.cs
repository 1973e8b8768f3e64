using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml.Serialization;

using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	#region RenderGraphics class

	/// <summary>
	/// Represents an EMF to be added to a document via graphics.
	/// If <see cref="UseFixedSize"/> is set and the width and height are absolute lengths,
	/// the metafile is created with these dimensions.
	/// </summary>
	class RenderGraphics : RenderObject
	{
		#region Internal constants

		internal const EmfType DefaultEmfType = EmfType.EmfPlusOnly;

		/// <summary>
		/// Indicates that this object has fixed size.
		/// </summary>
		internal const int FixedSizeFlag = 16; // 0x10
		internal const int ReservedFlagF = 32; // 0x20
		internal const int ReservedFlagG = 64; // 0x40
		#endregion Internal constants

		#region Private fields and constructors

		private Metafile _metafile = null;
		private Graphics _graphics = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.TalreNex.RenderGraphics"/> class
		/// without size information.
		/// </summary>
		public RenderGraphics() : this(null)
		{ }

		/// <summary>
		/// With DefaultValue set, the type is serialized only when it differs from EmfPlusOnly.
		/// </summary>
		[XmlAttribute("EmfType"), DefaultValue(DefaultEmfType)]
		private EmfType _emfType = DefaultEmfType;

		[EditorBrowsable(EditorBrowsableState.Never)]
		public RenderGraphics(C1PrintDocument owner)
			: base(owner)
		{
			// An owner document's EmfType replaces the default; without an owner, EmfPlusOnly is
			// kept.
			if (owner != null)
				this._emfType = owner.EmfType;
		}
		#endregion (Private fields and constructors)

		#region Serialization

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int EmfTypeTag = 0x3e9;
		private const int idEmfType = 0x3e9;
		private const int idXml_Content = 0x3ea; // as binary

		internal override void NS_Serialize(NativeWriter writer)
		{
			base.NS_Serialize(writer);
			// The type is written only when it differs from the default; otherwise the reader
			// keeps the field's default value.
			writer.WriteVarInt64FieldIfChanged(idEmfType, (int)this._emfType, (int)DefaultEmfType);
			// write image/emf data
			UpdateContent();
			writer.WriteImageFieldIfNotNull(idXml_Content, this._metafile);
		}

		internal override void NS_DeserializeProp(NativeReader reader)
		{
			switch (reader.Position)
			{
				case idEmfType:
					this._emfType = (EmfType)(int)reader.ReadVarInt64();
					break;
				case idXml_Content:
					this._metafile = (Metafile)reader.ReadImage();
					break;
				default:
					base.NS_DeserializeProp(reader);
					break;
			}
		}

		#region Content serialization properties

		protected bool ShouldSerializeContent()
		{
			// Content counts as present once drawing has started or a metafile exists.
			return _graphics != null || this._metafile != null;
		}

		/// <summary>
		/// Xml content wrapper.
		/// </summary>
		[XmlElement("Content")]
		[TagMarker, SerializationType(C1TypeSerializationEnum.None)]
		private C1DImageData Content
		{
			get
			{
				// Drawing is finished before the metafile is wrapped; a later DrawingGraphics call
				// starts a new metafile that copies this one.
				UpdateContent();
				return new C1DImageData(this._metafile);
			}
			set
			{
				this._metafile = value.Image as Metafile;
			}
		}
		#endregion Content serialization properties

		#region OpenXml content serialization properties
		protected bool ShouldSerializeOpenXmlContent()
		{
			return _graphics != null || this._metafile != null;
		}
		#endregion OpenXml content serialization properties
		#endregion Serialization

		#region Private helpers

		/// <summary>
		/// Creates new metafile using specified graphics context handle.
		/// </summary>
		/// <param name="hdc">Graphics context handle.</param>
		/// <param name="dpi">Resolution used to convert the fixed size to pixels.</param>
		private Metafile CreateMetafile(IntPtr hdc, float dpi)
		{
			// set up bounds and frame unit
			LengthAbs width = ResolvedWidth.AsUnit as LengthAbs;
			LengthAbs height = ResolvedHeight.AsUnit as LengthAbs;

			// Fixed bounds are used only when both sizes are absolute lengths; otherwise the
			// metafile takes its frame from the reference device. For example, 2 inches at 96 dpi
			// gives 192 pixels.
			if (UseFixedSize && width != null && height != null)
			{
				RectangleF rect = new RectangleF();
				rect.X = 0;
				rect.Y = 0;
				// <= always in pixels
				rect.Width = (float)ConversionHelpers.ConvertUnits(width.Value, width.Units, UnitTypeEnum.Pixel, 0f, dpi);
				rect.Height = (float)ConversionHelpers.ConvertUnits(height.Value, height.Units, UnitTypeEnum.Pixel, 0f, dpi);
				this._metafile = new Metafile(hdc, rect, MetafileFrameUnit.Pixel, this._emfType);
			}
			else
			{
				this._metafile = new Metafile(hdc, this._emfType);
			}
			return this._metafile;
		}

		/// <summary>
		/// Creates a new metafile and returns the graphics object drawing into it.
		/// The reference device is the document's graphics if the object belongs to a document,
		/// otherwise a shared graphics object; previous content is copied into the new metafile.
		/// </summary>
		private Graphics GetInnerGraphics()
		{
			Metafile old = this._metafile;
			// Device priority is the document's drawing graphics first, then shared graphics when
			// there is no document.
			if (ScreenGraphics == null)
			{
				if (this.Document == null)
				{
					using (GraphicsHolder g = C1PrintDocument.GetSharedGraphics())
					{
						// The device context is released in finally so the Graphics object remains
						// usable if metafile creation throws.
						IntPtr hdc = g.Graphics.GetHdc();
						try
						{
							this.CreateMetafile(hdc, C1PrintDocument.SharedDpi);
						}
						finally
						{
							g.Graphics.ReleaseHdc(hdc);
						}
					}
				}
				else
				{
					IntPtr hdc = this.Document.DrawingGraphics.GetHdc();
					try
					{
						this.CreateMetafile(hdc, this.Document.Dpi);
					}
					finally
					{
						this.Document.DrawingGraphics.ReleaseHdc(hdc);
					}
				}
			}
			else
			{
				// The horizontal resolution is used for both width and height.
				float dpiX = this.ScreenGraphics.DpiX;
				IntPtr hdc = ScreenGraphics.GetHdc();
				try
				{
					this.CreateMetafile(hdc, dpiX);
				}
				finally
				{
					ScreenGraphics.ReleaseHdc(hdc);
				}
			}
			// Prepare the g that will perform the below drawing operations.
			this._graphics = Graphics.FromImage(this._metafile);

			_graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

			// copy old metafile bits into current one (to allow continuation of writing)
			if (old != null)
			{
				// Previous content is drawn unscaled at the origin so drawing can continue. The
				// old metafile is then disposed because only the new one is kept.
				this._graphics.DrawImageUnscaled(old, 0, 0);
				old.Dispose();
			}
			// return inner graphics
			return this._graphics;
		}

		/// <summary>
		/// Releases the graphics object used to draw into the metafile.
		/// </summary>
		private void UpdateContent()
		{
			if (this._graphics != null)
			{
				// Disposing the graphics ends recording. The next DrawingGraphics call builds a
				// new metafile that copies the current content.
				this._graphics.Dispose();
				this._graphics = null;
			}
		}
		#endregion (Private helpers)

		#region RenderObject overrides

		protected override RenderObject CreateSame()
		{
			return new RenderGraphics(Document);
		}

		public override void AssignFrom(
			RenderObject obj,
			bool newRefs, bool assignContent, bool assignStyle, bool assignName, bool assignAnchors,
			bool setContent)
		{
			base.AssignFrom(
				obj,
				newRefs, assignContent, assignStyle, assignName, assignAnchors, setContent);

			RenderGraphics source = obj as RenderGraphics;
			if (source != null)
			{
				this._emfType = source._emfType;

				// copy metafile object
				if (source._graphics == null && source._metafile == null)
				{
					// If the source has no content, this object's content is cleared as well.
					ApplyFirstPageLayout();
				}
				else
				{
					// This object's own drawing is ended before its metafile is disposed and
					// replaced.
					UpdateContent();
					if (_metafile != null)
						_metafile.Dispose();
					// The metafile is cloned so the two objects never share one metafile instance.
					source.UpdateContent();
					this._metafile = (Metafile)source._metafile.Clone();
				}
			}
		}
		#endregion RenderObject overrides

		#region Public methods

		/// <summary>
		/// Resets inner content.
		/// </summary>
		public void ApplyFirstPageLayout()
		{
			UpdateContent();
			if (_metafile != null)
			{
				this._metafile.Dispose();
				this._metafile = null;
			}
		}

		#endregion Public methods

		#region RenderGraphics-specific properties

		/// <summary>
		/// Gets or sets a value indicating whether the object has fixed size.
		/// </summary>
		public bool HasFixedSize
		{
			get
			{
				return HasFlag(FixedSizeFlag);
			}
			set
			{
				SetFlag(FixedSizeFlag, value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the width and height are used as metafile bounds.
		/// </summary>
		/// <seealso cref="HasFixedSize"/>
		public bool UseFixedSize
		{
			get
			{
				return HasFlag(FixedSizeFlag);
			}
			set
			{
				SetFlag(FixedSizeFlag, value);
			}
		}
		/// <summary>
		/// Gets or sets a value of the <see cref="EmfType"/> enumeration
		/// that specifies the format of EMF file to be created.
		/// </summary>
		public EmfType MetafileType
		{
			get
			{
				return this._emfType;
			}
			set
			{
				// A new type affects an existing metafile only while drawing is active. In that
				// case the metafile is rebuilt with its content copied; otherwise the type applies
				// at the next creation.
				this._emfType = value;
				// only reinit current metafile if graphics was requested from it
				if (this._graphics != null)
				{
					UpdateContent();
					GetInnerGraphics();
				}
			}
		}

		/// <summary>
		/// Gets a reference to the <see cref="System.Drawing.Graphics"/> object of this RenderGraphics object.
		/// You can use this reference directly to draw content to the EMF.
		/// </summary>
		public Graphics DrawingGraphics
		{
			get
			{
				// The graphics is created on first request and reused until UpdateContent releases
				// it.
				if (this._graphics == null)
					return this._graphics = GetInnerGraphics();
				else
					return this._graphics;
			}
		}

		/// <summary>
		/// Gets the graphics object of the owning document, or null if there is no document.
		/// </summary>
		public Graphics ScreenGraphics
		{
			get
			{
				// This is null when there is no document, which makes GetInnerGraphics fall back
				// to shared graphics.
				if (this.Document != null)
					return this.Document.DrawingGraphics;
				else
					return null;
			}
		}
		#endregion RenderGraphics-specific
	}
	#endregion (RenderGraphics class)
}
