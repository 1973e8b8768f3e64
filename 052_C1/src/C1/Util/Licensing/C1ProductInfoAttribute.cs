namespace C1.Util.Licensing
{
	using System;

	/// <summary>
	/// Specifies the name of the product assembly, which is used in validating
	/// the runtime license.
	/// </summary>
	[System.AttributeUsage(System.AttributeTargets.Assembly|System.AttributeTargets.Class, Inherited=false, AllowMultiple=true)]
	internal sealed class C1ProductInfoAttribute : System.Attribute
	{
		private string _productCode;
		private string _productGUID;

		/// <summary>
		/// Neither argument is checked; null is stored as given.
		/// </summary>
		public C1ProductInfoAttribute(string productCode, string productGUID)
		{
			_productCode = productCode;
			_productGUID = productGUID;
		}

		public string ProductCode
		{
			get
			{
				return _productCode;
			}
		}

		public string ProductGUID
		{
			get
			{
				return _productGUID;
			}
		}

	}
}
