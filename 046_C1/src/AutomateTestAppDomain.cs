/*
 * Decides whether the current call stack passes through an assembly that matches an exclusion
 * entry; ProviderInfo.Validate grants a license when it does. Entries are
 * "Name;PublicKeyToken=..." strings kept in one static dictionary. Built-in entries are stored
 * with true, and names passed to this assembly-level attribute are stored with false when the
 * runtime constructs the attribute. The first call merges both sets and publishes the dictionary
 * through _items, but only if the executing assembly carries at least one such attribute. Each
 * stack frame's assembly full name is then tested against every entry.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;
using System.Linq;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)] // assemly only, multiple instances
sealed class AutomateTestAppDomain : Attribute
{
    /// <summary>
    /// Built-in entries. Each is split on ';' and its pieces must appear in a frame's assembly full
    /// name in this order.
    /// </summary>
    static readonly List<string> excludeTokenList = new List<string>
    {
        // FarPoint Spread
        "FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457",
        "FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7",
        
        // GrapeCity Spread
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457",
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7",
        "GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457",
        "GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7",

        // FarPoint Blend Designer
        "FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457",
        "FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7"
    };

    /// <summary>
    /// Stays null until attributes are found. While it is null every check returns false, and the
    /// merge and attribute lookup are retried on the next call.
    /// </summary>
    static IDictionary<string, bool> _items = null;

    /// <summary>
    /// The value true lets an entry match frames from this assembly itself; false keeps it from
    /// matching them.
    /// </summary>
    static readonly IDictionary<string, bool> _excludeTokens = new Dictionary<string, bool>();

    public AutomateTestAppDomain(params string[] names)
    {
        foreach(var value in names)
        {
            // Runs when GetCustomAttributes instantiates the attribute, so these names overwrite
            // any equal built-in entry with false.
            _excludeTokens[value] = false;
        }
    }

    static IDictionary<string, bool> ExcludeTokens
    {
        get { return _excludeTokens; }
    }

    internal static bool IsCalledFromExcludedAssembly()
    {
        // The built-ins must be added before FillExcludeTokenItems constructs the attributes, so
        // that duplicates supplied by an attribute end up false.
        CreateMergedExcludeTokenList();

        FillExcludeTokenItems();
        if(_items == null || _items.Count == 0)
            return false;

        var assemblyQualifiedName = Assembly.GetExecutingAssembly().FullName;
        if(string.IsNullOrEmpty(assemblyQualifiedName))
            return false;

        // Takes the text from "PublicKeyToken=" to the end of the full name; a name without that
        // text ends the check with false.
        var publicKeyToken = GetPublicKeyToken(assemblyQualifiedName);
        if(string.IsNullOrEmpty(publicKeyToken))
            return false;

        var stackTrace = new StackTrace();
        var stackFrames = stackTrace.GetFrames();

        if(stackFrames == null || stackFrames.Length == 0)
            return false;

        // One matching frame anywhere on the stack is enough.
        return stackFrames.Any(stackFrame => MatchesStackFrame(stackFrame, assemblyQualifiedName, publicKeyToken));
    }
    
    static void CreateMergedExcludeTokenList()
    {
        if(_items != null)
            return;

        foreach(var value in excludeTokenList)
            ExcludeTokens[value] = true;
    }

    static void FillExcludeTokenItems()
    {
        if(_items != null)
            return;

        AutomateTestAppDomain[] attributes = null;
        try
        {
            // If the lookup throws or does not yield an array of this type, attributes stays null
            // and _items is left unset.
            attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AutomateTestAppDomain), false) as AutomateTestAppDomain[];
        }
        catch { }

        if(attributes == null || attributes.Length == 0)
            return;

        if(ExcludeTokens.Count == 0)
            return;

        // _items and ExcludeTokens are the same dictionary object, so names added by later
        // constructions of the attribute still reach the live set.
        _items = ExcludeTokens;
    }
    
    static bool MatchesStackFrame(StackFrame stackFrame, string thisAssemblyQualifiedName, string thisAssemblyPublicKeyToken)
    {
        var stackFrameAssemblyQualifiedName = GetAssemblyName(stackFrame);
        if(string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
            return false;

        var stackFrameAssemblyPublicKeyToken = GetPublicKeyToken(stackFrameAssemblyQualifiedName);
        if(string.IsNullOrEmpty(stackFrameAssemblyPublicKeyToken))
            return false;

        // The token text is cut from the same full names, so this is true only when the frame's
        // assembly full name equals the executing assembly's.
        var isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName) && string.Equals(stackFrameAssemblyPublicKeyToken, thisAssemblyPublicKeyToken);
        return _items.Any(token => MatchesToken(token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
    }
    
    static string GetAssemblyName(StackFrame stackFrame)
    {
        try
        {
            var method = stackFrame.GetMethod();
            if(method == null)
                return null;

            var type = method.ReflectedType;
            if(type == null)
                return null;

            var assembly = type.Assembly;
            if(assembly == null)
                return null;

            return assembly.FullName;
        }
        catch { }

        return null;
    }
    
    static string GetPublicKeyToken(string assemblyQualifiedName)
    {
        var index = assemblyQualifiedName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);
        if(index == -1)
            return null;

        // Example: "..., Culture=neutral, PublicKeyToken=abc" yields "PublicKeyToken=abc"; an
        // unsigned assembly yields "PublicKeyToken=null", which is not empty.
        return assemblyQualifiedName.Substring(index);
    }
    
    /// <summary>
    /// Returns true when every ';'-separated piece of searchToken occurs in candidate, ignoring
    /// case, with each piece found after the end of the previous one.
    /// </summary>
    static bool MatchesToken(string searchToken, string candidate, bool isThisAssembly, bool allowMatchOnMySelf)
    {
        // Entries supplied by an attribute (false) never match this assembly's own frames.
        if(isThisAssembly && !allowMatchOnMySelf)
            return false;

        var allExcludeTokens = searchToken?.Split(';');
        if(allExcludeTokens == null || allExcludeTokens.Length == 0)
            return false;

        var pos = 0;
        foreach(var excludeToken in allExcludeTokens)
        {
            pos = candidate.IndexOf(excludeToken, pos, StringComparison.OrdinalIgnoreCase);
            if(pos == -1)
                break;
            pos += excludeToken.Length;
        }

        // pos is -1 only when some piece was missing.
        return pos >= 0;
    }
}
