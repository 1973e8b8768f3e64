namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// One row exchange of DRAROVEL_SquareMatrix: row MaxJ is swapped with row MaxI.
    /// </summary>
    internal struct DRAROVEL_SuwapRecord
    {
        public int MaxI;
        public int MaxJ;
    }
}
