using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms.BindingLists;
using DALRINOR.Roadsoft.Shared.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Forms;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Tatuk;
using System.Windows.Forms;
using DALRINOR.Common.Enumerables;
using System.Drawing;
using System.Drawing.Drawing2D;
using static System.Math;
using System.Data;
using Dalrinor.Roadsoft.Domain.DAL.SQL.Strategy.Planner;
using DALRINOR.Roadsoft.Shared.Domain.DAL;
using VELVATEC.Roadsoft.Road;


namespace VELVATEC.Roadsoft.Road
{
    public class PlannerDataManager
    {
        #region private variables

        private StrategyModuleSettings _UserSettings;

        private ViewManager _ViewManager;

        /// <summary>
        /// Gets/Sets the current Planner.
        /// </summary>
        private Planner _Planner;

        /// <summary>
        /// Gets/Sets the current plan.
        /// </summary>
        private Plan _CurrentPlan;

        /// <summary>
        /// Gets/Sets the current candidates.
        /// </summary>
        private List<Planner.Segment> _CurrentCandidates;

        /// <summary>
        /// Contains the currently selected project.
        /// </summary>
        private Planner.Project _CurrentProject;

        /// <summary>
        /// Contains the projects of the current plan.
        /// </summary>
        private List<Planner.Project> _CurrentProjects;

        /// <summary>
        /// Gets/Sets the street ids to flash.
        /// </summary>
        private List<int> _FlashUIDs;

        private int _CurrentSubtypeID;

        private Dictionary<ConditionImageKey, Image> _RatingMaps;

        private Dictionary<ProjectImageKey, Image> _ProjectMaps;

        private DataSet _ReportDataSet;

        private List<int> _ZoomExtentUIDS;
        #endregion

        private RoadModuleManager _RoadModuleManager;

        // Project colors
        private static string[] ColorValues = new string[] 
        {   "#000000" //Black
      , "#FFFF00" //Yellow
        ,"#4FC601" // Green   
        ,"#66186E" // Dark Purple   
        ,"#D55E00" // Orange   
        ,"#FF34FF" // Magenta 
        ,"#6B7900" // Olive Green   
        ,"#FF2F80" // Pink   
        ,"#D782A0" // Pink-Pastel Dark   
        ,"#3E706D" // Steel Blue-Dark   
        ,"#EEC194" // Pink-Pastel Light   
        ,"#809693" // Steel Blue   
        ,"#1B4400" // Green-Deep Dark   
        ,"#4A3B53" // Purple-Dark   
        ,"#61615A" // Grey-Pastel Dark   
        ,"#FFAA92" // Orange-Pastel Light   
        ,"#FF90C9" // Pink-Pastel   
        ,"#B903AA" // Magenta Dark   
        ,"#D16100" // Orange-Dark   
        ,"#7B4F4B" // Brown   
        ,"#A1C299" // Green-Pastel   
        ,"#372101" // Brown-Dark   
        ,"#FFB500" // Orange-Light   
        ,"#C0B9B2" // Beige   
        ,"#C2FF99" // Green-Pastel-2   
        ,"#001E09" // Green-Deep Dark-2   
        ,"#6F0062" // Purple   
        ,"#EEC3FF" // Pink-Pastel-2   
        ,"#456D75" // Teal Blue   
        ,"#B77B68" // Brown-2   
        , "#7A87A1" // Blue grey   
        ,"#788D66" // Green grey
        };

        /// <summary>
        /// Contains the colors for PASER surface ratings
        /// </summary>
        public static Color[] PaserColors = new Color[] { Color.Transparent ,
                                                        Color.FromArgb(40, 46, 91)


                                                        , Color.FromArgb(48, 56, 199)


                                                       , Color.FromArgb(0, 102, 204), Color.FromArgb(47, 93, 155) ,    Color.FromArgb(99, 117, 230),
                                                         Color.FromArgb(120, 173,245),  Color.FromArgb(102, 204, 255)  ,   Color.FromArgb(153, 255, 255),
            Color.FromArgb(7, 212, 161),
            Color.FromArgb(37, 130, 130)
        };

        /// <summary>
        /// Contains the colors for candidate segments based on PASER.
        /// </summary>
        public static Color[] CandidateColors = new Color[] { Color.FromArgb(108, 21, 17), Color.FromArgb(171, 5, 5), Color.FromArgb(233, 34, 23),
                                                       Color.FromArgb(214, 103, 42), Color.FromArgb(238, 160, 144) };

