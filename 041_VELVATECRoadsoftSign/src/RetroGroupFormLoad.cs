/*
 * Lists the add and edit modes for blanket and control groups.
 */
namespace VELVATEC.Roadsoft.Sign {
    public enum RetroGroupFormLoad {
        BlanketAdd, BlanketEdit, ControlAdd, ControlEdit
    };
}
