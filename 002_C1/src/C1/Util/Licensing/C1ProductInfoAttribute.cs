using System;
namespace C1.Util.Licensing
	{
	/// <summary>
	/// Associates a product code and a product GUID with a component or an assembly.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, Inherited = false, AllowMultiple=true)]
	sealed class C1ProductInfoAttribute : Attribute
	{
		private string _productCode;
		private string _productGUID;

		/// <summary>
		/// Initializes the attribute with a product code and a product GUID.
		/// Several attributes may exist on a given component or assembly.
		/// </summary>
		public C1ProductInfoAttribute(string productCode, string productGUID)
		{
			_productCode = productCode;
			_productGUID = productGUID;
		}

		/// <summary>
		/// The product code associated to the component.
		/// </summary>
		public string ProductCode
		{
			get
			{
				return _productCode;		
			}
		}

		/// <summary>
		/// The GUID associated to the product.
		/// </summary>
		public string ProductGUID
		{
			get
			{
				return _productGUID;		
			}
		}
	}
}
