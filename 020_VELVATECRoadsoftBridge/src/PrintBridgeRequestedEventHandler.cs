namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Asks for the report of one bridge, named by its structure number; there is no sender parameter.
    /// </summary>
    public delegate void PrintBridgeRequestedEventHandler(int structureNumber);
}
