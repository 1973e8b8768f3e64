/*
 * Lays the 42 widths out in two full-height rows, elements 0 to 20 on top and 21 to 41 below,
 * joined by three one-module separator strips. The top row's spaces are filled in just below it
 * and the bottom row's spaces just above it, with finder spaces drawn as alternating modules. A
 * strip of one-module bars, one every second module, runs between them. Each row is ModuleRatio
 * tall, and sizing uses 50 modules, or 57 when composite.
 */
using System.Drawing;
using System.Linq;
using C1.BarCode;

internal class Rss14StackedOmnidirectional : Rss14Omnidirectional
{
    /// <summary>
    /// Used only by this class's FitModuleWidth and CalculateSize; the base methods keep their own
    /// private count.
    /// </summary>
    double GetModuleCount()
    {
        return (int)CompositeType == 0 ? 50 : 57;
    }
    protected override void FitModuleWidth()
    {
        double moduleCount = (double)GetModuleCount();
        ModuleSize = 250.0;
        if (Dpi != -1)
        {
            ApplyResolution();
        }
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
    /// <summary>
    /// Row height defaults to 33 base heights and is kept at least 10, without the composite extra
    /// the base class adds. The total is two rows and three separator strips, plus one base height
    /// when composite. Example without Dpi or composite at ModuleSize 250: 2 × 8250 + 750 = 17250.
    /// </summary>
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
        if (ModuleRatio == -1.0)
        {
            ModuleRatio = baseHeight * 33.0;
        }
        if (ModuleRatio < baseHeight * 10.0)
        {
            ModuleRatio = baseHeight * 10.0;
        }
        height = ModuleRatio * 2.0 + baseHeight * 3.0 + compositeRows * baseHeight;
        return new C1.Win.Interop.Size((double)(int)width, (double)(int)height);
    }

