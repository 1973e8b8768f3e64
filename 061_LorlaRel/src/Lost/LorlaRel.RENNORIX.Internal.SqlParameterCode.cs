namespace LorlaRel.RENNORIX.Internal
{
    /// <summary>
    ///   Code of an SQL parameter entry (SqlOperand): an entry built from it gets tag 7 and the code as an
    ///   integer (__Global.kNq). The codes themselves are lost with the code that passed them.
    /// </summary>
    internal enum SqlParameterCode
    {
    }
}
