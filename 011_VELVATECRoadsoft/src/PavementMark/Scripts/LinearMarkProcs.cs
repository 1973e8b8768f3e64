/*
 * Gathers, as string constants, the LMARK_ names used for linear mark segments, shapes and PR
 * number data.
 */
namespace VELVATEC.Roadsoft.PavementMark.Scripts
{
    public static class LinearMarkProcs
    {
        public const string CREATE_SEGMENT = "LMARK_CreateSegment";
        public const string GET_LINEAR_MARK_PR_NO_DATA = "LMARK_GetLinearMarkPRNoData";
        public const string GET_SEMGENT_AND_SHAPE_DATA = "LMARK_GetSegmentsAndShapeData";
        public const string GET_SHAPE_DATA = "LMARK_GetShapeData";
    }
}
