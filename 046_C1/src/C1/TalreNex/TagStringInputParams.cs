/*
 * Input parameters for a string tag value, holding only a maximum length that defaults to
 * MaxLengthLimit (32767). The length is written in the native format under id 1001 only when it
 * differs from that default. AssignFrom copies it from another instance of this type.
 */
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	/// <summary>
	/// Input parameters for input of string tags values
	/// </summary>
    internal class TagStringInputParams : TagInputParams
	{
		public TagStringInputParams() 
		{
		}
        public TagStringInputParams(int maxLength)
            : this()
		{
			_maxLength = maxLength;
		}
		
		#region Attributes serialization/deserialization -----------------------
		[XmlAttribute("MaxLength")]			
		[DefaultValue(MaxLengthLimit)]		
		private int _maxLength = MaxLengthLimit;
		
        [EditorBrowsable (EditorBrowsableState.Never)]
        internal const int MaxLengthId = TagInputParams.SerializationStartId + 1000; 
        #region serialization
		private const int c_pidMaxLength = MaxLengthId + 0;
        #endregion
        #region NS serialization
        internal override void NS_Serialize(NativeWriter writer)
        {
            base.NS_Serialize(writer);
            // A length equal to MaxLengthLimit is not written, so data without this id reads back
            // with the initializer's 32767.
            writer.WriteInt32FieldIfChanged(c_pidMaxLength, _maxLength, MaxLengthLimit);
        }
        internal override void NS_DeserializeProp(NativeReader reader)
        {
            switch(reader.Position)
            {
                case c_pidMaxLength: _maxLength = reader.ReadInt32(); break;
                default : base.NS_DeserializeProp(reader); break;
            }
        }
        #endregion

		#endregion
		
		#region Base class overrides -------------------------------------------
		public override void AssignFrom(TagInputParams from)
		{
			base.AssignFrom (from);

			// Sources of other types are ignored.
			TagStringInputParams f = from as TagStringInputParams;
			if (f != null)
			{
				_maxLength	= f._maxLength;
			}
		}
		#endregion

		#region property declarations ------------------------------------------
		public int MaxLength
		{
			get { return _maxLength; }
			set { _maxLength = value; }
		}
		#endregion

		#region Default values -------------------------------------------------
		internal const int MaxLengthLimit = 32767;
		#endregion
	}
}
