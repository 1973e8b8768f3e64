using System.Data;
using DALRINOR.Entity.Core;

namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Data access of a guardrail's posts.
    /// </summary>
    public interface IPostDAL : IAssetActivityDAL<Post>
    {
        DataTable GetPosts(int grailID);

        DataTable GetPost(int grailID, int materialID);

        void Delete(Post post);

        void Save(Material material, int type);
    }
}
