/*
 * Defines one shared string key constant, HIDDEN_TO_VISIBLE, under BUFF.
 */
namespace TouhouHeartstone
{
    public static class BUFF
    {
        public const string HIDDEN_TO_VISIBLE = "hiddenToVisible";
    }
}
