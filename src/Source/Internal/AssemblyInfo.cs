using NationalInstruments.Internal;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyVersion(NIAssemblyInfo.Version)]
[assembly: AssemblyFileVersion(NIAssemblyInfo.FileVersion)]
[assembly: AssemblyInformationalVersion(NIAssemblyInfo.ReadableFileVersion)]
[assembly: InternalsVisibleTo("NationalInstruments.NIFgenCapabilities.Tests")]
[assembly: InternalsVisibleTo("ShowCapabilities")]
