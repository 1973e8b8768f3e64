namespace C1.Win.C1SplitContainer.Design
{
	/// <summary>
	/// A designer that tells whether it has finished initializing its component.
	/// </summary>
	internal interface InitializableDesigner
	{
		bool Initialized { get; }
	}
}
