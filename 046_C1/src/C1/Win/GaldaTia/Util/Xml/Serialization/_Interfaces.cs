namespace C1.Win.GaldaTia.Util.Xml.Serialization
{
	/// <summary>
	/// Used when serializing or deserializing member types.
	/// </summary>
	public interface IMemberTypeEncoder
	{
		/// <summary>
		/// Serializes type of the provided member.
		/// </summary>
		/// <param name="member">Member whose type should be serialized.</param>
		/// <returns>Serialized member type.</returns>
		string TypeToString(object member);
		/// <summary>
		/// Returns a type that was created using the specified string.
		/// </summary>
		/// <param name="memberType">String that was generated using TypeToString method.</param>
		/// <returns>Type described by the specified string.</returns>
		System.Type StringToType(string memberType);
	}

	/// <summary>
	/// Provides means to exit from Import or Export methods 
	/// by setting the Cancel argument to true.
	/// </summary>
	public interface IOnLongOpInProgressProvider
	{
		/// <summary>
		/// Is invoked from Import or Export methods every several records.
		/// The frequency is defined by PropBag.LongOpNotificationRecordCount property.
		/// </summary>
		/// <param name="cancel">Should be set to true to cancel import or export.</param>
		void OnLongOpInProgress(out bool cancel);
		/// <summary>
		/// Is invoked from Import or Export methods every several records.
		/// The frequency is defined by PropBag.LongOpNotificationRecordCount property.
		/// </summary>
		void OnLongOpInProgress();
	}

	/// <summary>
	/// Event-style counterpart of IOnLongOpInProgressProvider, using sender and argument
	/// signatures. Handlers run on the caller's thread during Import or Export, so slow work in a
	/// handler stretches the whole operation.
	/// </summary>
	public delegate void LongOpInProgressHandler(object sender, LongOpInProgressArgs e);
}
