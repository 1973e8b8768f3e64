namespace VELVATEC.Roadsoft.Sign.PCL.OM
{
    /// <summary>
    /// How the retroreflectivity of one sign is managed (SIGN_Retro): which methods apply, its
    /// groups and replacement years.
    /// </summary>
    public class SignRetro
    {
        public int RetroID { get; set; }
        public RetroBlanketGroup BlanketGroup { get; set; }
        public RetroControlGroup ControlGroup { get; set; }
        public short ESLReplaceYear { get; set; }
        public short UserReplaceYear { get; set; }
        public bool IsControlSign { get; set; }
        public string OtherField { get; set; } = "";
        public bool UseBlanketGroup { get; set; }
        public bool UseControlGroup { get; set; }
        public bool UseExpectedSignLife { get; set; }
        public bool UseMeasurement { get; set; }
        public bool UseOther { get; set; }
        public bool UseVisual { get; set; }
    }
}
