// Stand-in for Microsoft.WindowsAPICodePack (not served by NuGet): Ensaios_WIFI's Utils.cs only
// names these two namespaces and uses nothing from them, so they are declared empty here.
namespace Microsoft.WindowsAPICodePack.Shell { }
namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem { }
