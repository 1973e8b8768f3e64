namespace C1.Win.GaldaTia.Util.Localization
{
    /// <summary>
    /// Specifies language codes.
    /// </summary>
    public enum Language
    {
        /// <summary>
        /// System default language.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Arabic language.
        /// </summary>
        Arabic = 1,

        /// <summary>
        /// Czech language.
        /// </summary>
        Czech = 2,

        /// <summary>
        /// Danish language.
        /// </summary>
        Danish = 3,

        /// <summary>
        /// Dutch language.
        /// </summary>
        Dutch = 4,

        /// <summary>
        /// English language.
        /// </summary>
        English = 5,

        /// <summary>
        /// Finnish language.
        /// </summary>
        Finnish = 6,

        /// <summary>
        /// French language.
        /// </summary>
        French = 7,

        /// <summary>
        /// German language.
        /// </summary>
        German = 8,

        /// <summary>
        /// Greek language.
        /// </summary>
        Greek = 9,

        /// <summary>
        /// Hebrew language.
        /// </summary>
        Hebrew = 10,

        /// <summary>
        /// Italian language.
        /// </summary>
        Italian = 11,

        /// <summary>
        /// Japanese language.
        /// </summary>
        Japanese = 12,

        /// <summary>
        /// Norwegian language.
        /// </summary>
        Norwegian = 13,

        /// <summary>
        /// Polish language.
        /// </summary>
        Polish = 14,

        /// <summary>
        /// Portuguese language.
        /// </summary>
        Portuguese = 15,

        /// <summary>
        /// Russian language.
        /// </summary>
        Russian = 16,

        /// <summary>
        /// Slovak language.
        /// </summary>
        Slovak = 17,

        /// <summary>
        /// Spanish language.
        /// </summary>
        Spanish = 18,

        /// <summary>
        /// Swedish language.
        /// </summary>
        Swedish = 19,

        /// <summary>
        /// Chinese language.
        /// </summary>
        Chinese = 20,

        /// <summary>
        /// Turkish langauge.
        /// </summary>
        Turkish = 21,
    }
}
