/*
 * Maps the link between an asset and a project, and defines the project status lookup with its
 * seed rows. AssociatedAsset holds the identity, change notification and database-initialized flag
 * shared by such links. It leaves the asset and association keys abstract so each subclass can
 * bind them to its own columns. ProjectAssociatedAsset binds the association key to the ProjectID
 * column, and ProjectStatusLookupValue seeds the base lookup's values followed by four fixed
 * statuses.
 */
using System;
using System.Collections.Generic;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    using DALRINOR.Common.DB.PCL;
    using System.Data;
    using System.ComponentModel;

    public class ProjectAssociatedAsset : AssociatedAsset
    {
				[Column("AssetID", SqlDbType.Int)]
        [Browsable(false)]
        public override int AssetID { get; set; }

        /// <summary>
        /// The generic AssociationID is stored in the ProjectID column, so code written against
        /// AssociatedAsset reads the project key without knowing the column name.
        /// </summary>
        [Column("ProjectID", SqlDbType.Int)]
        [Browsable(false)]
        public override int AssociationID { get; set; }
    }

    public abstract class AssociatedAsset : System.ComponentModel.INotifyPropertyChanged, IEntityModel
    {
				protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
				{
						PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
				}

				public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

				protected AssociatedAsset()
        {

        }

				[System.ComponentModel.DataAnnotations.Key]
				[Identity(true)]
				[Column("ID", SqlDbType.Int)]
				[System.ComponentModel.Browsable(false)]
				public int ID
				{
						get { return _ID; }
						set
						{
								// The change event fires only when the value really differs, so
								// assigning the same ID again raises nothing.
								if (_ID != value)
								{
										_ID = value;
										OnPropertyChanged();
								}
						}
				}

				/// <summary>
				/// -1 marks an entity whose identity column has not been assigned yet.
				/// </summary>
				private int _ID = -1;

				[System.ComponentModel.Browsable(false)]
				public bool IsDatabaseStateInitialized { get; private set; }

				/// <summary>
				/// Only ever sets the flag to true; nothing here clears it, so once called the
				/// object stays marked as initialized.
				/// </summary>
				public virtual void DatabaseStateInitialized()
				{
						IsDatabaseStateInitialized = true;
				}


				[System.ComponentModel.Browsable(false)]
				public string Guid { get; set; }

				public abstract int AssetID { get; set; }
				public abstract int AssociationID { get; set; }
		}

	
    [DALRINOR.Common.DB.PCL.Table("ProjectStatus", "zShared", DALRINOR.Common.DB.PCL.TableAttribute.InheritanceRule.None, IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
  
    public sealed class ProjectStatusLookupValue : BaseLookupValue<ProjectStatusLookupValue>
    {
        [Browsable(false)]
        public override IEnhancedLookup<EnhancedLookupValue> Values
        {
            get
            {
                // Built on first read and kept in a static field, so every instance shares one
                // lookup over one DBSet.
                return _ProjectStatusLookupValue ?? (_ProjectStatusLookupValue = new DALRINOR.Entity.Storage.EntityMirrorLookup<ProjectStatusLookupValue>(new DALRINOR.Entity.Storage.DBSet<ProjectStatusLookupValue>(SharedDAL.OM.ConnectionProvider)));
            }
        }

        public ProjectStatusLookupValue() : base(DBSetInternal)
        {
            
        }

        public new static ProjectStatusLookupValue Undefined
        {
            get { return UndefinedInternal; }
        }


        /// <summary>
        /// Base seeds come first, then IDs 1 to 3 (Scheduled, In Progress, On Hold) and the static
        /// Completed instance with ID 4, so the seeded Completed row is the same object the
        /// property returns.
        /// </summary>
        public override IEnumerable<LookupValue> SeedValues()
        {
            List<LookupValue> values = new List<LookupValue>();
            values.AddRange(base.SeedValues());
            
            values.Add(new ProjectStatusLookupValue("Scheduled", "Sched", 1));
            values.Add(new ProjectStatusLookupValue("In Progress", "InProg", 2));
            values.Add(new ProjectStatusLookupValue("On Hold", "OnHold", 3));
            values.Add(ProjectStatusLookupValue.Completed);
            return values;
        }

        public ProjectStatusLookupValue(string description, string abbreviation, int id) : base(DBSetInternal)
		{
            this.Description = description;
            this.Abbreviation = abbreviation;
            this.ID = id;
        }

        /// <summary>
        /// Gives the same result as the constructor above; only the parameter order differs, with
        /// the ID first.
        /// </summary>
        public ProjectStatusLookupValue(int id, string description, string abbreviation) : base(DBSetInternal)
        {
            this.Description = description;
            this.Abbreviation = abbreviation;
            this.ID = id;
        }

        public static LookupValue Completed { get; } = new ProjectStatusLookupValue("Completed", "Complt", 4);

        private static IEnhancedLookup<EnhancedLookupValue> _ProjectStatusLookupValue;
    }
}
