/*
 * Lets the user apply one Base, Drain and Ride rating, with a rating date, to every road segment
 * in a multi-edit selection. LoadBindingSource fills a shared BindingSource with one row per
 * segment from a stored procedure. PreloadMultiEditValues reads those rows to find the surface
 * type and any rating the segments share, builds a fresh rating object and rebinds the property
 * grid to it. CanEdit refuses edits for mixed or undefined surfaces. Save sends the segment IDs
 * and the three ratings back through another stored procedure.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Road.OM;
using VELVATEC.Roadsoft.Shared;
using VisualHint.SmartPropertyGrid;
using Lookups = VELVATEC.Roadsoft.Road.OM.Lookups;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Road.MultiEdit
{
	internal class OtherRating : MultiEditBase
	{
		#region Constructors

		public OtherRating()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Holds the DataView set by LoadBindingSource; PreloadMultiEditValues and Save cast
		/// DataSource back to DataView, so LoadBindingSource has to run before either of them.
		/// </summary>
		private readonly BindingSource _BindingSource = new BindingSource();
		/// <summary>
		/// Starts as a blank rating so Rating is never null before the first preload;
		/// PreloadMultiEditValues replaces it each time it runs.
		/// </summary>
		private VELVATEC.Roadsoft.Road.OM.OtherRating _OtherRating = new VELVATEC.Roadsoft.Road.OM.OtherRating(0);
		private bool _HasMultipleSurfaces;
		private VELVATEC.Roadsoft.Road.OM.SurfaceSubtype _SurfaceSubType = new VELVATEC.Roadsoft.Road.OM.SurfaceSubtype();

		public bool HasMultipleSurfaces
		{
			get { return _HasMultipleSurfaces; }
		}

		public VELVATEC.Roadsoft.Road.OM.OtherRating Rating
		{
			get { return _OtherRating; }
		}

		public SurfaceSubtype SurfaceSubType
		{
			get { return _SurfaceSubType; }
		}

		#endregion

		#region Overrided Methods

		protected override void BindPropertyGridForEditing()
		{
			if (PropertyGrid == null)
			{
				return;
			}

			// Cleared first because PreloadMultiEditValues calls this method again after every
			// reload, and appending onto old rows would duplicate them.
			PropertyGrid.Clear();

			PropertyEnumerator p;
			p = PropertyGrid.AppendRootCategory((Int32)Properties.Root, "Other Ratings");
			// The grid binds by property name on the Rating object, so each name string must match
			// a member of OM.OtherRating.
			PropertyGrid.AppendProperty(p, (Int32)Properties.Date, "Date", Rating, "Date", "The date the rating was taken.");
			PropertyGrid.AppendProperty(p, (Int32)Properties.BaseRating, "Base Rating", Rating, "BaseRating", "The Base Rating for the segments.");
			PropertyGrid.AppendProperty(p, (Int32)Properties.DrainRating, "Drain Rating", Rating, "DrainRating", "The Drainage Rating for the segments.");
			PropertyGrid.AppendProperty(p, (Int32)Properties.RideRating, "Ride Rating", Rating, "RideRating", "The Ride Rating for the segments.");
		}

		public override Boolean CanEdit(out String message)
		{
			//first ensure all the base class restrictions are met
			if (!base.CanEdit(out message))
			{
				return false;
			}

			//check for multiple surface types
			if (HasMultipleSurfaces)
			{
				// Keeps any text the base check left in message and separates each reason with a
				// line break, so both surface problems can be reported at once.
				if (message.Length > 0)
				{
					message += "\n";
				}

				message += "The current selection of segments has multiple surface types which prevents updating Other Ratings.";
			}

			//check for undefined surface type
			if (SurfaceSubType == SurfaceSubtype.UndefinedValue)
			{
				if (message.Length > 0)
				{
					message += "\n";
				}

				message += "You must define a Surface Type for the selected segments before adding Other Ratings.";
			}

			//return whether or not we're editable
			return !(message.Length > 0);
		}

		protected override BindingSource LoadBindingSource()
		{
			// The returned columns ID, SurfaceSubType, BaseRating, DrainRating and RideRating are
			// read back by name in PreloadMultiEditValues and Save.
			var dataView = ExecuteMultiEditSelectStoredProcedure("dbo.ROAD_MultiEditSelect_OtherRatings");
			_BindingSource.DataSource = dataView;
			return _BindingSource;
		}

		public override void PopulateSegmentsView(DataGridView dataGridView)
		{
			base.PopulateSegmentsView(dataGridView);
			// The numeric subtype code is hidden and its description column is shown in its place.
			dataGridView.Columns["SurfaceSubType"].Visible = false;
			dataGridView.Columns["SurfaceSubTypeDescription"].HeaderText = "Surface Type";
			dataGridView.Columns["BaseDate"].HeaderText = "Base Date";
			dataGridView.Columns["BaseRating"].HeaderText = "Base Rating";
			dataGridView.Columns["DrainDate"].HeaderText = "Drain Date";
			dataGridView.Columns["DrainRating"].HeaderText = "Drain Rating";
			dataGridView.Columns["RideDate"].HeaderText = "Ride Date";
			dataGridView.Columns["RideRating"].HeaderText = "Ride Rating";
		}

		public override void PreloadMultiEditValues()
		{
			var dataView = (DataView)_BindingSource.DataSource;

			// first we need to determine if there are the multiple surfaces
			List<int> surfaceSubTypes = dataView.ToTable().AsEnumerable().Select(r => Int32.Parse(r["SurfaceSubType"].ToString())).Distinct().ToList();
			//use the surface type of the first unique value
			_SurfaceSubType = Lookups.SurfaceSubTypeLookup.GetByID(surfaceSubTypes[0]);

			// Reading surfaceSubTypes[0] assumes the view has at least one row; with subtypes 2, 2
			// and 4 the distinct list is {2, 4}, so the first value is used and the flag is true.
			_HasMultipleSurfaces = (surfaceSubTypes.Count > 1);

			//default to no rating
			Byte baseRating = 0;
			Byte drainRating = 0;
			Byte rideRating = 0;

			//if all the selected segments have the same rating then use that rating
			List<Byte> baseRatings = dataView.ToTable().AsEnumerable().Select(r => Byte.Parse(r["BaseRating"].ToString())).Distinct().ToList();
			// A rating is prefilled only when every segment agrees: ratings 3, 3 and 5 give
			// distinct {3, 5}, a count of 2, so baseRating stays 0.
			if (baseRatings.Count == 1)
			{
				baseRating = baseRatings[0];
			}

			List<Byte> drainRatings = dataView.ToTable().AsEnumerable().Select(r => Byte.Parse(r["DrainRating"].ToString())).Distinct().ToList();
			if (drainRatings.Count == 1)
			{
				drainRating = drainRatings[0];
			}

			List<Byte> rideRatings = dataView.ToTable().AsEnumerable().Select(r => Byte.Parse(r["RideRating"].ToString())).Distinct().ToList();
			if (rideRatings.Count == 1)
			{
				rideRating = rideRatings[0];
			}

			if (_OtherRating != null)
			{
				// Unhooked so the object being replaced no longer raises change events into this
				// editor.
				_OtherRating.PropertyChanged -= _OtherRating_PropertyChanged;
			}

			_OtherRating = new VELVATEC.Roadsoft.Road.OM.OtherRating(0);
			// The stored byte values are cast straight to the rating enum, so the database codes
			// and the enum values must line up.
			_OtherRating.BaseRating = (BaseDrainRideRatings)baseRating;
			_OtherRating.DrainRating = (BaseDrainRideRatings)drainRating;
			_OtherRating.RideRating = (BaseDrainRideRatings)rideRating;


			// The rating date defaults to today with the time part dropped.
			_OtherRating.Date = DateTime.Now.Date;

			_OtherRating.PropertyChanged += _OtherRating_PropertyChanged;

			// Rebinding is needed because the grid still points at the old rating object.
			BindPropertyGridForEditing();
		}

		public override Boolean Save()
		{
			var objectList = new List<Object>();

			// Every segment ID in the view goes into one XML string, so the update covers the
			// whole selection.
			var idString = SharedUtils.CreateXmlIDString(((DataView)_BindingSource.DataSource).ToTable().AsEnumerable().Select(r => (int)r["ID"]).ToList(), "Segments", "SegmentID");

			// Parameters are added as alternating name and value entries.
			objectList.Add("@IDs");
			objectList.Add(idString);

			objectList.Add("@RatingDate");
			objectList.Add(_OtherRating.Date.Date);

			objectList.Add("@BaseRating");
			objectList.Add((byte)_OtherRating.BaseRating);

			objectList.Add("@DrainRating");
			objectList.Add((byte)_OtherRating.DrainRating);

			objectList.Add("@RideRating");
			objectList.Add((byte)_OtherRating.RideRating);

			// All three ratings are always written, including 0 where the segments had mixed
			// values, and the method reports success unconditionally.
			Save("dbo.ROAD_MultiEditUpdate_OtherRatings", objectList.ToArray());

			return true;
		}

		#endregion

		private void _OtherRating_PropertyChanged(Object sender, PropertyChangedEventArgs e)
		{
			// Relays the rating object's change notifications through this editor's own
			// PropertyChanged.
			OnPropertyChanged(e.PropertyName);
		}

		#region Nested type: Properties

		/// <summary>
		/// Integer IDs passed to the property grid for each row.
		/// </summary>
		private enum Properties
		{
			Root,
			Date,
			BaseRating,
			DrainRating,
			RideRating
		}

		#endregion
	}
}
