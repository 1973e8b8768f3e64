using System;
using System.Collections.Generic;
using C1.Win.BeldaTor;

namespace C1.Win.FlexReport
{
	/// <summary>
	/// A report: binds the rows of its data source to the fields of its sections and makes a
	/// paginated document of them.
	/// </summary>
	public partial class C1FlexReport : BeldaTorSource
	{
		readonly SectionCollection awv;
		readonly GroupCollection aww;
		readonly DataSourceCollection awx;
		readonly Layout awz = new Layout();
		readonly FieldCollection awu;
		readonly FontDataCollection awy;

		public C1FlexReport()
		{
			awv = new SectionCollection(this);
			aww = new GroupCollection(this);
			awx = new DataSourceCollection(this) { new DataSource() };
			awu = new FieldCollection(this);
			awy = new FontDataCollection(this);
		}

		public SectionCollection Sections { get { return awv; } }

		public GroupCollection Groups { get { return aww; } }

		public DataSource DataSource { get { return awx[0]; } }

		public Layout Layout { get { return awz; } }

		/// <summary>
		/// Gets the fields of all sections (the report's own, then the groups' headers and
		/// footers), to be found by name; fields are added to sections.
		/// </summary>
		public FieldCollection Fields
		{
			get
			{
				var fields = new List<FieldBase>();
				foreach (Section s in awv)
					fields.AddRange(s.Fields);
				foreach (Group g in aww)
				{
					fields.AddRange(g.SectionHeader.Fields);
					fields.AddRange(g.SectionFooter.Fields);
				}
				return new FieldCollection(fields.AsReadOnly());
			}
		}

		internal static double TwipsToDocument(double twips)
		{
			return twips / 15;
		}

		/// <summary>
		/// Prints the report header, then for each row the headers of the groups that start there,
		/// the detail and the footers of the groups that end there, then the report footer; the page
		/// header and footer go on every page.
		/// </summary>
		protected override BeldaTor.BeldaTor CreateDocument()
		{
			var doc = new BeldaTor.BeldaTor();
			var body = new RenderSection();
			body.PageLayouts.Default.PageSettings = awz.ToPageSettings();
			doc.MaxPages = MaxPages;
			doc.Body.Children.Add(body);
			AddBands(body, body);
			return doc;
		}

		/// <summary>
		/// Adds the bands of the report's rows to <paramref name="body"/>; the page header and footer
		/// go to <paramref name="pages"/> (null for a subreport, which prints no page bands). A
		/// subreport prints the rows that its field's filter keeps for the row of the band holding it.
		/// </summary>
		void AddBands(RenderObject body, RenderSection pages, string filter = null)
		{
			string[] columns = new string[0];
			var rows = new List<object[]>();
			IC1FlexReportRecordset rs = DataSource.GetRecordset(filter);
			if (rs != null)
			{
				columns = rs.GetFieldNames();
				for (rs.MoveFirst(); !rs.EOF(); rs.MoveNext())
				{
					var row = new object[columns.Length];
					for (int i = 0; i < row.Length; i++)
						row[i] = rs.GetFieldValue(i);
					rows.Add(row);
				}
			}

			object[] first = rows.Count > 0 ? rows[0] : null;
			if (pages != null)
			{
				pages.PageLayouts.Default.PageHeader = CreateBand(awv.PageHeader, columns, first);
				pages.PageLayouts.Default.PageFooter = CreateBand(awv.PageFooter, columns, first);
			}
			AddBand(body, awv.Header, columns, first);

			var nodes = new GroupNode[aww.Count];
			for (int r = 0; r < rows.Count; r++)
			{
				int level = 0;
				while (level < aww.Count && nodes[level] != null && object.Equals(nodes[level].Value, GroupValue(aww[level], columns, rows[r])))
				{
					nodes[level].LastRecord = r;
					level++;
				}
				for (int g = aww.Count - 1; g >= level; g--)
					if (nodes[g] != null)
						AddBand(body, aww[g].SectionFooter, columns, rows[r - 1]);
				for (int g = level; g < aww.Count; g++)
				{
					nodes[g] = new GroupNode(aww[g], GroupValue(aww[g], columns, rows[r]), r);
					AddBand(body, aww[g].SectionHeader, columns, rows[r]);
				}
				AddBand(body, awv.Detail, columns, rows[r]);
			}
			if (rows.Count > 0)
				for (int g = aww.Count - 1; g >= 0; g--)
					AddBand(body, aww[g].SectionFooter, columns, rows[rows.Count - 1]);

			AddBand(body, awv.Footer, columns, rows.Count > 0 ? rows[rows.Count - 1] : null);
		}

		static object GroupValue(Group group, string[] columns, object[] row)
		{
			int i = Array.IndexOf(columns, group.GroupBy);
			if (i < 0)
				throw new ArgumentException(group.GroupBy);
			return row[i];
		}

		void AddBand(RenderObject body, Section section, string[] columns, object[] row)
		{
			RenderArea band = CreateBand(section, columns, row);
			if (band == null)
				return;
			body.Children.Add(band);
			foreach (FieldBase fb in section.Fields)
			{
				var subField = fb as SubreportField;
				var sub = subField != null ? subField.Subreport : fb is Field ? ((Field)fb).Subreport : null;
				if (sub == null || !fb.Visible)
					continue;
				try
				{
					string filter = subField != null && subField.SubreportFilter != null ? subField.SubreportFilter.GetText(columns, row) : null;
					sub.AddBands(body, null, filter);
				}
				catch (Exception ex) when (OnReportError(ex))
				{
				}
			}
		}

		/// <summary>
		/// Makes the band of a visible section with a height: an area holding a paragraph for each
		/// visible text field, with the field's text for the row.
		/// </summary>
		RenderArea CreateBand(Section section, string[] columns, object[] row)
		{
			if (!section.Visible || section.Height <= 0)
				return null;
			var band = new RenderArea(TwipsToDocument(section.Height));
			if (section.BackColor.A != 0)
				band.Style.BackColor = section.BackColor;
			foreach (FieldBase fb in section.Fields)
			{
				var image = fb as ImageField;
				if (image != null && image.Visible && image.Picture is System.Drawing.Image picture)
					band.Children.Add(new RenderImage(picture) { Left = TwipsToDocument(image.Left), Top = TwipsToDocument(image.Top), Width = TwipsToDocument(image.Width) });
				var field = fb as Field;
				if (field == null || !field.Visible || field.Subreport != null)
					continue;
				string text;
				try
				{
					text = field.GetText(columns, row);
				}
				catch (Exception ex) when (OnReportError(ex))
				{
					continue;
				}
				if (field.Height <= 0 && string.IsNullOrEmpty(text) && field.Border != null && field.Border.Width > 0)
				{
					// a field without height and text draws its border: a horizontal line
					var line = new RenderArea(TwipsToDocument(field.Border.Width)) { Left = TwipsToDocument(field.Left), Top = TwipsToDocument(field.Top), Width = TwipsToDocument(field.Width) };
					line.Style.BackColor = field.Border.Color;
					band.Children.Add(line);
					continue;
				}
				var p = new RenderParagraph(text) { Left = TwipsToDocument(field.Left), Top = TwipsToDocument(field.Top), Width = TwipsToDocument(field.Width) };
				p.Style.Font = field.Font.ToFont();
				p.Style.TextColor = field.ForeColor;
				var back = field.Background as C1SolidBrush;
				if (back != null)
					p.Style.BackColor = back.Color;
				band.Children.Add(p);
			}
			return band;
		}
	}
}
