namespace C1.TalreNex.NativeSerialization
{
	/// <summary>
	/// An object that writes itself to and reads itself from the tagged binary format
	/// (<see cref="NativeWriter"/> / <see cref="NativeReader"/>); fields are read in the order they were written.
	/// </summary>
	internal interface IC1NativeSerializable
	{
		void Serialize(NativeWriter writer);
		void Deserialize(NativeReader reader);
	}
}
