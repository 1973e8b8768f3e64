/*
 * Event argument types carry the data for two requests: showing the edit form for a crash object,
 * and printing a crash by ID together with whether a second and a third driver are present.
 */
using System;

namespace VELVATEC.Roadsoft.Crash
{
    internal class ShowEditFormRequestedEventArgs : EventArgs
    {
        public OM.Crash Crash;

        public ShowEditFormRequestedEventArgs(OM.Crash crash)
        {
            this.Crash = crash;
        }
    }

    internal class PrintCrashRequestedEventArgs : EventArgs
    {
        public int CrashID { get; set; }
        public bool HasDriver2 { get; set; }
        public bool HasDriver3 { get; set; }

        public PrintCrashRequestedEventArgs(int crashID, bool hasDriver2, bool hasDriver3)
        {
            this.CrashID = crashID;
            this.HasDriver2 = hasDriver2;
            this.HasDriver3 = hasDriver3;
        }
    }

}
