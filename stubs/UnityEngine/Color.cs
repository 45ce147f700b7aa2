// Stand-in for the Unity engine's Color (Unity is the host program and is not rebuilt): red, green, blue and alpha.
namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;
    }
}
