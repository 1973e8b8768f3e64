/*
 * Lets the user set one restriction type and one restriction memo on every road segment in a
 * multi-edit selection. The rows from a stored procedure fill a BindingSource, and
 * PreloadMultiEditValues prefills the type and memo only when all segments share them and the user
 * has not changed them. The property grid edits this object's RestrictionType and Memo, and offers
 * a hyperlink that opens the restriction lookup editor. Save sends only the values that are set or
 * changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.SmartPropertyGrid;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Shared.EnhancedLookup;
using VELVATEC.Roadsoft.Shared.Forms;
using VisualHint.SmartPropertyGrid;
using Lookups = VELVATEC.Roadsoft.Road.OM.Lookups;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
	internal class Restriction : MultiEditBase
	{
		private String _Memo;
		/// <summary>
		/// Tracks user edits to the memo apart from the base DataChanged flag, so a memo edit is
		/// sent even if it is the only change.
		/// </summary>
		private bool _MemoChanged;
		private RestrictionTypeLookupValue _RestrictionType;
		private readonly BindingSource _BindingSource = new BindingSource();

		#region Constructors

		public Restriction()
		{
		}

		#endregion

		#region Binding Sources

		[Editor(typeof(TextBoxEditor), typeof(UITypeEditor))]
		public String Memo
		{
			[DebuggerStepThrough]
			get { return _Memo; }

			set
			{
				// Only a real change raises PropertyChanged and marks the memo as edited.
				if (_Memo != value)
				{
					_Memo = value;
					OnPropertyChanged("Memo");
					_MemoChanged = true;
				}
			}
		}

		[Editor(typeof (RestrictionTypeLookupListBoxEditor), typeof (UITypeEditor))]
		public RestrictionTypeLookupValue RestrictionType
		{
			[DebuggerStepThrough]
			get { return _RestrictionType; }

			set
			{
				if (_RestrictionType != value)
				{
					_RestrictionType = value;
					OnPropertyChanged("RestrictionType");
				}
			}
		}

		#endregion

		#region Protected Methods

		protected override void BindPropertyGridEvents()
		{
			// Paired with UnBindPropertyGridEvents, which removes the same handler.
			base.BindPropertyGridEvents();

			//hook up the events
			PropertyGrid.HyperLinkPropertyClicked += _PropertyGrid_HyperLinkPropertyClicked;
		}

		protected override void BindPropertyGridForEditing()
		{
			//build PropertyEnumerator which the supplies the propertygrid with data
			//to display. This uses the same Type-Safe API as the VisualHint control.
			var p = PropertyGrid.AppendRootCategory((Int32)PropertyIds.CategoryRestriction, "Restriction");
			var prop = PropertyGrid.AppendProperty(p, (Int32)PropertyIds.CategoryRestriction, "Restriction", this, "RestrictionType", "");
			// A child link under the restriction row; its ID is what the click handler checks.
			var linkProp = PropertyGrid.AppendHyperLinkProperty(prop, (Int32)PropertyIds.LookupRestriction, "Edit Lookup Values...", "");
			PropertyGrid.ExpandProperty(linkProp, false);
			prop = PropertyGrid.AppendProperty(p, (Int32)PropertyIds.Memo, "Restriction Details", this, "Memo", "");

			//Set the Property-Look to use a multiline Edit Box.
			prop.Property.Look = new PropertyMultilineEditLook();
			//Let the Property know that the Look contains a EditBox which should
			//be able to contain several lines of text
			prop.Property.HeightMultiplier = 3;
		}

		protected override BindingSource LoadBindingSource()
		{
			var dataView = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_Restriction");
			_BindingSource.DataSource = dataView;
			return _BindingSource;
		}

		public override void PopulateSegmentsView(DataGridView dataGridView)
		{
			base.PopulateSegmentsView(dataGridView);
			dataGridView.Columns["RestrictionType"].Visible = false;
			dataGridView.Columns["RestrictTypeDesc"].HeaderText = "Restriction";
		}

		public override void PreloadMultiEditValues()
		{
			var dataView = (DataView)_BindingSource.DataSource;
			// Skipped once the user has changed data so a reload does not overwrite their choice;
			// writing the field directly raises no PropertyChanged.
			if (DataChanged == false)
			{
				var restrictionTypes = dataView.ToTable().AsEnumerable().Select(r => Int32.Parse(r["RestrictionType"].ToString())).Distinct().ToList();
				// With mixed types the field keeps its earlier value, which starts as null.
				if (restrictionTypes.Count == 1)
				{
					_RestrictionType = Lookups.RestrictionTypeLookup.GetByID(restrictionTypes[0]);
				}
			}

			if (_MemoChanged == false)
			{
				var memos = dataView.ToTable().AsEnumerable().Select(r => r["Memo"].ToString()).Distinct().ToList();
				// Memos "A", "A" and "B" give a count of 2, so the memo is left as it was.
				if (memos.Count == 1)
				{
					_Memo = memos[0];
				}
			}
		}

		public override Boolean Save()
		{
			// Nothing is sent, and false is returned when the user made no change.
			if (DataChanged == false)
			{
				return false;
			}

			var objectList = new List<Object>();

			var idString = SharedUtils.CreateXmlIDString(((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");

			objectList.Add("@IDs");
			objectList.Add(idString);

			// Sent only when a restriction type is set; the selected segments may have had mixed
			// types and none was picked.
			if (_RestrictionType != null)
			{
				objectList.Add("@RestrictType");
				objectList.Add(_RestrictionType.ID);
			}

			// Sent only when the memo was edited, so an unchanged memo is left as stored.
			if (_MemoChanged)
			{
				objectList.Add("@RestrictMemo");
				objectList.Add(_Memo);
			}

			Save("dbo.ROAD_MultiEditUpdate_Restriction", objectList.ToArray());
			// Cleared so the next preload can refill the memo from the saved rows.
			_MemoChanged = false;
			return true;
		}

		public override void UnBindPropertyGridEvents()
		{
			base.UnBindPropertyGridEvents();

			//unhook the events
			PropertyGrid.HyperLinkPropertyClicked -= _PropertyGrid_HyperLinkPropertyClicked;
		}

		#endregion

		#region Property Windows Events


		private void _PropertyGrid_HyperLinkPropertyClicked(Object sender, PropertyHyperLinkClickedEventArgs e)
		{
			//check to see that we clicked on the correct propertygrid button.
			var did = e.PropertyEnum.Property.Id;

			//get the user's permissions for the road module
			var permission = CoreUtils.GlobalUserInfo[DALRINOR.Roadsoft.Shared.PCL.RoadsoftModuleType.Road];

			// Only the lookup link opens the lookup editor.
			if (did == (Int32)PropertyIds.LookupRestriction)
			{
				EnhancedLookupTableEditForm.EditLookup(Lookups.Instance.ModuleType, Lookups.RestrictionTypeLookup, permission);
				// Set after the lookup editor closes, marking the list box editor's items as
				// updated.
				EnhancedLookupListBoxEditor.ItemsUpdated = true;
			}
		}

		#endregion

		private enum PropertyIds
		{
			CategoryRestriction,
			LookupRestriction,
			Memo
		}
	}
}
