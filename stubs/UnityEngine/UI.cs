// Stand-in for Unity's UI text component (Unity is the host program and is not rebuilt):
// it only keeps the text it is given.
namespace UnityEngine.UI
{
    public class Text
    {
        public string text;
    }
}
