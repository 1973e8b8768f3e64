/*
 * Decides whether any frame on the current call stack comes from an allowed assembly, which lets
 * ProviderInfo.Validate skip its license lookup. Entries are ';'-separated strings kept in one
 * static dictionary: a built-in list stored as true, and the arguments of every
 * LicensedCallerAttribute on the executing assembly stored as false, added by the constructor when
 * GetCustomAttributes creates the attributes. IsCallerAllowed fills the dictionary and publishes
 * it in mAllowedTokens only if the executing assembly carries at least one such attribute;
 * unpublished, the answer is always false. Each frame's assembly full name is then matched against
 * every entry.
 */
#pragma warning disable CS0618 // Type or member is obsolete

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
sealed class LicensedCallerAttribute : Attribute
{
    // Each usage of this attribute adds its tokens to the single static dictionary.
    public LicensedCallerAttribute(params String[] allowedTokens)
    {
        foreach (String token in allowedTokens)
        {
            // Later writes win: on the first IsCallerAllowed call the built-in entries are written
            // as true before the attributes are created, so a built-in string also named by an
            // attribute ends up false.
            _allowedTokens[token] = false;
        }
    }

    /// <summary>
    /// Alias of mCollectedTokens; once published, mAllowedTokens refers to this same dictionary.
    /// </summary>
    static IDictionary<string, bool> _allowedTokens
    {
        get
        {
            return mCollectedTokens;
        }
    }

    /// <summary>
    /// Each entry is an assembly name and a PublicKeyToken part separated by ';', compared part by
    /// part in CheckToken; stored as true, these may also match frames of the executing assembly.
    /// </summary>
    private static readonly List<String> PrecompiledExactMatchAllowedTokens = new List<String>
    {
        "FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457",
        "FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7",
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457",
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7",
        "GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457",
        "GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7",
        "FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457",
        "FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7",
    };

    /// <summary>
    /// Stays null until PopulateFromAssemblyProvidedAttributes publishes the dictionary; both
    /// populate methods return early once it is set.
    /// </summary>
    private static IDictionary<string, bool> mAllowedTokens = null;

    // the default global dictionary of objects the attributes all populate
    static readonly IDictionary<string, bool> mCollectedTokens = new Dictionary<string, bool>();

    internal static bool IsCallerAllowed()
    {
        PopulateFromPrecompiled();
        PopulateFromAssemblyProvidedAttributes();

        // With no attribute on the executing assembly nothing is published and every call returns
        // false, even with the built-in list filled.
        if (mAllowedTokens == null || mAllowedTokens.Count == 0)
        {
            return false;
        }

        string thisAssemblyQualifiedName = Assembly.GetExecutingAssembly().FullName;
        if (string.IsNullOrEmpty(thisAssemblyQualifiedName))
        {
            return false;
        }

        string thisAssemblyToken = GetIdentifyingToken(thisAssemblyQualifiedName);
        if (string.IsNullOrEmpty(thisAssemblyToken))
        {
            return false;
        }

        // The captured frames include these licensing methods themselves; Any stops at the first
        // frame that matches an entry.
        StackFrame[] stackFrames = new StackTrace().GetFrames();
        if (stackFrames == null || stackFrames.Length == 0)
        {
            return false;
        }

        return stackFrames.Any(
            stackFrame => CheckStackFrame(stackFrame, thisAssemblyQualifiedName, thisAssemblyToken));
    }

    private static void PopulateFromPrecompiled()
    {
        if (mAllowedTokens != null)
        {
            return;
        }

        foreach (string token in PrecompiledExactMatchAllowedTokens)
        {
            _allowedTokens[token] = true;
        }
    }

    private static void PopulateFromAssemblyProvidedAttributes()
    {
        if (mAllowedTokens != null)
        {
            return;
        }

        LicensedCallerAttribute[] attrs = null;

        try
        {
            // Any failure reading the attributes is swallowed and treated as having none.
            attrs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(LicensedCallerAttribute), false) as LicensedCallerAttribute[];
        }
        catch { }

        if (attrs == null || attrs.Length == 0)
        {
            return;
        }

        if (_allowedTokens.Count == 0)
        {
            return;
        }

        mAllowedTokens = _allowedTokens;
    }

    private static bool CheckStackFrame(StackFrame stackFrame, string thisAssemblyQualifiedName, string thisAssemblyToken)
    {
        string stackFrameAssemblyQualifiedName = GetSafeStackFrameAssemblyQualifiedName(stackFrame);

        if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
        {
            return false;
        }

        string stackFrameToken = GetIdentifyingToken(stackFrameAssemblyQualifiedName);
        if (string.IsNullOrEmpty(stackFrameToken))
        {
            return false;
        }

        // Both the full name and its token must equal the executing assembly's for a frame to
        // count as its own.
        bool isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName)
            && string.Equals(stackFrameToken, thisAssemblyToken);

        return mAllowedTokens.Any(token => CheckToken(token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
    }

    /// <summary>
    /// Returns null instead of throwing when the frame has no method, the method no reflected type,
    /// or reflection fails; such frames never match.
    /// </summary>
    private static string GetSafeStackFrameAssemblyQualifiedName(StackFrame stackFrame)
    {
        try
        {
            MethodBase method = stackFrame.GetMethod();
            if (method == null)
            {
                return null;
            }

            Type type = method.ReflectedType;
            if (type == null)
            {
                return null;
            }

            Assembly ass = type.Assembly;
            if (ass == null)
            {
                return null;
            }

            return ass.FullName;
        }
        catch { }

        return null;
    }

    private static string GetIdentifyingToken(string fullName)
    {
        // The token is the part of the full name starting at "PublicKeyToken="
        int pos = fullName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);

        // Names without the marker give null, and callers reject a null or empty token.
        if (pos == -1)
        {
            return null;
        }

        return fullName.Substring(pos);
    }

    private static bool CheckToken(string tokenString, string stackFrameAssemblyQualifiedName, bool isThisAssembly, bool isSpreadAssembly)
    {
        // Entries stored false, those from attributes, never match frames of the executing
        // assembly itself; built-in entries stored true can.
        if (isThisAssembly && !isSpreadAssembly)
        {
            return false;
        }

        string[] tokens = tokenString?.Split(ProductAssemblyIdentityDelimiter);
        if (tokens == null || tokens.Length == 0)
        {
            return false;
        }

        int pos = 0;

        foreach (string token in tokens)
        {
            pos = stackFrameAssemblyQualifiedName.IndexOf(token, pos, StringComparison.OrdinalIgnoreCase);

            if (pos == -1)
            {
                break;
            }

            pos += token.Length;
        }

        // pos stays non-negative only when every part was found; the first missing part sets -1
        // and ends the loop.
        return pos >= 0;
    }

    private const char ProductAssemblyIdentityDelimiter = ';';
}
