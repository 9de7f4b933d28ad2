// Stand-in for the Unity engine (UnityEngine): colliders, raycasts, trigger messages and an
// orthographic camera. Boxes are axis-aligned: their size and centre are scaled by the transform.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
    }

    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>
        /// A collider type that does not override this has no shape here, so it is never hit by a
        /// ray and never overlaps; in Unity such colliders have shapes.
        /// </summary>
        internal virtual bool Bounds(out Vector3 min, out Vector3 max) { min = max = Vector3.zero; return false; }

        internal bool Live { get { return this && enabled && gameObject.activeInHierarchy && !gameObject.isPrefab; } }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            if (!Live || !Bounds(out Vector3 min, out Vector3 max)) return false;
            float near = 0, far = distance;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            // A ray that starts inside the box hits it at distance 0, unlike Unity, where a
            // raycast does not detect a collider that contains its origin.
            hitInfo = new RaycastHit { collider = this, distance = near, point = ray.origin + ray.direction * near };
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override bool Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = Vector3.Scale(size, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z))) / 2;
            Vector3 c = transform.position + Vector3.Scale(center, s);
            min = c - half; max = c + half;
            return true;
        }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            foreach (Collider c in Colliders())
                if (c.Raycast(ray, out RaycastHit h, distance) && (!found || h.distance < hitInfo.distance)) { hitInfo = h; found = true; }
            return found;
        }

        static List<Collider> Colliders()
        {
            return Engine.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Live).ToList();
        }

        /// <summary>Sends OnTriggerEnter to both objects once when two enabled colliders start to overlap.</summary>
        internal static void Step()
        {
            List<Collider> all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.Bounds(out Vector3 amin, out Vector3 amax) || !b.Bounds(out Vector3 bmin, out Vector3 bmax)) continue;
                    if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
                    now.Add((a, b));
                }
            foreach (var pair in now)
            {
                if (overlaps.Contains(pair)) continue;
                // Any two overlapping boxes trigger, with no trigger flag or rigidbody required as
                // in Unity; touching faces count as overlap, and no OnTriggerStay or OnTriggerExit
                // is ever sent.
                if (pair.Item1.Live && pair.Item2.Live) Engine.Deliver(pair.Item1.gameObject, "OnTriggerEnter", pair.Item2);
                if (pair.Item1.Live && pair.Item2.Live) Engine.Deliver(pair.Item2.gameObject, "OnTriggerEnter", pair.Item1);
            }
            overlaps.Clear();
            overlaps.UnionWith(now);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main
        {
            get { GameObject g = GameObject.FindGameObjectWithTag("MainCamera"); return g ? g.camera : null; }
        }

        Vector3 Plane(Vector3 screen)
        {
            float half = orthographicSize, aspect = (float)Screen.width / Screen.height;
            float u = (screen.x / Screen.width * 2 - 1) * half * aspect, v = (screen.y / Screen.height * 2 - 1) * half;
            Quaternion r = transform.rotation;
            return transform.position + r * Vector3.right * u + r * Vector3.up * v;
        }

        public Ray ScreenPointToRay(Vector3 position) { return new Ray(Plane(position), transform.forward); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return Plane(position) + transform.forward * position.z; }
    }
}
