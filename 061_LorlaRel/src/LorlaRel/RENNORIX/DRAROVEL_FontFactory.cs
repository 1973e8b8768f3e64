namespace LorlaRel.RENNORIX
{
    using System;

    /// <summary>
    ///   Abstract factory class producing graphic primitives: fonts.
    /// </summary>
    public abstract class DRAROVEL_FontFactory
    {
        /// <summary>
        ///   Create an instance.
        /// </summary>
        protected internal DRAROVEL_FontFactory()
            : base()
        {
        }

        /// <summary>
        ///  For internal use only.
        /// </summary>
        /// <param name="_name">
        ///   font name
        /// </param>
        /// <param name="_size">
        ///   font size
        /// </param>
        /// <param name="_style">
        ///   font style
        /// </param>
        /// <param name="_color">
        ///   font color
        /// </param>
        /// <returns>
        ///   created font
        /// </returns>
        public abstract DRAROVEL_Font DoCreate(
           String _name,
           int _size,
           DRAROVEL_FontStyle _style,
           DRAROVEL_Color _color
        );

        /// <summary>
        ///   For internal use only.
        /// </summary>
        /// <param name="_font">
        ///   native font object
        /// </param>
        /// <returns>
        ///   created font
        /// </returns>
        public abstract DRAROVEL_Font DoCreateFromFont(
            Object _font
        );
    }
}
