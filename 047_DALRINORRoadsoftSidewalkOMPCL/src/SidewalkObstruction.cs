/*
 * Represents one obstruction type paired with a sidewalk, stored as a row of the
 * Sidewalk_Obstruction table. It carries an IsIncluded flag shown as a Yes/No checkbox, and both
 * its label and its display value come from the obstruction's description.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.ComponentModel;
using System.Data;

namespace DALRINOR.Roadsoft.Sidewalk.OM.PCL
{
	[Table("Sidewalk_Obstruction", "dbo", IncludeSettingsTable = false, IncludeCustomFieldsTable = false, IsDataCollectEditable = false)]
	public class SidewalkObstruction : BaseModel<SidewalkObstruction>, IIncludeableList, IDynamicLabel
	{
		[Column("SidewalkID", SqlDbType.Int)]
		[Browsable(false)]
		public int SidewalkID { get; set; }

		private bool _IsIncluded;

		[View(ViewType.CheckBox)]
		[IncludeInBriefList(true)]
		[BooleanDisplayStrings("Yes", "No", true)]
		public bool IsIncluded
		{
			get => _IsIncluded;
			set
			{
				// Raises PropertyChanged on every assignment, even with an unchanged value.
				// SidewalkObstructions watches this property name to mark itself dirty.
				_IsIncluded = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// A placeholder with ID 0 until a real lookup value is assigned, so the description-based
		/// labels have an object to read.
		/// </summary>
		private ObstructionLookupValue _Obstruction = new ObstructionLookupValue("Undefined", "Undef", 0);


		[Foreign("0B2D4AC0-A80A-4F9D-A73F-384EF983C20E", "Obstruction", ForeignAttribute.TableAttributeSource.Default)]
		[Browsable(false)]
		public ObstructionLookupValue Obstruction
		{
			get => _Obstruction;
			set
			{
				_Obstruction = value;
				OnPropertyChanged();
			}
		}

		public SidewalkObstruction() : base(App.OM.Obstruction, App.Settings)
		{
			DisplayFieldCustomizationCommand = false;
		}

		[View(ViewType.DisplayLabel)]
		public string DisplayLabel { get => Obstruction.Description; }

		[Browsable(false)]
		public override string DisplayValue { get => Obstruction.Description; }

		[Browsable(false)]
		public override string Guid { get => base.Guid; set => base.Guid = value; }


	}
}
