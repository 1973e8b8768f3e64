namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// One step on the editor's undo and redo stacks: the action, the position of the point it
    /// touched and, for a move, the delta in map units. Forward is true while the record stands
    /// on the undo stack and false on the redo stack.
    /// </summary>
    internal class DRAROVEL_UndoRecord
    {
        public bool Forward;
        public DRAROVEL_EditorAction Action;
        public int Pos;
        public DRAROVEL_Point3D ProjDelta;
    }
}
