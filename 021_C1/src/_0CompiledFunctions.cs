/*
 * Compiles user-written C# or Visual Basic into an in-memory assembly and evaluates its
 * Calculate(x) method. FunctionCompiler keeps one CodeDOM tree: namespace UserFunction, public
 * class Calculator, public double Calculate. Each compile clears and refills that tree, so a
 * formula or method supplies only the body, while a whole-unit source replaces the tree. After
 * compiling, an instance of UserFunction.Calculator is created. With CacheInstances on, it is
 * stored under a GUID string that the Calculate overloads later look up. FunctionCompilerProxy
 * turns caching on and forwards each call to the FunctionCompiler held by its base class.
 */
using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Reflection;
using C1.Win.C1Chart;
using System.Collections.Generic;
using System.Collections;

internal class FunctionCompiler : MarshalByRefObject, System.Runtime.Remoting.Lifetime.ISponsor
{
  #region ** fields
  private bool _bUse;
  private Dictionary<string, object> _compiledObjs;

  /// <summary>
  /// Results of the most recent compilation, which CompilerErrors reads.
  /// </summary>
  private CompilerResults _results;
  CodeDomProvider _csCodeProvider;
  private CodeDomProvider _vbCodeProvider;

  // CodeCompileUnit rootNamespace
  private System.CodeDom.CodeCompileUnit _RootNS = new System.CodeDom.CodeCompileUnit();
  private CodeNamespace _Ns = new CodeNamespace("UserFunction");
  private CodeMemberMethod _CalculateFunc = new CodeMemberMethod();
  private System.CodeDom.CodeTypeDeclaration _Type = new System.CodeDom.CodeTypeDeclaration("Calculator");
  #endregion

  #region ** constructors
  public FunctionCompiler()
  {
    _InitializeCodeDom();
  }
  #endregion

  #region ** properties

  /// <summary>
  /// Each provider is created on first use, so a compiler used only for C# never builds the VB
  /// provider.
  /// </summary>
  private CodeDomProvider _csProvider
  {
    get
    {
      if (_csCodeProvider == null)
      {
        _csCodeProvider = new Microsoft.CSharp.CSharpCodeProvider();
      }
      return _csCodeProvider;
    }
  }
  private CodeDomProvider _vbProvider
  {
    get
    {
      if (_vbCodeProvider == null)
      {
        _vbCodeProvider = new Microsoft.VisualBasic.VBCodeProvider();
      }
      return _vbCodeProvider;
    }
  }

  #endregion

  #region ** private inner methods

  private void _InitializeCodeDom()
  {
    // setup the CodeDOM
    _RootNS.Namespaces.Add(_Ns);
    _Ns.Imports.Add(new CodeNamespaceImport("System"));
    _Ns.Types.Add(_Type);

    _CalculateFunc.ReturnType = new CodeTypeReference(typeof(double));
    _Type.TypeAttributes = TypeAttributes.Public;
    _Type.Members.Add(_CalculateFunc);

    _CalculateFunc.Attributes = MemberAttributes.Public;
    _CalculateFunc.Name = "Calculate";
  }

  #endregion

  #region ** properties
  public bool CacheInstances
  {
    get
    {
      return _bUse;
    }
    set
    {
      _bUse = value;
    }
  }

  #endregion

  #region ** manage direct invokes

  [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
  public override Object InitializeLifetimeService()
  {
    System.Runtime.Remoting.Lifetime.ILease lease = 
        (System.Runtime.Remoting.Lifetime.ILease) base.InitializeLifetimeService();
    // Starts the lease at 5 minutes and registers this object as its own sponsor. When the lease
    // runs out, Renewal extends it by the 2-second sponsorship timeout each time, so the lease
    // keeps being renewed.
    if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial) 
    {
      lease.InitialLeaseTime = TimeSpan.FromMinutes(5);
      lease.SponsorshipTimeout = TimeSpan.FromSeconds(2);
      lease.Register(this, lease.SponsorshipTimeout);
    } 
    return lease;
  }

