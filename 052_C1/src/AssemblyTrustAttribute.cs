using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Diagnostics;

/// <summary>
/// Each instance on an assembly adds its tokens to the shared registry when the attribute is
/// constructed, not when it is declared.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly, Inherited = false, AllowMultiple = true)]
// Indicate that the application using AssemblyTrustAttribute, C1 assemblies can be used in the tokens.
internal sealed class AssemblyTrustAttribute : Attribute
{
    // It's used for filtering tokens in the stack trace coming from the list below, only the provided tokens in the stack trace will be accepted.
    private static readonly List<String> _allowedPublicKeyTokens = new List<String>
    { 
        // Note: we have to add the full assembly name to prevent fake signing,
        // otherwise anyone can do something like this in their code to cheat the restriction.
        // Any assembly can redefine their AssemblyName attribute and have the same full assembly name as following items.
        // Note: Fake signing: sn -Vr "XXX.dll"
        // Note: Calling "System.Reflection.Assembly.LoadFile" method will cause "fake signing" for your assembly.
        "FarPoint.Win.Spread;PublicKeyToken=327c3516b1b18457", // debug key
        "FarPoint.Win.Spread;PublicKeyToken=a5fa960294d899e7", // official key
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=327c3516b1b18457", // debug key
        "GrapeCity.Spreadsheet.WinForms;PublicKeyToken=a5fa960294d899e7", // official key
        "GrapeCity.Win.Spread;PublicKeyToken=327c3516b1b18457", // debug key
        "GrapeCity.Win.Spread;PublicKeyToken=a5fa960294d899e7", // official key
        "FarPoint.SpreadDesigner;PublicKeyToken=327c3516b1b18457", // debug key
        "FarPoint.SpreadDesigner;PublicKeyToken=a5fa960294d899e7", // official key
    };
    // Associate each token with validation flag(whether this token has been tested.)
    private static IDictionary<String, Boolean> _allowedTokens = null;
    // Tokens registered by the attribute instances and by PopulateTokens.
    private static readonly IDictionary<String, Boolean> _registeredTokens = new Dictionary<String, Boolean>();
    /// <summary>
    /// Returns the registry itself, so writes through this property change the shared dictionary.
    /// </summary>
    private static IDictionary<String, Boolean> AllowedTokens
    {
        get
        {
            return _registeredTokens;
        }
    }
    /// <summary>
    /// A token added here is flagged false (not verified); a repeated token overwrites the earlier
    /// flag.
    /// </summary>
    public AssemblyTrustAttribute(params String[] tokens)
    {
        foreach (var token in tokens)
        {
            AllowedTokens[token] = false;
        }
    }
    // Use this function to determine whether a trusted assembly is in the call chain.
    internal static Boolean IsCallerTrusted()
    {
        // Population must run before validation, which only publishes the registry when it is not
        // empty.
        PopulateTokens();
        // Try to validate tokens in the attribute
        ValidateTokens();
        // With no published tokens, no caller can be trusted.
        if (_allowedTokens == null || _allowedTokens.Count == 0)
            return false;

        // Assembly name of the current assembly... (C1 assembly)
        string thisAssemblyQualifiedName = Assembly.GetExecutingAssembly().FullName;
        if (string.IsNullOrEmpty(thisAssemblyQualifiedName))
            return false;

        // Public key token of current assembly.
        string thisAssemblyToken = GetAssemblyToken(thisAssemblyQualifiedName);
        // The token is the whole tail of the name from "PublicKeyToken=" on, not only the hex
        // value.
        if (string.IsNullOrEmpty(thisAssemblyToken))
            return false;

        // Retrieve the stack traces for the call chain.
        StackFrame[] stackFrames = new StackTrace().GetFrames();
        if (stackFrames == null || stackFrames.Length == 0)
            return false;

        // One matching frame anywhere in the stack is enough.
        return stackFrames.Any(stackFrame => ShouldHideWatermark(stackFrame, thisAssemblyQualifiedName, thisAssemblyToken));
    }
    // Populate AllowedTokens by copying _allowedPublicKeyTokens, marking each token as validated.
    private static void PopulateTokens()
    {
        // Once tokens are published, the built-in list is not added again.
        if (_allowedTokens != null)
            return;

        foreach (var token in _allowedPublicKeyTokens)
        {
            // Built-in entries are flagged true, marking them as verified.
            AllowedTokens[token] = true;
        }
    }
    // Validate tokens in the attribute and populate the _allowedTokens for storing tested tokens.
    private static void ValidateTokens()
    {
        // Do not validate tokens if we've already populated the dictionary.
        if (_allowedTokens != null)
            return;

        AssemblyTrustAttribute[] licenseAttributes = null;
        try
        {
            // Reading the attributes runs their constructors, which adds their tokens to the
            // registry before the count check below.
            licenseAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTrustAttribute), false)
                as AssemblyTrustAttribute[];
        }
        catch
        {
        }
        // Without at least one attribute on this assembly, tokens are never published and the
        // trust check stays off.
        if (licenseAttributes == null || licenseAttributes.Length == 0)
            return;

        // Check if any token is provided because the filtering doesn't take effect if the filtering list(token list) is empty.
        if (AllowedTokens.Count == 0)
            return;
        else // Fill the list by the tokens in the attribute.
            _allowedTokens = AllowedTokens;
    }
    private static Boolean ShouldHideWatermark(StackFrame stackFrame, string thisAssemblyQualifiedName, string thisAssemblyToken)
    {
        // Assembly name of the assembly who owns the stack frame...
        string stackFrameAssemblyQualifiedName = GetAssemblyQualifiedName(stackFrame);
        if (string.IsNullOrEmpty(stackFrameAssemblyQualifiedName))
            return false;

        // Public key token of the assembly who owns the stack frame.
        string stackFrameAssemblyToken = GetAssemblyToken(stackFrameAssemblyQualifiedName);
        if (string.IsNullOrEmpty(stackFrameAssemblyToken))
            return false;

        // Check if the stack frame owner is the current assembly. If the stack frame is the current assembly, the execution flow
        // in previous frame owners should be assembly internal calls. (We just need to check one of them is in allowed token list.)
        bool isThisAssembly = string.Equals(stackFrameAssemblyQualifiedName, thisAssemblyQualifiedName)
            && string.Equals(stackFrameAssemblyToken, thisAssemblyToken);

        // Any one allowed entry matching this frame's assembly name is enough.
        return _allowedTokens.Any(token => CheckIfValidToken(token.Key, stackFrameAssemblyQualifiedName, isThisAssembly, token.Value));
    }
    private static String GetAssemblyQualifiedName(StackFrame stackFrame)
    {
        try
        {
            System.Reflection.MethodBase methodBase = stackFrame.GetMethod();
            if (methodBase == null)
                return null;

            // Frames without a reflected type, such as some dynamic methods, are skipped.
            Type reflectedType = methodBase.ReflectedType;
            if (reflectedType == null)
                return null;

            Assembly stackFrameAssembly = reflectedType.Assembly;
            if (stackFrameAssembly == null)
                return null;

            return stackFrameAssembly.FullName;
        }
        catch
        {
            // Unhandled field... If we cannot get the value, ignore it.
        }

        return null;
    }
    private static String GetAssemblyToken(string assemblyQualifiedName)
    {
        // The last occurrence is used; matching ignores case.
        int publicKeyTokenIndex = assemblyQualifiedName.LastIndexOf("PublicKeyToken=", StringComparison.OrdinalIgnoreCase);
        if (publicKeyTokenIndex == -1)
            return null;

        return assemblyQualifiedName.Substring(publicKeyTokenIndex);
    }
    private static Boolean CheckIfValidToken(String requestedToken, String belongedAssemblyQualifiedName, Boolean SentByC1Assembly,  Boolean requestedTokenValidationStatus)
    {
        // 1. Ensure the do-not-hide list had been verified/tested. Reject it if we didn't
        // verify it. Note: The public key token of C1 shared assembly is same for each release version & adopted by each product.
        if (SentByC1Assembly && !requestedTokenValidationStatus)
            return false;

        // 2. Extract the tokens from the current requested request(requestedToken).
        String[] requestedTokens = requestedToken == null ? null : requestedToken.Split(';');
        // Split never returns an empty array for a non-null string, so only a null entry is
        // rejected here.
        if (requestedTokens == null || requestedTokens.Length == 0)
            return false;

        // We try to find all tokens of a do-not-hide request(provided by the AssemblyTrustAttribute)
        // in belongedAssemblyQualifiedName(the assembly name which owns the stack frame), e.g
        // If the do-not-hide list(provided by the AssemblyTrustAttribute) is:
        //      FarPoint.Win.Spread;Version=7.1.0020.2001;PublicKeyToken=a5fa960294d899e7
        // The token in the belongedAssemblyQualifiedName should be:
        //      FarPoint.Win.Spread;Version=7.1.0020.2001;Culture=neutral;PublicKeyToken=a5fa960294d899e7
        // We assume it's in order in the assembly name, previous "Search pass index"
        // may be saved for next iteration of tokens checking.
        int currSearchPassIndex = 0;
        foreach (var token in requestedTokens)
        {
            // Each part must appear after the end of the previous one, in order and ignoring case.
            // For "A;PublicKeyToken=x", the name "A, Version=1, PublicKeyToken=x" matches.
            currSearchPassIndex = belongedAssemblyQualifiedName.IndexOf(token, currSearchPassIndex, StringComparison.OrdinalIgnoreCase);
            if (currSearchPassIndex == -1)
                break; // stop if we found a wrong token.
            currSearchPassIndex += token.Length; // save current index for next token search.
        }
        // The result is false only if some part was not found.
        return currSearchPassIndex >= 0;
    }
}
