/*
 * Base type for layout changes that can be cloned and written in the native binary format.
 * Subclasses override the NS_ hooks and AssignFrom. CreateCopy builds a fresh instance of the
 * runtime type and fills it through AssignFrom. The two IC1NativeSerializable methods simply
 * forward to NS_Serialize and NS_Deserialize.
 */
using System;
using System.ComponentModel;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	[ClassSerialization(true)]
	internal abstract class LayoutChangeBase : ICloneable, IC1NativeSerializable
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int SerialVersion = 1;

		internal virtual void NS_Serialize(NativeWriter serializer) { }
		internal virtual void NS_Deserialize(NativeReader deserializer)
		{
			// Reads properties until ReadFlag returns false and hands each one to
			// NS_DeserializeProp, which a subclass switches on by id; the base version does
			// nothing with it.
			while (deserializer.ReadFlag()) { NS_DeserializeProp(deserializer); }
		}
		internal virtual void NS_DeserializeProp(NativeReader deserializer) { }

		internal virtual void AttachDocument(C1PrintDocument doc) { }
		internal virtual void GetFonts(C1PrintDocument.FontCollector fontCollector) { }

		// Copy the serializable members from the source. Purpose: easyly create clones.
		// NOTE: non-serializable members(if any) may not copied.
		public virtual void AssignFrom(LayoutChangeBase source) {}
		/// <summary>
		/// Clone this object
		/// </summary>
		public LayoutChangeBase CreateCopy()
		{
			// Every subclass must have an instance constructor matching
			// ConversionHelpers.EmptyTypes, public or not; otherwise GetConstructor returns null
			// and the Invoke call throws.
			var newChange = (LayoutChangeBase)this.GetType().GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, ConversionHelpers.EmptyTypes, null).Invoke(null);
			// The copy holds only what AssignFrom copies, and the base AssignFrom copies nothing.
			newChange.AssignFrom(this);
			return newChange;
		}
		#region ICloneable
		object ICloneable.Clone() { return this.CreateCopy(); }
		#endregion


		#region IC1NativeSerializable
		void IC1NativeSerializable.Serialize(NativeWriter serializer)
		{
			NS_Serialize(serializer);
		}
		void IC1NativeSerializable.Deserialize(NativeReader deserializer)
		{
			NS_Deserialize(deserializer);
		}
		#endregion
	}

	// internal only
	internal class LayoutChangeNewLine : LayoutChangeBase
	{
		public LayoutChangeNewLine()
		{
		}
	}
	// internal only
	internal class LayoutChangeNewColumn : LayoutChangeBase
	{
		public LayoutChangeNewColumn()
		{
		}
	}
}