  [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Flags=System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
  TimeSpan System.Runtime.Remoting.Lifetime.ISponsor.Renewal(System.Runtime.Remoting.Lifetime.ILease lease)
  {
    return lease.SponsorshipTimeout;
  }

  // Called to create an instance 
  public object CompileFunctionFromIds(int language, int type, String Function, String X, ArrayList outputErrors, String Name, bool noISimpleFunction)
  {
    // Enum.ToObject does not check that the number names a member; any language value other than
    // CSharp later selects the VB provider.
    FunctionCodeLanguageEnum lang = (FunctionCodeLanguageEnum)Enum.ToObject(typeof(FunctionCodeLanguageEnum), language);
    FunctionCodeTypeEnum codeType = (FunctionCodeTypeEnum)Enum.ToObject(typeof(FunctionCodeTypeEnum), type);
    return CompileFunction(lang, codeType, Function, X, outputErrors, Name, noISimpleFunction);
  }
  #endregion


  #region ** compiling
  // Called to create an instance 
  public object CompileFunction(FunctionCodeLanguageEnum language, FunctionCodeTypeEnum type, String Function, String X, ArrayList outputErrors, String Name, bool noISimpleFunction)
  {
    CodeDomProvider codeProvider = ((language == FunctionCodeLanguageEnum.CSharp) ? _csProvider : _vbProvider);

    // The tree is shared across calls, so the base types, parameters, statements and
    // implementation types from the previous compile are cleared before being set again.
    _Type.BaseTypes.Clear();
    if (!noISimpleFunction)
    {
      if (language == FunctionCodeLanguageEnum.CSharp)
      {
        _Type.BaseTypes.Add(typeof(ISimpleFunction));
      }
      else
      {
        // The VB generator writes the first base type as Inherits and the rest as Implements, so
        // Object goes first to put the interface in the Implements clause.
        _Type.BaseTypes.Add(typeof(object));
        _Type.BaseTypes.Add(typeof(ISimpleFunction));
      }
    }
    CodeCompileUnit codeUnit = _RootNS;
    switch (type)
    {
      case FunctionCodeTypeEnum.Method:
      case FunctionCodeTypeEnum.Formula:
        _CalculateFunc.Statements.Clear();
        _CalculateFunc.Parameters.Clear();
        // The caller's X becomes the parameter name, so the formula text must use that name for
        // its variable.
        _CalculateFunc.Parameters.Add(new CodeParameterDeclarationExpression(typeof(double), X));
        _CalculateFunc.ImplementationTypes.Clear();

        if (language == FunctionCodeLanguageEnum.CSharp)
        {
          // A formula is an expression wrapped as a return statement: Function "Math.Sin(x)" with
          // X "x" gives the body return Math.Sin(x);. A method's text is used as the body
          // unchanged.
          string code = (type == FunctionCodeTypeEnum.Formula) ? "return " + Function + ";" : Function;
          _CalculateFunc.Statements.Add(new CodeExpressionStatement(
              new CodeSnippetExpression(code)));
        }
        else
        {
          if (!noISimpleFunction)
          {
            // VB requires the method to name the interface member it implements.
            _CalculateFunc.ImplementationTypes.Add(typeof(ISimpleFunction));
          }
          string code = (type == FunctionCodeTypeEnum.Formula) ? "return " + Function : Function;
          _CalculateFunc.Statements.Add(new CodeExpressionStatement(
              new CodeSnippetExpression(code)));
        }
        break;
      case FunctionCodeTypeEnum.Unit:
        {
          if (language == FunctionCodeLanguageEnum.CSharp)
          {
            // A unit supplies the whole source. With noISimpleFunction, it gets its own
            // UserFunction.ISimpleFunction declaration so it compiles against mscorlib alone;
            // otherwise it imports C1.Win.C1Chart and references the executing assembly. Either
            // way the source must declare UserFunction.Calculator, or no instance is created.
            if (noISimpleFunction)
            {
              codeUnit = new CodeSnippetCompileUnit("namespace UserFunction{ public interface ISimpleFunction{double Calculate( double x);}}" + Function);
            }
            else
            {
              codeUnit = new CodeSnippetCompileUnit("using C1.Win.C1Chart;\n" + Function);
            }
          }
          else
          {
            if (noISimpleFunction)
            {
              codeUnit = new CodeSnippetCompileUnit("Namespace UserFunction\nInterface ISimpleFunction\nFunction Calculate(x as double) as double\nEnd Interface\nEnd Namespace\n" + Function);
            }
            else
            {
              codeUnit = new CodeSnippetCompileUnit("imports C1.Win.C1Chart\n" + Function);
            }
          }
          break;
        }
    }

    CompilerParameters _cParams;
    if (noISimpleFunction)
    {
      _cParams = new CompilerParameters(new String[] { "mscorlib.dll" });
    }
    else
    {
      // The executing assembly is referenced so the library's ISimpleFunction resolves in the
      // generated code.
      _cParams = new CompilerParameters(new String[] { "mscorlib.dll", System.Reflection.Assembly.GetExecutingAssembly().Location });
    }
    _cParams.GenerateInMemory = true;

    try
    {
      if (codeProvider != null)
      {
        _results = codeProvider.CompileAssemblyFromDom(_cParams, codeUnit);
      }
    }
    catch
    {
      // An exception from the compiler shows only as a null result; nothing is added to
      // outputErrors.
      return null;
    }

    if (_results == null)
    {
      return null;
    }

    if (_results.Errors.Count > 0)
    {
      int n = _results.Errors.Count;
      if (outputErrors != null)
      {
        for (int i = 0; i < n; i++)
        {
          // Each error text is prefixed with Name, so errors from several functions stay
          // distinguishable in a shared list.
          outputErrors.Add(string.Format("{0} {1}", Name, _results.Errors[i].ErrorText));
        }
      }

      return null;
    }

    object compiled = _results.CompiledAssembly.CreateInstance("UserFunction.Calculator");
    if (_bUse && compiled != null)
    {
      if (_compiledObjs == null)
      {
        _compiledObjs = new Dictionary<string, object>();
      }

      // With caching on, the caller receives a new GUID string while the instance stays in the
      // dictionary; nothing in this class removes entries.
      string key = Guid.NewGuid().ToString();
      _compiledObjs.Add(key, compiled);
      compiled = key;
    }

    return compiled;
  }

  public string[] CompilerErrors
  {
    get
    {
      int n = _results.Errors.Count;
      string[] err = new string[n];
      for (int i = 0; i < n; i++)
      {
        err[i] = _results.Errors[i].ErrorText;
      }
      return err;
    }

  }
  #endregion

  #region ** calculation
  public double Calculate(object compiled, double x)
  {
    double y = double.NaN;

    // A known key resolves to its cached instance, and an unknown key returns NaN. An instance of
    // the library's ISimpleFunction is called directly; any other object goes through reflection
    // on a method named Calculate, with the double boxed into the argument array.
    string key = compiled as string;
    if (key != null && _compiledObjs != null)
    {
      if (_compiledObjs.ContainsKey(key))
      {
        compiled = _compiledObjs[key];
      }
      else
      {
        return y;
      }
    }

    ISimpleFunction m = compiled as ISimpleFunction;
    if (m != null)
    {
      y = m.Calculate(x);
    }
    else
    {
      MethodInfo mi = compiled.GetType().GetMethod("Calculate");
      if (mi != null)
      {
        object[] param = { x };               // arguments to method
        y = (double)mi.Invoke(compiled, param); // invoke method
      }
    }

    return y;
  }

  public double[] Calculate(object compiled, double[] x)
  {
    double[] y = null;
    // Null or empty input returns null, as does an unknown key; otherwise the result holds one
    // value per x.
    if (x == null || x.Length == 0)
    {
      return y;
    }

    string key = compiled as string;
    if (key != null && _compiledObjs != null)
    {
      if (_compiledObjs.ContainsKey(key))
      {
        compiled = _compiledObjs[key];
      }
      else
      {
        return y;
      }
    }

    ISimpleFunction m = compiled as ISimpleFunction;
    y = new double[x.Length];
    if (m != null)
    {
      for (int i = 0; i < x.Length; i++)
      {
        y[i] = m.Calculate(x[i]);
      }
    }
    else
    {
      MethodInfo mi = compiled.GetType().GetMethod("Calculate");
      if (mi != null)
      {
        for (int i = 0; i < x.Length; i++)
        {
          object[] param = { x[i] };                 // arguments to method
          y[i] = (double)mi.Invoke(compiled, param); // invoke method
        }
      }
    }

    return y;
  }
  #endregion
}

internal class FunctionCompilerProxy : AppDomainProxy<FunctionCompiler>
{
  public FunctionCompilerProxy() : base(null, true)
  {
    // Caching is turned on, so compiled functions come back as string keys and are evaluated by
    // the compiler that holds them.
    if (this.Processor != null)
    {
      Processor.CacheInstances = true;
    }
  }

  public FunctionCompilerProxy(bool usePureCLR) : base(null, usePureCLR)
  {
    if (this.Processor != null)
    {
      Processor.CacheInstances = true;
    }
  }

  public object CompileFunction(FunctionCodeLanguageEnum language, FunctionCodeTypeEnum type, String Function, String X, ArrayList outputErrors, String Name, bool noISimpleFunction)
  {
    object compiled ;
    if (this.Processor != null)
    {
      // The enums are passed as ints to CompileFunctionFromIds, which converts them back.
      int lang = (int)language;
      int tp = (int)type;
      compiled = this.Processor.CompileFunctionFromIds(lang, tp, Function, X, outputErrors, Name, noISimpleFunction);
    }
    else
    {
      compiled = null;
    }

    return compiled;
  }

  public string[] Errors
  {
    get
    {
      // With no compiler instance there are no results to read, so null is returned.
      if (this.Processor == null)
      {
        return null;
      }
      return this.Processor.CompilerErrors;
    }
  }

  public double Calculate(object compiled, double x)
  {
    return this.Processor.Calculate(compiled, x);
  }

  public double[] Calculate(object compiled, double[] x)
  {
    return this.Processor.Calculate(compiled, x);
  }
}
