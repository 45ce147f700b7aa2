// Stand-in for the namespace Common of the host project's shared scripts, which two files name in a
// using line and call nothing of.
namespace Common
{
    static class CommonPlaceholder { }
}
