// Stand-in for the Unity engine's screen, camera, sprites and mesh renderers (Unity is the host
// program and is not rebuilt). Nothing is drawn; each keeps only what it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;
        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
        public static Vector2 one => new Vector2(1, 1);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public override string ToString() => $"({x}, {y})";
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed, settable sizes; in Unity these are read-only properties that give the current
        /// screen or window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteAlways : Attribute
    {
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Rect rect => new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y);
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Texture2D : Object
    {
    }

    public class MaterialPropertyBlock
    {
        public void SetTexture(string name, Texture2D value) => values[name] = value;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();
    }

    public class Renderer : Component
    {
        /// <summary>
        /// A plain field; Unity's getter copies the material for this renderer on first use.
        /// </summary>
        public Material material = new Material();
        public void SetPropertyBlock(MaterialPropertyBlock properties) => propertyBlock = properties;
        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            if (propertyBlock != null)
                foreach (var pair in propertyBlock.values)
                    properties.values[pair.Key] = pair.Value;
        }
        MaterialPropertyBlock propertyBlock;
    }

    public class MeshRenderer : Renderer
    {
    }
}
