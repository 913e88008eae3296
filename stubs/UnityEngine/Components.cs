// Stand-in for the Unity engine's scene components (not Unity itself): cameras, renderers, meshes,
// box colliders, physics ray casts, animators and canvases. Nothing is drawn; there is no rotation.
using System;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public Color backgroundColor { get; set; }

        /// <summary>
        /// Any enabled camera qualifies here, while Unity requires the MainCamera tag.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled); } }
        public static Camera current { get { return null; } }

        /// <summary>
        /// Unlike Unity there is no projection: the screen point is added to the camera's position
        /// as a world offset, and the ray always points along +z.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 pos) {
            return new Ray(transform.position + new Vector3(pos.x, pos.y, 0), new Vector3(0, 0, 1));
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            return position - transform.position;
        }
    }

    public class Renderer : Component {
        public bool enabled { get; set; } = true;
    }

    public class Mesh : Object {
        public Bounds bounds { get { return new Bounds { min = new Vector3(-0.5f, -0.5f, 0), max = new Vector3(0.5f, 0.5f, 0) }; } }
    }

    public class MeshFilter : Component {
        public Mesh mesh { get; } = new Mesh();
    }

    // An axis-aligned box at the object's position, sized by its scale.
    public class Collider : Component {
        internal bool Hit(Ray ray, out float distance) {
            Vector3 c = transform.position, s = transform.localScale;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { c.x - s.x / 2, c.y - s.y / 2, c.z - s.z / 2 }, hi = { c.x + s.x / 2, c.y + s.y / 2, c.z + s.z / 2 };
            float near = 0, far = float.MaxValue;
            distance = 0;
            for (int i = 0; i < 3; i++) {
                if (d[i] == 0) {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            distance = near;
            return near <= far;
        }
    }

    public static class Physics {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
            hitInfo = new RaycastHit();
            float distance, nearest = maxDistance;
            foreach (var c in Object.FindObjectsOfType<Collider>()) {
                if (c.Hit(ray, out distance) && distance <= nearest) {
                    nearest = distance;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Animator : Behaviour {
        public void SetTrigger(string name) {
            Console.WriteLine(gameObject.name + ": trigger " + name);
        }
    }

    public class Canvas : Behaviour {
    }

    public static class RectTransformUtility {
        /// <summary>
        /// Returns the rect unchanged, while Unity snaps it to the canvas's pixels.
        /// </summary>
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas) {
            return rectTransform.rect;
        }
    }
}
