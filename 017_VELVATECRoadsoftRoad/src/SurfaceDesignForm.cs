/*
 * Shows and edits the pavement design of the selected road segment in a property grid. The grid
 * has Surface, Base, Subbase, Subgrade and Design Numbers branches, bound directly to the
 * segment's SurfaceDesign object. PopulateData rebuilds the whole grid when the form is first
 * shown, when the current segment changes, when segment changes are undone and when the parent
 * form asks for a refresh. Choosing a base or subbase material or a subgrade soil system makes
 * PropertyChanged rebuild the dependent specification or group-class row in place. Each "Edit
 * Lookup Values..." link opens the lookup editor for its list, and rows that later code must find
 * again carry a PropertyIDs value.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VisualHint.SmartPropertyGrid;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.Forms;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Road.Properties;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Utils;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using PropertyChangedEventArgs = VisualHint.SmartPropertyGrid.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road
{
	public class SurfaceDesignForm : RSLDCBaseDockableForm
	{
		#region Member Variables

		/// <summary>
		/// Source of the current segment; the grid rows are bound to its
		/// CurrentSegment.SurfaceDesign, so edits in the grid go straight into that object.
		/// </summary>
		private RoadDataManager _RoadDataManager;
		/// <summary>
		/// Stored from the constructor and not read anywhere else in this form.
		/// </summary>
		private ViewManager _ViewManager;
		/// <summary>
		/// Parent dock form; its RefreshForms event triggers a full rebuild, and the handler is
		/// removed again in Dispose.
		/// </summary>
		private RoadModuleDockParentForm _Parent;

		/// <summary>
		/// Choice arrays copied from the selected base material, subbase material and soil system;
		/// they are refilled by PopulateData and by the matching Populate*List method each time the
		/// parent selection changes.
		/// </summary>
		private VELVATEC.Roadsoft.Road.OM.BaseSpecificationLookupValue[] _BaseSpecs;
		private VELVATEC.Roadsoft.Road.OM.SubBaseSpecificationLookupValue[] _SubBaseSpecs;
		private VELVATEC.Roadsoft.Road.OM.SubgradeGroupClassificationLookupValue[] _SubgradeGroups;
		#endregion

		/// <summary>
		/// Designer container; disposed in Dispose only when the designer has created it.
		/// </summary>
		IContainer components;
		/// <summary>
		/// The single control on the form, docked to fill it; every editable value is a row in this
		/// grid.
		/// </summary>
		private PropertyGrid _SmartPropertyGrid;

		public SurfaceDesignForm( RoadModuleDockParentForm parent, RoadDataManager roadDataManager, ViewManager viewManager )
		{
			// The grid must exist before SetStyle and the Enabled check below touch it.
			InitializeComponent();

			_SmartPropertyGrid.SetStyle( SmartPropertyGridExtensions.DALRINORPropertyGridStyle.EditableWithoutComments );

			_RoadDataManager = roadDataManager;

			_Parent = parent;
			// The form subscribes to three events so that it can rebuild on refresh, segment
			// change and undo; all three are removed in Dispose.
			_Parent.RefreshForms += new EventHandler( _Parent_RefreshForms );

			// Referencing the road data manager events
			_RoadDataManager.CurrentSegmentChanged += new RoadDataManager.CurrentSegmentChangedEventHandler( _RoadDataManager_SegmentSelectionChanged );
			_RoadDataManager.SegmentChangesUndone += new EventHandler( _RoadDataManager_SegmentChangesUndone );

			_ViewManager = viewManager;

			// Without ReadWrite permission for the Road module, the whole grid is disabled and the
			// design is view-only. Passing false suppresses the message box here.
			if( !GetWritePermissions( false ) )
			{
				_SmartPropertyGrid.Enabled = false;
			}
		}

		/// <summary>
		/// The first build happens on Shown rather than in the constructor, and any failure is
		/// shown to the user instead of propagating.
		/// </summary>
		private void Form_Shown( object sender, EventArgs e )
		{
			try
			{
				PopulateData();
			}
			catch( Exception exp )
			{
				CommonUtils.DisplayException( exp, this );
			}
		}

		/// <summary>
		/// An undo replaces segment values, so the grid is rebuilt to show them. Unlike the other
		/// handlers, exceptions are not caught here.
		/// </summary>
		private void _RoadDataManager_SegmentChangesUndone( object sender, EventArgs e )
		{
			PopulateData();
		}

		/// <summary>
		/// previousSegment is not needed, because PopulateData always reads the new CurrentSegment
		/// from the data manager.
		/// </summary>
		private void _RoadDataManager_SegmentSelectionChanged( Segment previousSegment )
		{
			try
			{
				PopulateData();
			}
			catch( Exception exp )
			{
				CommonUtils.DisplayException( exp, this );
			}
		}

		/// <summary>
		/// Grid property IDs for rows that are looked up later with FindProperty or recognised in
		/// the event handlers. All other rows are created with ID 0, so they cannot be told apart
		/// by ID. Several link rows reuse one ID, for example three surface-spec links in the AC
		/// layout, and clicking any of them opens the same editor.
		/// </summary>
		private enum PropertyIDs
		{
			BaseMaterial = -1,
			BaseSpec = -2,
			BaseThickness = -3,
			SubBaseMaterial = -4,
			SubBaseSpec = -5,
			SubBaseThickness = -6,
			SubgradeSoilSys = -7,
			SubgradeGroupClass = -8,
			SubgradeTreatment = -9,
			LookupEditSubgradeSoil = -10,
			LookupEditSubgradeGroup = -11,
			LookupEditSubbaseMaterial = -12,
			LookupEditSubbaseSpec = -13,
			LookupEditBaseMaterial = -14,
			LookupEditBaseSpec = -15,
			LookupEditSubgradeTreatment = -16,
			LookupEditSubbaseTreatment = -17,
			LookupEditBaseTreatment = -18,
			LookupEditSurfaceSpec = -19,
			LookupEditACType = -20,
		}

		#region Smart Property Grid Handling
		/// <summary>
		/// The switch dispatches on the clicked link's ID to the matching lookup editor, passing
		/// the user's Road permissions so the editor can apply them. For the plain lookups, only
		/// the ItemsUpdated flag is set afterwards. For the three dependent lists, the edited
		/// lookup is refreshed, the parent value is read back from the grid, and the dependent row
		/// is rebuilt.
		/// </summary>
		private void _SmartPropertyGrid_HyperLinkPropertyClicked( object sender, PropertyHyperLinkClickedEventArgs e )
		{
			try
			{
				ModulePermissions permissions = ( CoreUtils.GlobalUserInfo )[ RoadsoftModuleType.Road ];
				// The hyperlink event args are cast to PropertyEventArgs to reach the clicked
				// row's ID.
				int propertyID = ((PropertyEventArgs)e).PropertyEnum.Property.Id;
				switch( propertyID )
				{
				case ( int )PropertyIDs.LookupEditSurfaceSpec:	// Edit the Surface Spec values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SurfaceSpecificationLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditSubgradeTreatment:	// Edit the subgrade treatment values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubgradeTreatmentLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditSubbaseTreatment:	// Edit the subbase treatment values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubBaseTreatmentLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditBaseTreatment:	// Edit the base treatment values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.BaseTreatmentLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditACType:	// Edit the acType lookups
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.ACTypeLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;

				case ( int )PropertyIDs.LookupEditBaseMaterial:	// Edit the Base material values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.BaseMaterialLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditSubbaseMaterial:	// Edit the Sub-base material values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubBaseMaterialLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditSubgradeSoil:	// Edit the Sub-grade soil values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubgradeSoilSystemLookup, permissions );
					EnhancedLookupListBoxEditor.ItemsUpdated = true;
					break;
				case ( int )PropertyIDs.LookupEditSubgradeGroup:	// Edit the Sub-gradegroup values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubgradeGroupClassificationLookup, permissions );
					// changed EnhancedLookup values need to be refreshed
					( Lookups.SubgradeGroupClassificationLookup as Lookup<SubgradeGroupClassificationLookupValue> ).Refresh();
					// The soil system is read from the grid row with ID SubgradeSoilSys. Its own
					// group-class collection is refreshed so that PopulateSubgradeGroupClassList
					// copies the edited entries. If the row's value is not a
					// SubgradeSoilSystemLookupValue, currentSS is null, the next call throws, and
					// the catch below reports the error.
					SubgradeSoilSystemLookupValue currentSS = _SmartPropertyGrid.FindProperty( ( int )PropertyIDs.SubgradeSoilSys ).Property.Value.GetValue() as SubgradeSoilSystemLookupValue;
					// The collections with the soil system IDs need to be refreshed as well
					currentSS.RefreshSubgradeGroupClassificationLookup();
					// Rebuilding the row also resets the segment's SubgradeGroupClass to the entry
					// with ID 0, so a class chosen before editing the lookup is replaced.
					PopulateSubgradeGroupClassList( currentSS );
					break;

				case ( int )PropertyIDs.LookupEditBaseSpec:	// Edit the Base spec values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.BaseSpecificationLookup, permissions );
					( Lookups.BaseSpecificationLookup as Lookup<BaseSpecificationLookupValue> ).Refresh();
					// This follows the same pattern as the subgrade case: it reads the base
					// material from the BaseMaterial row, refreshes its specification collection,
					// and then rebuilds the Specification row. The rebuild also sets the segment's
					// BaseSpecification to ID 0.
					BaseMaterialLookupValue currentBMType = _SmartPropertyGrid.FindProperty( ( int )PropertyIDs.BaseMaterial ).Property.Value.GetValue() as BaseMaterialLookupValue;
					currentBMType.RefreshBaseSpecificationLookup();
					PopulateBaseSpecList( currentBMType );
					break;
				case ( int )PropertyIDs.LookupEditSubbaseSpec:	// Edit the Sub-base spec values
					EnhancedLookupTableEditForm.EditLookup( Lookups.Instance.ModuleType, Lookups.SubBaseSpecificationLookup, permissions );
					// changed EnhancedLookup values need to be refreshed
					( Lookups.SubBaseSpecificationLookup as Lookup<SubBaseSpecificationLookupValue> ).Refresh();
					// The subbase material comes from the SubBaseMaterial row. The rebuilt
					// Specification row resets SubBaseSpecification to the entry with ID 0.
					SubBaseMaterialLookupValue currentSBMType = _SmartPropertyGrid.FindProperty( ( int )PropertyIDs.SubBaseMaterial ).Property.Value.GetValue() as SubBaseMaterialLookupValue;
					currentSBMType.RefreshSubBaseSpecificationLookup();
					PopulateSubBaseSpecList( currentSBMType );
					break;
				}
			}
			catch( Exception exp )
			{
				CommonUtils.DisplayException( exp, this );
			}
		}

		/// <summary>
		/// Only the three parent selections react here: soil system, subbase material and base
		/// material. Every other row's edit is already written to SurfaceDesign by the binding and
		/// needs no extra work.
		/// </summary>
		private void _SmartPropertyGrid_PropertyChanged( object sender, PropertyChangedEventArgs e )
		{
			try
			{
				int propertyID = e.PropertyEnum.Property.Id;

				switch( propertyID )
				{
					case (int)PropertyIDs.SubgradeSoilSys:
					{
						// The value is read back from the changed row as the typed lookup value.
						// It is passed on so the dependent row can be rebuilt from that soil
						// system's group classes.
						SubgradeSoilSystemLookupValue soilSys = e.PropertyEnum.Property.Value.GetValue() as SubgradeSoilSystemLookupValue;
						PopulateSubgradeGroupClassList( soilSys );
					}
					break;
					case (int)PropertyIDs.SubBaseMaterial:
					{
						SubBaseMaterialLookupValue subbaseType = e.PropertyEnum.Property.Value.GetValue() as SubBaseMaterialLookupValue;
						PopulateSubBaseSpecList( subbaseType );
					}
					break;
					case (int)PropertyIDs.BaseMaterial:
					{
						BaseMaterialLookupValue baseType = e.PropertyEnum.Property.Value.GetValue() as BaseMaterialLookupValue;
						PopulateBaseSpecList( baseType );
					}
					break;
				}
			}
			catch( Exception exp )
			{
				CommonUtils.DisplayException( exp, this );
			}
		}

		/// <summary>
		/// Called whenever the base material changes or the base-spec lookup is edited;
		/// baseMaterial must not be null, or the first line throws. The row is deleted and
		/// reinserted rather than updated, so that its choice list and bound value are rebuilt
		/// together.
		/// </summary>
		private void PopulateBaseSpecList( BaseMaterialLookupValue baseMaterial )
		{
			_BaseSpecs = baseMaterial.BaseSpecificationLookup.ToArray();

			// The specification is reset to the lookup entry with ID 0 before the row is rebuilt,
			// so the new row does not keep a spec that was chosen under the previous material.
			_RoadDataManager.CurrentSegment.SurfaceDesign.BaseSpecification = Lookups.BaseSpecificationLookup.GetByID( 0 );

			// Now update the specification
			PropertyEnumerator baseThickness = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.BaseThickness );
			// FindProperty relies on the unique BaseSpec ID. If the row is missing, Property is
			// null and the delete is skipped, so the insert below still runs.
			PropertyEnumerator baseSpec = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.BaseSpec );
			if( baseSpec.Property != null )
			{
				_SmartPropertyGrid.DeleteProperty( baseSpec );
			}
			// The new row is placed using the Thickness row. In PopulateData that row directly
			// follows Specification, so the rebuilt row takes its old slot under Base.
			baseSpec = _SmartPropertyGrid.InsertProperty(
				baseThickness,
				(int)PropertyIDs.BaseSpec,
				"Specification",
				_RoadDataManager.CurrentSegment.SurfaceDesign,
				"BaseSpecification",
				"",
				new PropertyValueDisplayedAsAttribute( false, Lookups.BaseSpecificationLookup.ToArray() ) );
			// The edit link is re-added beneath the new row, because deleting the old row also
			// removed its link child.
			baseSpec = _SmartPropertyGrid.AppendHyperLinkProperty(
				baseSpec,
				(int)PropertyIDs.LookupEditBaseSpec,
				"Edit Lookup Values...",
				"" );

			_SmartPropertyGrid.ExpandProperty( baseSpec, false );
		}

		/// <summary>
		/// Mirrors PopulateBaseSpecList for the Subbase branch. It resets SubBaseSpecification to
		/// ID 0 and rebuilds the Specification row next to Subbase Thickness. subbaseMaterial must
		/// not be null.
		/// </summary>
		private void PopulateSubBaseSpecList( SubBaseMaterialLookupValue subbaseMaterial )
		{
			// Update the list of choices for sub-base specifications
			_SubBaseSpecs = subbaseMaterial.SubBaseSpecificationLookup.ToArray();

			_RoadDataManager.CurrentSegment.SurfaceDesign.SubBaseSpecification = Lookups.SubBaseSpecificationLookup.GetByID( 0 );

			// Now update the specification
			PropertyEnumerator subbaseThickness = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.SubBaseThickness );
			// If no SubBaseSpec row exists yet, the delete is skipped and a fresh row is still
			// inserted.
			PropertyEnumerator subbaseSpec = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.SubBaseSpec );
			if( subbaseSpec.Property != null )
			{
				_SmartPropertyGrid.DeleteProperty( subbaseSpec );
			}
			subbaseSpec = _SmartPropertyGrid.InsertProperty(
				subbaseThickness,
				(int)PropertyIDs.SubBaseSpec,
				"Specification",
				_RoadDataManager.CurrentSegment.SurfaceDesign,
				"SubBaseSpecification",
				"",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubBaseSpecificationLookup.ToArray() ) );
			subbaseSpec = _SmartPropertyGrid.AppendHyperLinkProperty(
				subbaseSpec,
				(int)PropertyIDs.LookupEditSubbaseSpec,
				"Edit Lookup Values...",
				"" );

			// The rebuilt row gets the same collapsed state that PopulateData gives the original.
			_SmartPropertyGrid.ExpandProperty( subbaseSpec, false );

		}

		/// <summary>
		/// Resets the segment's group class to ID 0 and rebuilds the Group Class row, which sits
		/// before the Treatment row in the Subgrade branch. The row's choices are filtered to one
		/// soil system. soilSys must not be null.
		/// </summary>
		private void PopulateSubgradeGroupClassList( SubgradeSoilSystemLookupValue soilSys )
		{
			// Update the list of choices for sub-grade-group classifications
			_SubgradeGroups = soilSys.SubgradeGroupClassificationLookup.ToArray();

			_RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeGroupClass = Lookups.SubgradeGroupClassificationLookup.GetByID( 0 );

			// Now update the group class list so that it has the correct list of classifications
			// from the soil system selected

			PropertyEnumerator subgradeTreatment = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.SubgradeTreatment );
			// The rebuilt row reuses the SubgradeGroupClass ID so that later rebuilds can find and
			// delete it again.
			PropertyEnumerator subgradeGroupClass = _SmartPropertyGrid.FindProperty( (int)PropertyIDs.SubgradeGroupClass );
			if( subgradeGroupClass.Property != null )
			{
				_SmartPropertyGrid.DeleteProperty( subgradeGroupClass );
			}
			// The choice list keeps only the classes whose SubGroupID equals the ID of the soil
			// system now stored on SurfaceDesign. For example, with soil system ID 2, only classes
			// with SubGroupID 2 are offered. An entry that is not a SubGroupLookupValue makes the
			// cast throw.
			subgradeGroupClass = _SmartPropertyGrid.InsertProperty(
				subgradeTreatment,
				(int)PropertyIDs.SubgradeGroupClass,
				"Group Class",
				_RoadDataManager.CurrentSegment.SurfaceDesign,
				"SubgradeGroupClass",
				"",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubgradeGroupClassificationLookup.Where( s => ( (SubGroupLookupValue)s ).SubGroupID == _RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeSoilSystem.ID ).ToArray() ) );
			// A soil system described exactly as "Undefined" has no meaningful classes, so the row
			// is read-only. The check uses the value stored on SurfaceDesign, not the soilSys
			// argument.
			if( _RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeSoilSystem.Description == "Undefined" )
			{
				subgradeGroupClass.SetPropertyReadOnly();
			}
			subgradeGroupClass = _SmartPropertyGrid.AppendHyperLinkProperty(
				subgradeGroupClass,
				(int)PropertyIDs.LookupEditSubgradeGroup,
				"Edit Lookup Values...",
				"" );

			_SmartPropertyGrid.ExpandProperty( subgradeGroupClass, false );
		}

		/// <summary>
		/// The parent asks every docked form to refresh, and this form answers with a full rebuild.
		/// </summary>
		private void _Parent_RefreshForms(object sender, EventArgs e)
		{
			PopulateData();
		}

		#endregion


		/// <summary>
		/// Clears the grid and rebuilds it from the current segment in a fixed order. The
		/// Specification rows must come before the Thickness rows, and Group Class before
		/// Treatment, because the Populate*List methods insert at those positions. Every lookup row
		/// gets an edit link, and numeric rows are bound to string properties that carry range
		/// validators.
		/// </summary>
		private void PopulateData()
		{
			_SmartPropertyGrid.Clear();

			// With no segment selected there is nothing to bind to, so only a placeholder category
			// is shown. The method returns before any CurrentSegment member is read.
			if( _RoadDataManager.CurrentSegment == null )
			{
				_SmartPropertyGrid.AppendRootCategory( 0, "No Segment Selected" );
				return;
			}

			bool isAC = false;
			// Only a segment whose SurfaceSubtype has SurfTypeID 35 gets the three-course layout
			// below; any other subtype gets a single set of surface rows.
			if( _RoadDataManager.CurrentSegment.SurfaceSubtype.SurfTypeID == 35 )
			{
				isAC = true;
			}

			// The cached arrays are reloaded from the segment's current selections. The three
			// lookups must not be null.
			_BaseSpecs = _RoadDataManager.CurrentSegment.SurfaceDesign.BaseMaterial.BaseSpecificationLookup.ToArray();
			_SubBaseSpecs = _RoadDataManager.CurrentSegment.SurfaceDesign.SubBaseMaterial.SubBaseSpecificationLookup.ToArray();
			_SubgradeGroups = _RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeSoilSystem.SubgradeGroupClassificationLookup.ToArray();
			int segmentID = _RoadDataManager.CurrentSegment.ID;

			//Surface Design Branch
			PropertyEnumerator EnumSurfaceDesign = _SmartPropertyGrid.AppendRootCategory( 0, "Surface" );

			// create a group for the wearing course
			PropertyEnumerator EnumWearing;
			// In the AC layout the wearing-course rows get their own subcategory. Otherwise they
			// are added straight under the Surface category.
			if( isAC )
			{
				EnumWearing = _SmartPropertyGrid.AppendSubCategory( EnumSurfaceDesign, 0, "Wearing Course" );
			}
			else
			{
				EnumWearing = EnumSurfaceDesign;
			}
			// add a surface specification lookup to the wearing course group
			PropertyEnumerator EnumSurfaceType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Specification", _RoadDataManager.CurrentSegment.SurfaceDesign, "SurfaceSpecification", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SurfaceSpecificationLookup.ToArray() ) );
			EnumSurfaceType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSurfaceType, (int)PropertyIDs.LookupEditSurfaceSpec, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumSurfaceType, false );

			// add a thickness numeric to the wearing course group
			PropertyEnumerator EnumSurfaceThickness = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Thickness (in.)", _RoadDataManager.CurrentSegment.SurfaceDesign, "SurfaceThicknessString", "" );
			// The thickness is bound to a string property, and the validator limits entries to 0
			// through 99.9 inches.
			EnumSurfaceThickness.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

			// The intermediate/binder and leveling courses each repeat the wearing course's rows:
			// a Specification, a Thickness with the same 0–99.9 range, and an AC Type. EnumWearing
			// is reused as the current course category.
			if( isAC )
			{
				// add an ac type lookup to the wearing course group.  Needs to be of type 'A'
				PropertyEnumerator EnumACType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "AC Type", _RoadDataManager.CurrentSegment.SurfaceDesign, "WearingACType", "",
					new PropertyValueDisplayedAsAttribute( false, Lookups.ACTypeLookup.ToArray() ) );
				EnumACType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumACType, (int)PropertyIDs.LookupEditACType, "Edit Lookup Values...", "" );
				_SmartPropertyGrid.ExpandProperty( EnumACType, false );

				// create a group for the Intermediate course.  Needs to be only for AC Surface types
				EnumWearing = _SmartPropertyGrid.AppendSubCategory( EnumSurfaceDesign, 0, "Intermediate/Binder Course" );

				// add a surface specification lookup to the Intermediate course group
				EnumSurfaceType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Specification", _RoadDataManager.CurrentSegment.SurfaceDesign, "IntermediateSpecification", "",
					new PropertyValueDisplayedAsAttribute( false, Lookups.SurfaceSpecificationLookup.ToArray() ) );
				// This link reuses the LookupEditSurfaceSpec ID, so it opens the same
				// surface-specification editor as the wearing-course link.
				EnumSurfaceType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSurfaceType, (int)PropertyIDs.LookupEditSurfaceSpec, "Edit Lookup Values...", "" );
				_SmartPropertyGrid.ExpandProperty( EnumSurfaceType, false );

				// add a thickness numeric to the Intermediate course
				EnumSurfaceThickness = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Thickness (in.)", _RoadDataManager.CurrentSegment.SurfaceDesign, "IntermediateThicknessString", "" );
				EnumSurfaceThickness.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

				// add an ac type lookup to the Intermediate course group.  Needs to be of type 'A'
				EnumACType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "AC Type", _RoadDataManager.CurrentSegment.SurfaceDesign, "IntermediateACType", "",
					new PropertyValueDisplayedAsAttribute( false, Lookups.ACTypeLookup.ToArray() ) );
				EnumACType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumACType, (int)PropertyIDs.LookupEditACType, "Edit Lookup Values...", "" );
				_SmartPropertyGrid.ExpandProperty( EnumACType, false );

				// create a group for the leveling course.  Needs to be only for AC Surface types
				EnumWearing = _SmartPropertyGrid.AppendSubCategory( EnumSurfaceDesign, 0, "Leveling Course" );

				// add a surface specification lookup to the leveling course group
				EnumSurfaceType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Specification", _RoadDataManager.CurrentSegment.SurfaceDesign, "LevelingSpecification", "",
					new PropertyValueDisplayedAsAttribute( false, Lookups.SurfaceSpecificationLookup.ToArray() ) );
				EnumSurfaceType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSurfaceType, (int)PropertyIDs.LookupEditSurfaceSpec, "Edit Lookup Values...", "" );
				_SmartPropertyGrid.ExpandProperty( EnumSurfaceType, false );

				// add a thickness numeric to the leveling course
				EnumSurfaceThickness = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "Thickness (in.)", _RoadDataManager.CurrentSegment.SurfaceDesign, "LevelingThicknessString", "" );
				EnumSurfaceThickness.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

				// add an ac type lookup to the leveling course group.  Needs to be of type 'A'
				EnumACType = _SmartPropertyGrid.AppendProperty( EnumWearing, 0, "AC Type", _RoadDataManager.CurrentSegment.SurfaceDesign, "LevelingACType", "",
					new PropertyValueDisplayedAsAttribute( false, Lookups.ACTypeLookup.ToArray() ) );
				EnumACType = _SmartPropertyGrid.AppendHyperLinkProperty( EnumACType, (int)PropertyIDs.LookupEditACType, "Edit Lookup Values...", "" );
				_SmartPropertyGrid.ExpandProperty( EnumACType, false );
			}

			// add notes for surface design
			PropertyEnumerator EnumSurfaceNotes = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Surface Spec Notes", _RoadDataManager.CurrentSegment.SurfaceDesign, "SurfaceSpecificationNotes", "" );
			// Notes are capped at 50 characters. The Geotextile row below reuses the variable and
			// applies the same cap.
			EnumSurfaceNotes.Property.Value.Validator = new PropertyValidatorStringLength( 50 );
			// add geotextile indicator for surface design
			EnumSurfaceNotes = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Geotextile", _RoadDataManager.CurrentSegment.SurfaceDesign, "SurfaceGeotextile", "" );
			EnumSurfaceNotes.Property.Value.Validator = new PropertyValidatorStringLength( 50 );

			// Base Design Branch
			EnumSurfaceDesign = _SmartPropertyGrid.AppendRootCategory( 0, "Base" );
			// Add material lookup
			PropertyEnumerator EnumBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.BaseMaterial, "Material", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseMaterial", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.BaseMaterialLookup.ToArray() ) );
			EnumBaseMaterial = _SmartPropertyGrid.AppendHyperLinkProperty( EnumBaseMaterial, (int)PropertyIDs.LookupEditBaseMaterial, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumBaseMaterial, false );

			// Add specification lookup
			PropertyEnumerator EnumBaseSpec = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.BaseSpec, "Specification", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseSpecification", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.BaseSpecificationLookup.ToArray() ) );
			EnumBaseSpec = _SmartPropertyGrid.AppendHyperLinkProperty( EnumBaseSpec, (int)PropertyIDs.LookupEditBaseSpec, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumBaseSpec, false );

			// Add thickness
			PropertyEnumerator EnumBaseThickness = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.BaseThickness, "Thickness (in.)", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseThicknessString", "" );
			EnumBaseThickness.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

			// add a base treatment lookup
			PropertyEnumerator EnumBaseTreatment = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Treatment", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseTreatment", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.BaseTreatmentLookup.ToArray() ) );
			EnumBaseTreatment = _SmartPropertyGrid.AppendHyperLinkProperty( EnumBaseTreatment, (int)PropertyIDs.LookupEditBaseTreatment, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumBaseTreatment, false );

			// add notes for base spec
			EnumBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Base Spec Notes", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseSpecificationNotes", "" );
			EnumBaseMaterial.Property.Value.Validator = new PropertyValidatorStringLength( 50 );
			// add geotextile indicator for base
			EnumBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Geotextile", _RoadDataManager.CurrentSegment.SurfaceDesign, "BaseGeotextile", "" );
			EnumBaseMaterial.Property.Value.Validator = new PropertyValidatorStringLength( 50 );

			//Sub Base Branch
			EnumSurfaceDesign = _SmartPropertyGrid.AppendRootCategory( 0, "Subbase" );
			// Add material lookup
			PropertyEnumerator EnumSubBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubBaseMaterial, "Material", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseMaterial", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubBaseMaterialLookup.ToArray() ) );
			EnumSubBaseMaterial = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSubBaseMaterial, (int)PropertyIDs.LookupEditSubbaseMaterial, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumSubBaseMaterial, false );

			// Add specification lookup
			PropertyEnumerator EnumSubBaseSpec = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubBaseSpec, "Specification", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseSpecification", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubBaseSpecificationLookup.ToArray() ) );
			EnumSubBaseSpec = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSubBaseSpec, (int)PropertyIDs.LookupEditSubbaseSpec, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumSubBaseSpec, false );

			// Add thickness
			PropertyEnumerator EnumSubBaseThickness = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubBaseThickness, "Thickness (in.)", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseThicknessString", "" );
			EnumSubBaseThickness.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

			// add a subbase treatment lookup
			PropertyEnumerator EnumSubbaseTreatment = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Treatment", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseTreatment", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubBaseTreatmentLookup.ToArray() ) );
			EnumSubbaseTreatment = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSubbaseTreatment, (int)PropertyIDs.LookupEditSubbaseTreatment, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumSubbaseTreatment, false );

			// add notes for subbase
			EnumSubBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Subbase Spec Notes", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseSpecificationNotes", "" );
			EnumSubBaseMaterial.Property.Value.Validator = new PropertyValidatorStringLength( 50 );
			// add geotextile indicator for subbase
			EnumSubBaseMaterial = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Geotextile", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubBaseGeotextile", "" );
			EnumSubBaseMaterial.Property.Value.Validator = new PropertyValidatorStringLength( 50 );

			// Subgrade Branch
			EnumSurfaceDesign = _SmartPropertyGrid.AppendRootCategory( 0, "Subgrade" );
			// Soils System
			PropertyEnumerator EnumSoils = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubgradeSoilSys, "Soil Class System", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubgradeSoilSystem", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubgradeSoilSystemLookup.ToArray() ) );
			EnumSoils = _SmartPropertyGrid.AppendHyperLinkProperty( EnumSoils, (int)PropertyIDs.LookupEditSubgradeSoil, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumSoils, false );

			// Group Class
			PropertyEnumerator EnumGroupClassification = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubgradeGroupClass, "Group Class", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubgradeGroupClass", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubgradeGroupClassificationLookup.Where( s => ( (SubGroupLookupValue)s ).SubGroupID == _RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeSoilSystem.ID ).ToArray() ) );
			if( _RoadDataManager.CurrentSegment.SurfaceDesign.SubgradeSoilSystem.Description == "Undefined" )
			{
				EnumGroupClassification.SetPropertyReadOnly();
			}
			EnumGroupClassification = _SmartPropertyGrid.AppendHyperLinkProperty( EnumGroupClassification, (int)PropertyIDs.LookupEditSubgradeGroup, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumGroupClassification, false );

			// Treatment
			PropertyEnumerator EnumTreatment = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, (int)PropertyIDs.SubgradeTreatment, "Treatment", _RoadDataManager.CurrentSegment.SurfaceDesign, "SubgradeTreatment", "",
				new PropertyValueDisplayedAsAttribute( false, Lookups.SubgradeTreatmentLookup.ToArray() ) );
			EnumTreatment = _SmartPropertyGrid.AppendHyperLinkProperty( EnumTreatment, (int)PropertyIDs.LookupEditSubgradeTreatment, "Edit Lookup Values...", "" );
			_SmartPropertyGrid.ExpandProperty( EnumTreatment, false );

			//begin Design numbers branch
			EnumSurfaceDesign = _SmartPropertyGrid.AppendRootCategory( 0, "Design Numbers" );

			// ESAL is entered in millions and is the only row with a description text. Its
			// validator accepts 0 through 32000 and uses integer bounds, where the other numeric
			// rows use decimal bounds.
			PropertyEnumerator EnumESAL = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "ESAL (millions)", _RoadDataManager.CurrentSegment.SurfaceDesign, "ESALString", "Equivalent Single Axle Load-One ESAL represents a single standardized load application. Each ESAL is known to cause a quantifiable and standardized amount of damage to the pavement structure equivalent to one pass of a single 18,000-pound, dual-tire axle with all four tires inflated to 110 psi." );
			EnumESAL.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0, 32000 );

			// The total structural number is limited to 0 through 99.9, the same range as the
			// thickness rows.
			PropertyEnumerator EnumTR = _SmartPropertyGrid.AppendProperty( EnumSurfaceDesign, 0, "Total Struct No.", _RoadDataManager.CurrentSegment.SurfaceDesign, "TotalStructuralNoString", "" );
			EnumTR.Property.Value.Validator = new PropertyValidatorMinMaxEx( 0M, 99.9M );

			// adjust the splitbar between the value column and label
			_SmartPropertyGrid.AdjustLabelColumn();
		}

		/// <summary>
		/// Only the ReadWrite level counts as write access for the Road module; any other level
		/// returns false. A message box is shown only when showMessage is true.
		/// </summary>
		private bool GetWritePermissions( bool showMessage )
		{
			if( CoreUtils.GlobalUserInfo[ RoadsoftModuleType.Road ] != ModulePermissions.ReadWrite )
			{
				if( showMessage )
				{
					MessageBox.Show( "You do not have write permissions for the Road Layer", "Permission Denied.", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Unhooks the event handlers when the form is disposed, so the parent and the data manager
		/// stop holding this form and stop calling PopulateData on a disposed grid. Removing a
		/// newly created delegate works because delegates compare equal by target and method.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				_Parent.RefreshForms -= new EventHandler( _Parent_RefreshForms );

				if( components != null )
				{
					components.Dispose();
				}

				// Each unhook is wrapped in its own try, so a failure is written to the trace
				// output without stopping the second unhook or base.Dispose.
				if( _RoadDataManager != null )
				{
					try
					{
						_RoadDataManager.CurrentSegmentChanged -= new RoadDataManager.CurrentSegmentChangedEventHandler( _RoadDataManager_SegmentSelectionChanged );
					}
					catch( Exception ex )
					{
						System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SelectionChanged: " + ex.ToString(), typeof( SurfaceDesignForm ).Name );
					}
					try
					{
						_RoadDataManager.SegmentChangesUndone -= new EventHandler( _RoadDataManager_SegmentChangesUndone );
					}
					catch( Exception ex )
					{
						System.Diagnostics.Trace.WriteLine( "Swallowed exception (" + ex.GetType().Name + ") unhooking _RoadDataManager.SegmentChangesUndone: " + ex.ToString(), typeof( SurfaceDesignForm ).Name );
					}
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			_SmartPropertyGrid = new PropertyGrid();
			( (System.ComponentModel.ISupportInitialize)( this._SmartPropertyGrid ) ).BeginInit();
			this.SuspendLayout();
			// 
			// _SmartPropertyGrid
			// 
			this._SmartPropertyGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this._SmartPropertyGrid.CommentsHeight = 70;
			this._SmartPropertyGrid.DisabledForeColor = System.Drawing.Color.RoyalBlue;
			this._SmartPropertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this._SmartPropertyGrid.GridColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Location = new System.Drawing.Point( 0, 0 );
			this._SmartPropertyGrid.Name = "_SmartPropertyGrid";
			this._SmartPropertyGrid.NavigationKeyMode = PropertyGrid.NavigationKeyModes.MoveToNextEditableProperty;
			this._SmartPropertyGrid.PropertyLabelBackColor = System.Drawing.Color.WhiteSmoke;
			this._SmartPropertyGrid.PropertyValueBackColor = System.Drawing.SystemColors.Window;
			this._SmartPropertyGrid.SelectedNotFocusedBackColor = System.Drawing.Color.LightSteelBlue;
			this._SmartPropertyGrid.Size = new System.Drawing.Size( 401, 466 );
			this._SmartPropertyGrid.TabIndex = 7;
			this._SmartPropertyGrid.TabKeyNavigationMode = PropertyGrid.TabKeyNavigationModes.NavigateGrid;
			this._SmartPropertyGrid.Text = "propertyGrid1";
			this._SmartPropertyGrid.ToolTipMode = PropertyGrid.ToolTipModes.ShowAll;
			this._SmartPropertyGrid.PropertyChanged += new PropertyGrid.PropertyChangedEventHandler( this._SmartPropertyGrid_PropertyChanged );
			this._SmartPropertyGrid.HyperLinkPropertyClicked += new PropertyGrid.HyperLinkPropertyClickedEventHandler( this._SmartPropertyGrid_HyperLinkPropertyClicked );
			// 
			// SurfaceDesignForm
			// 
			this.AutoHidePortion = 0.4D;
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size( 401, 466 );
			this.CloseButton = false;
			this.CloseButtonVisible = false;
			this.Controls.Add( this._SmartPropertyGrid );
			this.Icon = Resources.design_icon;
			this.Name = "SurfaceDesignForm";
			this.Text = "Surface Design";
			this.Shown += new System.EventHandler( this.Form_Shown );
			( (System.ComponentModel.ISupportInitialize)( this._SmartPropertyGrid ) ).EndInit();
			this.ResumeLayout( false );
		}



		#endregion
	}
}
