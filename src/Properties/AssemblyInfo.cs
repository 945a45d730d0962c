using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("WELRIVAN")]
[assembly: AssemblyDescription("Talvavan DDR USB Test Tool")]
[assembly: AssemblyCompany("Talvavan")]
[assembly: AssemblyProduct("WELRIVAN")]
[assembly: AssemblyCopyright("Copyright (c) 2007-2013 Talvavan Incorporated.")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.4.1.0")]
[assembly: AssemblyFileVersion("1.4.1.0")]
[assembly: InternalsVisibleTo("WELRIVAN.Tests")]
