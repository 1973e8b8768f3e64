/*
 * Declares the concrete ProductInfo2 products that licenses can name, each fixing a product GUID,
 * a display name and a comma-separated ExtraInfo code list. LicenseData<T> rejects a license whose
 * decoded ProductId differs from the GUID given here. ProductLicenseManager accepts a license only
 * if one of its ExtraInfo codes equals a ProductCode on the assembly's C1ProductInfoAttribute.
 * Each JP variant repeats its base edition's codes under a different GUID, so licenses for either
 * one cover the same assemblies.
 */
using System;

internal class WpfProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("c02c28b7-1c24-4109-8eb3-f99c3905f3f1"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WPF Edition"; }
  }

  public override string ExtraInfo
  {
    // The text is split on commas and each code is compared verbatim against the assembly's
    // declared product codes.
    get { return "S6"; }
  }

  /// <summary>
  /// A public parameterless constructor is needed because products are created through
  /// Activator.CreateInstance&lt;T&gt; under the new() constraint.
  /// </summary>
  public WpfProductInfo()
  {
  }
}

internal class WinFormsProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("da3d5d14-691f-4908-aa3c-fd3239734232"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WinForms Edition"; }
  }

  public override string ExtraInfo
  {
    get { return "S8"; }
  }

  public WinFormsProductInfo()
  {
  }
}

internal class MvcProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("839e1737-f256-46ea-b391-50da451c13a4"); }
  }

  public override string ProductName
  {
    get { return "VelteNor ASP.NET MVC Edition"; }
  }

  public override string ExtraInfo
  {
    get { return "AH"; }
  }

  public MvcProductInfo()
  {
  }
}

internal class WebFormsProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("66129dc3-6206-4481-af49-00d38c22db2d"); }
  }

  public override string ProductName
  {
    get { return "VelteNor ASP.NET WebForms Edition"; }
  }

  public override string ExtraInfo
  {
    // Holds two codes, so a license for this product is accepted by assemblies tagged with either
    // one.
    get { return "S9,AW"; }
  }

  public WebFormsProductInfo()
  {
  }
}

internal class WinUIProductInfo : ProductInfo2
{
  /// <summary>
  /// Both WinUI products are left out of ProductLicenseManager's fixed type list and are reached
  /// only through its reflection scan of ProductInfo2 subclasses.
  /// </summary>
  public override Guid ProductId
  {
    get { return new Guid("2a3824b1-d97d-4084-9803-135f20af54e6"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WinUI Edition"; }
  }

  public override string ExtraInfo
  {
    get { return "WU"; }
  }

  public WinUIProductInfo()
  {
  }
}

internal class StudioEnterpriseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("331cf6cd-b73c-429f-ba79-fa2f85eebd68"); }
  }

  public override string ProductName
  {
    get { return "VelteNor Studio Enterprise"; }
  }

  public override string ExtraInfo
  {
    // Holds two codes, so this license covers assemblies tagged with either one.
    get { return "SE,SU"; }
  }

  public StudioEnterpriseProductInfo()
  {
  }
}

internal class DataServicesProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("44f06ce6-f604-4c52-9e69-a00cf1af27fb"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WinForms Data Services Edition"; }
  }

  public override string ExtraInfo
  {
    get { return "WD"; }
  }

  public DataServicesProductInfo()
  {
  }
}

internal class WpfJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    // Upper-case hex parses to the same Guid as lower-case, so letter case here does not affect
    // matching against the license payload.
    get { return new Guid("4327EAF8-AA02-40A6-B9F6-3D007C039055"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WPF Edition JP"; }
  }

  public override string ExtraInfo
  {
    get { return "S6"; }
  }

  public WpfJapaneseProductInfo()
  {
  }
}

internal class WinFormsJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("1E2DD705-CD7C-42CE-8098-C4717DF794B1"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WinForms Edition JP"; }
  }

  public override string ExtraInfo
  {
    get { return "S8"; }
  }

  public WinFormsJapaneseProductInfo()
  {
  }
}

internal class MvcJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("B78FAC6C-CC85-4A78-A08F-FF3556EDFA97"); }
  }

  public override string ProductName
  {
    get { return "VelteNor ASP.NET MVC Edition JP"; }
  }

  public override string ExtraInfo
  {
    get { return "AH"; }
  }

  public MvcJapaneseProductInfo()
  {
  }
}

internal class WebFormsJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("b874b8f2-1dae-4095-9c10-a4494c370216"); }
  }

  public override string ProductName
  {
    get { return "VelteNor ASP.NET Web Forms Edition JP"; }
  }

  public override string ExtraInfo
  {
    get { return "S9,AW"; }
  }

  public WebFormsJapaneseProductInfo()
  {
  }
}

internal class WinUIJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("7f8926f2-7304-4284-8fe2-b0c0874bdd6b"); }
  }

  public override string ProductName
  {
    get { return "VelteNor WinUI Edition JP"; }
  }

  public override string ExtraInfo
  {
    get { return "WU"; }
  }

  public WinUIJapaneseProductInfo()
  {
  }
}

internal class StudioEnterpriseJapaneseProductInfo : ProductInfo2
{
  public override Guid ProductId
  {
    get { return new Guid("154B86E3-6B5B-4B2E-ACDC-91D24D249879"); }
  }

  public override string ProductName
  {
    get { return "VelteNor Studio Enterprise JP"; }
  }

  public override string ExtraInfo
  {
    get { return "SE,SU"; }
  }

  public StudioEnterpriseJapaneseProductInfo()
  {
  }
}
