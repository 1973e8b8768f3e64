/*
 * Writes an optional diagnostic snapshot of the assemblies in the current AppDomain. Whether
 * logging is on depends on a "norretix/log" folder under DataRoot; this is checked once and
 * cached, so DataRoot must be set before the first check. WriteLog creates a timestamp-named file
 * with product and entry, calling and executing assembly names, then per assembly its modules and
 * the base64 content of its ".gclicx" and ".licenses" resources.
 */
using GrapeCity.Common.Resources;
using System;
using System.IO;

internal static class SupportLog
{
    public static string DataRoot;
    /// <summary>
    /// Cached after the first check, so creating or deleting the folder later has no effect in this
    /// process.
    /// </summary>
    private static bool? logEnabled;

    public static bool IsLogEnabled()
    {
        if (!logEnabled.HasValue)
        {
            var folder = Path.Combine(DataRoot, "norretix", "log");
            logEnabled = Directory.Exists(folder);
        }

        return logEnabled.Value;
    }

    public static void WriteLog(ProductBase product)
    {
        // The file name has one-second resolution, so a second write within the same second
        // replaces the earlier file.
        var filename = string.Format("{0:yyMMddHHmmss}.log", DateTime.Now);
        var path = Path.Combine(DataRoot, "norretix", "log", filename);

        var sw = File.CreateText(path);

        sw.WriteLine(string.Format("Product: {0}, {1}, {2}", product.ProductName, product.Version, product.ProductId));
        sw.WriteLine(string.Format("Entry Assembly: {0}", GetAssemblyName(System.Reflection.Assembly.GetEntryAssembly())));
        // GetCallingAssembly here reports the assembly of the code that called WriteLog.
        sw.WriteLine(string.Format("Calling Assembly: {0}", GetAssemblyName(System.Reflection.Assembly.GetCallingAssembly())));
        sw.WriteLine(string.Format("Executing Assembly: {0}", GetAssemblyName(System.Reflection.Assembly.GetExecutingAssembly())));
        sw.WriteLine(new string('-', 80));

        foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
        {
            PrintAssembly(sw, asm);
        }

        sw.Close();
    }

    private static void PrintAssembly(StreamWriter sw, System.Reflection.Assembly asm)
    {
        // An exception for one assembly is written into the log, and the loop moves on to the next
        // assembly.
        try
        {
            sw.WriteLine("- " + asm.GetName()?.ToString());

            if (asm.IsDynamic)
            {
                sw.WriteLine("  - [Dynamic]");
                return;
            }

            sw.WriteLine("  - Modules");
            foreach (var module in asm.Modules)
            {
                sw.WriteLine(string.Format("    - {0}({1})", module.Name, module.ScopeName));
            }

            sw.WriteLine("  - Resources");
            foreach (var name in asm.GetManifestResourceNames())
            {
                if (name.EndsWith(".gclicx", StringComparison.OrdinalIgnoreCase) ||
                    name.EndsWith(".licenses", StringComparison.OrdinalIgnoreCase))
                {
                    sw.WriteLine(string.Format("    - {0}= {1}", name, GetResourceData(asm, name)));
                }
            }
        }
        catch (Exception ex)
        {
            sw.WriteLine("- Exception:" + ex.GetType()?.ToString());
            sw.WriteLine(ex.Message);
            sw.WriteLine(ex.StackTrace);
        }
    }

    private static string GetAssemblyName(System.Reflection.Assembly asm)
    {
        if (asm == null)
        {
            return "[null]";
        }
        return asm.GetName().ToString();
    }

    private static string GetResourceData(System.Reflection.Assembly asm, string rname)
    {
        var stream = asm.GetManifestResourceStream(rname);
        using (var br = new BinaryReader(stream))
        {
            // Reads the whole resource into memory; the stream length is cast to int for
            // ReadBytes.
            return Convert.ToBase64String(br.ReadBytes((int)stream.Length));
        }
    }
}
