using System;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>
    /// The planner's segment pane (lost; written from the planner dock parent's uses): a grid of the segments of
    /// the planner's current project, shown again whenever the current project changes.
    /// </summary>
    public class PlannerSegmentGridForm : RSLDCBaseDockableForm
    {
        private readonly PlannerDataManager _DataManager;
        private readonly DataGridView _Grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false };

        public PlannerSegmentGridForm(PlannerDataManager dataManager)
        {
            _DataManager = dataManager;
            Text = "Planner Segment Grid";
            Controls.Add(_Grid);
            _DataManager.CurrentProjectChanged += (sender, e) => ShowSegments();
            ShowSegments();
        }

        private void ShowSegments()
        {
            var project = _DataManager.CurrentProject;
            _Grid.DataSource = project == null ? null : project.Segments.ToList();
        }
    }

    /// <summary>
    /// The planner's plan order pane (lost; written from the planner dock parent's uses): the strategy's plans in
    /// order, one plan control each, and the projects of the current plan, shown again whenever the current plan
    /// changes.
    /// </summary>
    public class PlannerPlanOrderForm : RSLDCBaseDockableForm
    {
        private readonly PlannerDataManager _DataManager;

        public FlowLayoutPanel PlanLayoutPanel { get; } = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, AutoScroll = true };
        public FlowLayoutPanel ProjectLayoutPanel { get; } = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };

        public PlannerPlanOrderForm(PlannerDataManager dataManager)
        {
            _DataManager = dataManager;
            Text = "Planner Plan Order";
            Controls.Add(ProjectLayoutPanel);
            Controls.Add(PlanLayoutPanel);

            if (_DataManager.Planner != null && _DataManager.Planner.Strategy != null)
            {
                foreach (Plan plan in _DataManager.Planner.Strategy.Plans)
                    PlanLayoutPanel.Controls.Add(new PlanYearSubtypeTreatment { DataManager = _DataManager, Plan = plan });
            }

            _DataManager.CurrentPlanChanged += (sender, e) => ShowProjects();
            ShowProjects();
        }

        private void ShowProjects()
        {
            ProjectLayoutPanel.Controls.Clear();
            if (_DataManager.CurrentPlan == null) return;
            foreach (Planner.Project project in _DataManager.GetCurrentProjects(_DataManager.CurrentPlan))
                ProjectLayoutPanel.Controls.Add(new PlannerProjectControl { DataManager = _DataManager, Project = project });
        }
    }
}
