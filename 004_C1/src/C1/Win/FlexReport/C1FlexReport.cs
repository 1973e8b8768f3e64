/*
 * Rebuilds a C1FlexReport from a serialized report definition and describes how the report's own
 * settings map to named serialized properties. LoadReportNode walks the report node in a fixed
 * order: report-level values, then groups, sections and fields, then derived fix-ups that need all
 * three collections filled. Fields whose CustomField node names an assembly and class are built by
 * reflection through CreateCustomField, CreateFieldInstance and LoadDeclaredProperties.
 * ReportPropsTable registers one writer and one reader per key, so the same report state can also
 * be saved and read through the C1PropsTable mechanism.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

using C1.Win.FlexReport.Rendering;
using C1.Win.Interop;

using C1.Win.BeldaTor;
using C1.Win.BeldaTor.Serialization;

namespace C1.Win.FlexReport
{
	public partial class C1FlexReport : C1.Win.BeldaTor.BeldaTorSource, IC1Serializable, IReportHost
	{
		#region loading

		/// <summary>
		/// Copies values from child elements of node onto the public properties declared on obj's
		/// runtime type; inherited properties are ignored because of DeclaredOnly. A property is
		/// set only if it is readable, writable, of a serializable type and not marked Hidden, and
		/// only from the first element whose name equals the property name. A property with no
		/// matching element keeps its current value.
		/// </summary>
		internal static void LoadDeclaredProperties(object obj, C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase node)
		{
			foreach (var prop in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				if (prop.CanRead && prop.CanWrite && prop.PropertyType.IsSerializable)
				{
					object[] attrs = prop.GetCustomAttributes(typeof(DesignerSerializationVisibilityAttribute), false);
					// Only the first DesignerSerializationVisibility attribute is checked, and
					// inherited attributes are not, because the inherit argument is false.
					if (attrs.Length != 0 && (DesignerSerializationVisibility)((DesignerSerializationVisibilityAttribute)attrs[0]).Visibility == DesignerSerializationVisibility.Hidden) continue;
					IList<C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase> nodes = node.SelectNodes(prop.Name);
					if (nodes != null && nodes.Count > 0)
						SetProperty(obj, prop, nodes[0].GetInnerText());
				}
		}

		Assembly LoadAssemblyForCustomField(string s)
		{
			var asm = Assembly.LoadWithPartialName(s);
			if (asm == null)
				throw new Exception(string.Format(Strings.FailedToLoadCustomFieldAssembly, s));
			return asm;
		}

		/// <summary>
		/// The type lookup ignores case and does not throw, so a missing type and a type that does
		/// not derive from Field both end in the same exception carrying the class name.
		/// Activator.CreateInstance needs a public parameterless constructor, and any exception it
		/// throws also reaches the caller.
		/// </summary>
		private static Field CreateFieldInstance(Assembly asm, string cls)
		{
			Type t = asm.GetType(cls, false, true);
			if (t == null || !typeof(Field).IsAssignableFrom(t))
				throw new Exception(cls);
			return (Field)Activator.CreateInstance(t);
		}

		/// <summary>
		/// Creates a custom field, then fills it in three steps in this order: common field data
		/// from the Field node, declared properties from the CustomField node, and finally the
		/// field's own Load of the CustomField children. Any failure is rethrown as one exception
		/// that carries the class, the assembly and the inner message.
		/// </summary>
		Field CreateCustomField(C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase node, C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase nodeCF, string asm, string cls)
		{
			try
			{
				Field f;
				if (cu.IndexOf(asm) >= 0)
				{	// Compatibility mapping of legacy custom field types to their current types
					var contentAsm = LoadAssemblyForCustomField(cv);
					// Only the .SuperLabel and .Map suffixes are remapped in this branch; any
					// other class throws, and the catch below wraps that exception like any other
					// failure.
					if (cls.EndsWith(".SuperLabel"))
						cls = cw;
					else if (cls.EndsWith(".Map"))
						cls = cx;
					else
						throw new Exception(asm + ", " + cls);
					f = CreateFieldInstance(contentAsm, cls);
				}
				else
					f = CreateFieldInstance(LoadAssemblyForCustomField(asm), cls);
				// ParentReport is set before Init, so initialization and the property loading that
				// follows can already reach the owning report.
				f.ParentReport = this;
				f.Init(node);
				LoadDeclaredProperties(f, nodeCF);
				// The field's own Load runs only when nodeCF is an XmlNodeWrapper, since it needs
				// the underlying XML child nodes.
				var cln = nodeCF as C1.Win.BeldaTor.Serialization.XmlNodeWrapper;
				if (cln != null)
					f.Load(cln.Node.ChildNodes);
				return f;
			}
			catch (Exception ex)
			{
				// cls here may already hold the remapped class name, not the one written in the
				// file.
				throw new Exception(string.Format(Strings.FailedToCreateCustomField, cls, asm, ex.Message));
			}
		}

		internal void LoadReportNode(C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase node)
		{
			// The third argument of each Legacy.Utils read is the value used for that key; the
			// reads below use several different ones, such as true for DoEvents and 0 for
			// MaxPages.
			axc = Legacy.Utils.ReadString(node, "Name", null);

			var node1 = node.SelectSingleNode("ReportInfo");
			if (node1 != null)
				axb.Init(node1);
			node1 = node.SelectSingleNode("DataSource");
			if (node1 != null)
				awx[0].Init(node1);
			node1 = node.SelectSingleNode("Layout");
			if (node1 != null)
				awz.Init(node1);

			Legacy.Utils.ReadFont(Font, node, "Font");

			var fonts = node.SelectNodes("Fonts/Font");
			if (fonts != null)
				for (int i = 0; i < fonts.Count; i++)
				{
					// Each font entry starts from an empty holder with no embedding, and Init then
					// applies whatever the node specifies.
					var fontData = new FontData(new FontHolder(null), FontEmbedType.None);
					fontData.Init(fonts[i]);
					awy.Add(fontData);
				}

			onOpen = Legacy.Utils.ReadString(node, "OnOpen", null);
			onClose = Legacy.Utils.ReadString(node, "OnClose", null);
			onNoData = Legacy.Utils.ReadString(node, "OnNoData", null);
			onPage = Legacy.Utils.ReadString(node, "OnPage", null);
			onError = Legacy.Utils.ReadString(node, "OnError", null);
			globalScripts = Legacy.Utils.ReadString(node, "GlobalScripts", null);
			maxPages = Legacy.Utils.ReadInt(node, "MaxPages", 0);
			awr = Legacy.Utils.ReadBool(node, "DoEvents", true);
			axl = Legacy.Utils.ReadTag(node, "Tag", null);
			axn = Legacy.Utils.ReadEnum<GrowShrinkModeEnum>(node, "GrowShrinkMode", GrowShrinkModeEnum.C1Report);

			aws = Legacy.Utils.ReadBool(node, "IgnoreScriptErrors", true);
			awt = Legacy.Utils.ReadBool(node, "ExposeScriptObjects", false);
			axo = Legacy.Utils.ReadInt(node, "RecordsPerPage", 0);

			axu = Legacy.Utils.ReadNullableBool(node1, "RightToLeft", null);

			// Forced to true for every report loaded through this path, before the
			// CompatibilityOptions node is read.
			BehaviorOptions.EnableAggregatesOnReportFields = true;
			node1 = node.SelectSingleNode("CompatibilityOptions");
			if (node1 != null)
				axa.Init(node1);
			string flexVersion = node.GetAttr("version");
			// Normalized so CreateField always receives a non-null version string.
			if (flexVersion == null) flexVersion = string.Empty;
			// Checked once for the whole document: if any field carries a BackStyle element,
			// fields without one are treated as transparent in the field loop below.
			bool hasFieldLustBackStyle = node.SelectSingleNode("Fields/Field/BackStyle") != null;


			var nodes = node.SelectNodes("Groups/Group");
			if (nodes != null)
				for (int i = 0; i < nodes.Count; i++)
				{
					var g = new Group() { ParentReport = this };
					g.Init(nodes[i]);
					aww.AddInternal(g);
				}

			// A section's slot comes from its Type element, parsed with the invariant culture; if
			// the element is missing or unparsable, its position in the list is used. For example,
			// the third Section node without a Type goes to slot 2.
			nodes = node.SelectNodes("Sections/Section");
			if (nodes != null)
				for (int i = 0; i < nodes.Count; i++)
				{
					int j;
					C1.Win.BeldaTor.Serialization.XmlNodeWrapperBase typeNode = nodes[i].SelectSingleNode("Type");
					if (typeNode != null)
					{
						if (!int.TryParse(typeNode.GetInnerText(), NumberStyles.Any, CultureInfo.InvariantCulture, out j))
							j = i;
					}
					else
						j = i;

					Section s;
					// An index outside the existing collection creates a new section of that type
					// and appends it at the end, not at index j. With five sections present, Type
					// 7 becomes a new section at position 5; a negative value is also appended,
					// with that negative enum value.
					if (j < 0 || j >= awv.Count)
					{
						// add missing section
						s = new Section(this, (SectionTypeEnum)j, null, true);
						awv.AddInternal(s);
					}
					else
						s = awv[j];
					s.Init(nodes[i]);
				}

			nodes = node.SelectNodes("Fields/Field");
			if (nodes != null)
				for (int i = 0; i < nodes.Count; i++)
				{
					FieldBase f;
					var nodeSelf = nodes[i];
					var nodeCF = nodeSelf.SelectSingleNode("CustomField");
					// Both the asm and class attributes must be non-empty; otherwise the node is
					// loaded as an ordinary field.
					if (nodeCF != null && !string.IsNullOrEmpty(nodeCF.GetAttr("asm")) && !string.IsNullOrEmpty(nodeCF.GetAttr("class")))
					{
						// Lowercased with the invariant culture, so the assembly comparison and
						// load in CreateCustomField always see lower case.
						string asm = nodeCF.GetAttr("asm").ToLower(CultureInfo.InvariantCulture);
						string cls = nodeCF.GetAttr("class");
						// Chart, QRCode and Gradient classes are matched by suffix alone and built
						// by dedicated creators, whatever assembly is named.
						if (cls.EndsWith(".Chart"))
							f = CreateC1Chart(nodeSelf, cls);
						else if (cls.EndsWith(".QRCode"))
							f = CreateQrCode(nodeSelf);
						else if (cls.EndsWith(".Gradient"))
							f = this.CreateGradientBarCode(nodeSelf);
						else
							f = CreateCustomField(nodeSelf, nodeCF, asm, cls);
					}
					else
						f = CreateField(nodeSelf, flexVersion);

					if (hasFieldLustBackStyle)
					{	// if background of a field is C1SolidBrush and no BackStyle is given, it defaults to Transparent
						var cbf = f.Background as C1SolidBrush;
						// A red solid background on a field with no BackStyle element becomes
						// transparent, but only when some other field in the file has BackStyle. A
						// background that is already transparent, or that is not a C1SolidBrush,
						// is left as it is.
						if (cbf != null && !C1Colors.IsTransparent(cbf.Color) && nodeSelf.SelectSingleNode("BackStyle") == null)
							cbf.SetColor(C1Colors.Transparent);
					}

					awu.AddInternal(f);
				}

			// Called only after groups and sections are loaded, using the group count just read.
			awv.AddChildSections(aww.Count);

			// add line numbers in columns
			if (awz.Columns > 1)
			{
				// Numbering is added only to sections whose type is GroupHeader1 or later, and
				// only when more than one column is laid out; the flag passes the layout's
				// down-first ordering.
				bool down = (awz.ColumnLayout == ColumnLayoutEnum.Down);
				foreach (Section s in awv)
					if (s.Type >= SectionTypeEnum.GroupHeader1)
						s.SetColumnNumbering(8, down);
			}
			//to avoid missing outlines on such sections as group header
			foreach (Group group in aww)
			{
				Section section = group.SectionHeader;
				// A group whose header is not visible, or whose height passes the FC.LEQ test
				// against zero, has its outline label value cleared.
				if (!section.Visible || FC.LEQ(section.Height, 0))
				{
					group.OutlineLabel.Value = null;
				}
			}
		}
		#endregion

		#region PropsTable
		internal partial class ReportPropsTable<T0> : C1PropsTable<T0> where T0 : C1FlexReport
		{
			private const string NameKey = "Name";
			private const string MaxPagesKey = "MaxPages";
			private const string IgnoreScriptErrorsKey = "IgnoreScriptErrors";
			private const string ExposeScriptObjectsKey = "ExposeScriptObjects";
			private const string OnOpenKey = "OnOpen";
			private const string OnCloseKey = "OnClose";
			private const string OnNoDataKey = "OnNoData";
			private const string OnPageKey = "OnPage";
			private const string OnErrorKey = "OnError";
			private const string GlobalScriptsKey = "GlobalScripts";
			private const string TagKey = "Tag";
			private const string LabelOffsetKey = "LabelOffset";
			private const string GrowShrinkModeKey = "GrowShrinkMode";
			private const string RecordsPerPageKey = "RecordsPerPage";
			private const string ReportInfoKey = "ReportInfo";
			private const string BehaviorOptionsKey = "BehaviorOptions";
			private const string LayoutKey = "Layout";
			private const string FontKey = "Font";
			private const string FontsKey = "Fonts";
			private const string GroupsKey = "Groups";
			private const string SectionsKey = "Sections";
			private const string DataSourcesKey = "DataSources";
			private const string ReportParametersKey = "ReportParameters";
			private const string FieldsKey = "Fields";
			private const string CultureKey = "Culture";
			private const string WatermarkKey = "Watermark";
			private const string OverlayKey = "Overlay";
			private const string DataSourceNameKey = "DataSourceName";
			private const string RightToLeftKey = "RightToLeft";
			/// <summary>
			/// Each RegisterProp pairs a key with a writer and a reader. The writer's default
			/// argument matches the value LoadReportNode uses for the same key, for example 0 for
			/// MaxPages and true for IgnoreScriptErrors.
			/// </summary>
			public ReportPropsTable()
			{
				base.RegisterProp("Name", (w, rep) => w.WriteIfNotNullOrEmpty(NameKey, ((C1FlexReport)rep).axc), (r, rep) => ((C1FlexReport)rep).axc = r.ReadString());
				base.RegisterProp("DataSourceName", (w, rep) => w.WriteString(DataSourceNameKey, ((C1FlexReport)rep)._dataSourceName), (r, rep) => ((C1FlexReport)rep)._dataSourceName = r.ReadString());
				base.RegisterProp("MaxPages", (w, rep) => w.WriteInt(MaxPagesKey, ((C1FlexReport)rep).maxPages, 0), (r, rep) => ((C1FlexReport)rep).maxPages = r.ReadInt());
				base.RegisterProp("IgnoreScriptErrors", (w, rep) => w.WriteBool(IgnoreScriptErrorsKey, ((C1FlexReport)rep).aws, true), (r, rep) => ((C1FlexReport)rep).aws = r.ReadBool());
				base.RegisterProp("ExposeScriptObjects", (w, rep) => w.WriteBool(ExposeScriptObjectsKey, ((C1FlexReport)rep).awt, false), (r, rep) => ((C1FlexReport)rep).awt = r.ReadBool());
				base.RegisterProp("OnClose", (w, rep) => w.WriteIfNotNullOrEmpty(OnCloseKey, ((C1FlexReport)rep).onClose), (r, rep) => ((C1FlexReport)rep).onClose = r.ReadString());
				base.RegisterProp("OnError", (w, rep) => w.WriteIfNotNullOrEmpty(OnErrorKey, ((C1FlexReport)rep).onError), (r, rep) => ((C1FlexReport)rep).onError = r.ReadString());
				base.RegisterProp("OnNoData", (w, rep) => w.WriteIfNotNullOrEmpty(OnNoDataKey, ((C1FlexReport)rep).onNoData), (r, rep) => ((C1FlexReport)rep).onNoData = r.ReadString());
				base.RegisterProp("OnOpen", (w, rep) => w.WriteIfNotNullOrEmpty(OnOpenKey, ((C1FlexReport)rep).onOpen), (r, rep) => ((C1FlexReport)rep).onOpen = r.ReadString());
				base.RegisterProp("OnPage", (w, rep) => w.WriteIfNotNullOrEmpty(OnPageKey, ((C1FlexReport)rep).onPage), (r, rep) => ((C1FlexReport)rep).onPage = r.ReadString());
				base.RegisterProp("GlobalScripts", (w, rep) => w.WriteIfNotNullOrEmpty(GlobalScriptsKey, ((C1FlexReport)rep).globalScripts), (r, rep) => ((C1FlexReport)rep).globalScripts = r.ReadString());
				// Tag is written only when non-null and read into a new object, while ReportInfo,
				// Layout and similar entries below are read into the report's existing instances.
				base.RegisterProp("Tag", (w, rep) => { if (((C1FlexReport)rep).axl != null) w.WriteObject(TagKey, ((C1FlexReport)rep).axl, false, true, false); }, (r, rep) => ((C1FlexReport)rep).axl = r.ReadObject(null));
				base.RegisterProp("LabelOffset", (w, rep) => w.WriteInt(LabelOffsetKey, ((C1FlexReport)rep)._labelOffset, 0), (r, rep) => ((C1FlexReport)rep)._labelOffset = r.ReadInt());

				base.RegisterProp("GrowShrinkMode", (w, rep) => w.WriteEnum(GrowShrinkModeKey, ((C1FlexReport)rep).axn, GrowShrinkModeEnum.C1Report), (r, rep) => ((C1FlexReport)rep).axn = r.ReadEnum<GrowShrinkModeEnum>());
				base.RegisterProp("RecordsPerPage", (w, rep) => w.WriteInt(RecordsPerPageKey, ((C1FlexReport)rep).axo, 0), (r, rep) => ((C1FlexReport)rep).axo = r.ReadInt());

				base.RegisterProp("ReportInfo", (w, rep) => { if (((C1FlexReport)rep).axb.ShouldSerialize()) w.WriteObject(ReportInfoKey, ((C1FlexReport)rep).axb, false, false); }, (r, rep) => r.ReadObject(((C1FlexReport)rep).axb));
				base.RegisterProp("BehaviorOptions", (w, rep) => { if (((C1FlexReport)rep).axa.ShouldSerialize()) w.WriteObject(BehaviorOptionsKey, ((C1FlexReport)rep).axa, false, false); }, (r, rep) => r.ReadObject(((C1FlexReport)rep).axa));
				base.RegisterProp("Layout", (w, rep) => w.WriteObject(LayoutKey, ((C1FlexReport)rep).awz, false, false), (r, rep) => r.ReadObject(((C1FlexReport)rep).awz));
				// Font has an empty writer, so it is read when present but never written by this
				// table.
				base.RegisterProp("Font", (w, rep) => { }, (r, rep) => r.ReadObject(((C1FlexReport)rep).Font));
				base.RegisterProp("Fonts", (w, rep) => { if ((((C1FlexReport)rep).awy).ShouldSerialize()) w.WriteCollection(FontsKey, ((C1FlexReport)rep).awy, false, false, false, true); }, (r, rep) => r.ReadCollection(((C1FlexReport)rep).awy));

				// Each collection is written only when it holds at least one item, but on reading
				// the collection instance that already exists is filled.
				base.RegisterProp("DataSources", (w, rep) => { if (((C1FlexReport)rep).awx.Count > 0) w.WriteCollection(DataSourcesKey, ((C1FlexReport)rep).awx, false, false, false, true); }, (r, rep) => r.ReadCollection(((C1FlexReport)rep).awx));

				base.RegisterProp("ReportParameters", (w, rep) => { if (((C1FlexReport)rep).Parameters.Count > 0) w.WriteCollection(ReportParametersKey, ((C1FlexReport)rep).Parameters, false, false, false, true); }, (r, rep) => r.ReadCollection(((C1FlexReport)rep).Parameters));
				base.RegisterProp("Groups", (w, rep) => { if (((C1FlexReport)rep).aww.Count > 0) w.WriteCollection(GroupsKey, ((C1FlexReport)rep).aww, false, false, false, true); }, (r, rep) => r.ReadCollection(((C1FlexReport)rep).aww));
				base.RegisterProp("Sections", (w, rep) => { if (((C1FlexReport)rep).awv.Count > 0) w.WriteCollection(SectionsKey, ((C1FlexReport)rep).awv, false, false, false, true); }, (r, rep) => r.ReadCollection(((C1FlexReport)rep).awv));
				base.RegisterProp("Fields", (w, rep) =>
				{
					if (((C1FlexReport)rep).awu.Count > 0)
						w.WriteCollection(FieldsKey, ((C1FlexReport)rep).awu, false, C1TypeNameEncodingMode.Always, false, C1TypeNameEncodingMode.Custom, true);
				}, (r, rep) => r.ReadCollection(((C1FlexReport)rep).awu, null, ((C1FlexReport)rep).ReadOtherObject));

				base.RegisterProp("Culture", (w, rep) => w.WriteCultureInfo(CultureKey, ((C1FlexReport)rep)._culture, null), (r, rep) => ((C1FlexReport)rep)._culture = r.ReadCultureInfo());

				base.RegisterProp("Watermark", (w, rep) => { if (((C1FlexReport)rep)._watermark.ShouldSerialize()) w.WriteObject(WatermarkKey, ((C1FlexReport)rep)._watermark, false, false); }, (r, rep) => r.ReadObject(((C1FlexReport)rep)._watermark));
				base.RegisterProp("Overlay", (w, rep) => { if (((C1FlexReport)rep)._overlay.ShouldSerialize()) w.WriteObject(OverlayKey, ((C1FlexReport)rep)._overlay, false, false); }, (r, rep) => r.ReadObject(((C1FlexReport)rep)._overlay));

				// RightToLeft is a nullable bool, so null, true and false are three distinct
				// states; it is written only when ShouldSerializeRightToLeft allows it.
				base.RegisterProp("RightToLeft", (w, rep) => { if (((C1FlexReport)rep).ShouldSerializeRightToLeft()) w.WriteNullableBool(RightToLeftKey, ((C1FlexReport)rep).axu); }, (r, rep) => ((C1FlexReport)rep).axu = r.ReadNullableBool());
			}
		}
		#endregion
	}
}
