/*
 * Describes one stored setting row with a key, a user id, a value and an ID key column. The user
 * id column reads an explicitly set number, otherwise it falls back to the attached IUserInfo.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Entity.Storage
{
   public class Setting : IEntityModel
   {
      [Column("Key", SqlDbType.VarChar, 200)]
      public string Key { get; set; }

      /// <summary>
      /// -1 means not set explicitly, so the getter uses UserID.ID instead, which requires UserID
      /// to be assigned.
      /// </summary>
      private int _UserIdentifier = -1;
      [Column("UserID", SqlDbType.Int)]
      public int UserIdentifier
      {
         get
         {
            if (_UserIdentifier != -1)
            {
               return _UserIdentifier;
            }
            return UserID.ID;
         }
         set { _UserIdentifier = value; }
      }

      public IUserInfo UserID { get; set; }

      [Column("Value", SqlDbType.VarBinary)]
      public object Value { get; set; }

      [Browsable(false)]
      public string Guid { get; set; } = "";

      #region IEntityModel Members
      [Key]
      [Column("ID", SqlDbType.Int)]
      public int ID { get; set; }

      public void DatabaseStateInitialized()
      {
      }

      /// <summary>
      /// This property has no setter, and DatabaseStateInitialized does nothing, so the value stays
      /// false.
      /// </summary>
      public bool IsDatabaseStateInitialized { get; }
      #endregion //IEntityModel Members
   }
}
