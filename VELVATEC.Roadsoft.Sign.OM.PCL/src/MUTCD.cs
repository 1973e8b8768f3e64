namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// A code of the sign library (SIGN_MUTCD) with its description.
    /// </summary>
    public class MUTCD
    {
        public MUTCD(string code, string description)
        {
            Code = code;
            Description = description;
        }

        public string Code { get; set; }
        public string Description { get; set; }
    }
}
