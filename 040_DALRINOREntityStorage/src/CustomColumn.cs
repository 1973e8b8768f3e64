/*
 * Holds the stored definition of one user-defined field, mapped to the CustomColumn table in the
 * CustomFields schema, with the attributes that place it in a property grid and the commands that
 * delete, archive or restore it. Setting DisplayName while IsNew derives the stored Name, and
 * PropertyName falls back to a safe form of DisplayName, so IsNew must be set before the label.
 * The chosen CustomType supplies DbType and the column Attribute, and the lookup name, schema and
 * LookupTable setters keep each other in step. Setters raise change notices for the values derived
 * from them, and equality rests on Name, ID and CreatedDate.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.View.Core;
using DisplayAttribute = System.ComponentModel.DataAnnotations.DisplayAttribute;
using EditableAttribute = System.ComponentModel.DataAnnotations.EditableAttribute;
using RequiredAttribute = System.ComponentModel.DataAnnotations.RequiredAttribute;
using ReadOnlyAttribute = DALRINOR.Common.Extensions.PCL.ReadOnlyAttribute;

namespace DALRINOR.Entity.Storage
{
    [Common.DB.PCL.Table("CustomColumn", "CustomFields", IncludeSettingsTable = false)]
    [DisplayName("Custom Field")]
    public sealed class CustomColumn : DatabaseEntity, ICustomColumn
    {
        /// <summary>
        /// Rebuilt by the LookupTableName and LookupTableSchema setters; it stays null until one of
        /// them or LookupTable is set.
        /// </summary>
        private Common.DB.PCL.TableAttribute _LookupTable;

        private bool _IsNew;
        private bool _IsDeleted;
        private string _PropertyName;
        public event EventHandler DeleteRequested;

        /// <summary>
        /// The parameterless constructor runs first, so the commands exist before IsNew is set;
        /// passing true marks a field not yet saved, which lets DisplayName regenerate Name.
        /// </summary>
        public CustomColumn(bool isNew) : this()
        {
            IsNew = isNew;
        }

        public CustomColumn()
        {
            // Asks for confirmation first; only a Yes marks the field deleted and raises
            // DeleteRequested, and any other answer changes nothing. The command itself removes
            // nothing from storage or from any collection.
            DeleteCommand = new WinCommand(o =>
            {
                DialogResult result = UIHelper.MessageBox.Show("This action is final and cannot be undone, all data associated with this field will be gone, continue?",
                    "Are You Sure?",
                    View.Core.MessageHelpers.MessageBoxButtons.YesNo,
                    View.Core.MessageHelpers.MessageBoxIcon.Warning);

                if (result == DialogResult.Yes)
                {
                    IsDeleted = true;
                    OnDeleteRequested();
                }
            }, o => true);

            // Archiving only clears IsActive, whose setter refreshes IsArchived,
            // ShowArchiveCommand and DisplayName; DisplayValue is raised here because that setter
            // does not raise it.
            ArchiveCommand = new WinCommand(o =>
            {
                IsActive = false;
                OnPropertyChanged("DisplayValue");
            }, o => true);

            UnArchiveCommand = new WinCommand(o =>
            {
                IsActive = true;
                OnPropertyChanged("DisplayValue");
            }, o => true);
        }

        [Browsable(false)] public bool IsArchived { get { return !IsActive; } }
        private readonly Random _Random = new Random();
        /// <summary>
        /// Tied by its Dependency attribute to ShowDeleteCommand, which is false while IsNew.
        /// </summary>
        [DisplayName("Delete")]
        [Common.Extensions.PCL.View(ViewType.NonDefault, PropertyGridAppendRule.FollowsTarget, 3)]
        [Display(Order = 10)]
        [Dependency("ShowDeleteCommand", PropertyDependency.DefinitionSwitch)]
        public ICTTCommand DeleteCommand { get; }

        [Browsable(false)]
        [DisplayName("Archive")]
        [Common.Extensions.PCL.View(ViewType.NonDefault, PropertyGridAppendRule.FollowsTarget, 3)]
        [Display(Order = 1)]
        [Dependency("ShowArchiveCommand", PropertyDependency.DefinitionSwitch)]
        public ICTTCommand ArchiveCommand { get; }

        /// <summary>
        /// Tied to IsArchived, so it pairs with ArchiveCommand, which depends on ShowArchiveCommand
        /// instead.
        /// </summary>
        [DisplayName("UnArchive")]
        [Common.Extensions.PCL.View(ViewType.NonDefault, PropertyGridAppendRule.FollowsTarget, 3)]
        [Display(Order = 1)]
        [Dependency("IsArchived", PropertyDependency.DefinitionSwitch)]
        public ICTTCommand UnArchiveCommand { get; }
        [Browsable(false)] public bool ShowDeleteCommand => !IsNew;

        /// <summary>
        /// True only for a saved field that is still active.
        /// </summary>
        [Browsable(false)] public bool ShowArchiveCommand => NotArchived && !IsNew;
        [Browsable(false)]
        public bool NotArchived
        {
            get { return IsActive; }
        }


        /// <summary>
        /// Defaults to midnight of the local current day when the object is created; it is also
        /// part of equality and the hash code.
        /// </summary>
        [Column("CreatedDate", SqlDbType.SmallDateTime)]
        [Display(Order = 9)]
        [DisplayName("Created Date")]
        [ReadOnly]
        public DateTime CreatedDate { get; set; } = DateTime.Today;

        /// <summary>
        /// Validation rows that belong to this field, matched through their CustomFieldID.
        /// </summary>
        [Foreign("BB772DAE-5B88-448C-A87E-1DD78133585B", nameof(Validations), ForeignAttribute.TableAttributeSource.Definition, LeafKeyPropertyName = nameof(CustomColumnValidation.CustomFieldID))]
        [Browsable(false)]
        public ObservableCollection<CustomColumnValidation> Validations { get; set; } = new ObservableCollection<CustomColumnValidation>();

        /// <summary>
        /// The stored column identifier; the DisplayName setter rewrites it while IsNew, and its
        /// own setter raises no change notice.
        /// </summary>
        private string _Name = "";

        [Browsable(false)]
        [Column("Name", SqlDbType.VarChar, 50)]
        [DisplayName("Field Identifier")]
        [Display(Order = 8)]
        [ReadOnly]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// A new ColumnAttribute is built on each read from Name and the current DbType, always
        /// with precision 19 and scale 4.
        /// </summary>
        [Browsable(false)]
        public ColumnAttribute Attribute => new ColumnAttribute(Name, DbType) { Precision = 19, Scale = 4 };

        private string _DisplayName = "";

        [StringLength(50)]
        [Required(AllowEmptyStrings = false)]
        [Column("DisplayName", SqlDbType.VarChar, 50)]
        [Display(Order = 1)]
        [Editable(true)]
        [DisplayName("Label")]
        public string DisplayName
        {
            get { return _DisplayName; }
            set
            {
                _DisplayName = value;
                // Name follows the label only while the field is new, so renaming a saved field
                // never changes its stored identifier. The safe name is cut to its first 32
                // characters and the current tick count is appended: a 40-character safe name
                // keeps 32 characters followed by the digits of DateTime.Now.Ticks, so setting the
                // label at a different instant gives a different Name.
                if (IsNew)
                {
                    string safeName = _DisplayName.ToDatabaseSafeName();
                    Name = (safeName.Length > 32 ? safeName.Substring(0, 32) : safeName) + DateTime.Now.Ticks;
                }
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Required(AllowEmptyStrings = false)]
        [StringLength(100)]
        [Column("PropertyName", SqlDbType.VarChar, 100)]
        [Display(Order = 2)]
        [Dependency("IsNew", PropertyDependency.DefinitionVisible)]
        [DisplayName("Property Name")]
        [Browsable(false)]
        public string PropertyName
        {
            get
            {
                // A null or empty value is replaced on read by the safe form of the current
                // DisplayName and kept, so later label changes do not reach it once it holds a
                // non-empty value.
                if (_PropertyName.IsNullOrEmpty())
                {
                    _PropertyName = _DisplayName.ToDatabaseSafeName();
                }
                return _PropertyName;
            }
            set
            {
                _PropertyName = value;
                OnPropertyChanged(nameof(PropertyName));
            }
        }

        private string _Table = "";

        [Browsable(false)]
        [Column("Table", SqlDbType.VarChar, 127)]
        public string Table
        {
            get { return _Table; }
            set { _Table = value; OnPropertyChanged(nameof(Table)); }
        }

        private string _Schema = "";
        [Browsable(false)]
        [Column("Schema", SqlDbType.VarChar, 127)]
        public string Schema
        {
            get { return _Schema; }
            set { _Schema = value; OnPropertyChanged(nameof(Schema)); }
        }

        /// <summary>The place of the field among the fields of its table.</summary>
        [Browsable(false)]
        [Column("Order", SqlDbType.Int)]
        public int Order { get; set; }

        private string _AbbreviatedName = "";
        private bool _IsActive = true;

        [Browsable(false)]
        [Column("IsActive", SqlDbType.Bit)]
        public bool IsActive
        {
            get { return _IsActive; }
            set
            {
                _IsActive = value;
                OnPropertyChanged(nameof(IsActive));
                OnPropertyChanged(nameof(IsArchived));
                OnPropertyChanged(nameof(ShowArchiveCommand));
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Required]
        [Column("AbbreviatedName", SqlDbType.VarChar, 10)]
        [DisplayName("Abbreviated Name")]
        [StringLength(8, MinimumLength = 1)]
        [Display(Order = 2)]
        [Editable(true)]
        public string AbbreviatedName
        {
            get { return _AbbreviatedName; }
            set
            {
                _AbbreviatedName = value;
                OnPropertyChanged(nameof(AbbreviatedName));
            }
        }

        private string _Description = "";
        [Column("Description", SqlDbType.VarChar, 500)]
        [StringLength(500)]
        [DisplayName("Description")]
        [Display(Order = 3)]
        [Common.Extensions.PCL.View(ViewType.Expanded, PropertyGridAppendRule.FollowsTarget, 3)]
        [Description("Context sensitive description of the field being added.")]
        [Editable(true)]
        public string Description
        {
            get { return _Description; }
            set
            {
                _Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        private string _LookupTableSchema = "";
        [Browsable(false)]
        [Column("LookupTableSchema", SqlDbType.VarChar, 127)]
        public string LookupTableSchema
        {
            get { return _LookupTableSchema; }
            set
            {
                _LookupTableSchema = value;
                // Rebuilt from both backing names so the table reflects the latest name and schema
                // pair; it is marked to include neither the settings nor the custom fields table.
                _LookupTable = new Common.DB.PCL.TableAttribute(_LookupTableName, _LookupTableSchema) { IncludeSettingsTable = false, IncludeCustomFieldsTable = false };
                OnPropertyChanged(nameof(LookupTableSchema));
            }
        }

        private string _LookupTableName = "";
        [Browsable(false)]
        [Column("LookupTableName", SqlDbType.VarChar, 127)]
        public string LookupTableName
        {
            get { return _LookupTableName; }
            set
            {
                _LookupTableName = value;
                _LookupTable = new Common.DB.PCL.TableAttribute(_LookupTableName, _LookupTableSchema) { IncludeSettingsTable = false, IncludeCustomFieldsTable = false };
                OnPropertyChanged(nameof(LookupTableName));
            }
        }

        [Browsable(false)]
        public Common.DB.PCL.TableAttribute LookupTable
        {
            get { return _LookupTable; }
            // Copies the name and schema straight into the backing fields, bypassing their
            // setters, so no change notice is raised for LookupTableName or LookupTableSchema and
            // the given instance is kept as is. value must not be null, since its Name is read.
            set
            {
                _LookupTable = value;
                _LookupTableName = value.Name;
                _LookupTableSchema = value.Schema;
                OnPropertyChanged(nameof(LookupTable));
            }
        }


        [Browsable(false)]
        public SqlDbType DbType { get { return _CustomType.DbType; } }

        /// <summary>
        /// Starts at the default custom type, so DbType, Attribute and DisplayValue can be read
        /// before a type is chosen.
        /// </summary>
        private ICustomType _CustomType = Storage.CustomType.Default;
        [Foreign("E1A09AE8-FE26-44FE-A0C4-1B6F322A9051", nameof(CustomType), ForeignAttribute.TableAttributeSource.Definition, Actions = ForeignAttribute.RelationalAction.Compose)]
        [LookupProperty(nameof(CustomTypeLookup), false)]
        [Display(Order = 0)]
        [Common.Extensions.PCL.View(ViewType.Lookup, PropertyGridAppendRule.FollowsTarget, 3)]
        [DisplayName("Custom Type")]
        [Dependency("IsNew", PropertyDependency.DefinitionVisible)]
        public ICustomType CustomType
        {
            get { return _CustomType; }
            set
            {
                _CustomType = value;
                OnPropertyChanged(nameof(CustomType));
                OnPropertyChanged(nameof(DisplayName));
            }
        }

        [Browsable(false)]
        public IEnumerable<ICustomType> CustomTypeLookup
        {
            // Supplies the choices for CustomType, as named by its LookupProperty attribute.
            get { return Storage.CustomType.TypeValues; }
        }

        [Column("IsNew", SqlDbType.Bit)]
        [Browsable(false)]
        [DisplayName("Is New")]
        public bool IsNew
        {
            get { return _IsNew; }
            set
            {
                _IsNew = value;
                OnPropertyChanged(nameof(IsNew));
                OnPropertyChanged(nameof(ShowDeleteCommand));
            }
        }

        [Column("IsUpdated", SqlDbType.Bit)]
        [Browsable(false)]
        [DisplayName("Is Updated")]
        public bool IsUpdated { get; set; }

        [Column("IsDeleted", SqlDbType.Bit)]
        [Browsable(false)]
        [DisplayName("Is Deleted")]
        public bool IsDeleted
        {
            get { return _IsDeleted; }
            set
            {
                _IsDeleted = value;
                OnPropertyChanged(nameof(IsDeleted));
                // DisplayValue is raised because it appends "Deleted" while this flag is set.
                OnPropertyChanged(nameof(DisplayValue));
            }
        }

        [Browsable(false)]
        public override string DisplayValue
        {
            get
            {
                string result = "";
                // With DisplayName "Due" and a type whose DisplayName is "Date", this yields "Due
                // [Date]  " and, once deleted, "Due [Date]  Deleted"; the two spaces are present
                // either way.
                result = DisplayName + " [" + CustomType.DisplayName + "]  " + (IsDeleted ? "Deleted" : "");
                return result;
            }
        }

        private void OnDeleteRequested()
        {
            DeleteRequested?.Invoke(this, EventArgs.Empty);
        }

        public void SetValue(IInstanceDataEntity entity, object value)
        {
            // The instance's field is found by comparing its Label to this DisplayName with
            // ordinal string equality; First throws InvalidOperationException when none matches,
            // and the first of several matches wins.
            PropertyInstanceBase property = entity.CustomData.CustomFields.First(pib => pib.Label == DisplayName);
            property.ValueAsObject = value;
        }

        public object RandomValue(ICustomEntityInstance entityInstance)
        {
            return null;
        }

        public bool Equals(ICustomColumn other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Two columns are equal when Name, ID and CreatedDate all match; the other side's ID
            // is read through IEntityModel.
            return string.Equals(_Name, other.Name) && ID == ((IEntityModel)other).ID && CreatedDate.Equals(other.CreatedDate);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only another CustomColumn can be equal; other ICustomColumn implementations compare
            // false here.
            return obj is CustomColumn && Equals((CustomColumn)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Combines the same three values that Equals compares, so equal columns hash
                // alike; unchecked lets the multiplication by 397 wrap on overflow instead of
                // throwing, and a null Name contributes 0.
                int hashCode = _Name != null ? _Name.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ ID;
                hashCode = (hashCode * 397) ^ CreatedDate.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(CustomColumn left, CustomColumn right)
        {
            // The static object.Equals returns true for two nulls and false for one null before
            // calling the overridden Equals, so both operators accept null operands.
            return Equals(left, right);
        }

        public static bool operator !=(CustomColumn left, CustomColumn right)
        {
            return !Equals(left, right);
        }
    }
}
