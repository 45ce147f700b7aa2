namespace TouhouCardEngine.Shared
{
    static class SharedPlaceholder { }
}
namespace TouhouCardEngine.Shared.Library
{
    static class LibraryPlaceholder { }
}
