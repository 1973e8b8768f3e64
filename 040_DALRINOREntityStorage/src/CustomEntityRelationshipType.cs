/*
 * Defines the catalogue of entity relationship kinds as a StrategyModel, pairing each built-in
 * kind with the RelationshipTypeStrategy that handles it. Six built-in instances are created
 * lazily in a private nested class, each carrying a GUID string from BuiltIn plus a display name
 * and description. The static constructor registers every one of them with ToolBox together with
 * its strategy, so the registrations exist before any static member or instance of the class is
 * used. GetStrategyType then finds a registered kind by its GUID string.
 */
using System;
using System.Data.SqlClient;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Entity Relationship Type")]
    [Table("EntityRelationshipType", "CustomFields", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class CustomEntityRelationshipType : StrategyModel<CustomEntityRelationshipType, RelationshipTypeStrategy>
    {
        /// <summary>
        /// Each property creates its instance on first read and keeps it in the backing field
        /// through ??, so the object registered with ToolBox is the same one every later read
        /// returns.
        /// </summary>
        private static class DefaultEntityRelationshipTypes
        {
            private enum DefaultEntityRelationship
            {
                OneToOneIDInHost,
                OneToOneIDInForeign,
                OneToManyIDInHost,
                OneToManyIDInForeign,
                OneToManyJunction,
                ManyToMany
            };

            private static CustomEntityRelationshipType _OneToOneIDInHost;
            public static CustomEntityRelationshipType OneToOneIDInHost
            {
                get
                {
                    return _OneToOneIDInHost = _OneToOneIDInHost ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.ONE_TO_ONE_ID_IN_HOST,
                        DisplayName = "One To One In Host",
                        DetailedDescription = "One to one relationship with the ID field being placed in the host table."
                    };
                }
            }

            private static CustomEntityRelationshipType _OneToOneIDInForeign;
            public static CustomEntityRelationshipType OneToOneIDInForeign
            {
                get
                {
                    return _OneToOneIDInForeign = _OneToOneIDInForeign ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.ONE_TO_ONE_ID_IN_FOREIGN,
                        DisplayName = "One To One In Foreign",
                        DetailedDescription = "One to one relationship with the ID field being placed in the foreign table."
                    };
                }
            }

            private static CustomEntityRelationshipType _OneToManyIDInHost;
            public static CustomEntityRelationshipType OneToManyIDInHost
            {
                get
                {
                    return _OneToManyIDInHost = _OneToManyIDInHost ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.ONE_TO_MANY_ID_IN_HOST,
                        DisplayName = "One To Many In Host",
                        DetailedDescription = "One to many relationship with the ID field being placed in the host table."
                    };
                }
            }

            private static CustomEntityRelationshipType _OneToManyIDInForeign;
            public static CustomEntityRelationshipType OneToManyIDInForeign
            {
                get
                {
                    return _OneToManyIDInForeign = _OneToManyIDInForeign ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.ONE_TO_MANY_ID_IN_FOREIGN,
                        DisplayName = "One To Many In Foreign",
                        DetailedDescription = "One to many relationship with the ID field being placed in the foreign table."
                    };
                }
            }


            private static CustomEntityRelationshipType _OneToManyJunction;
            public static CustomEntityRelationshipType OneToManyJunction
            {
                get
                {
                    return _OneToManyJunction = _OneToManyJunction ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.ONE_TO_MANY_JUNCTION_TABLE,
                        DisplayName = "One To Many Junction",
                        DetailedDescription = "One to many relationship with the ID fields being placed in a junction table."
                    };
                }
            }

            private static CustomEntityRelationshipType _ManyToMany;
            public static CustomEntityRelationshipType ManyToMany
            {
                get
                {
                    return _ManyToMany = _ManyToMany ?? new CustomEntityRelationshipType()
                    {
                        Guid = BuiltIn.MANY_TO_MANY,
                        DisplayName = "Many To Many",
                        DetailedDescription = "Many to many relationship with the ID fields being placed in a junction table."
                    };
                }
            }
        }

        /// <summary>
        /// These are the GUID strings assigned to the built-in kinds. CustomEntityRelationship uses
        /// them as constants in its Foreign attributes, and GetStrategyType compares registered
        /// kinds against values like these.
        /// </summary>
        public static class BuiltIn
        {
            public const string ONE_TO_ONE_ID_IN_HOST = "0B2D4AC0-A80A-4F9D-A73F-384EF983C20E";
            public const string ONE_TO_ONE_ID_IN_FOREIGN = "3FE39F68-295D-42A1-BF08-8FE7CE371705";
            public const string ONE_TO_MANY_ID_IN_HOST = "E1A09AE8-FE26-44FE-A0C4-1B6F322A9051";
            public const string ONE_TO_MANY_ID_IN_FOREIGN = "BB772DAE-5B88-448C-A87E-1DD78133585B";
            public const string ONE_TO_MANY_JUNCTION_TABLE = "3EE4C5BA-D44F-475A-AE7C-581A5B71D29C";
            public const string MANY_TO_MANY = "7C6DE3D7-267D-46AC-9A69-B996BFCE70B7";
        }

        /// <summary>
        /// Runs once before the type is first used, so by the time Strategies or GetStrategyType is
        /// called all six default pairs have been registered.
        /// </summary>
        static CustomEntityRelationshipType()
        {
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.OneToOneIDInHost, new OneToOneIDInHostStrategy());
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.OneToOneIDInForeign, new OneToOneIDInForeignStrategy());
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.OneToManyIDInHost, new OneToManyIDInHostStrategy());
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.OneToManyIDInForeign, new OneToManyIDInForeignStrategy());
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.OneToManyJunction, new OneToManyJunctionTableStrategy());
            ToolBox.RegisterDefault(DefaultEntityRelationshipTypes.ManyToMany, new ManyToManyStrategy());
        }

        /// <summary>
        /// Reads ToolBox.Values on every access rather than caching a copy.
        /// </summary>
        public static IEnumerable<KeyValuePair<CustomEntityRelationshipType, RelationshipTypeStrategy>>  Strategies => ToolBox.Values;


        /// <summary>
        /// Compares each registered kind's Guid with the argument using == and returns the kind
        /// from the first matching pair. First throws InvalidOperationException when nothing
        /// matches, so an unknown GUID raises an exception rather than returning null.
        /// </summary>
        public static CustomEntityRelationshipType GetStrategyType(string guid)
        {
            return Strategies.First(st => st.Key.Guid == guid).Key;
        }

        /// <summary>
        /// Returns a fresh blank instance on every call with nothing assigned here, so two
        /// Undefined values are always separate objects.
        /// </summary>
        public static CustomEntityRelationshipType Undefined
        {
            get { return new CustomEntityRelationshipType(); }
        }

        public CustomEntityRelationshipType() { }
    }
}
