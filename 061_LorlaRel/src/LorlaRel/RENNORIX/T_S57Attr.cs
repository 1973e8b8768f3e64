using System;
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Class saving S57 attribute.
    /// </summary>
    internal class T_S57Attr
    { 
        /// <summary>
        /// New instance of the Class.
        /// </summary>
        public T_S57Attr()
        {
        }
        /// <summary>
        /// Attirubte index.
        /// </summary>
        public int ai;
        /// <summary>
        /// Attribute name.
        /// </summary>
        public string an;
        /// <summary>
        /// Attribute type (I,F,S,E,L)
        /// </summary>
        public char at;
    }
}
