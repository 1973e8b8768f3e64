using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The window that compares strategies side by side: a dock panel holding the five comparison charts
    /// (average rating, rating distribution, average BRATETOR, cost by year, maintenance performed), each
    /// with its strip of strategy buttons and grid. The strategies are read in full first, as the strategy
    /// report reads one: its lists, BRATETOR at its base year, and its filter summary and network state.
    /// </summary>
    public class StrategyCompareDockParent : RSLDCBaseForm
    {
        private readonly List<OM.Strategy.Strategy> _Strategies;
        private readonly StrategyDataManager _StrategyDataManager;
        private readonly DockPanel _DockPanel;

        public StrategyCompareDockParent(List<OM.Strategy.Strategy> strategies, StrategyDataManager dataManager)
        {
            _Strategies = strategies ?? new List<OM.Strategy.Strategy>();
            _StrategyDataManager = dataManager;

            Text = "Compare Strategies";
            Size = new Size(1000, 700);
            StartPosition = FormStartPosition.CenterParent;
            _DockPanel = new DockPanel
            {
                Dock = DockStyle.Fill,
                DocumentStyle = DocumentStyle.DockingWindow,
                DocumentTabStripLocation = DocumentTabStripLocation.Top,
                DockBackColor = SystemColors.Control
            };
            Controls.Add(_DockPanel);
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(_DockPanel);

            Load += (o, e) =>
            {
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    using (LongProcessRunnerForm f = new LongProcessRunnerForm(LoadStrategies, "Preparing Comparison..."))
                        f.ShowDialog(this);
                    ShowCharts();
                }
                catch (Exception ex)
                {
                    CommonUtils.DisplayException(ex, this);
                }
                finally
                {
                    Cursor.Current = Cursors.Default;
                }
            };
        }

        /// <summary>The strategies the window compares.</summary>
        public List<OM.Strategy.Strategy> Strategies
        {
            get { return _Strategies; }
        }

        /// <summary>Reads each strategy that is not read yet (one without a filter summary).</summary>
        private void LoadStrategies()
        {
            foreach (OM.Strategy.Strategy s in _Strategies)
            {
                if (s.FilterSummary != null)
                    continue;
                s.Load();
                StrategyDataManager.RebuildBRATETORAtBaseYear(s, false);
                s.FilterSummary_Build();
            }
        }

        private void ShowCharts()
        {
            new PASERCompareForm(_Strategies, _StrategyDataManager).Show(_DockPanel, DockState.Document);
            new RatingDCCompareForm(_Strategies, _StrategyDataManager).Show(_DockPanel, DockState.Document);
            new AvgBRATETORCompareForm(_Strategies, _StrategyDataManager).Show(_DockPanel, DockState.Document);
            new CbYCCompareForm(_Strategies, _StrategyDataManager).Show(_DockPanel, DockState.Document);
            new ToMPCompareForm(_Strategies, _StrategyDataManager).Show(_DockPanel, DockState.Document);
            if (_DockPanel.Contents.Count > 0)
                _DockPanel.Contents[0].DockHandler.Activate();
        }

        /// <summary>
        /// Asks which strategies to compare (from a strategy's design window, those comparable with the
        /// strategy being designed); the selection window opens the comparison when the user confirms.
        /// </summary>
        public static void OpenComparison(StrategyDataManager dataManager, bool fromDesign)
        {
            using (CompareStrategiesSelectionForm form = new CompareStrategiesSelectionForm(dataManager, fromDesign))
            {
                form.ShowDialog(dataManager.ViewManager?.HostingForm ?? Form.ActiveForm);
            }
        }
    }
}
