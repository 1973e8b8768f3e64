/*
 * A License that only carries a key string; Dispose has nothing to release.
 */
using System.ComponentModel;

class KeyLicense : License
{
    private string licenseKey;

    public KeyLicense(string licenseKey)
    {
        this.licenseKey = licenseKey;
    }

    public override string LicenseKey
    {
        get { return licenseKey; }
    }

    public override void Dispose()
    {
    }
}
