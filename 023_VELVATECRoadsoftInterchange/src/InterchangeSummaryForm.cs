/*
 * Shows a dockable summary of one interchange: a block with its ICN, route, types and
 * county/region, and a list with one line per element. Setting ICN rebuilds both labels. On load
 * the form takes the current interchange's ICN, or an empty one, which clears the design-time
 * sample text.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Shared;


namespace VELVATEC.Roadsoft.Interchange
{
  public partial class InterchangeSummaryForm : RSLDCBaseDockableForm
  {

    private string _ICN;
    private InterchangeDataManager _InterchangeDataManager;

    public InterchangeSummaryForm(InterchangeDataManager dataManager)
    {
      InitializeComponent();
      _InterchangeDataManager = dataManager;
    }

    public string ICN
    {
      get { return _ICN; }
      set
      {
        if (_ICN != value)
        {
          // The comparison uses the untrimmed value, so setting " A1 " while "A1" is stored
          // rebuilds again. A null value throws on Trim unless the stored ICN is also null.
          _ICN = value.Trim();
          this.CreateSummaryTexts();
        }
      }
    }

    private void InterchangeSummaryForm_Load(object sender, EventArgs e)
    {
      try
      {
        var interchange = _InterchangeDataManager.CurrentInterchange;
        if (interchange != null)
        {
          ICN = interchange.ICN;
        }
        else
        {
          ICN = string.Empty;
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this);
      }

    }

    private string CreateElementsSummaryText(Interchange interchange)
    {
      var summaryText = new StringBuilder();

      foreach (var element in interchange.Elements)
      {
        summaryText.AppendLine(element.ToString());
      }

      return summaryText.ToString();
    }

    private string CreateInterchangeSummaryText(Interchange interchange)
    {
      StringBuilder summaryText = new StringBuilder();

      summaryText.AppendLine("ICN: " + interchange.ICN);
      summaryText.AppendLine("Route: " + interchange.Details.RouteName);
      // Each type line reads "(ID) Description" from the lookup value.
      summaryText.AppendLine(string.Format("Interchange Type: ({0}) {1}", interchange.Details.InterchangeType.ID, interchange.Details.InterchangeType.Description));
      summaryText.AppendLine(string.Format("Junction Type: ({0}) {1}", interchange.Details.JunctionType.ID, interchange.Details.JunctionType.Description));
      summaryText.AppendLine(string.Format("County / Region: {0} / {1}", interchange.Details.County.Description, interchange.Details.Region.Description));

      return summaryText.ToString();
    }

    private void CreateSummaryTexts()
    {
      string interchangeSummaryText = string.Empty;
      string elementSummaryText = string.Empty;

      // An empty ICN leaves both texts empty, blanking the labels.
      if (!string.IsNullOrEmpty(_ICN))
      {
        Interchange interchange = null;
        // The current interchange is reused when its ICN matches ignoring case; any other ICN gets
        // a new Interchange built from it.
        if (_InterchangeDataManager.CurrentInterchange != null &&
          _InterchangeDataManager.CurrentInterchange.ICN.Equals(_ICN, StringComparison.OrdinalIgnoreCase))
        {
          interchange = _InterchangeDataManager.CurrentInterchange;
        }
        else
        {
          interchange = new Interchange(_ICN);
        }

        interchangeSummaryText = CreateInterchangeSummaryText(interchange);
        elementSummaryText = CreateElementsSummaryText(interchange);
      }

      _InterchangeSummaryLabel.Text = interchangeSummaryText;
      _ElementSummaryLabel.Text = elementSummaryText;
    }
  }
}
