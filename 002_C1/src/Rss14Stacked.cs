/*
 * Lays the same 42 widths out in two rows, the first 21 elements on top and the rest below, with a
 * middle row drawn by comparing the two. The top row is 5 base heights tall and the bottom row 7.
 * The top row records which of its modules are bars, so the middle row can be drawn after both.
 * Its own GetModuleCount, FitModuleWidth and CalculateSize size it at 50 modules, or 57 when
 * composite, and leave ModuleRatio unused.
 */
using System.Drawing;
using System.Linq;
using C1.BarCode;

internal class Rss14Stacked : Rss14Omnidirectional
{
    /// <summary>
    /// Called only by this class's FitModuleWidth and CalculateSize; the base methods keep their
    /// own private count.
    /// </summary>
    double GetModuleCount()
    {
        return (int)CompositeType == 0 ? 50 : 57;
    }
    /// <summary>
    /// Same steps as the base class, spread over 50 or 57 modules.
    /// </summary>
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
        // 13 ModuleSize units, 14 when composite, which matches 5 + 1 + 7 row heights when
        // baseHeight equals ModuleSize.
        height = ModuleSize * (double)(13 + compositeRows);
        return new C1.Win.Interop.Size((double)(int)width, (double)(int)height);
    }

    protected override void DrawBars(IDrawingDevice device, Color color)
    {
        double originX = 0.0;
        double offsetX = 0.0;
        double offsetY = ((int)CompositeType == 0) ? 0.0 : ModuleSize;
        double x = ModuleSize;
        double top = 0.0;
        double bottom = baseHeight * 5.0;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
        x += ModuleSize;
        int position = 0;
        // These arrays mark bar modules by position from each row's first element; index 0 lies at
        // x = 2 modules in both rows.
        byte[] topRowBars = new byte[46];
        bool isBar = false;
        // Only the top row's 21 elements count toward the composite separator above it.
        int totalModules = secondaryBytes.Take(21).Sum((byte module) => (int)module);
        int moduleIndex = 0;
        for (int i = 0; i < 21; i++)
        {
            byte elementWidth = secondaryBytes[i];
            if (isBar)
            {
                for (int j = 0; j < (int)elementWidth; j++)
                {
                    topRowBars[position + j] = 1;
                }
                DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize * (double)secondaryBytes[i]) + offsetX, bottom + offsetY);
            }
            else if ((int)CompositeType != 0)
            {
                double separatorX = x;
                bool drawModule = true;
                int leadingModules = 2;
                int trailingModules = 3;
                // Only even indexes are spaces, so among the finder elements 8, 10 and 12 have
                // their separator modules drawn alternately, starting on.
                if (i >= 8 && i < 13)
                {
                    for (int k = 0; k < (int)elementWidth; k++)
                    {
                        if (drawModule)
                        {
                            DrawModule(device, color, originX + separatorX + offsetX, offsetY - PercentOf(ModuleSize), originX + separatorX + PercentOf(ModuleSize) + offsetX, offsetY, totalModules, moduleIndex + k, 1, leadingModules, trailingModules);
                        }
                        drawModule = !drawModule;
                        separatorX += PercentOf(ModuleSize);
                    }
                }
                else
                {
                    DrawModule(device, color, originX + x + offsetX, offsetY - PercentOf(ModuleSize), originX + x + PercentOf(ModuleSize * (double)(int)elementWidth) + offsetX, offsetY, totalModules, moduleIndex, (int)elementWidth, leadingModules, trailingModules);
                }
            }
            position += (int)elementWidth;
            x += ModuleSize * (double)(int)elementWidth;
            moduleIndex += (int)elementWidth;
            isBar = !isBar;
        }
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
        // The bottom guard sits at x = 0 while elements still start at two modules. isBar is not
        // reset: after 21 flips it is true, so element 21 is drawn as a bar.
        x = 0.0;
        top = bottom + ModuleSize;
        bottom = top + baseHeight * 7.0;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
        x += ModuleSize * 2.0;
        position = 0;
        byte[] bottomRowBars = new byte[46];
        for (int l = 21; l < 42; l++)
        {
            if (isBar)
            {
                for (int j = 0; j < (int)secondaryBytes[l]; j++)
                {
                    bottomRowBars[position + j] = 1;
                }
                DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize * (double)secondaryBytes[l]) + offsetX, bottom + offsetY);
            }
            position += (int)secondaryBytes[l];
            x += ModuleSize * (double)(int)secondaryBytes[l];
            isBar = !isBar;
        }
        x += ModuleSize;
        DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
        // The middle row spans 5 to 6 base heights, the gap above the bottom row. Columns 2 to 43
        // are drawn at x = column + 2 modules: dark where both rows are spaces, light where both
        // are bars, alternating where they differ.
        top = baseHeight * 5.0;
        bottom = top + baseHeight;
        isBar = false;
        int column = 2;
        while (column < topRowBars.Length - 2)
        {
            x = (double)(column + 2) * ModuleSize;
            if (topRowBars[column] == 0 && bottomRowBars[column] == 0)
            {
                isBar = true;
                DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
            }
            else if (topRowBars[column] == 1 && bottomRowBars[column] == 1)
            {
                isBar = false;
            }
            else
            {
                isBar = !isBar;
                if (isBar)
                {
                    DrawBar(device, color, originX + x + offsetX, top + offsetY, originX + x + PercentOf(ModuleSize) + offsetX, bottom + offsetY);
                }
            }
            column++;
        }
    }
}
