using System;
using System.ComponentModel;

/// <summary>
/// License record for one licensed type. Only the Valid state counts as valid. DaysLeft is computed
/// lazily from the state unless it was set explicitly.
/// </summary>
internal class LicenseInfo : License
{
    // Expiration information
    internal const int TrialDays = 30;
    internal int MaxUsage = int.MaxValue;
    /// <summary>
    /// Int32.MinValue marks "not yet computed" for DaysLeft.
    /// </summary>
    private int daysEvaluationLeft = Int32.MinValue;

    private String licenseKey;
    private LicenseStatus licenseState;
    private Type instanceType;
    private bool showNagDialog;
    private bool usedDesignTimeProvider;

    /// <summary>
    /// Intentionally empty so a disposed license still reports its state, since the primary result
    /// is cached statically.
    /// </summary>
    public override void Dispose()
    {
        // We want to keep record of past licenses even if the
        // component is disposed.
    }

    public override String LicenseKey
    {
        get
        {
            return Key;
        }
    }

    internal String Key
    {
        get
        {
            return licenseKey;
        }
        set
        {
            licenseKey = value;
        }
    }

    internal LicenseInfo(System.Type type, LicenseStatus state)
    {
        this.LicensedType = type;
        this.State = state;
    }

    internal LicenseStatus State
    {
        get
        {
            return licenseState;
        }
        set
        {
            licenseState = value;
        }
    }

    internal Type LicensedType
    {
        get
        {
            return instanceType;
        }
        set
        {
            instanceType = value;
        }
    }
    /// <summary>
    /// With MaxUsage at int.MaxValue, any non-Valid state gives a huge usage count, so DaysLeft goes
    /// negative. Example: 30 - 2147483647 = -2147483617. Valid gives -1, so DaysLeft is 31.
    /// </summary>
    internal int UsageDays
    {
        get
        {
            if (State != LicenseStatus.Valid)
                return MaxUsage;
            return -1;
        }
    }
    internal bool Validated
    {
        get
        {
            return showNagDialog;
        }
        set
        {
            showNagDialog = value;
        }
    }

    internal bool IsValid
    {
        get
        {
            return State == LicenseStatus.Valid;
        }
    }
    internal bool IsExpired
    {
        get
        {
            return State == LicenseStatus.Expired;
        }
    }
    internal bool Locked
    {
        get
        {
            return usedDesignTimeProvider;
        }
        set
        {
            usedDesignTimeProvider = value;
        }
    }
    internal int DaysLeft
    {
        get
        {
            if (daysEvaluationLeft == Int32.MinValue)
            {
                // Computed once and then kept, so later state changes do not recompute it.
                daysEvaluationLeft = TrialDays - UsageDays;
            }
            return daysEvaluationLeft;
        }
        set
        {
            daysEvaluationLeft = value;
            // Zero is stored as -1, so an exhausted trial never reads back as 0 and is never
            // mistaken for the unset marker.
            if (daysEvaluationLeft <= 0)
            {
                if (daysEvaluationLeft == 0)
                {
                    daysEvaluationLeft = -1;
                }
                State = LicenseStatus.Expired;
            }
        }
    }
}
