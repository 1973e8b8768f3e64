#pragma warning disable 1591 // xml comments

using System;

namespace C1.Util.Licensing {
	/// <summary>
	/// Product info attribute for License Checker.
	/// </summary>
	[AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class,Inherited=false, AllowMultiple=true)]
	internal sealed class C1ProductInfoAttribute : Attribute {
		/// <summary>
		/// Both values are kept exactly as given, with no checks; the attribute may be applied
		/// several times to one assembly or class.
		/// </summary>
		private string _productCode;
		private string _productGUID;


		/// <summary>
		/// Initialize a new instance of the C1ProductInfoAttribute.
		/// </summary>
		/// <param name="productCode">Product code.</param>
		/// <param name="productGUID">Product GUID.</param>
		public C1ProductInfoAttribute(string productCode, string productGUID) {
			_productCode = productCode;
			_productGUID = productGUID;
		}

		
		/// <summary>
		/// Product Code.
		/// </summary>
		public string ProductCode{
			get{ return _productCode;}
		}


		/// <summary>
		/// Product GUID.
		/// </summary>
		public string ProductGUID {
			get { return _productGUID; }
		}
	}
}
#pragma warning restore 1591 // xml comments
