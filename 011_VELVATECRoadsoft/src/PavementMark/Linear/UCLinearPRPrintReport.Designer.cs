namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    public delegate void PrintRequestedEventHandler(int markID);
}
