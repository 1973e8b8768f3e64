namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Device a map viewer is set to draw on, as the viewers' callers name it. The callers give
    /// it under several names; each name they write is a value here. No file shows the numbers
    /// but one: two screen viewers are set to (DRAROVEL_Device)1, given to Window here. All other
    /// numbers are free values chosen here.
    /// </summary>
    public enum DRAROVEL_Device
    {
        /// <summary>Device chosen by the viewer (free value).</summary>
        Auto = 0,
        /// <summary>The viewer's own window.</summary>
        Window = 1,
        /// <summary>Screen through GDI (free value).</summary>
        GDI = 2,
        /// <summary>Screen through fast GDI (free value).</summary>
        FastGDI = 3,
        /// <summary>Screen through GDI+ (free value).</summary>
        GdiPlus = 4,
        /// <summary>Screen (free value).</summary>
        Screen = 5,
        /// <summary>Display (free value).</summary>
        Display = 6,
        /// <summary>Native canvas of the platform (free value).</summary>
        Native = 7,
        /// <summary>WPF surface (free value).</summary>
        WPF = 8,
        /// <summary>Printer (free value).</summary>
        DRAROVEL_Printer = 9,
        /// <summary>Digitizer (free value).</summary>
        DIGITIZER_1 = 10
    }
}
