namespace VELVATEC.Roadsoft
{
    /// <summary>
    /// Culvert, channel and waterway condition rating, as the culvert and driveway records store it
    /// (a small number, 0 for not rated). The callers show the codes; they name none of them here.
    /// </summary>
    public enum CulvertChannelWaterwayRatings : short
    {
        Unknown = 0, // code chosen, no file shows it: the driveway DAL writes 0 where no culvert condition is set
        NotRated = Unknown, // the culvert activity form's name for a rating not given
        Good = 1, // code chosen, no file shows it: the rating a new culvert rating starts with
    }
}
