/*
 * Abstract base for the typed input parameters attached to a tag, giving them copy and
 * native-serialization support. NS_Deserialize reads properties while ReadFlag returns true and
 * hands each one to NS_DeserializeProp. Subclasses override NS_DeserializeProp to switch on
 * reader.Position and pass unknown ids back here. Subclass NS_Serialize overrides call this empty
 * base first.
 */
using System;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
    internal abstract class TagInputParams : ICloneable, IC1NativeSerializable
    {
        #region Internals --------------------------------------------------
        public TagInputParams()
        {
        }
        #endregion Internals

        #region IC1NativeSerializable 
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        internal const int SerializationStartId = 1;

        internal virtual void NS_Serialize(NativeWriter writer)
        {
        }
        internal virtual void NS_Deserialize(NativeReader reader)
        {
            while(reader.ReadFlag())
                NS_DeserializeProp(reader);
        }
        internal virtual void NS_DeserializeProp(NativeReader reader)
        {
        }
        #endregion

        #region Object model --------------------------------------------------
        public virtual void AssignFrom(TagInputParams from)
        {
        }
        public TagInputParams CreateCopy()
        {
            // GetConstructor(Type.EmptyTypes) finds only a public parameterless constructor, so a
            // subclass without one makes the Invoke call fail on null. The new instance is then
            // filled by the subclass's AssignFrom.
            TagInputParams bclone = (TagInputParams)
                (this.GetType().GetConstructor(Type.EmptyTypes)).Invoke(null);
            bclone.AssignFrom(this);
            return bclone;
        }
        #endregion Object model --------------------------------------------------

        #region interface ICloneable members
        object System.ICloneable.Clone()
        {
            return CreateCopy();
        }
        #endregion

        #region interface IC1NativeSerializable members
        void IC1NativeSerializable.Serialize(NativeWriter writer)
        {
            NS_Serialize(writer);
        }
        void IC1NativeSerializable.Deserialize(NativeReader reader)
        {
            NS_Deserialize(reader);
        }
        #endregion
    }
}