    /// <summary>
    /// Strip heights use separatorHeight, which is baseHeight, while strip positions step in
    /// ModuleSize, so the strips meet exactly only when the two are equal.
    /// </summary>
    protected override void DrawBars(IDrawingDevice device, Color color)
    {
        double rowHeight = ModuleRatio;
        double separatorHeight = baseHeight;
        double originX = 0.0;
        double offsetX = 0.0;
        double offsetY = ((int)CompositeType == 0) ? 0.0 : ModuleSize;
        double x = ModuleSize;
        double top = 0.0;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, rowHeight + offsetY);
        x += ModuleSize;
        bool isBar = false;
        int totalModules = secondaryBytes.Take(21).Sum((byte module) => (int)module);
        int moduleIndex = 0;
        for (int i = 0; i < 21; i++)
        {
            byte elementWidth = secondaryBytes[i];
            if (isBar)
            {
                DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize * (double)secondaryBytes[i]) + offsetX, top + rowHeight + offsetY);
            }
            else
            {
                int leadingModules = 2;
                int trailingModules = 3;
                int startModule = 0;
                int endModule = 0;
                double startX = 0.0;
                double endX = 0.0;
                // Spaces left of the finder are filled from x = 4 modules (module 2 of the row),
                // leaving the first two modules after the guard light. If the clamp leaves no
                // width, startX 0 marks the space as skipped.
                if (i < 8)
                {
                    startX = x;
                    startModule = moduleIndex;
                    endX = x + ModuleSize * (double)(int)elementWidth;
                    endModule = moduleIndex + (int)elementWidth;
                    if (startX < ModuleSize * 4.0)
                    {
                        startX = ModuleSize * 4.0;
                        startModule = 2;
                    }
                    if (endX <= startX)
                    {
                        startX = 0.0;
                        startModule = 0;
                    }
                }
                else if (i < 11)
                {
                    // Finder spaces here are elements 8 and 10; each gets one module of strip
                    // every second module, starting at its left edge.
                    double separatorX = x;
                    for (int j = 0; j < (int)elementWidth; j += 2)
                    {
                        DrawBar(device, color, originX + separatorX + offsetX, top + rowHeight + offsetY, originX + separatorX + ModuleSize + offsetX, top + rowHeight + separatorHeight + offsetY);
                        if ((int)CompositeType != 0)
                        {
                            DrawModule(device, color, originX + separatorX + offsetX, top + offsetY - PercentOf(ModuleSize), originX + separatorX + ModuleSize + offsetX, top + offsetY, totalModules, moduleIndex + j, 1, leadingModules, trailingModules);
                        }
                        separatorX += ModuleSize * 2.0;
                    }
                }
                else
                {
                    // Right of the finder, strips stop at 46 modules, the end of the row's
                    // elements, and endModule 44 matches that limit.
                    startX = x;
                    startModule = moduleIndex;
                    endX = x + ModuleSize * (double)(int)elementWidth;
                    endModule = moduleIndex + (int)elementWidth;
                    if (endX > ModuleSize * 46.0)
                    {
                        endX = ModuleSize * 46.0;
                        endModule = 44;
                    }
                    if (endX <= startX)
                    {
                        startX = 0.0;
                        startModule = 0;
                    }
                }
                // A startX of 0 means this space has nothing to draw.
                if (startX != 0.0)
                {
                    DrawBar(device, color, originX + startX + offsetX, top + rowHeight + offsetY, originX + endX + offsetX, top + rowHeight + separatorHeight + offsetY);
                    if ((int)CompositeType != 0)
                    {
                        DrawModule(device, color, originX + startX + offsetX, top + offsetY - PercentOf(ModuleSize), originX + endX + offsetX, top + offsetY, totalModules, startModule, endModule - startModule, leadingModules, trailingModules);
                    }
                }
            }
            x += ModuleSize * (double)(int)elementWidth;
            moduleIndex += (int)elementWidth;
            isBar = !isBar;
        }
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, top + rowHeight + offsetY);
        // Middle strip: 21 one-module bars from x = 5 modules, one every two modules, starting one
        // module below the top row.
        x = ModuleSize * 5.0;
        top = rowHeight + ModuleSize;
        for (int k = 4; k < 46; k += 2)
        {
            DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + ModuleSize + offsetX, top + separatorHeight + offsetY);
            x += ModuleSize * 2.0;
        }
        x = 0.0;
        // The bottom row starts two modules below the middle strip. isBar carries over as true
        // after 21 flips, so element 21 is a bar and only even indexes are spaces.
        top += ModuleSize * 2.0;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, top + rowHeight + offsetY);
        x += ModuleSize * 2.0;
        for (int l = 21; l < 42; l++)
        {
            if (isBar)
            {
                DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize * (double)secondaryBytes[l]) + offsetX, top + rowHeight + offsetY);
            }
            else
            {
                double startX = 0.0;
                double endX = 0.0;
                // The bottom row's strip sits just above the row and uses the same clamps; in the
                // finder range 31 to 33, only element 32 is a space.
                if (l < 31)
                {
                    startX = x;
                    endX = x + ModuleSize * (double)(int)secondaryBytes[l];
                    if (startX < ModuleSize * 4.0)
                    {
                        startX = ModuleSize * 4.0;
                    }
                    if (endX <= startX)
                    {
                        startX = 0.0;
                    }
                }
                else if (l < 34)
                {
                    double separatorX = x;
                    for (int n = 0; n < (int)secondaryBytes[l]; n += 2)
                    {
                        DrawBar(device, color, originX + separatorX + offsetX, top - separatorHeight + offsetY, originX + separatorX + ModuleSize + offsetX, top + offsetY);
                        separatorX += ModuleSize * 2.0;
                    }
                }
                else
                {
                    startX = x;
                    endX = x + ModuleSize * (double)(int)secondaryBytes[l];
                    if (endX > ModuleSize * 46.0)
                    {
                        endX = ModuleSize * 46.0;
                    }
                    if (endX <= startX)
                    {
                        startX = 0.0;
                    }
                }
                if (startX != 0.0)
                {
                    DrawBar(device, color, originX + startX + offsetX, top - separatorHeight + offsetY, originX + endX + offsetX, top + offsetY);
                }
            }
            x += ModuleSize * (double)(int)secondaryBytes[l];
            isBar = !isBar;
        }
        x += ModuleSize;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, top + rowHeight + offsetY);
    }
}
