namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// A sign support (SIGN_Support).
    /// </summary>
    public class Support
    {
        public int ID { get; set; }
    }
}
