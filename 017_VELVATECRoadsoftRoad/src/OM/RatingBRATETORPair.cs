namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// One point of a deterioration curve: a rating and its BRATETOR (years before the rating
    /// reaches the critical distress point, negative once past it).
    /// </summary>
    public class RatingBRATETORPair
    {
        public RatingBRATETORPair(int bratetor, byte rating)
        {
            BRATETOR = bratetor;
            Rating = rating;
        }

        public int BRATETOR { get; set; }
        public byte Rating { get; set; }
    }
}
