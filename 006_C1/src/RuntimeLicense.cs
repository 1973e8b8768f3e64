using System.ComponentModel;

/// <summary>
/// The <see cref="License"/> class that holds key for components.
/// </summary>
internal class RuntimeLicense : License
{
  private string licenseKey;

  public RuntimeLicense(string key)
  {
    licenseKey = key;
  }

  /// <summary>
  /// Gets the license key.
  /// </summary>
  public override string LicenseKey => licenseKey;

  public override void Dispose()
  {
  }
}
