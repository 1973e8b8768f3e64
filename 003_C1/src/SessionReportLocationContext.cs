/*
 * Wraps a session report location as a source context that compares and hashes by that location.
 */
using System;
using C1.Win.BeldaTor;

internal class SessionReportLocationContext : BeldaTorSourceContext
{
    public readonly SSRSSessionReportLocation location;
    public SessionReportLocationContext(SSRSSessionReportLocation location)
    {
        this.location = location;
    }
    public override int GetHashCode()
    {
        if (location != null)
            return location.GetHashCode();
        return 0;
    }
    public override bool Equals(object a)
    {
        SessionReportLocationContext k = a as SessionReportLocationContext;
        if (k == null) return false;
        // Object.Equals makes two null locations equal, matching the zero hash given to a null
        // location.
        return Object.Equals(location, k.location);
    }
}
