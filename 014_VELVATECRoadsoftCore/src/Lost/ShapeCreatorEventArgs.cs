using System;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Progress of a shape creation: a status text, or a percentage done (-1 while it can't be told).
    /// </summary>
    public class ShapeCreatorEventArgs : EventArgs
    {
        public ShapeCreatorEventArgs(int pctDone)
        {
            PctDone = pctDone;
            Status = string.Empty;
        }

        public ShapeCreatorEventArgs(string status)
        {
            PctDone = -1;
            Status = status;
        }

        public int PctDone { get; private set; }

        public string Status { get; private set; }
    }

    public delegate void ShapeCreatorStatusUpdatedEventHandler(object sender, ShapeCreatorEventArgs e);
}
