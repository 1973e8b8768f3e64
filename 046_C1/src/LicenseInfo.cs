/*
 * A license result that carries a status, the licensed type, an optional key and a trial age
 * derived from the remaining days.
 */
using System;
using System.Resources;
using System.ComponentModel;

class LicenseInfo : License
{
    internal const int TRIAL_DAYS = 30;
    string _key;
    DisplayState _status;
    Type _licensedType;
    bool _obj;
    bool _isRT;
    /// <summary>
    /// The default remaining count, returned by Remaining only when the status is not Licensed.
    /// </summary>
    internal int _remaining = Int32.MaxValue;
    /// <summary>
    /// int.MinValue marks an age that has not been computed yet.
    /// </summary>
    private int _age = int.MinValue;

    public override void Dispose()
    {
    }

    public override string LicenseKey
    {
        get { return Key; }
    }

    internal string Key
    {
        get {return _key; }
        set {_key = value;}
    }

    internal LicenseInfo(Type t, DisplayState status)
    {
        LicensedType = t;
        Status = status;
    }

    internal DisplayState Status
    {
        get { return _status; }
        set { _status = value; }
    }

    internal Type LicensedType
    {
        get { return _licensedType; }
        set { _licensedType = value; }
    }

    internal int Remaining
    {
        get
        {
            // A Licensed info reports -1 remaining days.
            return Status != DisplayState.Licensed ? _remaining : -1;
        }
    }


    internal bool IsInvalid
    {
        get { return _obj; }
        set { _obj = value; }
    }

    internal bool IsLicensed
    {
        get { return Status == DisplayState.Licensed; }
    }

    internal bool IsTrialExpired
    {
        get { return Status == DisplayState.TrialExpired; }
    }

    internal bool IsProvider
    {
        get { return _isRT; }
        set { _isRT = value; }
    }

    internal int Age
    {
        get
        {
            if (_age == int.MinValue)
            {
                // Computed once: a Licensed info gives 30 - (-1) = 31, and any other status gives
                // 30 minus _remaining.
                _age = TRIAL_DAYS - Remaining;
            }

            return _age;
        }
        set
        {
            _age = value;
            // A value of zero or less marks the trial expired, and 0 itself is stored as -1.
            if (_age <= 0)
            {
                if (_age == 0)
                    _age = -1;

                Status = DisplayState.TrialExpired;
            }
        }
    }
}
