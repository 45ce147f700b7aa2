// Stand-in for the UnityUtility library (not served by any registry): the table's files name its
// namespace and call none of its members.
namespace UnityUtility
{
    static class UnityUtilityPlaceholder
    {
    }
}
