namespace VELVATEC.Roadsoft.Interchange
{
	/// <summary>
	/// Delegate to use for event arguments to handle printing
	/// an interchange when the <see cref="PrintInterchange()"/>
	/// method is invoked.
	/// </summary>
	public delegate void PrintInterchangeRequestedEventHandler( string ICN );
}
