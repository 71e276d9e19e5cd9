// A plain stand-in for Unity's engine: cameras, box colliders, rays and layers, with only what
// src/ and the example host call. Nothing is rendered.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
    /// <summary>A perspective camera whose viewport is rect, 0..1 of the screen.</summary>
    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float fieldOfView = 60;

        float TanHalfHeight => MathF.Tan(fieldOfView * MathF.PI / 360);
        float Aspect => rect.width * Screen.width / (rect.height * Screen.height);

        /// <summary>A ray from the camera through that pixel of its viewport.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = (position.x / Screen.width - rect.x) / rect.width * 2 - 1;
            float ny = (position.y / Screen.height - rect.y) / rect.height * 2 - 1;
            return new Ray(transform.position, transform.rotation * new Vector3(nx * TanHalfHeight * Aspect, ny * TanHalfHeight, 1));
        }

        /// <summary>The pixel that shows a world point, and its depth before the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Numerics.Vector3 p = Numerics.Vector3.Transform((position - transform.position).Numeric, Numerics.Quaternion.Conjugate(transform.rotation.q));
            float nx = p.X / (p.Z * TanHalfHeight * Aspect);
            float ny = p.Y / (p.Z * TanHalfHeight);
            return new Vector3(((nx + 1) / 2 * rect.width + rect.x) * Screen.width, ((ny + 1) / 2 * rect.height + rect.y) * Screen.height, p.Z);
        }
    }

    /// <summary>An axis-aligned box centred on transform.position, of size transform.localScale.</summary>
    public class Collider : Component
    {
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray.origin, ray.direction, out hitInfo);

        /// <summary>The nearest collider that the ray meets ahead of its origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.PositiveInfinity;
            float[] o = { origin.x, origin.y, origin.z };
            Numerics.Vector3 n = Numerics.Vector3.Normalize(direction.Numeric);
            float[] d = { n.X, n.Y, n.Z };
            foreach (GameObject go in Engine.objects)
            {
                Collider collider = go.GetComponent<Collider>();
                if (collider == null)
                    continue;
                Vector3 c = go.transform.position, s = go.transform.localScale;
                float[] centre = { c.x, c.y, c.z }, half = { s.x / 2, s.y / 2, s.z / 2 };
                float enter = 0, exit = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    if (d[i] == 0)
                    {
                        if (Math.Abs(o[i] - centre[i]) > half[i])
                            exit = -1;
                        continue;
                    }
                    float t1 = (centre[i] - half[i] - o[i]) / d[i], t2 = (centre[i] + half[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter <= exit && enter < nearest)
                {
                    nearest = enter;
                    hitInfo = new RaycastHit { collider = collider, point = new Vector3(n * enter) + origin };
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Default is layer 0; the project's own layers are Red 8, Green 9, Blue 10 and All 11.</summary>
    public struct LayerMask
    {
        static readonly string[] names = { "Red", "Green", "Blue", "All" };

        public static int NameToLayer(string layerName) =>
            layerName == "Default" ? 0 : Array.IndexOf(names, layerName) is int i && i >= 0 ? i + 8 : -1;

        public static string LayerToName(int layer) => layer == 0 ? "Default" : layer >= 8 && layer < 12 ? names[layer - 8] : "";
    }
}
