/*
 * A BinaryReader whose constructors hand their arguments straight to the base class and which
 * differs only in how it is disposed.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using __Global = LorlaRel.RTL.__Global;
namespace Internal
{
    using global::System.Collections.Generic;
	using System.IO;
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;

    #region .Internal
    internal class DRAROVEL_KeepOpenBinaryReader
        : global::System.IO.BinaryReader
    {
        /// <summary>
        /// The empty override skips BinaryReader's own disposal, so Dispose and Close leave the
        /// underlying stream open even when _leaveOpen is false or not given.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
        }

        public DRAROVEL_KeepOpenBinaryReader(Stream _input, global::System.Text.Encoding _encoding, bool _leaveOpen)
            : base(_input, _encoding, _leaveOpen)
        {
        }

        public DRAROVEL_KeepOpenBinaryReader(Stream _input, global::System.Text.Encoding _encoding)
            : base(_input, _encoding)
        {
        }

        public DRAROVEL_KeepOpenBinaryReader(Stream _input)
            : base(_input)
        {
        }

    }
    #endregion .Internal
}
