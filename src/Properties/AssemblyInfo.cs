using System.Reflection;
using System.Runtime.InteropServices;

// General information about the assembly.
[assembly: AssemblyTitle("PrireNor Modeler")]
[assembly: AssemblyDescription("BPMN process modeler")]
[assembly: AssemblyCompany("PrireNor")]
[assembly: AssemblyProduct("PrireNor Modeler")]
[assembly: AssemblyCopyright("Copyright © PrireNor")]

// Program.CreateMutex reads this Guid for the single-instance guard of the update check.
[assembly: ComVisible(false)]
[assembly: Guid("6f1c2a4e-93b5-4c8e-a0d7-3e5b9f2c7d41")]

[assembly: AssemblyVersion("1.5.0.1")]
[assembly: AssemblyFileVersion("1.5.0.1")]
