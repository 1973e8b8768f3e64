using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Xml;
using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// Loading a report definition: the report's own settings, its data source, layout, fonts,
	/// groups, sections and fields.
	/// </summary>
	public partial class C1FlexReport
	{
		static readonly ReportPropsTable<C1FlexReport> s_props = new ReportPropsTable<C1FlexReport>();

		// the names under which legacy custom fields were stored are hidden in the original and not
		// known here: no legacy mapping applies, each custom field loads from the assembly it names
		static readonly string cu = string.Empty, cv = string.Empty, cw = string.Empty, cx = string.Empty;

		string axc;
		readonly ReportInfo axb = new ReportInfo();
		readonly BehaviorOptions axa = new BehaviorOptions();
		readonly FontHolder _font = new FontHolder();
		readonly Watermark _watermark = new Watermark(), _overlay = new Watermark();
		string onOpen, onClose, onNoData, onPage, onError, globalScripts, _dataSourceName;
		int maxPages, axo, _labelOffset;
		bool awr = true, aws = true, awt;
		object axl;
		GrowShrinkModeEnum axn;
		bool? axu;
		CultureInfo _culture;

		/// <summary>
		/// Gets or sets the name of the report (as its definition file names it).
		/// </summary>
		public string ReportName { get { return axc; } set { axc = value; } }

		/// <summary>
		/// Gets the report's default font.
		/// </summary>
		public FontHolder Font { get { return _font; } }

		public BehaviorOptions BehaviorOptions { get { return axa; } }

		/// <summary>
		/// Gets the fonts of the report definition.
		/// </summary>
		public FontDataCollection Fonts { get { return awy; } }

		/// <summary>
		/// Loads the report <paramref name="reportName"/> from a report definition file in the legacy
		/// XML format (a Reports element holding Report elements).
		/// </summary>
		public void Load(string fileName, string reportName)
		{
			var doc = new XmlDocument();
			doc.Load(fileName);
			XmlNodeList reports = doc.SelectNodes("//Report");
			if (reports.Count == 0)
				throw new ArgumentException(string.Format(Strings.NoReportDefinitions, fileName));
			foreach (XmlNode report in reports)
			{
				var node = new XmlNodeWrapper(report);
				if (string.Equals(Legacy.Utils.ReadString(node, "Name", null), reportName, StringComparison.OrdinalIgnoreCase))
				{
					LoadReportNode(node);
					return;
				}
			}
			throw new ArgumentException(string.Format(Strings.ReportNotFound, reportName, fileName));
		}

		/// <summary>
		/// Sets a property from its text, converted by the property type's converter.
		/// </summary>
		static void SetProperty(object obj, PropertyInfo prop, string text)
		{
			prop.SetValue(obj, TypeDescriptor.GetConverter(prop.PropertyType).ConvertFromInvariantString(text), null);
		}

		Field CreateField(XmlNodeWrapperBase node, string flexVersion)
		{
			var f = new Field { ParentReport = this };
			f.Init(node);
			return f;
		}

		// chart, QR code and gradient fields of legacy definitions: this engine has no such fields
		Field CreateC1Chart(XmlNodeWrapperBase node, string cls)
		{
			throw new NotSupportedException(cls);
		}

		Field CreateQrCode(XmlNodeWrapperBase node)
		{
			throw new NotSupportedException(Legacy.Utils.ReadString(node, "Name", null));
		}

		Field CreateGradientBarCode(XmlNodeWrapperBase node)
		{
			throw new NotSupportedException(Legacy.Utils.ReadString(node, "Name", null));
		}

		object ReadOtherObject(C1ReaderBase reader, string typeName)
		{
			throw new NotSupportedException(typeName);
		}

		bool ShouldSerializeRightToLeft()
		{
			return axu.HasValue;
		}

		void IC1Serializable.Serialize(C1WriterBase writer)
		{
			s_props.Serialize(writer, this);
		}

		void IC1Serializable.Deserialize(C1ReaderBase reader)
		{
			s_props.Deserialize(reader, this);
		}

		void IC1Serializable.ReadProp(C1ReaderBase reader)
		{
		}
	}

	/// <summary>
	/// The document properties of a report (title, author, subject, keywords).
	/// </summary>
	public class ReportInfo
	{
		public string Title { get; set; }
		public string Author { get; set; }
		public string Subject { get; set; }
		public string Keywords { get; set; }

		internal void Init(XmlNodeWrapperBase node)
		{
			Title = Legacy.Utils.ReadString(node, "Title", Title);
			Author = Legacy.Utils.ReadString(node, "Author", Author);
			Subject = Legacy.Utils.ReadString(node, "Subject", Subject);
			Keywords = Legacy.Utils.ReadString(node, "Keywords", Keywords);
		}

		internal bool ShouldSerialize()
		{
			return Title != null || Author != null || Subject != null || Keywords != null;
		}
	}

	/// <summary>
	/// Options that keep the behaviour of older report engines.
	/// </summary>
	public class BehaviorOptions
	{
		/// <summary>
		/// Gets or sets whether aggregates are allowed on fields of the report header and footer.
		/// </summary>
		public bool EnableAggregatesOnReportFields { get; set; }

		internal void Init(XmlNodeWrapperBase node)
		{
			EnableAggregatesOnReportFields = Legacy.Utils.ReadBool(node, "EnableAggregatesOnReportFields", EnableAggregatesOnReportFields);
		}

		internal bool ShouldSerialize()
		{
			return !EnableAggregatesOnReportFields;
		}
	}

	/// <summary>
	/// A watermark or overlay drawn behind or over each page; the engine draws none.
	/// </summary>
	public class Watermark
	{
		internal bool ShouldSerialize()
		{
			return false;
		}
	}

	/// <summary>
	/// Float comparison with a tolerance.
	/// </summary>
	internal static class FC
	{
		const double Epsilon = 1e-6;

		public static bool LEQ(double a, double b)
		{
			return a <= b + Epsilon;
		}
	}
}

namespace C1.Win.FlexReport.Rendering
{
	/// <summary>
	/// The report whose document the renderer builds.
	/// </summary>
	public interface IReportHost
	{
	}
}

namespace C1.Win.FlexReport.Serialization
{
	/// <summary>
	/// Writes a report: the report is the root object, and its fonts are embedded as it asks.
	/// </summary>
	public class C1ReportSerializer : C1Serializer
	{
		public new C1FlexReport RootObject { get { return base.RootObject as C1FlexReport; } }

		public FontEmbedType EmbedFonts { get; set; }
	}
}

namespace C1.Win.FlexReport.Design
{
	/// <summary>
	/// Design-time editor of a report font.
	/// </summary>
	public class FontDataEditor : UITypeEditor
	{
	}
}
