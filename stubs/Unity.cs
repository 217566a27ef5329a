// Stand-in for the Unity engine: a scene of live objects, their transforms and positions.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public class Object
    {
        private static readonly List<Object> Scene = new();
        private static int lastId;
        private readonly int id = ++lastId;
        public Object() => Scene.Add(this);
        public int GetInstanceID() => id;
        public static T FindObjectOfType<T>() where T : Object => Scene.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Removes the object at once, where Unity delays destruction until after the current
        /// frame's update.
        /// </summary>
        public static void Destroy(Object obj) => Scene.Remove(obj);
    }

    public class Transform
    {
        public Vector3 position;
    }

    public class Component : Object
    {
        public readonly Transform transform = new();
    }

    public class MonoBehaviour : Component { }
}
