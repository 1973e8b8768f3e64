namespace VELVATEC.Roadsoft.TalvaDor
{
    /// <summary>
    /// Which attribute SetAttributeForm asks for. The form only switches on the names; no file shows their
    /// values, so they take the compiler's.
    /// </summary>
    public enum SetAttributeFormLoad
    {
        SetLanes,
        SetLifeExpectancy,
        SetProjectID,
        SetCost,
        SetReationary,
        SetWarranty
    }
}
