/*
 * Attribute pairing a product code with a product GUID string; several may sit on one assembly or
 * class, and ProviderInfo treats any assembly carrying one, matched by type name, as a product
 * assembly.
 */
namespace C1.Util.Licensing
{
    using System;

    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class, Inherited=false, AllowMultiple=true)]
    sealed class C1ProductInfoAttribute : Attribute
    {
        private String _productCode;
        private String _productGUID;

        public C1ProductInfoAttribute(String productCode, String productGUID)
        {
            _productCode = productCode;
            _productGUID = productGUID;
        }

        public String ProductCode
        {
            get
            {
                return _productCode;
            }
        }

        public String ProductGUID
        {
            get
            {
                return _productGUID;
            }
        }
    }
}
