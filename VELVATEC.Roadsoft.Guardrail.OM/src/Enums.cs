namespace VELVATEC.Roadsoft.Guardrail.OM
{
    /// <summary>
    /// Kind of a guardrail material row; its name is what GRAIL_GetMaterial_byType matches.
    /// </summary>
    public enum MaterialType
    {
        Beam,
        Post,
        Block
    }

    /// <summary>
    /// Condition found by an inspection; NotRated (0) is what an unreadable stored value loads as.
    /// The other codes follow the order of the conditions offered on the inspection form.
    /// </summary>
    public enum GuardrailCondition : byte
    {
        NotRated = 0,
        ReplaceCritical = 1,
        ReplaceModerate = 2,
        Satisfactory = 3,
        SystemChange = 4,
        Maintain = 5
    }

    /// <summary>
    /// Unit of a length measured in an inspection; the codes are those of the shared length units
    /// (zShared.LengthUnit), 0 where a stored value can't be read.
    /// </summary>
    public enum Unit : byte
    {
        feet = 2
    }

    /// <summary>
    /// Unit of a guardrail's user length, by its code in GRAIL.LengthUnit (the shared length unit
    /// codes: 4 miles, 2 feet).
    /// </summary>
    public enum Unit_UserLength
    {
        MI1 = 4,
        MI320 = 2
    }
}
