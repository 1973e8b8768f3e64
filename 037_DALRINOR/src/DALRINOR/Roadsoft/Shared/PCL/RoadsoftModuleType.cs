using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// A Roadsoft module: one row of the zlk_Modules lookup table. The built-in modules are the
    /// members of RoadsoftModuleTypeLookup.RoadsoftModule, whose attributes give their map layer and
    /// default permissions; generic modules added at run time have rows only.
    /// </summary>
    [TableAttribute("zlk_Modules", "dbo", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public class RoadsoftModuleType : LookupValue
    {
        private static RoadsoftModuleTypeLookup _Modules;

        /// <summary>
        /// The lookup of every module, built on first use from the shared connection; Unspecified
        /// and None are always in it, whether or not the table has rows for them.
        /// </summary>
        public static RoadsoftModuleTypeLookup Modules
        {
            get
            {
                if (_Modules == null)
                {
                    _Modules = new RoadsoftModuleTypeLookup(SharedDAL.OM.ConnectionProvider);
                    InitializeLocalData(_Modules);
                    _Modules.Refreshed += (sender, args) => InitializeLocalData(_Modules);
                }

                return _Modules;
            }
        }

        private static void InitializeLocalData(RoadsoftModuleTypeLookup modules)
        {
            foreach (var local in new[] { Unspecified, None })
            {
                if (!modules.Any(mo => mo.ID == local.ID))
                    modules.Add(local);
            }
        }

        [Key]
        [ColumnAttribute("ID", System.Data.SqlDbType.SmallInt)]
        public override int ID
        {
            get { return base.ID; }
            set { base.ID = value; }
        }

        [StringLength(25)]
        [ColumnAttribute("Name", System.Data.SqlDbType.VarChar)]
        public string Name { get; set; }

        [StringLength(50)]
        [ColumnAttribute("Description", System.Data.SqlDbType.VarChar)]
        public override string Description
        {
            get { return base.Description; }
            set { base.Description = value; }
        }

        /// <summary>
        /// Returns this instance, letting a binding path point at the object itself.
        /// </summary>
        public RoadsoftModuleType Self
        {
            get { return this; }
        }

        [StringLength(25)]
        [ColumnAttribute("LegacyName", System.Data.SqlDbType.VarChar)]
        public string LegacyName { get; set; }

        /// <summary>
        /// The map layer of the module; a built-in module with no Layer attribute, and a row
        /// without one, give -1.
        /// </summary>
        [ColumnAttribute("LayerID", System.Data.SqlDbType.SmallInt)]
        public int LayerID
        {
            get
            {
                if (_LayerID.HasValue)
                    return _LayerID.Value;
                var layer = EnumAttribute<RoadsoftModuleTypeLookup.LayerAttribute>();
                return layer == null ? -1 : (int)layer.Layer;
            }
            set { _LayerID = value; }
        }

        private int? _LayerID;

        /// <summary>
        /// The permissions a new user gets for the module; None when the module has no
        /// ModuleDefaultPermissions attribute.
        /// </summary>
        public ModulePermissions DefaultPermissions
        {
            get
            {
                var attrib = EnumAttribute<ModuleDefaultPermissionsAttribute>();
                return attrib == null ? ModulePermissions.None : attrib.Permissions;
            }
        }

        /// <summary>The icon a custom module shows on its menus; null when none is stored.</summary>
        [ColumnAttribute("UserIcon", System.Data.SqlDbType.VarBinary)]
        public byte[] UserIcon { get; set; }

        /// <summary>
        /// Sets the icon in memory, then writes it to this row.
        /// </summary>
        public void UpdateUserIcon(byte[] icon, IDBConnectionProvider connection)
        {
            UserIcon = icon;
            DALRINOR.Common.DB.PCL.DAL.Inline.ExecuteNonQuery(connection,
                string.Format("UPDATE {0} SET [{1}] = @UserIcon WHERE [{2}] = @ID",
                              GetType().GetCustomAttribute<TableAttribute>().Name,
                              GetType().GetProperty("UserIcon").GetCustomAttribute<ColumnAttribute>().Name,
                              GetType().GetProperty("ID").GetCustomAttribute<ColumnAttribute>().Name),
                "@UserIcon", icon,
                "@ID", ID);
        }

        private T EnumAttribute<T>() where T : Attribute
        {
            var member = typeof(RoadsoftModuleTypeLookup.RoadsoftModule).GetRuntimeField(((RoadsoftModuleTypeLookup.RoadsoftModule)ID).ToString());
            return member?.GetCustomAttribute<T>();
        }

        /// <summary>
        /// The module with this ID: the row of the lookup, or for a built-in module missing from
        /// the table, an in-memory module made from its enum member.
        /// </summary>
        private static RoadsoftModuleType Get(RoadsoftModuleTypeLookup.RoadsoftModule module)
        {
            return Modules.FirstOrDefault(mo => mo.ID == (int)module) ?? FromEnum(module);
        }

        private static RoadsoftModuleType FromEnum(RoadsoftModuleTypeLookup.RoadsoftModule module)
        {
            var member = typeof(RoadsoftModuleTypeLookup.RoadsoftModule).GetRuntimeField(module.ToString());
            return new RoadsoftModuleType
            {
                ID = (int)module,
                Name = module.ToString(),
                Description = member?.GetCustomAttribute<System.ComponentModel.DescriptionAttribute>()?.Description ?? module.ToString(),
                LegacyName = member?.GetCustomAttribute<LegacyNameAttribute>()?.Name
            };
        }

        private static RoadsoftModuleType _Unspecified, _None;

        public static RoadsoftModuleType Unspecified => _Unspecified ?? (_Unspecified = FromEnum(RoadsoftModuleTypeLookup.RoadsoftModule.Unspecified));
        public static RoadsoftModuleType None => _None ?? (_None = FromEnum(RoadsoftModuleTypeLookup.RoadsoftModule.None));
        public static RoadsoftModuleType Bridge => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Bridge);
        public static RoadsoftModuleType Crash => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Crash);
        public static RoadsoftModuleType Culvert => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Culvert);
        public static RoadsoftModuleType Driveway => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Driveway);
        public static RoadsoftModuleType Guardrail => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Guardrail);
        public static RoadsoftModuleType Intersection => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Intersection);
        public static RoadsoftModuleType LinearPavementMarking => Get(RoadsoftModuleTypeLookup.RoadsoftModule.LinearPavementMarking);
        public static RoadsoftModuleType PointPavementMarking => Get(RoadsoftModuleTypeLookup.RoadsoftModule.PointPavementMarking);
        public static RoadsoftModuleType Road => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Road);
        public static RoadsoftModuleType Sidewalk => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Sidewalk);
        public static RoadsoftModuleType Sign => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Sign);
        public static RoadsoftModuleType TrafficSignal => Get(RoadsoftModuleTypeLookup.RoadsoftModule.TrafficSignal);
        public static RoadsoftModuleType MapMarkup => Get(RoadsoftModuleTypeLookup.RoadsoftModule.MapMarkup);
        public static RoadsoftModuleType TrafficCount => Get(RoadsoftModuleTypeLookup.RoadsoftModule.TrafficCount);
        public static RoadsoftModuleType Project => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Project);
        public static RoadsoftModuleType Interchange => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Interchange);
        public static RoadsoftModuleType Utility => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Utility);
        public static RoadsoftModuleType GenericMaster => Get(RoadsoftModuleTypeLookup.RoadsoftModule.GenericMaster);
        public static RoadsoftModuleType Generic => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Generic);
        public static RoadsoftModuleType PhotologMaster => Get(RoadsoftModuleTypeLookup.RoadsoftModule.PhotologMaster);
        public static RoadsoftModuleType Photolog => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Photolog);
        public static RoadsoftModuleType URCISample => Get(RoadsoftModuleTypeLookup.RoadsoftModule.URCISample);
        public static RoadsoftModuleType MapAnnotation => Get(RoadsoftModuleTypeLookup.RoadsoftModule.MapAnnotation);
        public static RoadsoftModuleType CustomPoint => Get(RoadsoftModuleTypeLookup.RoadsoftModule.CustomPoint);
        public static RoadsoftModuleType CustomLine => Get(RoadsoftModuleTypeLookup.RoadsoftModule.CustomLine);
        public static RoadsoftModuleType Strategy => Get(RoadsoftModuleTypeLookup.RoadsoftModule.Strategy);

        /// <summary>Lets a module be used wherever an int ID is expected.</summary>
        public static implicit operator int(RoadsoftModuleType module)
        {
            return module.ID;
        }

        /// <summary>The module with this ID; an ID that no module has throws.</summary>
        public static explicit operator RoadsoftModuleType(int id)
        {
            if (id == Unspecified.ID)
                return Unspecified;
            var module = Modules.GetByID(id);
            if (module == null && Enum.IsDefined(typeof(RoadsoftModuleTypeLookup.RoadsoftModule), (short)id))
                module = FromEnum((RoadsoftModuleTypeLookup.RoadsoftModule)id);
            if (module == null)
                throw new ArgumentOutOfRangeException(nameof(id));
            return module;
        }

        public static explicit operator RoadsoftModuleType(short id)
        {
            return (RoadsoftModuleType)(int)id;
        }

        public override string ToString()
        {
            return Description ?? Name;
        }
    }
}
