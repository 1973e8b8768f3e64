/*
 * Pairs a model kind, either sub-asset or activity, with the relationship resolver used to reach
 * it; both are set once in the constructor and are read-only after that.
 */
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.ReportCustomization
{
    public class ModuleListModelType
    {
        #region Enums

        public enum ModelType
        {
            SubAsset,
            Activity,
        }

        #endregion

        #region Constructors

        public ModuleListModelType(ModelType type, IRelationshipResolver resolver)
        {
            Type = type;
            Resolver = resolver;
        }

        #endregion

        #region Properties

        public IRelationshipResolver Resolver { get; }
        public ModelType Type { get; }

        #endregion
    }
}
