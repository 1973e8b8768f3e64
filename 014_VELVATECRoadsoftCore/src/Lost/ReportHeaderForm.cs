using System;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.Reports
{
	/// <summary>
	/// Edits the user defined heading, subheading and footer of a report. On OK they are set on the
	/// report info and stored in dbo.RPT_Headings (one row per report and layer), where the report
	/// list reads them back.
	/// </summary>
	public class ReportHeaderForm : RSLDCBaseForm
	{
		private readonly ReportInfo _ReportInfo;
		private readonly TextBox _HeadingTextBox = new TextBox { Dock = DockStyle.Fill };
		private readonly TextBox _SubHeadingTextBox = new TextBox { Dock = DockStyle.Fill };
		private readonly TextBox _FooterTextBox = new TextBox { Dock = DockStyle.Fill };

		public ReportHeaderForm(ReportInfo reportInfo)
		{
			if (reportInfo == null) throw new ArgumentNullException("reportInfo");
			_ReportInfo = reportInfo;

			Text = "Report Headings: " + reportInfo.Name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			ClientSize = new Size(420, 200);

			// Seven rows: three label and text box pairs, then the button strip in row 6.
			var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 7, Padding = new Padding(8) };
			layout.Controls.Add(new Label { Text = "Heading:", AutoSize = true }, 0, 0);
			layout.Controls.Add(_HeadingTextBox, 0, 1);
			layout.Controls.Add(new Label { Text = "Subheading:", AutoSize = true }, 0, 2);
			layout.Controls.Add(_SubHeadingTextBox, 0, 3);
			layout.Controls.Add(new Label { Text = "Footer:", AutoSize = true }, 0, 4);
			layout.Controls.Add(_FooterTextBox, 0, 5);
			var ok = new Button { Text = "OK" };
			// Only Cancel carries a DialogResult. OK closes through Accept, and only after Save
			// succeeds.
			var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			ok.Click += (s, e) => Accept();
			var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, AutoSize = true };
			// Right-to-left flow puts Cancel, added first, at the right and OK to its left.
			buttons.Controls.Add(cancel);
			buttons.Controls.Add(ok);
			layout.Controls.Add(buttons, 0, 6);
			Controls.Add(layout);
			AcceptButton = ok;
			CancelButton = cancel;

			_HeadingTextBox.Text = reportInfo.UserHeading;
			_SubHeadingTextBox.Text = reportInfo.UserSubHeading;
			_FooterTextBox.Text = reportInfo.UserFooter;
		}

		private void Accept()
		{
			try
			{
				// Trimmed text is stored, so a field left blank is saved as an empty string rather
				// than null.
				Save(_ReportInfo, _HeadingTextBox.Text.Trim(), _SubHeadingTextBox.Text.Trim(), _FooterTextBox.Text.Trim());
				DialogResult = DialogResult.OK;
				Close();
			}
			catch (Exception ex)
			{
				// On failure the form stays open and the report info keeps its old values, because
				// Save sets them only after the write.
				DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, this);
			}
		}

		/// <summary>
		/// Stores the headings of the report for its layer and sets them on the report info.
		/// </summary>
		private static void Save(ReportInfo reportInfo, string heading, string subHeading, string footer)
		{
			// One row per report and layer: the existence check and the update or insert are sent
			// as a single batch, and all values go in as parameters.
			VELVATEC.Common.DB.DALUtils.DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
				@"IF EXISTS (SELECT 1 FROM dbo.RPT_Headings WHERE ReportID=@ReportID AND LayerID=@LayerID)
	UPDATE dbo.RPT_Headings SET Heading=@Heading, SubHeading=@SubHeading, Footer=@Footer WHERE ReportID=@ReportID AND LayerID=@LayerID
ELSE
	INSERT INTO dbo.RPT_Headings (ReportID, LayerID, Heading, SubHeading, Footer) VALUES (@ReportID, @LayerID, @Heading, @SubHeading, @Footer)",
				"@ReportID", reportInfo.ID,
				"@LayerID", reportInfo.RSLayerType.ID,
				"@Heading", heading,
				"@SubHeading", subHeading,
				"@Footer", footer);

			// Set only after the statement returns, so a failed write leaves the report info
			// unchanged.
			reportInfo.UserHeading = heading;
			reportInfo.UserSubHeading = subHeading;
			reportInfo.UserFooter = footer;
		}
	}
}
