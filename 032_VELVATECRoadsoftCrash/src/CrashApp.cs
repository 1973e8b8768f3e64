/*
 * Declares the crash module's CRIS export style value and four delegate types: two internal ones
 * for crash print and edit-form requests, and two public ones for UD10 downloader status and
 * completion.
 */
using System;

using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Crash 
{ 
	public enum ExportFormStyle
	{
        CRISExport
    }

    internal delegate void PrintCrashRequestedEventHandler(Object sender, PrintCrashRequestedEventArgs e);
    internal delegate void ShowEditFormRequestedEventHandler(object sender, ShowEditFormRequestedEventArgs e);
    
    public delegate void UD10DownloaderStatusEventHandler(Object sender, UD10DownloaderStatusEventArgs e);
    public delegate void UD10DownloaderCompletedEventHandler(Object sender, UD10DownloaderCompletedEventArgs e);
}
