// Stand-in for Unity's physics, kept to axis-aligned boxes (a box's center and size, not turned
// or scaled with its object): trigger and collision messages, and raycasts. Bodies move only as
// the scripts move them. Also Camera, whose projection the scripts use for rays and touches.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
        public bool isTrigger;

        internal Vector3 min { get { return transform.position + center - size / 2; } }
        internal Vector3 max { get { return transform.position + center + size / 2; } }
    }

    public class Rigidbody : Component
    {
        public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Boxes()
        {
            return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
        }

        // A box that starts or stops overlapping another: OnTriggerEnter/Exit where either is a
        // trigger, else OnCollisionEnter as they meet, to the scripts of both.
        internal static void Step()
        {
            List<Collider> boxes = Boxes();
            touching.RemoveWhere(pair => !boxes.Contains(pair.Item1) || !boxes.Contains(pair.Item2));
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    bool overlap = Enumerable.Range(0, 3).All(k => a.min[k] < b.max[k] && b.min[k] < a.max[k]);
                    if (overlap == touching.Contains((a, b))) continue;
                    if (overlap) touching.Add((a, b)); else touching.Remove((a, b));
                    // Unity sends these messages only when at least one of the pair has a
                    // Rigidbody, and it also sends Stay messages and OnCollisionExit. In this stub
                    // any two boxes get Enter, or trigger Exit, with no Rigidbody needed.
                    if (a.isTrigger || b.isTrigger)
                    {
                        string message = overlap ? "OnTriggerEnter" : "OnTriggerExit";
                        Tell(a, message, b);
                        Tell(b, message, a);
                    }
                    else if (overlap)
                    {
                        Tell(a, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                        Tell(b, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    }
                }
        }

        static void Tell(Collider to, string message, object about)
        {
            foreach (MonoBehaviour b in to.gameObject.components.OfType<MonoBehaviour>().ToArray()) Host.Send(b, message, about);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest box in reach, leaving out a box that holds the origin.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = maxDistance };
            Vector3 d = direction.normalized;
            foreach (Collider box in Boxes())
            {
                float near = 0, far = float.PositiveInfinity;
                bool inside = true;
                for (int k = 0; k < 3; k++)
                {
                    inside &= box.min[k] <= origin[k] && origin[k] <= box.max[k];
                    float t1 = (box.min[k] - origin[k]) / d[k], t2 = (box.max[k] - origin[k]) / d[k];
                    if (float.IsNaN(t1) || float.IsNaN(t2)) continue;
                    near = System.Math.Max(near, System.Math.Min(t1, t2));
                    far = System.Math.Min(far, System.Math.Max(t1, t2));
                }
                if (!inside && near <= far && near <= hitInfo.distance)
                    hitInfo = new RaycastHit { point = origin + d * near, collider = box, distance = near };
            }
            return hitInfo.collider != null;
        }
    }

    // Screen (0, 0) is the bottom left; a screen point's z is its distance from the camera.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public bool orthographic;
        public float orthographicSize = 5;

        // The first active camera tagged MainCamera.
        public static Camera main
        {
            // Unity also requires the Camera component to be enabled. In this stub only the
            // object's activity and tag are checked.
            get { return Host.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        float HalfHeight(float depth) { return orthographic ? orthographicSize : depth * System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z), w = h * Screen.width / Screen.height;
            Vector3 local = new Vector3((2 * position.x / Screen.width - 1) * w, (2 * position.y / Screen.height - 1) * h, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z), w = h * Screen.width / Screen.height;
            return new Vector3((local.x / w + 1) * Screen.width / 2, (local.y / h + 1) * Screen.height / 2, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(position.x, position.y, 0));
            return new Ray(origin, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - origin);
        }
    }
}
