/*
 * Gives the guardrail module its post data access through IPostDAL. Saving and deleting hand off
 * to the Material object itself, while every read and activity-load method throws
 * NotSupportedException.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Core;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.CrossModule.OM;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
    public class PostDAL : DALBase, IPostDAL
    {
        #region Constructors

        public PostDAL(IDBConnectionProvider connectionProvider)
            : base(connectionProvider)
        { }

        #endregion

        #region Add, Update, Remove

        public DataTable GetPosts(int grailID)
        {
            throw new NotSupportedException();
        }

        public DataTable GetPost(int grailID, int materialID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The post is cast to Material to reach Material.Delete; the cast throws if the post is
        /// not a Material.
        /// </summary>
        public void Delete(Post post)
        {
            ((Material)post).Delete();
        }

        /// <summary>
        /// The type argument is passed unchanged to Material.Save.
        /// </summary>
        public void Save(Material material, int type)
        {
            material.Save(type);
        }

        #endregion

        #region Activities

        public ObservableCollection<Post> LoadActivities(int assetID)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The sub-asset ID is ignored and the call forwards to the one-argument overload, so it
        /// throws the same NotSupportedException.
        /// </summary>
        public ObservableCollection<Post> LoadActivities(int assetID, int subAssetID)
        {
            return LoadActivities(assetID);
        }

        #endregion
    }
}
