namespace TouhouCardEngine.Shared
{
    static class SharedPlaceholder { }
}
namespace TouhouCardEngine.Shared.Library
{
    static class LibraryPlaceholder { }
}
namespace TouhouCardEngine.Histories
{
    static class HistoriesPlaceholder { }
}
namespace TouhouCardEngine
{
    public static class FlowEditorLibrary
    {
    }
}
