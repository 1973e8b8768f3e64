/*
 * Shows the inspection history of the currently selected bridge as a read-only property grid
 * inside a dockable panel. The form holds a BridgeDataManager and subscribes to its
 * BridgeSelectionChanged event through the DataManager setter. It calls PopulateDataGrid when the
 * form loads and again each time that event fires. PopulateDataGrid clears the grid and rebuilds
 * it from CurrentBridgeData: one root category per inspection, up to five, each with summary rows
 * and with optional Deck, Culvert, Superstructure, Substructure, Approach and Miscellaneous
 * subcategories. A row or section is left out when a rating ID marks it not applicable or when a
 * comment is empty. Dispose detaches from the data manager before the base form is disposed.
 */
using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Bridge.OM;
using VELVATEC.Roadsoft.Bridge.OM.DataLayer;
using VELVATEC.Roadsoft.Shared;
using System.Diagnostics;
using VisualHint.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using WeifenLuo.WinFormsUI.Docking;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;


namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Dockable panel whose only control is the property grid filling its client area; every row it
    /// adds to the grid is set read-only, so the panel only lays inspection data out for reading.
    /// </summary>
    public class BridgeInspectionListForm : RSLDCBaseDockableForm
    {
        /// <summary>
        /// Rating ID that means the item does not apply to this structure. Each rating row below is
        /// added only when its ID differs from this value, and several section headers depend on
        /// combinations of it; for example a CulvertRating ID of 10 hides the top-level
        /// CulvertRating row and rules out the Culvert Inspection section.
        /// </summary>
        private const int RatingNotApplicable = 10;

        /// <summary>
        /// Assigned only through the DataManager property, so the event subscription always follows
        /// whichever manager is stored here; PopulateDataGrid reads it directly and needs it to be
        /// non-null.
        /// </summary>
        private BridgeDataManager _BridgeDataManager;  //  Reference to the datamanager in the parent project's instance of Roadsoft.  
        /// <summary>
        /// Designer container; Dispose releases it only when it is non-null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created and docked to fill the form in InitializeComponent; every PopulateDataGrid call
        /// clears and refills it.
        /// </summary>
        private VisualHint.SmartPropertyGrid.PropertyGrid _PropertyGrid;

        //------------------------------
        // Constructors
        //------------------------------

        public BridgeInspectionListForm(BridgeDataManager dataManager)
        {
            // Must run first, because it creates _PropertyGrid, which the style call below and
            // every later populate call use.
            InitializeComponent();
            // Going through the property setter rather than the field also subscribes to the
            // manager's selection event, so later selection changes rebuild the grid.
            this.DataManager = dataManager;
            // Sets the grid's shared appearance once; rows added later are still locked one by one
            // as they are appended.
            _PropertyGrid.SetStyle(SmartPropertyGridExtensions.DALRINORPropertyGridStyle.ReadOnlyWithComments);
            // The first fill waits for the Load event instead of running in the constructor, so
            // the grid is built when the form is about to be shown rather than when it is created.
            this.Load += (o, e) =>
            {
                try
                {
                    this.PopulateDataGrid();
                }
                catch (Exception ex)
                {
                    // A failure is shown to the user with this form as owner instead of escaping
                    // the Load event; the grid is left in whatever state it had reached.
                    ex.DisplayException(this);
                }
            };
        }

        /// <summary>
        /// Private accessor that ties storing the manager to subscribing to its event; assigning
        /// null detaches the form from any manager.
        /// </summary>
        private BridgeDataManager DataManager
        {
            get
            {
                return _BridgeDataManager;
            }
            set
            {
                //  Guard against missinterpreting a property set check.
                if (_BridgeDataManager != value)
                {
                    // Unhook from the old manager first, so it stops calling back into this form,
                    // and stops referencing it through the event, once a different manager is
                    // stored.
                    if (_BridgeDataManager != null)
                    {
                        //  Remove the events to the prior datamanager
                        _BridgeDataManager.BridgeSelectionChanged -= _BridgeDataManager_BridgeSelectionChanged;
                    }
                    _BridgeDataManager = value;
                    // A null value leaves the form attached to nothing; Dispose relies on this
                    // path to detach.
                    if (_BridgeDataManager != null)
                    {
                        // Subscribing after the field is stored means any handler call finds the
                        // new manager in _BridgeDataManager.
                        _BridgeDataManager.BridgeSelectionChanged += _BridgeDataManager_BridgeSelectionChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole grid whenever the manager reports a new selection. The sender and
        /// arguments are ignored because the data is always re-read from CurrentBridgeData.
        /// </summary>
        void _BridgeDataManager_BridgeSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.PopulateDataGrid();
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user here rather than thrown back into the code that
                // raised the event.
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Clears the grid and rebuilds it from the current bridge. Each inspection in
        /// InspectionList becomes a root category that is collapsed after its rows are added; the
        /// first one is expanded at the end. Rows are bound to the inspection object by property
        /// name, and their label and description are looked up under that same name through
        /// Utilities. Only the first five inspections in list order are added.
        /// </summary>
        private void PopulateDataGrid()
        {
            // Clearing comes before the early returns, so a selection with no bridge or no
            // inspections also removes the previous bridge's rows.
            _PropertyGrid.Clear();
            var _currentBridge = _BridgeDataManager.CurrentBridgeData;
            // With no bridge selected, the grid shows a single message category and nothing else.
            if (_currentBridge == null)
            {
                _PropertyGrid.AppendRootCategory(0, "No Bridge Selected");
                return;
            }
            
            // A bridge whose LastInspection is null gets a message category instead of any
            // inspection rows.
            if (_currentBridge.LastInspection == null)
            {
                _PropertyGrid.AppendRootCategory(0, "No Inspections for this bridge");
                return;
            }

            // Batches all additions for the inspections; both early returns above exit before this
            // call, so they never reach the batch at all.
            _PropertyGrid.BeginUpdate();
            // Remembers the first root category so that one can be expanded after the loop.
            PropertyEnumerator firstProperty = null;
            // Counts the inspections added so far; the loop stops once it reaches five.
            int cnt = 0;
            // Walks InspectionList in its own order, and because of the five-item limit at the
            // bottom of the loop, that order decides which inspections are shown.
            foreach (var inspection in _currentBridge.InspectionList)
            {
                // The root category's caption is the inspection's summary text, and all rows for
                // this inspection hang under it.
                var mainInspection = _PropertyGrid.AppendRootCategory(0, inspection.InspectionSummary);
                cnt++;
                // Only the first root category is kept; later ones are not tracked.
                if (firstProperty == null) firstProperty = mainInspection;
                

                // This string is passed to AppendProperty as the name of a property on the
                // inspection object, and it is also the key for the display name and description.
                // Renaming that property therefore means changing this string too; the same holds
                // for every prop value below.
                string prop = "InspectionDate";
                PropertyEnumerator pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                    (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                    (string)Utilities.GetDescriptionAttribute(inspection, prop));
                // Although the grid is already styled read-only, each row is also locked
                // individually, and every row this method adds is locked in one way or the other.
                pe.SetPropertyReadOnly();
                    
                
                // Agency, structure condition and the performance measure are always added,
                // whatever their values.
                prop = "InspectorAgency";
                pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                    (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                    (string)Utilities.GetDescriptionAttribute(inspection, prop));
                pe.SetPropertyReadOnly();
                

                prop = "StructureCondition";
                pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                    (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                    (string)Utilities.GetDescriptionAttribute(inspection, prop));
                pe.SetPropertyReadOnly();
                

                prop = "CondBasedPerfMeasure";
                pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                    (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                    (string)Utilities.GetDescriptionAttribute(inspection, prop));
                pe.SetPropertyReadOnly();
               
                // The three top-level component ratings each appear only when applicable; for a
                // culvert whose superstructure and substructure ratings are both 10, only
                // CulvertRating is listed at this level.
                if (inspection.SuperstructureRating.ID != RatingNotApplicable)
                {
                    prop = "SuperstructureRating";
                    pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                        (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                        (string)Utilities.GetDescriptionAttribute(inspection, prop));
                    pe.SetPropertyReadOnly();
                    
                }
                if (inspection.SubstructureRating.ID != RatingNotApplicable)
                {
                    prop = "SubstructureRating";
                    pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                        (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                        (string)Utilities.GetDescriptionAttribute(inspection, prop));
                    pe.SetPropertyReadOnly();
                    
                }
                // CulvertRating can be listed twice: here at the top level and again under Culvert
                // Inspection below.
                if (inspection.CulvertRating.ID != RatingNotApplicable)
                {
                    prop = "CulvertRating";
                    pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                        (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                        (string)Utilities.GetDescriptionAttribute(inspection, prop));
                    pe.SetPropertyReadOnly();
                    
                }
                // Notes are always added, even when empty.
                prop = "Notes";
                pe = _PropertyGrid.AppendProperty(mainInspection, 0,
                    (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                    (string)Utilities.GetDescriptionAttribute(inspection, prop));
                pe.SetPropertyReadOnly();
                
                // Non-empty notes get a row six times the normal height so longer text is
                // readable; empty notes stay one row high.
                if(!inspection.Notes.IsNullOrEmpty())
                {
                    pe.Property.HeightMultiplier = 6;
                }

                // Deck Inspection is built only when a surface rating applies and the culvert
                // rating does not. For example SurfaceRating 7 with CulvertRating 10 builds the
                // section, while CulvertRating 6 leaves the whole section out.
                if (inspection.SurfaceRating.ID != RatingNotApplicable && inspection.CulvertRating.ID == RatingNotApplicable)
                {
                    // Subcategory under the inspection's root; the deck rating rows below attach
                    // to it.
                    PropertyEnumerator deckInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Deck Inspection");

                    // Added without a further check, since the section test already required the
                    // surface rating to apply.
                    prop = "SurfaceRating";
                    pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                        (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                        (string)Utilities.GetDescriptionAttribute(inspection, prop));
                    pe.SetPropertyReadOnly();
                    
                    // Comment rows are added only when the comment text is non-empty.
                    if (!inspection.SurfaceRatingComments.IsNullOrEmpty())
                    {
                        prop = "SurfaceRatingComments";
                        // Appended under the rating row pe rather than under the section, so the
                        // comment appears as a child of the rating it belongs to.
                        var surfRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        // Comment rows are three rows tall, and they are locked through their
                        // Value rather than through SetPropertyReadOnly.
                        surfRatingcomEnum.Property.HeightMultiplier = 3;
                        surfRatingcomEnum.Property.Value.ReadOnly = true;
                    }

                    // Each deck element below follows the same steps: a rating row when its ID is
                    // not 10, then a three-row comment child when its comment is non-empty.
                    if (inspection.DeckRating.ID != RatingNotApplicable)
                    {
                        prop = "DeckRating";
                        // pe is reassigned to the new rating row, so the comment that follows
                        // attaches to this rating and not to SurfaceRating.
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.DeckRatingComments.IsNullOrEmpty())
                        {
                            prop = "DeckRatingComments";
                            var deckRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            deckRatingcomEnum.Property.HeightMultiplier = 3;
                            deckRatingcomEnum.Property.Value.ReadOnly = true;
                        }
                    }

                    // Expansion joints, other joints, railings, sidewalk and curb, and deck bottom
                    // repeat these steps; each one reassigns pe before its comment so that the
                    // comment lands under the correct rating.
                    if (inspection.ExpansionJointsRating.ID != RatingNotApplicable)
                    {
                        prop = "ExpansionJointsRating";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.ExpansionJointsRatingComments.IsNullOrEmpty())
                        {
                            prop = "ExpansionJointsRatingComments";
                            var expRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            expRatingcomEnum.Property.HeightMultiplier = 3;
                            expRatingcomEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    
                    if (inspection.OtherJointsRating.ID != RatingNotApplicable)
                    {
                        prop = "OtherJointsRating";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.OtherJointsRatingComments.IsNullOrEmpty())
                        {
                            prop = "OtherJointsRatingComments";
                            var otherRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            otherRatingcomEnum.Property.HeightMultiplier = 3;
                            otherRatingcomEnum.Property.Value.ReadOnly = true;
                        }
                    }
                   
                    if (inspection.RailingsRating.ID != RatingNotApplicable)
                    {
                        prop = "RailingsRating";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.RailingsRatingComments.IsNullOrEmpty())
                        {
                            prop = "RailingsRatingComments";
                            var railingRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            railingRatingcomEnum.Property.HeightMultiplier = 3;
                            railingRatingcomEnum.Property.Value.ReadOnly = true;
                        }
                    }
                   
                    if (inspection.SidewalkCurbRating.ID != RatingNotApplicable)
                    {
                        prop = "SidewalkCurbRating";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                         
                        if (!inspection.SidewalkCurbRatingComments.IsNullOrEmpty())
                        {
                            prop = "SidewalkCurbRatingComments";
                            var sidewalkRatingcomEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            sidewalkRatingcomEnum.Property.HeightMultiplier = 3;
                            sidewalkRatingcomEnum.Property.Value.ReadOnly = true;
                        }
                    }

                    if (inspection.DeckBottomSurfaceRating.ID != RatingNotApplicable)
                    {
                        prop = "DeckBottomSurfaceRating";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        // The comment checked and shown for DeckBottomSurfaceRating is
                        // DeckBottomRatingComments.
                        if (!inspection.DeckBottomRatingComments.IsNullOrEmpty())
                        {
                            prop = "DeckBottomRatingComments";
                            var deckBottomRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            deckBottomRatingComEnum.Property.HeightMultiplier = 3;
                            deckBottomRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }

                    // Drainage has no rating; its comment goes straight under the section as a
                    // three-row entry, and only when it is non-empty.
                    if (!inspection.DrainageComments.IsNullOrEmpty())
                    {
                        prop = "DrainageComments";
                        pe = _PropertyGrid.AppendProperty(deckInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.Property.HeightMultiplier = 3;
                        pe.SetPropertyReadOnly();
                    }
                }

                // Culvert Inspection is built when the culvert rating applies and the deck rating
                // does not; for example CulvertRating 5 with DeckRating 10 builds the section.
                if (inspection.CulvertRating.ID != RatingNotApplicable && inspection.DeckRating.ID == RatingNotApplicable)
                {
                    // Subcategory under the inspection root that holds the culvert, channel and
                    // scour rows.
                    PropertyEnumerator culvertInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Culvert Inspection");

                    // Added without a further check, since the section test already required the
                    // culvert rating to apply.
                    prop = "CulvertRating";
                    pe = _PropertyGrid.AppendProperty(culvertInspection, 0,
                        (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                        (string)Utilities.GetDescriptionAttribute(inspection, prop));
                    pe.SetPropertyReadOnly();
                    

                    // Channel and scour use the same rating-then-comment pattern as the deck
                    // elements.
                    if (inspection.ChannelRating.ID != RatingNotApplicable)
                    {
                        prop = "ChannelRating";
                        pe = _PropertyGrid.AppendProperty(culvertInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.ChannelRatingComments.IsNullOrEmpty())
                        {
                            prop = "ChannelRatingComments";
                            var channelRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            channelRatingComEnum.Property.HeightMultiplier = 3;
                            channelRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }

                    if (inspection.ScourRating.ID != RatingNotApplicable)
                    {
                        prop = "ScourRating";
                        pe = _PropertyGrid.AppendProperty(culvertInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                         
                        if (!inspection.ScourRatingComments.IsNullOrEmpty())
                        {
                            prop = "ScourRatingComments";
                            var scourRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            scourRatingComEnum.Property.HeightMultiplier = 3;
                            scourRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                }

                // Superstructure Inspection appears only when all four ratings apply. If any one
                // of them is 10, the whole section is left out, including the rows of the others;
                // for example PaintRating 10 with the other three at 6 hides all four.
                if (inspection.StringerRating.ID != RatingNotApplicable &&
                    inspection.PaintRating.ID != RatingNotApplicable &&
                    inspection.SectionLossRating.ID != RatingNotApplicable &&
                    inspection.BearingsRating.ID != RatingNotApplicable)
                {
                    // The header is created only after the combined test passes, so an empty
                    // Superstructure header never appears.
                    PropertyEnumerator superstructureInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Superstructure Inspection");
                    // Inside the section each rating is still checked before it is added, and each
                    // non-empty comment becomes a child of its rating row.
                    if (inspection.StringerRating.ID != RatingNotApplicable)
                    {
                        prop = "StringerRating";
                        pe = _PropertyGrid.AppendProperty(superstructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();

                        if (!inspection.StringerRatingComments.IsNullOrEmpty())
                        {
                            prop = "StringerRatingComments";
                            var stringerRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            stringerRatingComEnum.Property.HeightMultiplier = 3;
                            stringerRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.PaintRating.ID != RatingNotApplicable)
                    {
                        prop = "PaintRating";
                        pe = _PropertyGrid.AppendProperty(superstructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.PaintRatingComments.IsNullOrEmpty())
                        {
                            prop = "PaintRatingComments";
                            var paintRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            paintRatingComEnum.Property.HeightMultiplier = 3;
                            paintRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.SectionLossRating.ID != RatingNotApplicable)
                    {
                        prop = "SectionLossRating";
                        pe = _PropertyGrid.AppendProperty(superstructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.SectionLossRatingComments.IsNullOrEmpty())
                        {
                            prop = "SectionLossRatingComments";
                            var sectionLossRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            sectionLossRatingComEnum.Property.HeightMultiplier = 3;
                            sectionLossRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.BearingsRating.ID != RatingNotApplicable)
                    {
                        prop = "BearingsRating";
                        pe = _PropertyGrid.AppendProperty(superstructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.BearingsRatingComments.IsNullOrEmpty())
                        {
                            prop = "BearingsRatingComments";
                            var bearingsRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            bearingsRatingComEnum.Property.HeightMultiplier = 3;
                            bearingsRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                }

                // Substructure Inspection likewise requires every rating listed to apply; a single
                // rating of 10 removes the section and all five of its rows.
                if (inspection.AbutmentsRating.ID != RatingNotApplicable &&
                    inspection.PiersRating.ID != RatingNotApplicable &&
                    inspection.SlopeProtectionRating.ID != RatingNotApplicable &&
                    inspection.SlopeProtectionRating.ID != RatingNotApplicable &&
                    inspection.ChannelRating.ID != RatingNotApplicable &&
                    inspection.ScourRating.ID != RatingNotApplicable)
                {
                    // Subcategory that holds the abutment, pier, slope protection, channel and
                    // scour rows.
                    PropertyEnumerator substructureInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Substructure Inspection");
                    if (inspection.AbutmentsRating.ID != RatingNotApplicable)
                    {
                        prop = "AbutmentsRating";
                        pe = _PropertyGrid.AppendProperty(substructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.AbutmentsRatingComments.IsNullOrEmpty())
                        {
                            prop = "AbutmentsRatingComments";
                            var abutmentsRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            abutmentsRatingComEnum.Property.HeightMultiplier = 3;
                            abutmentsRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.PiersRating.ID != RatingNotApplicable)
                    {
                        prop = "PiersRating";
                        pe = _PropertyGrid.AppendProperty(substructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                         
                        if (!inspection.PiersRatingComments.IsNullOrEmpty())
                        {
                            prop = "PiersRatingComments";
                            var piersRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            piersRatingComEnum.Property.HeightMultiplier = 3;
                            piersRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.SlopeProtectionRating.ID != RatingNotApplicable)
                    {
                        prop = "SlopeProtectionRating";
                        pe = _PropertyGrid.AppendProperty(substructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.SlopeProtectionRatingComments.IsNullOrEmpty())
                        {
                            prop = "SlopeProtectionRatingComments";
                            var slopeProtectionRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            slopeProtectionRatingComEnum.Property.HeightMultiplier = 3;
                            slopeProtectionRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    // Channel and scour rows here can repeat those under Culvert Inspection when
                    // both sections are built for the same inspection.
                    if (inspection.ChannelRating.ID != RatingNotApplicable)
                    {
                        prop = "ChannelRating";
                        pe = _PropertyGrid.AppendProperty(substructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.ChannelRatingComments.IsNullOrEmpty())
                        {
                            prop = "ChannelRatingComments";
                            var channelRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            channelRatingComEnum.Property.HeightMultiplier = 3;
                            channelRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.ScourRating.ID != RatingNotApplicable)
                    {
                        prop = "ScourRating";
                        pe = _PropertyGrid.AppendProperty(substructureInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.ScourRatingComments.IsNullOrEmpty())
                        {
                            prop = "ScourRatingComments";
                            var substructScourRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            substructScourRatingComEnum.Property.HeightMultiplier = 3;
                            substructScourRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                }

                // Approach Inspection needs both approach ratings to apply and all three free-text
                // fields to be non-empty; an empty UtilitiesComments on its own hides the section,
                // including both rating rows.
                if (inspection.ApproachPavementRating.ID != RatingNotApplicable &&
                    inspection.ApproachShldrSWRating.ID != RatingNotApplicable &&
                    !inspection.ApproachSlopesComments.IsNullOrEmpty() &&
                    !inspection.UtilitiesComments.IsNullOrEmpty() &&
                     !inspection.DrainageCulvertsComments.IsNullOrEmpty())
                {
                    // Header for the approach rows; it is created only after the combined test
                    // passes.
                    PropertyEnumerator approachInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Approach Inspection");
                    if (inspection.ApproachPavementRating.ID != RatingNotApplicable)
                    {
                        prop = "ApproachPavementRating";
                        pe = _PropertyGrid.AppendProperty(approachInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                        if (!inspection.ApproachPavementRatingComments.IsNullOrEmpty())
                        {
                            prop = "ApproachPavementRatingComments";
                            var approachPavementRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            approachPavementRatingComEnum.Property.HeightMultiplier = 3;
                            approachPavementRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    if (inspection.ApproachShldrSWRating.ID != RatingNotApplicable)
                    {
                        prop = "ApproachShldrSWRating";
                        pe = _PropertyGrid.AppendProperty(approachInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                       
                        if (!inspection.ApproachShldrSWRatingComments.IsNullOrEmpty())
                        {
                            prop = "ApproachShldrSWRatingComments";
                            var approachShldrSwRatingComEnum = _PropertyGrid.AppendProperty(pe, 0,
                                (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                                (string)Utilities.GetDescriptionAttribute(inspection, prop));
                            approachShldrSwRatingComEnum.Property.HeightMultiplier = 3;
                            approachShldrSwRatingComEnum.Property.Value.ReadOnly = true;
                        }
                    }
                    // The approach free-text fields have no rating; each one goes directly under
                    // the section as a three-row entry.
                    if (!inspection.ApproachSlopesComments.IsNullOrEmpty())
                    {
                        prop = "ApproachSlopesComments";
                        pe = _PropertyGrid.AppendProperty(approachInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.Property.HeightMultiplier = 3;
                        pe.SetPropertyReadOnly();
                    }
                    if (!inspection.UtilitiesComments.IsNullOrEmpty())
                    {
                        prop = "UtilitiesComments";
                        pe = _PropertyGrid.AppendProperty(approachInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.Property.HeightMultiplier = 3;
                        pe.SetPropertyReadOnly();
                    }
                    if (!inspection.DrainageCulvertsComments.IsNullOrEmpty())
                    {
                        prop = "DrainageCulvertsComments";
                        pe = _PropertyGrid.AppendProperty(approachInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.Property.HeightMultiplier = 3;
                        pe.SetPropertyReadOnly();
                    }
                }

                // The Miscellaneous section needs all six ratings to apply; if one is 10, none of
                // the six rows appear.
                if (inspection.GuardrailRailingsRating.ID != RatingNotApplicable &&
                    inspection.GuardrailTransitionsRating.ID != RatingNotApplicable &&
                    inspection.GuardrailApproachRating.ID != RatingNotApplicable &&
                    inspection.GuardrailEndRating.ID != RatingNotApplicable &&
                    inspection.ApproachAlignmentRating.ID != RatingNotApplicable &&
                    inspection.WaterAdequacyRating.ID != RatingNotApplicable)
                {

                    // Rows in this section are plain ratings with no comment children.
                    PropertyEnumerator miscInspection = _PropertyGrid.AppendSubCategory(mainInspection, 0, "Miscellanous Inspection");
                    
                    if (inspection.GuardrailRailingsRating.ID != RatingNotApplicable)
                    {
                        prop = "GuardrailRailingsRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                       
                    }
                    if (inspection.GuardrailTransitionsRating.ID != RatingNotApplicable)
                    {
                        prop = "GuardrailTransitionsRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                       
                    }
                    if (inspection.GuardrailApproachRating.ID != RatingNotApplicable)
                    {
                        prop = "GuardrailApproachRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                       
                    }
                    if (inspection.GuardrailEndRating.ID != RatingNotApplicable)
                    {
                        prop = "GuardrailEndRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                    }
                    // WaterAdequacyRating is added before ApproachAlignmentRating, so the display
                    // order differs from the order in which the condition above tests them.
                    if (inspection.WaterAdequacyRating.ID != RatingNotApplicable)
                    {
                        prop = "WaterAdequacyRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                        
                    }
                    if (inspection.ApproachAlignmentRating.ID != RatingNotApplicable)
                    {
                        prop = "ApproachAlignmentRating";
                        pe = _PropertyGrid.AppendProperty(miscInspection, 0,
                            (string)Utilities.GetDisplayAttribute(inspection, prop), inspection, prop,
                            (string)Utilities.GetDescriptionAttribute(inspection, prop));
                        pe.SetPropertyReadOnly();
                       
                    }
                }

                // Each inspection's root is collapsed once its rows are complete; only the first
                // one is reopened after the loop.
                _PropertyGrid.ExpandProperty(mainInspection, false);

                // Stops after the fifth inspection, so at most five are shown; with eight in
                // InspectionList, the first five in list order appear and the last three do not.
                if (cnt == 5) break;
                
                
            }
            
            // The label column is adjusted once, after all rows exist, so its width takes every
            // added label into account.
            _PropertyGrid.AdjustLabelColumn();
            // Expands only the first inspection that was added, leaving the rest collapsed.
            _PropertyGrid.ExpandProperty(firstProperty, true);

            // Ends the batch begun before the loop so the grid redraws with the new content.
            _PropertyGrid.EndUpdate();
        }

        //------------------------------
        // Methods
        //------------------------------

        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only when disposing is true.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // Setting DataManager to null runs the setter, which removes this form's handler
                // from the manager's BridgeSelectionChanged event.
                try
                {
                    //  Remove our reference to the bridge manager event handlers
                    if (_BridgeDataManager != null) this.DataManager = null;
                }
                catch (Exception ex)
                {
                    // A failure while unhooking is written to trace output, with the form's type
                    // name as category, and then ignored, so base.Dispose below still runs.
                    Trace.WriteLine(
                        "Swallowed exception (" + ex.GetType().Name + ") Unhooking _BridgeDataManager events: " +
                        ex.ToString(), this.GetType().Name);
                }
             }
            
            //  Now bubble it up to the parent class
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._PropertyGrid = new VisualHint.SmartPropertyGrid.PropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // _PropertyGrid
            // 
            this._PropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._PropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this._PropertyGrid.Location = new System.Drawing.Point(0, 0);
            this._PropertyGrid.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this._PropertyGrid.Name = "_PropertyGrid";
            this._PropertyGrid.Size = new System.Drawing.Size(371, 344);
            this._PropertyGrid.TabIndex = 0;
            this._PropertyGrid.Text = "propertyGrid1";
            // 
            // BridgeInspectionListForm
            // 
            this.AutoHidePortion = 0.33D;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(371, 344);
            this.CloseButton = false;
            this.CloseButtonVisible = false;
            this.Controls.Add(this._PropertyGrid);
            this.Icon = global::VELVATEC.Roadsoft.Bridge.Properties.Resources.inspection;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "BridgeInspectionListForm";
            this.Text = "Inspections";
            ((System.ComponentModel.ISupportInitialize)(this._PropertyGrid)).EndInit();
            this.ResumeLayout(false);

        }
#endregion

    }
    
}
