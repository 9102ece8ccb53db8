// A plain stand-in of the Unity engine (UnityEngine), not Unity: the engine components and assets the scripts use,
// holding their state only. There is no physics, rendering, audio or animation: a sound is logged, a force is dropped.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out bool value) && value; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // Playing lasts to the end of the frame: there are no clips.
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; internal set; }

        public void Play()
        {
            isPlaying = true;
            Engine.playing.Add(this);
            Debug.Log("Sound: " + name);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public void AddForce(Vector3 force) { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        // The first use gives this renderer its own copy of its first material, as Unity does.
        public Material material
        {
            get
            {
                if (!instanced)
                    sharedMaterials = new[] { new Material(sharedMaterials[0]) };
                instanced = true;
                return sharedMaterials[0];
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture2D mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Collision
    {
        public Collision(GameObject other) { gameObject = other; }
        public GameObject gameObject { get; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}
