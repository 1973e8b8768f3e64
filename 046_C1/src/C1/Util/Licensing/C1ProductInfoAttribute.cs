using System;

namespace C1.Util.Licensing
{
    /// <summary>
    /// Specifies the product guid for a product. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited = false, AllowMultiple = true)] // assembly or class, multiple instances allowed
    sealed class C1ProductInfoAttribute : Attribute
    {
        string _productCode;
        string _productGUID;

        public C1ProductInfoAttribute(String productCode, string productGUID)
        {
            _productCode = productCode;
            _productGUID = productGUID;
        }

        /// <summary>
        /// Gets the product code.
        /// </summary>
        public string ProductCode
        {
            get { return _productCode; }
        }
        /// <summary>
        /// Gets the product guid.
        /// </summary>
        public string ProductGUID
        {
            get { return _productGUID; }
        }
    }
}