        internal PlannerDataManager(RoadModuleManager roadModuleManager, StrategyModuleSettings userSettings)
        {
            _ViewManager = roadModuleManager.ViewManager;
            _RoadModuleManager = roadModuleManager;
            _UserSettings = userSettings;
        }

        /// <summary>
        /// An event that is raised when a project is created.
        /// </summary>
        public event EventHandler PlanProjectCreated;

        /// <summary>
        /// Raises the ProjectCreated event.
        /// </summary>
        private void OnPlanProjectCreated()
        {
            if (PlanProjectCreated != null) PlanProjectCreated(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the MainForm should flash the map.
        /// </summary>
        public event EventHandler FlashShapes;

        /// <summary>
        /// Raises the FlashShapes event.
        /// </summary>
        public void OnFlashShapes()
        {
            if (FlashShapes != null) FlashShapes(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the selection changes.
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Raises the SelectionChanged event.
        /// </summary>
        public void OnSelectionChanged()
        {
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the candidates change.
        /// </summary>
        public event EventHandler CandidatesChanged;

        /// <summary>
        /// Raises the CandidatesChanged event.
        /// </summary>
        private void OnCandidatesChanged()
        {
            if (CandidatesChanged != null) CandidatesChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the current color changes.
        /// </summary>
        public event EventHandler CurrentColorChanged;

        /// <summary>
        /// Raises the CurrentColorChanged event.
        /// </summary>
        private void OnCurrentColorChanged()
        {
            if (CurrentColorChanged != null) CurrentColorChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the current project changes.
        /// </summary>
        public event EventHandler CurrentProjectChanged;

        /// <summary>
        /// Raises the CurrentProjectChanged event.
        /// </summary>
        private void OnCurrentProjectChanged()
        {
            if (CurrentProjectChanged != null) CurrentProjectChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when a project is deleted.
        /// </summary>
        public event EventHandler PlanProjectDeleted;

        /// <summary>
        /// Raises the PlanProjectDeleted event.
        /// </summary>
        private void OnPlanProjectDeleted()
        {
            if (PlanProjectDeleted != null) PlanProjectDeleted(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the current plan changes.
        /// </summary>
        public event EventHandler CurrentPlanChanged;

        /// <summary>
        /// Raises the CurrentPlanChanged event.
        /// </summary>
        private void OnCurrentPlanChanged()
        {
            if (CurrentPlanChanged != null) CurrentPlanChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the current subtype changes.
        /// </summary>
        public event EventHandler CurrentSubtypeChanged;

        /// <summary>
        /// Raises the CurrentSubtypeChanged event.
        /// </summary>
        private void OnCurrentSubtypeChanged()
        {
            if (CurrentSubtypeChanged != null) CurrentSubtypeChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the RebuildPlansRequest event.
        /// </summary>
        private void OnRebuildPlansRequest()
        {
            if (RebuildPlansRequest != null) RebuildPlansRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when a project is added
        /// and the plans for a planner are to be rebuilt.
        /// </summary>
        public event EventHandler RebuildPlansRequest;

        /// <summary>
        /// An event that is raised when the plans are to be printed.
        /// </summary>
        public event EventHandler PrintProjectRequest;

        /// <summary>
        /// Raises the PrintProjectRequest event.
        /// </summary>
        public void OnPrintProjectRequest()
        {
            if (PrintProjectRequest != null) PrintProjectRequest(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the plans are to be printed.
        /// </summary>
        public event EventHandler PrintPlanRequest;

        /// <summary>
        /// Raises the PrintPlanRequest event.
        /// </summary>
        public void OnPrintPlanRequest()
        {
            if (PrintPlanRequest != null) PrintPlanRequest(this, EventArgs.Empty);
        }


        public event EventHandler SaveNeeded;

        /// <summary>
        /// Raises the SaveNeeded event.
        /// </summary>
        public void OnSaveNeeded()
        {
            if (SaveNeeded != null) SaveNeeded(this, EventArgs.Empty);
        }

        /// <summary>
        /// An event that is raised when the planner is to be saved.
        /// </summary>
        public event EventHandler SaveCalled;

        /// <summary>
        /// Raises the SaveCalled event.
        /// </summary>
        public void OnSaveCalled()
        {
            if (SaveCalled != null) SaveCalled(this, EventArgs.Empty);
        }



        /// <summary>
        /// An event that is raised when the map should zoom.
        /// </summary>
        public event EventHandler ZoomRequest;

        /// <summary>
        /// Raises the ZoomRequest event.
        /// </summary>
        private void OnZoomRequest()
        {
            if (ZoomRequest != null) ZoomRequest(this, EventArgs.Empty);
        }

        #region public methods
        /// <summary>
        /// The bounds are shrunk by one pixel so the outline stays inside a one-pixel border.
        /// Radius is passed as the size of each corner arc's bounding square, so the visible corner
        /// radius is half of it.
        /// </summary>
        public static Region GetRoundedRectagle(Rectangle bounds, int radius = 10)
        {

            // get the rectangle area inside the border-width
            bounds.Inflate(-1, -1);

            // create a path containing the rounded rectangle outline
            var path = new GraphicsPath();

            path.AddArc(bounds.X, bounds.Y, radius, radius, 180f, 90f);
            path.AddArc(
                bounds.X + bounds.Width - radius,
                bounds.Y,
                radius, radius, 270f, 90f);
            path.AddArc(
                bounds.X + bounds.Width - radius,
                bounds.Y + bounds.Height - radius,
                radius, radius, 0f, 90f);
            path.AddArc(
                bounds.X,
                bounds.Y + bounds.Height - radius,
                radius, radius, 90f, 90f);
            path.CloseAllFigures();
            return new Region(path);

        }
        /// <summary>
        /// Gets the perceived brightness of a color.
        /// </summary>
        /// <param name="c"></param>
        public static int PerceivedBrightness(Color c)
        {
            // The weights give green the most effect and blue the least. For example, pure white
            // gives 255 and pure blue gives about 86.
            return (int)Sqrt(c.R * c.R * .299 + c.G * c.G * .587 + c.B * c.B * .114);
        }

        /// <summary>
        /// Gets the cost per lane mile of the plan matching a project's year, subtype and treatment.
        /// </summary>
        /// <param name="planner"></param>
        /// <param name="project"></param>
        /// <returns></returns>
        public static decimal CostperLaneMile(Planner planner, Planner.Project project)
        {
            try
            {
                // Plan.Year is 1-based relative to the strategy's base year, so plan year 1 is the
                // base year itself; with base year 2024, a 2026 project matches the plan with Year
                // 3. First throws when no plan matches, which is shown to the user and the method
                // then returns zero.
                return planner.Strategy.Plans.Where(pl => (pl.Year - 1 + planner.Strategy.BaseYear == project.Year && pl.SubTypeID == project.SubTypeID && pl.TreatmentID == project.TreatmentID)).First().CostPerLaneMile;
            }
            catch (Exception ex)
            {

                CommonUtils.DisplayException(ex);
            }

            // Zero is only reached after an exception was displayed, so callers cannot tell a
            // missing plan from a plan that costs nothing.
            return 0.0m;
        }

        /// <summary>
        /// Adds a new project in the road module for the current Planner project. This will overwrite any existing linked projects.
        /// </summary>
        public bool AddProjectLink()
        {
            bool results = false;
            try
            {

                // A road project can only be linked to a planner project that already has a
                // database ID, so an unsaved or modified planner must be saved first. OnSaveCalled
                // relies on a subscriber doing the save.
                if (_CurrentProject.ProjectID <= 0 || _Planner.Modified || _Planner.NewAndUnsaved)
                {
                    if (MessageBox.Show("Saving the planner is required before creating road projects. \r\n\r\nTo continue, click 'OK' to save.", "Planner Unsaved", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                        OnSaveCalled(); //There should be no way for this to happen unless the Planner is already in the database.
                }

                //If something happened and the user did not save, stop this.
                if (_Planner.Modified || _Planner.NewAndUnsaved)
                    return results;

                // Is the road layer loaded?
                if (!_ViewManager.CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
                {
                    MessageBox.Show(_ViewManager.HostingForm, Resources.Message_RoadLayerMustBeLoaded, Resources.Title_CreateProjects, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return results;
                }

                // Set the active layer to roads layer
                if (_ViewManager.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
                    _ViewManager.CurrentView.ActiveLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];

                // The project's segments are selected on the road layer, because the road project
                // form builds the new project from the current map selection.
                var ids = _CurrentProject.Segments.Select(segment => segment.RoadOM.UID);
                (_ViewManager.CurrentView.ActiveLayer as MapLayer).SelectShapes(ids, true);

                // Are there any shapes selected?
                if (_ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
                {
                    MessageBox.Show(_ViewManager.HostingForm, Resources.Message_RoadsMustBeSelected, Resources.Title_CreateProjects, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return results;
                }

                // Planned work is dated July 1 of the project's calendar year; for a project in
                // 2027 both dates become 7/1/2027. DateTime.Parse uses the current culture, so
                // this string is read as month/day only under a US-style culture.
                var newProj = new OM.Project
                {
                    FinishDate = DateTime.Parse("7/1/" + _CurrentProject.Year),
                    StartDate = DateTime.Parse("7/1/" + _CurrentProject.Year),
                    SurfaceSubtype = OM.SurfaceSubtype.LoadFromID(_CurrentPlan.SubTypeID),
                    Treatment = OM.DAL.OMDAL.Treatment.LoadFromID(_CurrentPlan.TreatmentID),
                    Status = ProjectStatus.Proposed

                };


                // A project planned for a year whose July 1 has already passed is dated today, so
                // a proposed project never starts in the past.
                if (DateTime.Now.Date > newProj.FinishDate)
                {
                    newProj.FinishDate = DateTime.Now.Date;
                    newProj.StartDate = DateTime.Now.Date;
                }

                // The new project's rating is the rating that the treatment resets the road to,
                // converted through its integer value.
                newProj.Rating = (PavementPaserRatings)(int)newProj.Treatment.Reset;


                var newID = ProjectAddEditForm.AddProjectFromPlanner(_ViewManager, newProj);

                // -1 means the add form created no project; only on success is the link stored and
                // the planner saved, which also persists RoadProjectID.
                if (newID != -1)
                {
                    results = true;
                    _CurrentProject.RoadProjectID = newID;
                    _Planner.Save();
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, _ViewManager.HostingForm);
            }

            return results;
        }
        /// <summary>
        /// Build proxy plans based on currently selected segments (not in plans) and the selected treatments within the strategy
        /// </summary>
        /// <param name="strategy"></param>
        public void BuildProxyPlans(OM.Strategy.Strategy strategy, bool newStateMatrix = false)
        {
            // Builds plans with ID -1 that stand in for the strategy's real plans. It is used to
            // price and size treatments for every year of the strategy and for every year that
            // already holds a planner project.
            var manager = new StrategyDataManager(Planner.Strategy, UserSettings);

            // The state matrix is rebuilt only on request, from remaining service life ratings
            // recomputed at the base year. It must be ready before GetCandidates reads it below.
            if (newStateMatrix)
            {
                System.Data.DataTable baseYearBRATETORRatings;
                manager.RebuildBRATETORAtBaseYear(out baseYearBRATETORRatings);
                _Planner.InitializeStateMatrix(baseYearBRATETORRatings);
            }


            manager.BuildInitialDesignData();


            foreach (StrategyDataManager.InitialDesign initialDesign in manager.InitialDesignData)
            {
                // Years run from 1 to strategy.Years to match Plan.Year, and InflationMultiplier
                // is indexed the same way. A treatment costing 100 with a multiplier of 1.05 for
                // year 2 gets 105 per lane mile in that year.
                for (int y = 1; y <= strategy.Years; y++)
                {
                    decimal cost = (decimal)(initialDesign.Treatment.Cost * strategy.InflationMultiplier[y]);

                    var proxyPlan = new Plan(strategy)
                    {
                        ID = -1,
                        Year = y,
                        CostPerLaneMile = cost,
                        Optimized = false,
                        ProjectID = 0,
                        Projects = false,
                        StrategyID = strategy.StrategyID,
                        SubTypeID = initialDesign.SubTypeID,
                        TreatmentID = initialDesign.TreatmentID,
                        TreatmentType = (int)initialDesign.TreatmentType,
                        Applied = 0.0m
                    };

                    proxyPlan.LaneMiles = proxyPlan.Remaining = GetCandidates(plan: proxyPlan).Sum(candidate => candidate.LaneMiles);

                    strategy.Plans.Add(proxyPlan);
                }
            }

            // Each planner project marks the applied lane miles on its matching plan. A project
            // whose year, subtype and treatment have no plan gets a plan of its own, so projects
            // outside the initial design are still counted.
            foreach (var proj in Planner.Projects)
            {

                var existing = strategy.Plans.FirstOrDefault(plan => plan.Year == proj.Year - strategy.BaseYear + 1 && plan.SubTypeID == proj.SubTypeID && plan.Treatment.TreatmentID == proj.TreatmentID);
                if (existing != null)
                {
                    // When several projects share one plan, each one adds its miles to the applied
                    // miles, so the plan keeps the sum.
                    existing.Applied += proj.Segments.Sum(x => x.LaneMiles);
                }
                else
                {
                    int year = proj.Year - strategy.BaseYear + 1;

                    // Single throws unless exactly one treatment in the strategy has this
                    // treatment and subtype, so a project for a treatment that was removed from
                    // the strategy stops the build.
                    var t = strategy.Treatments.Where(trt => trt.TreatmentID == proj.TreatmentID && trt.SubTypeID == proj.SubTypeID).Single();

                    decimal cost = (decimal)(t.Cost * strategy.InflationMultiplier[year]);

                    var newPlan = new Plan(strategy)
                    {
                        ID = -1,
                        Year = year,
                        CostPerLaneMile = cost,
                        Optimized = false,
                        ProjectID = 0,
                        Projects = false,
                        StrategyID = strategy.StrategyID,
                        SubTypeID = t.SubTypeID,
                        TreatmentID = t.TreatmentID,
                        TreatmentType = t.TypeCode,
                        Applied = proj.Segments.Sum(x => x.LaneMiles)
                    };
                    newPlan.LaneMiles = newPlan.Remaining = GetCandidates(newPlan).Sum(candidate => candidate.LaneMiles);

                    strategy.Plans.Add(newPlan);
                }
            }
        }

        public void EditLinkedProject()
        {

            (_UserSettings.ModuleManager as RoadModuleManager).Project_Open(_CurrentProject.RoadProjectID);

        }

        public void RefreshCurrentProject()
        {
            // The state matrix is recomputed before the events fire, so listeners see conditions
            // that already include the change to this project.
            _Planner.UpdateStateMatrix();
            OnCurrentProjectChanged();
            OnSelectionChanged();
            OnCurrentColorChanged();
            OnSaveNeeded();
        }

        public void RebuildPlans()
        {
            OnRebuildPlansRequest();
        }


        /// <summary>
        /// Updates the information about a project linked to the current Planner Project.
        /// </summary>
        public void ResegmentLinkedProject()
        {
            // As in AddProjectLink, the project's segments are selected first because resegmenting
            // reads the map selection.
            var ids = _CurrentProject.Segments.Select(segment => segment.RoadOM.UID);
            (_ViewManager.CurrentView.ActiveLayer as MapLayer).SelectShapes(ids, true);

            (_UserSettings.ModuleManager as RoadModuleManager).Project_Resegment(_CurrentProject.RoadProjectID, true);
        }

        /// <summary>
        /// Deletes a project linked to fromt the current planner.
        /// </summary>
        public void DeleteProjectLink()
        {
            // This only clears the link. The road project stays, and the change is stored only
            // once the planner is saved.
            _CurrentProject.RoadProjectID = 0;
            OnSaveNeeded();
        }


        /// <summary>
        /// Deletes a project and resets the candidates list.
        /// </summary>
        /// <param name="proj"></param>
        public void DeleteProject(Planner.Project proj)
        {

            // The last project of the current plan is never deleted, so a plan always keeps at
            // least one project to edit.
            if (_CurrentProjects.Count == 1)
                return;

            _Planner.Projects.Remove(proj);
            _CurrentProjects.Remove(proj);
            // The project is removed from the planner's list, from the current plan's list and
            // from the database, and the state matrix is then updated so ratings no longer include
            // its treatment.
            Planner.Delete_PlannerProject(proj);
            _Planner.UpdateStateMatrix();

            // The last remaining project of the current plan becomes the current one. After the
            // guard above one always exists, unless the project list was out of step with the
            // planner.
            CurrentProject = Planner.Projects.LastOrDefault(x => x.TreatmentID == _CurrentPlan.Treatment.TreatmentID && x.SubTypeID == _CurrentPlan.SubTypeID && x.Year == _CurrentPlan.Year + _Planner.Strategy.BaseYear - 1);

            OnPlanProjectDeleted();

            // The candidates are rebuilt so that segments freed by the deleted project appear
            // again.
            SetCandidates(_CurrentPlan);
            OnSelectionChanged();
        }
        /// <summary>
        /// The order matters here. The CurrentCandidates setter reads _CurrentProjects, so the
        /// project list has to be refreshed before the candidates are set.
        /// </summary>
        private void SetCandidates(Plan plan)
        {

            CurrentSubtypeID = plan.SubTypeID;

            _CurrentProjects = GetCurrentProjects(plan);

            CurrentCandidates = GetCandidates(plan);
        }
        /// <summary>
        /// Gets the candidates for a given plan.
        /// </summary>
        /// <param name="plan"></param>
        /// <returns></returns>
        public List<Planner.Segment> GetCandidates(Plan plan)
        {
            // Converts the relative plan year into a calendar year that indexes the state matrix
            // as it stands before treatment, for example base year 2024 with plan Year 2 gives
            // 2025.
            int planYear = _Planner.Strategy.BaseYear + plan.Year - 1;

            // The trigger range includes both ends, so a segment rated exactly MinTrig or MaxTrig
            // is a candidate.
            return Planner.StateMatrix_preTreatment[planYear].Where(seg => seg.SubTypeID == plan.SubTypeID && plan.Treatment.MinTrig <= seg.Rating && seg.Rating <= plan.Treatment.MaxTrig).ToList();

        }
        public List<Planner.Project> GetCurrentProjects(Plan plan)
        {
            // The projects are ordered by their stored sort order, with ties broken by ID, and
            // then renumbered from 1 with no gaps. This changes SortOrder on the shared project
            // objects, which may require a save.
            var list = Planner.Projects.Where(x => x.TreatmentID == plan.Treatment.TreatmentID && x.SubTypeID == plan.SubTypeID && x.Year == plan.Year + plan.Strategy.BaseYear - 1).OrderBy(x => x.SortOrder).ThenBy(x => x.ProjectID).ToList();

            int sortOrder = 0;
            foreach (var item in list)
            {
                sortOrder += 1;
                item.SortOrder = sortOrder;
            }
            return list;
        }

        /// <summary>
        /// Builds a list of Planner SurfaceSubtype objects with Use flags set to true that
        /// has plans associated.
        /// </summary>
        /// <returns></returns>
        public List<OM.Strategy.SurfaceSubtype> GetInUseSubtypes()
        {
            // A negative strategy ID means the strategy has no saved plans yet, so the subtypes
            // marked in use are returned instead of those joined to plans.
            if (Planner.StrategyID < 0)
            {
                return Planner.Strategy.SubTypes.Where(subtype => subtype.Use).ToList();
            }
            else
            {
                return Planner.Strategy.SubTypes.Join(Planner.Strategy.Plans, subtype => subtype.ID,
                    availableSubtypes => availableSubtypes.SubTypeID, (subtype, availableSubtypes) => subtype).Distinct().ToList();
            }
        }

        public void ChangeColor()
        {
            OnCurrentColorChanged();
            OnSaveNeeded();
        }

        public void CreateNewCurrentProject()
        {

            int sortOrder = 1;

            // A new project takes the next sort number after the highest one in the current plan,
            // or 1 when the plan has none.
            if (_CurrentProjects.Count > 0)
                sortOrder = _CurrentProjects.Max(x => x.SortOrder) + 1;



            var color = Color.Yellow;

            // The color palette is indexed by sort order. Index 0 is only reached by the default
            // project, and the wrap skips back to 1, so once the 31 palette entries after index 0
            // are used they repeat: with 32 colors, sort order 32 uses index 1.
            var colorIndex = sortOrder;
            while (colorIndex > ColorValues.Count() - 1)
            {
                colorIndex = colorIndex - ColorValues.Count() + 1;
            }

            color = ColorTranslator.FromHtml(ColorValues[colorIndex]);

            // A project ID of -1 marks a project that has not been saved. Its year is stored as a
            // calendar year, derived from the plan's relative year.
            var newProj = new Planner.Project(Planner.PlanID, -1, _CurrentPlan.Year + _Planner.Strategy.BaseYear - 1, _CurrentPlan.SubTypeID, _CurrentPlan.TreatmentID, 0, color.ToArgb(), sortOrder);
            newProj.InitializeSegments(_Planner.ProjectSegments, _Planner.StateMatrix);
            Planner.Projects.Add(newProj);
            _CurrentProjects.Add(newProj);
            CurrentProject = newProj;
            OnPlanProjectCreated();

        }

        public void AddCurrentCandidates(List<Planner.Segment> segments)
        {
            bool addedCandidate = false;
            foreach (var segment in segments)
            {
                // A segment is added to the candidates only once, matched by SegmentID. It is
                // added to the current project even if the project already has it.
                if (_CurrentCandidates.FirstOrDefault(x => x.SegmentID == segment.SegmentID) == null)
                {
                    _CurrentCandidates.Add(segment);
                    addedCandidate = true;
                }

                _CurrentProject.Segments.Add(segment);
            }
            if (addedCandidate)
                OnCandidatesChanged();

            RefreshCurrentProject();


        }

        #endregion

        internal StrategyModuleSettings UserSettings
        {
            [DebuggerStepThrough]
            get
            {
                return _UserSettings;
            }
            set
            {
                if (_UserSettings != value)
                {
                    _UserSettings = value;
                }
            }
        }
        #region public Attributes

        /// <summary>
        /// Contains the current subtype.
        /// </summary>
        public int CurrentSubtypeID
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentSubtypeID;
            }
            private set
            {
                if (_CurrentSubtypeID != value)
                {
                    _CurrentSubtypeID = value;
                    OnCurrentSubtypeChanged();
                }
            }
        }

        public Planner Planner
        {
            [DebuggerStepThrough]
            get
            {
                return _Planner;
            }
            set
            {
                if (_Planner != value)
                    _Planner = value;
            }
        }
        /// <summary>
        /// Gets/Sets the current candidate list, also raises an event.
        /// </summary>
        public List<Planner.Segment> CurrentCandidates
        {
            get
            {
                return _CurrentCandidates;
            }
            // The candidates always include segments already assigned to the plan's projects, even
            // when treating them has moved their rating out of the trigger range, so they stay
            // visible and can be edited.
            private set
            {
                _CurrentCandidates = value;

                if (_CurrentProjects != null && _CurrentProjects.Count > 0)
                {
                    foreach (var existingProj in _CurrentProjects)
                    {
                        if (existingProj.Segments != null && existingProj.Segments.Count > 0)
                        {
                            foreach (var row in existingProj.Segments)
                            {
                                if (_CurrentCandidates.FirstOrDefault(x => x.SegmentID == row.SegmentID) == null)
                                {
                                    // Here the state matrix is indexed by the project's calendar
                                    // year, the same key GetCandidates derives from the plan year.
                                    var segment = Planner.StateMatrix_preTreatment[existingProj.Year].Where(s => s.SegmentID == row.SegmentID).FirstOrDefault();

                                    if (segment != null)
                                        _CurrentCandidates.Add(segment);
                                }
                            }
                        }
                    }
                }

                OnCandidatesChanged();
            }
        }

        /// <summary>
        /// Gets or sets the current plan.
        /// </summary>
        public Plan CurrentPlan
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentPlan;
            }
            // When the plan changes, its last project becomes current. If it has none, a yellow
            // project with sort order 1 is created, so CurrentProject is never null after a plan
            // has been set.
            set
            {
                if (_CurrentPlan != value)
                {
                    _CurrentPlan = value;
                    // The backing field is assigned directly so that CurrentProjectChanged is not
                    // raised halfway through the switch. Listeners are told through
                    // CurrentPlanChanged instead.
                    _CurrentProject = null;
                    //Fill in project information

                    if (!Planner.Projects.IsEmpty())
                    {
                        _CurrentProject = Planner.Projects.LastOrDefault(x => x.TreatmentID == _CurrentPlan.Treatment.TreatmentID && x.SubTypeID == _CurrentPlan.SubTypeID && x.Year == _CurrentPlan.Year + _Planner.Strategy.BaseYear - 1);
                    }

                    if (_CurrentProject == null)
                    {
                        _CurrentProject = new Planner.Project(Planner.PlanID, -1, _CurrentPlan.Year + _Planner.Strategy.BaseYear - 1, _CurrentPlan.SubTypeID, _CurrentPlan.TreatmentID, 0, Color.Yellow.ToArgb(), 1);
                        _CurrentProject.InitializeSegments(_Planner.ProjectSegments, _Planner.StateMatrix);
                        Planner.Projects.Add(_CurrentProject);
                    }

                    // The candidates are set after the current project has been resolved, because
                    // listeners to the candidate events may read the current project.
                    SetCandidates(_CurrentPlan);

                    OnCurrentPlanChanged();
                }
            }
        }

        public List<Planner.Project> CurrentProjects
        {
            get
            {
                return _CurrentProjects;
            }
        }
        /// <summary>
        /// Gets or sets the current project.
        /// </summary>
        public Planner.Project CurrentProject
        {
            [DebuggerStepThrough]
            get
            {
                return _CurrentProject;
            }
            set
            {
                if (_CurrentProject != value)
                {
                    _CurrentProject = value;
                    OnCurrentProjectChanged();
                }
            }
        }
        /// <summary>
        /// Gets/Sets the street ids to flash.
        /// </summary>
        public List<int> FlashUIDs
        {
            get
            {
                return _FlashUIDs;
            }
            set
            {
                _FlashUIDs = value;
                OnFlashShapes();
            }
        }


        /// <summary>
        /// Controls Road Images that reflect both post map tool filtering and the Planner state matrix. This property is used to cache the maps.
        /// </summary>
        public Dictionary<ConditionImageKey, Image> RatingMaps
        {
            // The cache is created on first use, so the getter never returns null. Setting null
            // clears it, and the next read makes a new empty cache.
            get
            {
                if (_RatingMaps == null) _RatingMaps = new Dictionary<ConditionImageKey, Image>();
                return _RatingMaps;
            }
            set
            {
                if (_RatingMaps != value)
                {
                    _RatingMaps = value;
                }
            }
        }

        /// <summary>
        /// Controls Road Images that reflect the location of projects already built
        /// </summary>
        public Dictionary<ProjectImageKey, Image> ProjectMaps
        {
            get
            {
                if (_ProjectMaps == null) _ProjectMaps = new Dictionary<ProjectImageKey, Image>();
                return _ProjectMaps;
            }
            set
            {
                if (_ProjectMaps != value)
                {
                    _ProjectMaps = value;
                }
            }
        }


        public SortableBindingList<Planner> PlanList
        {
            get
            {
                // Every read queries the planner list again and builds a new binding list, so each
                // caller gets its own copy.
                return new SortableBindingList<Planner>(Planner.GetList());
            }
        }


        public List<int> ZoomExtentUIDs
        {
            get
            {
                return _ZoomExtentUIDS;
            }
            set
            {
                _ZoomExtentUIDS = value;
                OnZoomRequest();
            }
        }



        public DataSet ReportDataSet
        {
            get
            {
                if (_ReportDataSet == null) _ReportDataSet = new DataSet();
                return _ReportDataSet;
            }
            set
            {
                if (_ReportDataSet != value)
                {
                    _ReportDataSet = value;
                }
            }
        }


        /// <summary>
        /// Each read builds a new one-row table holding the current planner's values, for use as
        /// the report cover page.
        /// </summary>
        public DataTable ReportCoverPage
        {
            get
            {
                var table = new DataTable()
                {
                    Columns =
                {
                    { "PlanName", typeof (string) },
                    { "PlannerID", typeof (int) },
                    { "StrategyFilterName", typeof (string) },
                    { "LastModified", typeof (DateTime) },
                    { "Inflation", typeof (decimal) },
                    { "Years", typeof (int) },
                    { "FilterName", typeof (string) },
                    { "Memo", typeof (string) }
                }
                };

                var row = table.NewRow();
                row["PlanName"] = Planner.PlanName;
                row["PlannerID"] = Planner.PlanID;
                row["StrategyFilterName"] = Planner.Strategy.StrategyName;
                row["LastModified"] = Planner.LastModified;
                row["Inflation"] = Planner.Strategy.Inflation;
                row["Years"] = Planner.Years;
                row["FilterName"] = Planner.Strategy.FilterName;
                row["Memo"] = Planner.Memo;
                table.Rows.Add(row);

                return table;
            }
        }

        /// <summary>
        /// Gets the cover page for a strategy report.
        /// </summary>
        public DataTable PASERHistoryMapReportCoverPage
        {
            get
            {
                var table = new DataTable()
                {
                    Columns =
                {
                    { "PlanName", typeof (string) },
                    { "PlannerID", typeof (int) },
                    { "LastModified", typeof (DateTime) },
                    { "Years", typeof (int) },
                    { "FilterName", typeof (string) }
                }
                };

                var row = table.NewRow();
                row["PlanName"] = Planner.PlanName;
                row["PlannerID"] = Planner.PlanID;
                // Here LastModified holds the strategy's run date as a short date string, and
                // DataTable converts it to the column's DateTime type, so the current culture must
                // be able to parse it.
                row["LastModified"] = Planner.Strategy.DateRun.ToShortDateString();
                row["Years"] = Planner.Years;
                row["FilterName"] = Planner.Strategy.FilterName;
                table.Rows.Add(row);

                return table;
            }
        }

        public RoadModuleManager RoadModuleManager
        {
            get
            {
                return _RoadModuleManager;
            }
        }
        #endregion
    }
}
