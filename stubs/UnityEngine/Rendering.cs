// Stand-in for the Unity engine: cameras, renderers, materials, textures, sprites and render/quality settings (nothing is drawn).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float orthographicSize = 5;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.objects)
                {
                    if (!go.activeInHierarchy || !go.CompareTag("MainCamera")) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Unity's Texture2D also holds pixel data; this stub only records the size.
        /// </summary>
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Color color = new Color(1, 1, 1, 1);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 center, size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.center = center;
            this.size = size;
        }
    }

    public class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
        {
            Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0);
            Vector3 center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
            return new Sprite { bounds = new Bounds(center, size) };
        }
    }

    public static class RenderSettings
    {
        public static bool fog;
        public static Material skybox;

        internal static void Reset()
        {
            fog = false;
            skybox = null;
        }
    }

    public static class QualitySettings
    {
        static int level;

        public static int GetQualityLevel()
        {
            return level;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true)
        {
            // applyExpensiveChanges is ignored here; in Unity it decides whether expensive changes
            // such as anti-aliasing are applied at once.
            level = index;
        }

        internal static void Reset()
        {
            level = 0;
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Unity reports the device's memory in megabytes; this stub returns whatever
        /// Engine.systemMemorySize holds.
        /// </summary>
        public static int systemMemorySize { get { return Engine.systemMemorySize; } }
    }
}
