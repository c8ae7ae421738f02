// Assembly identity of the WW.Cad stand-in (replaces WoutWare CadLib's WW.Cad assembly); DXFDWGFilter.GetVersion reports
// this version as the library version.
using System.Reflection;

[assembly: AssemblyTitle("WW.Cad (DXF reader stand-in)")]
[assembly: AssemblyVersion("1.0.0.0")]
