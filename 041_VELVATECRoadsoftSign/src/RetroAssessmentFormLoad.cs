/*
 * Lists the add, edit and delete modes for visual and measurement assessments.
 */
namespace VELVATEC.Roadsoft.Sign {
    public enum RetroAssessmentFormLoad {
        VisualAdd, VisualEdit, MeasurementAdd, MeasurementEdit, MeasurementDelete, VisualDelete
    };
}
