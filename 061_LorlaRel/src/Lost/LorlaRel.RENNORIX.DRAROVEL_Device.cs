namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Device a map viewer is set to draw on, as the viewers' callers name it. Every caller sets
    /// the device its form designer wrote for a new viewer: two designers write it as
    /// (DRAROVEL_Device)1, the others under many names. All these names therefore stand for that
    /// one value.
    /// </summary>
    public enum DRAROVEL_Device
    {
        /// <summary>The viewer's own window.</summary>
        Window = 1,
        Auto = Window,
        GDI = Window,
        FastGDI = Window,
        GdiPlus = Window,
        Screen = Window,
        Display = Window,
        Native = Window,
        WPF = Window,
        DRAROVEL_Printer = Window,
        DIGITIZER_1 = Window
    }
}
