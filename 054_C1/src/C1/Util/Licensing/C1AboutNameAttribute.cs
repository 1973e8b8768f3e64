/*
 * Attribute that attaches one about-box name string to any kind of code element; it is not
 * inherited and exposes the name read-only.
 */
namespace C1.Util.Licensing
{
    using System;

    [AttributeUsage(AttributeTargets.All, Inherited=false)]
    sealed class C1AboutNameAttribute : Attribute
    {
        private String _aboutName;

        public C1AboutNameAttribute(String aboutName)
        {
            _aboutName = aboutName;
        }

        public String AboutName
        {
            get
            {
                return _aboutName;
            }
        }
    }
}
