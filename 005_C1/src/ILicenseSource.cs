/*
 * Declares what a license check exposes about one component: its name, version, key, build
 * machine, licensed and evaluation status, a base date, and a settable dialog-suppression flag.
 */
using System;
using System.ServiceModel;
using System.Windows.Forms;

internal partial interface ILicenseSource<out T> where T : BrandingComponent, new()
{
    T Product
    {
        get;
    }

    string ProductName
    {
        get;
    }

    string ProductVersion
    {
        get;
    }

    string ProductKey
    {
        get;
    }

    string BuildMachine
    {
        get;
    }

    bool IsLicensed
    {
        get;
    }

    bool IsDialogSuppressed
    {
        get;
        set;
    }

    bool IsEvaluation
    {
        get;
    }

    DateTime BaseDate
    {
        get;
    }
}
