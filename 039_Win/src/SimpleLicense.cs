/*
 * Minimal License whose key is the status text handed over by GetLicense; Dispose has nothing to
 * release.
 */
using System.ComponentModel;

internal class SimpleLicense : License
{
	private string _key;

	public SimpleLicense(string key)
	{
		this._key = key;
	}

	public override string LicenseKey
	{
		get { return _key; }
	}

	public override void Dispose()
	{
		/* nop */
	}
}
