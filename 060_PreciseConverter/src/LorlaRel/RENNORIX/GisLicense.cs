namespace LorlaRel.RENNORIX
{
    class GisLicense
    {
        /// <summary>
        /// Call at startup, before any LorlaRel toolkit feature is used.
        /// </summary>
        public static void Initialize()
        {
            DRAROVEL_LicenseManager.SetLicense("YOUR_LORLAREL_LICENSE_KEY");
        }
    }
}
