/*
 * Presents every obstruction type from the lookup as one SidewalkObstruction, using IsIncluded to
 * mark which ones apply to a given sidewalk. RebuildObstructions loads the included set from the
 * store. Save replaces the stored rows with the currently included ones. User changes to
 * IsIncluded set IsDirty and raise DirtyStateChanged, while changes made during a rebuild are
 * ignored.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Common;
using System.Linq;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	[DisplayName("Obstructions")]
	public class SidewalkObstructions : IEnumerable<SidewalkObstruction>, IEnumerable<IIncludeableList>
	{

		private int _SidewalkID;
		private readonly ObservableCollection<SidewalkObstruction> _Obstructions = new ObservableCollection<SidewalkObstruction>();
		private bool _IsDirty;
		private bool _IsRebuilding = false;

		public SidewalkObstructions()
		{
			foreach (var obst in Lookups.ObstructionLookup)
			{
				var new_obst = new SidewalkObstruction() { Obstruction = obst };

				// Only IsIncluded changes made outside a rebuild count as edits. Other property
				// changes never mark the collection dirty.
				new_obst.PropertyChanged += (sender, args) =>
				{
					if (!_IsRebuilding)
					{
						if (args.PropertyName == nameof(SidewalkObstruction.IsIncluded))
						{
							IsDirty = true;
						}
					}
				};

				_Obstructions.Add(new_obst);
			}

			// A newly built collection starts clean, with nothing included.
			_IsDirty = false;
		}

		public SidewalkObstructions(int sidewalkID, DbTransaction transaction = null)
			: this()
		{
			_SidewalkID = sidewalkID;
			RebuildObstructions(transaction);
		}

		[Browsable(false)]
		public bool IsDirty
		{
			get => _IsDirty;
			set
			{
				if (value != _IsDirty)
				{
					_IsDirty = value;
					DirtyStateChanged?.Invoke(this, EventArgs.Empty);
				}
			}
		}

		[Browsable(false)]
		public int SidewalkID
		{
			get => _SidewalkID;
			set
			{
				_SidewalkID = value;

				// Pushes the ID onto every child so that saved rows carry the right sidewalk.
				foreach (var obst in _Obstructions)
				{
					obst.SidewalkID = SidewalkID;
				}
			}
		}

		public IEnumerator<SidewalkObstruction> GetEnumerator()
		{
			return _Obstructions.GetEnumerator();
		}

		public void RebuildObstructions(DbTransaction transaction = null)
		{
			// Suppresses dirty marking while the flags are reset and then reloaded from stored
			// rows.
			_IsRebuilding = true;
			foreach (var test in _Obstructions)
			{
				test.IsIncluded = false;
			}

			foreach (var obstSelected in App.OM.Obstruction.Where(pa => pa.SidewalkID == _SidewalkID, transaction))
			{
				// Stored rows are matched to the lookup-built items by obstruction ID. A row whose
				// ID has no matching item is skipped.
				var obst = _Obstructions.FirstOrDefault(po => po.Obstruction.ID == obstSelected.Obstruction.ID);

				if (obst != null)
				{
					obst.IsIncluded = true;
				}
			}
			_IsRebuilding = false;
			// Reassigning the ID propagates it to every child after the reload.
			SidewalkID = _SidewalkID;
			IsDirty = false;
			// IsDirty raises the event only when the value changes, so this explicit call notifies
			// listeners after every rebuild, even one that was already clean.
			DirtyStateChanged?.Invoke(this, EventArgs.Empty);
		}

		public void Save(DbTransaction transaction = null)
		{
			// Deletes all existing rows for the sidewalk first. Included items are then created
			// fresh, so when nothing is included the sidewalk is left with no rows.
			App.OM.Obstruction.Delete(pa => pa.SidewalkID == SidewalkID, transaction);

			var add = _Obstructions.Where(pa => pa.IsIncluded);

			if (add.Any())
			{
				App.OM.Obstruction.Create(add, transaction);
			}

			IsDirty = false;
		}

		IEnumerator<IIncludeableList> IEnumerable<IIncludeableList>.GetEnumerator()
		{
			return GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public event EventHandler DirtyStateChanged;
	}
}
