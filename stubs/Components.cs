// Stand-in for Unity's built-in components and value types (Transform, Camera, AudioSource,
// MeshRenderer, Rigidbody, Vector3, Quaternion, Mathf): only the members that the game's scripts
// call. The physics is a plain one: a body moves, slows and sleeps, with no collisions.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting the parent keeps the world position, as in Unity.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 world = position;
                _parent?._children.Remove(this);
                _parent = value;
                value?._children.Add(this);
                position = world;
            }
        }

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];
    }

    public class Camera : Behaviour
    {
        /// <summary>The camera tagged MainCamera.</summary>
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void Play() => Debug.Log("Sound: " + name + " plays at volume " + volume);
    }

    public class MeshRenderer : Component
    {
        public bool enabled = true;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        /// <summary>A force applied for one physics step of 0.02 s to a body of mass 1.</summary>
        public void AddForce(Vector3 force) => velocity = velocity + force * 0.02f;

        public bool IsSleeping() => velocity.magnitude == 0f;

        /// <summary>Moves the body, slows it by rolling friction and puts it to sleep when nearly still.</summary>
        internal void Step(float deltaTime)
        {
            transform.position = transform.position + velocity * deltaTime;
            velocity = velocity * Math.Max(0f, 1f - deltaTime);
            velocity = velocity.magnitude < 0.05f ? Vector3.zero : velocity;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude == 0f ? this : this * (1f / magnitude);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Mathf
    {
        /// <summary>Halves go to the even number, as in Unity.</summary>
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }
}
