// Stand-in for Unity's UnityEngine, which can't be had here: scene objects and the components that
// the game calls, and no more. Nothing is drawn or played: the audio source prints what it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Clones the original's GameObject with all its components into the scene, wakes the clone's
        /// behaviours and returns the clone's counterpart of the original.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            GameObject clone = new GameObject(original.gameObject.name + "(Clone)") { tag = original.tag };
            clone.components.Clear();
            foreach (Component component in original.gameObject.components)
            {
                Component copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            clone.components.ForEach(Engine.Awake);
            return clone.GetComponent<T>();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        /// <summary>
        /// A new object has a Transform and stands in the scene being played or built.
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform
        {
            get { return GetComponent<Transform>(); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        /// <summary>
        /// A behaviour added to an object of the scene gets Awake at once; one on a prefab does not.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (Engine.scene.Contains(this))
            {
                Engine.Awake(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool CompareTag(string tag)
        {
            return gameObject.tag == tag;
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// Makes its object a target of Physics.Raycast.
    /// </summary>
    public class Collider : Component
    {
    }

    public class Mesh : Object
    {
        public Vector2[] uv;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Texture : Object
    {
    }

    public class Material : Object
    {
        public Texture mainTexture;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
    }

    /// <summary>
    /// An orthographic camera looking along +z.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize;

        public static Camera main
        {
            get { return Engine.scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>
        /// A screen point (pixels from the bottom left) becomes a ray from the camera's plane along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float unitsPerPixel = orthographicSize / (Screen.height / 2f);
            Vector3 origin = transform.position;
            origin.x += (position.x - Screen.width / 2f) * unitsPerPixel;
            origin.y += (position.y - Screen.height / 2f) * unitsPerPixel;
            return new Ray(origin);
        }
    }

    public class AudioClip : Object
    {
    }

    /// <summary>
    /// No speaker here: it prints what it plays and stops.
    /// </summary>
    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;

        public void Play()
        {
            Console.WriteLine("audio: play " + clip.name + (loop ? ", looping" : ""));
        }

        public void Stop()
        {
            Console.WriteLine("audio: stop " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("audio: play " + clip.name);
        }
    }
}
