/// <summary>
/// Keeps the base single-row layout and DrawBars but shortens the bars: FitModuleWidth sets
/// ModuleRatio to 13 module sizes (14 when composite) before widening the modules, and
/// CalculateSize uses that same multiple of baseHeight as both the default and the minimum height.
/// </summary>
internal class Rss14Truncated : Rss14Omnidirectional
{
    /// <summary>
    /// Same counts as the base class, declared again because the base method is private.
    /// </summary>
    double GetModuleCount()
    {
        return ((int)CompositeType == 0) ? 96 : 101;
    }
    protected override void FitModuleWidth()
    {
        double moduleCount = (double)GetModuleCount();
        int compositeRows = (int)CompositeType != 0 ? 1 : 0;
        ModuleSize = 250.0;
        if (Dpi != -1)
        {
            ApplyResolution();
        }
        // Taken from the module size before widening; CalculateSize later raises it to at least 13
        // or 14 times baseHeight, which follows the widened size.
        ModuleRatio = ModuleSize * (double)(13 + compositeRows);
        double moduleWidth;
        double requestedWidth = RequestedSize.Width;
        if (requestedWidth < 0.0)
        {
            requestedWidth = 0.0;
        }
        moduleWidth = ((!(RequestedSize.Width != -1.0)) ? ModuleSize : (requestedWidth * 10.0 / moduleCount / 10.0));
        if (moduleWidth < ModuleSize)
        {
            moduleWidth = ModuleSize;
        }
        ModuleSize = moduleWidth;
    }
    protected override C1.Win.Interop.Size CalculateSize()
    {
        double height;
        double moduleCount = (double)GetModuleCount();
        int compositeRows = (int)CompositeType != 0 ? 1 : 0;
        baseWidth = moduleCount * ModuleSize;
        double width = baseWidth;
        baseHeight = ModuleSize;
        if (Dpi != -1)
        {
            baseHeight = baseHeight * ScreenDpi / Dpi;
        }
        if (baseHeight < 1.0)
        {
            baseHeight = 1.0;
        }
        double minimumHeight = baseHeight * (double)(13 + compositeRows);
        if (ModuleRatio == -1.0)
        {
            ModuleRatio = minimumHeight;
        }
        if (ModuleRatio < minimumHeight)
        {
            ModuleRatio = minimumHeight;
        }
        height = ModuleRatio;
        return new C1.Win.Interop.Size((double)(int)width, (double)(int)height);
    }
}
