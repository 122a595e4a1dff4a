// Stand-in for the game engine's assets, sound, drawing and 2-D physics: values only, nothing is
// drawn; each sound that plays audibly prints "[sound] <clip name>".
namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool playOnAwake = true;
        public bool loop;
        public bool mute;

        public void Play()
        {
            PlayOneShot(clip, 1);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null && !mute && volume * volumeScale > 0 && AudioListener.volume > 0 && gameObject.activeInHierarchy)
                Engine.Print("[sound] " + clip.name);
        }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 offset;
    }

    // A box in world space from the object's position and scale; rotation is not counted.
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = Center(), b = other.Center(), sa = HalfSize(), sb = other.HalfSize();
            return System.Math.Abs(a.x - b.x) < sa.x + sb.x && System.Math.Abs(a.y - b.y) < sa.y + sb.y;
        }

        private Vector3 Center()
        {
            return transform.position + Vector3.Scale(transform.lossyScale, offset);
        }

        private Vector3 HalfSize()
        {
            Vector3 s = Vector3.Scale(transform.lossyScale, size);
            return new Vector3(System.Math.Abs(s.x) / 2, System.Math.Abs(s.y) / 2);
        }
    }

    public class Collision2D
    {
        public Collision2D(Collider2D other)
        {
            collider = other;
        }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public static class Physics2D
    {
        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
        {
            int key = System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2);
            if (ignore)
                Engine.ignoredLayers.Add(key);
            else
                Engine.ignoredLayers.Remove(key);
        }

        internal static bool Ignored(int layer1, int layer2)
        {
            return Engine.ignoredLayers.Contains(System.Math.Min(layer1, layer2) * 32 + System.Math.Max(layer1, layer2));
        }
    }
}
