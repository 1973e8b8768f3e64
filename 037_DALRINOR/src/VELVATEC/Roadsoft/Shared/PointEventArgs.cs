using System;

namespace VELVATEC.Roadsoft.Shared
{
    /// <summary>
    /// Names the point asset (by its ID) that a module window added, edited or selected.
    /// </summary>
    public class PointEventArgs : EventArgs
    {
        public PointEventArgs(int id)
        {
            ID = id;
        }

        public int ID { get; }
    }

    public delegate void PointEventHandler(PointEventArgs e);
}
