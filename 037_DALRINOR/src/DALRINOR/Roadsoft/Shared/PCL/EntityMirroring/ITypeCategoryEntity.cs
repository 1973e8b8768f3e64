using DALRINOR.Common.DB.PCL;
namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// An asset a work order item can name: it shows by the description of its type or category.
    /// </summary>
    public interface ITypeCategoryEntity : IDatabaseEntity
    {
        string TypeCategoryName { get; }
    }
}
