using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

[assembly: AssemblyVersion("11.44.0.22865")]

[assembly: AssemblyTitle("dotnetkit")]
[assembly: AssemblyDescription("LorlaRel Developer Kernel")]
[assembly: AssemblyCopyright("LorlaRel")]
[assembly: AssemblyProduct("LorlaRel Developer Kernel")]
[assembly: CLSCompliant(false)]
