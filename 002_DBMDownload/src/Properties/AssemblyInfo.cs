using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("DBMDownload")]
[assembly: AssemblyProduct("DBMDownload")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.4")]
[assembly: AssemblyFileVersion("1.0.0.4")]
