/*
 * Finds map annotations that carry a chosen tag and lists them in an embedded results control. The
 * constructor fills the search-by list, hands the map layer and settings to the results control,
 * hides the mile-point, jurisdiction and free-text inputs, and binds the tag list to the option
 * combo box. Searches start from the Search button, Enter in the text box, or the jurisdiction
 * box's Search event, and all of them run through the button handler. That handler reads the
 * selected tag and runs a parameterized query. Exceptions in these handlers are shown to the user
 * instead of being thrown on.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
   public partial class FindMapAnnotationForm : RSLDCBaseForm
   {
      #region Enumerations

      /// <summary>
      /// The keys of this map fill the search-by combo box. With its single entry, index 0 is
      /// always "Tag".
      /// </summary>
      private static readonly Dictionary<string, SearchBy> _SearchByList = new Dictionary<string, SearchBy>
      {
           { "Tag", SearchBy.Tag },
      };

      private enum SearchBy
      {
         Tag,
      }
      #endregion

      #region Fields

      /// <summary>
      /// Nothing here assigns this field, so it keeps the enum default, Tag, and the button handler
      /// takes its Tag branch.
      /// </summary>
      private SearchBy _SearchBy;
      private FindFeatureSettings _Settings;
      private TagLookup _TagLookup;

      #endregion

      #region Constructors

      public FindMapAnnotationForm(BuiltinMapLayer mapLayer, FindFeatureSettings settings)
      {
         InitializeComponent();

         _SearchButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.find;

         foreach (string item in _SearchByList.Keys)
         {
            _SearchByComboBox.Items.Add(item);
         }

         _Settings = settings;

         _FindFeatureControl.InitializeControl(mapLayer, _Settings);

         // This must come after the items are added above, because an empty list would make index
         // 0 throw ArgumentOutOfRangeException.
         _SearchByComboBox.SelectedIndex = 0;

         _BMPLabel.Visible = false;
         _BMPTextBox.Visible = false;
         _EMPLabel.Visible = false;
         _EMPTextBox.Visible = false;
         _LabelLimitJurisdictions.Visible = false;
         _JurisdictionSearchTextBox.Visible = false;
         _SearchTextBox.Visible = false;

         _SearchOptionHintLabel.Visible = false;

         _TagLookup = new TagLookup();

         // The binding makes SelectedItem a TagLookupValue, which the button handler casts.
         _SearchOptionComboBox.DataSource = _TagLookup;

         _SearchByComboBox_SelectedIndexChanged(null, EventArgs.Empty);
      }

      #endregion

      #region Events Processing

      private void Form_Load(object sender, EventArgs e)
      {
      }


      private void _JurisdictionSearchTextBox_Search(object sender, EventArgs e)
      {
         try
         {
            // The search is forwarded only when the main search text is non-empty.
            if (_SearchTextBox.Text.ToSafeString().IsNullOrEmpty())
            {
               return;
            }

            _SearchButton_Click(sender, e);
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }


      private void _SearchButton_Click(object sender, EventArgs e)
      {
         try
         {
            if (_SearchBy == SearchBy.Tag)
            {
               // If no tag is selected, lookup is null and reading its ID in SearchByTag throws;
               // the catch below then displays that error.
               TagLookupValue lookup = (TagLookupValue)_SearchOptionComboBox.SelectedItem;

               SearchByTag(lookup);
            }
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }


      private void _SearchOptionComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
      }


      private void _SearchByComboBox_SelectedIndexChanged(object sender, EventArgs e)
      {
      }


      private void _SearchTextBox_KeyDown(object sender, KeyEventArgs e)
      {
         try
         {
            // Enter runs the same path as clicking Search.
            if (e.KeyCode == Keys.Return)
            {
               _SearchButton_Click(sender, EventArgs.Empty);
            }
         }
         catch (Exception ex)
         {
            CommonUtils.DisplayException(ex, this);
         }
      }


      private void _SearchTextBox_KeyPress(object sender, KeyPressEventArgs e)
      {
      }

      #endregion

      #region Helper Functions

      private void SearchByTag(TagLookupValue tag)
      {
         // The query joins annotations to their feature rows to get UID and to the tag link table
         // to filter by tag. DISTINCT collapses duplicate rows from the joins, and the results are
         // ordered by title.
         string query =
            $"SELECT DISTINCT feature.[UID], anno.[ID], anno.[Title], anno.[Notes], anno.[PRNo], anno.[MP], anno.[RoadName], anno.[FWSegID], anno.[CreatedBy], anno.[CreatedDate]\r\n"
                         + $"                           FROM [dbo].[MapAnnotation] anno\r\n"
                         + $"                              INNER JOIN [RSUser].[TTK_MapAnnotation_FEA] feature ON anno.[ID] = feature.[ID]\r\n"
                         + $"                              INNER JOIN [dbo].[MapAnnotation_Tags] joinTo ON anno.[ID] = joinTo.[AnnoID]\r\n"
                         + $"                           WHERE joinTo.[TagID] = @TagID\r\n"
                         + $"                           ORDER BY [Title];";

         // The tag ID is bound to @TagID as a query parameter rather than written into the SQL
         // text.
         _FindFeatureControl.DoSearch(FindFeatureControl.QueryType.Inline, query, String.Empty,
            "@TagID", tag.ID);
      }

      #endregion
   }
}
