// Stand-in for the Unity engine's camera, rendering, mesh, audio, device and console types, and
// the editor attributes the scripts carry. Nothing is drawn or heard: the state is kept.
using System;

namespace UnityEngine
{
    /// <summary>A plain orthographic projection looking along +z from the camera's position.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>The first active camera on an object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.gameObject.tag == "MainCamera") return camera;
                }
                return null;
            }
        }

        private float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit, eye.y + (position.y - Screen.height / 2f) / PixelsPerUnit, eye.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3((position.x - eye.x) * PixelsPerUnit + Screen.width / 2f, (position.y - eye.y) * PixelsPerUnit + Screen.height / 2f, position.z - eye.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
    }

    public class MeshFilter : Component
    {
        private Mesh instance;

        public Mesh sharedMesh;

        /// <summary>While playing, a copy of the shared mesh for this object alone.</summary>
        public Mesh mesh
        {
            get
            {
                if (!Application.isPlaying || sharedMesh == null) return sharedMesh;
                if (instance == null)
                {
                    instance = new Mesh { name = sharedMesh.name + " Instance", vertices = (Vector3[])sharedMesh.vertices.Clone() };
                    sharedMesh = instance;
                }
                return instance;
            }
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
        public float volume = 1;
        public float pitch = 1;

        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class Handheld
    {
        /// <summary>How often the device was asked to vibrate.</summary>
        public static int vibrations;

        public static void Vibrate() { vibrations++; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
