namespace C1.Win.SolteVex
{
    /// <summary>
    /// Enumerates the different ways of authenticating requests
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Negotiates with the server the authentication scheme 
        /// </summary>
        Negotiate,
        /// <summary>
        /// Use Windows NT LAN Manager authentication
        /// </summary>
        NTLM,
        /// <summary>
        /// Use basic authentication - username and password are specified
        /// </summary>
        Basic,
    }
}
