// Stand-in for Unity's Collider: the base of the shapes that Physics queries test against, in world space.
using System;

namespace UnityEngine
{
    public partial class Collider : Component
    {
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // a collider takes part in queries while it is enabled on an active object
        internal bool IsLive
        {
            get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; }
        }

        // the shape's box in the transform's local space
        internal virtual Bounds LocalBounds
        {
            get { return new Bounds(Vector3.zero, Vector3.zero); }
        }

        public Bounds bounds
        {
            get
            {
                if (!IsLive)
                {
                    return new Bounds(Vector3.zero, Vector3.zero);
                }
                Bounds local = LocalBounds;
                Matrix4x4 m = transform.localToWorldMatrix;
                Vector3 lo = local.min;
                Vector3 hi = local.max;
                Bounds world = new Bounds(m.MultiplyPoint3x4(lo), Vector3.zero);
                for (int i = 1; i < 8; i++)
                {
                    Vector3 corner = new Vector3((i & 1) != 0 ? hi.x : lo.x, (i & 2) != 0 ? hi.y : lo.y, (i & 4) != 0 ? hi.z : lo.z);
                    world.Encapsulate(m.MultiplyPoint3x4(corner));
                }
                return world;
            }
        }

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            if (!IsLive)
            {
                return false;
            }
            return RaycastShape(ray, maxDistance, ref hitInfo);
        }

        // The ray is carried into local space, where the shape's box is tested; a ray that starts inside
        // the shape does not hit it (as in Unity). The distance stays in world units because the local
        // direction is the world direction carried by the same affine map.
        internal virtual bool RaycastShape(Ray ray, float maxDistance, ref RaycastHit hitInfo)
        {
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
            Vector3 d = toLocal.MultiplyVector(ray.direction);
            Bounds box = LocalBounds;
            Vector3 lo = box.min;
            Vector3 hi = box.max;
            float tmin = float.NegativeInfinity;
            float tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1E-12f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i];
                float t2 = (hi[i] - o[i]) / d[i];
                float entrySign = -1f;
                if (t1 > t2)
                {
                    float t = t1;
                    t1 = t2;
                    t2 = t;
                    entrySign = 1f;
                }
                if (t1 > tmin)
                {
                    tmin = t1;
                    axis = i;
                    sign = entrySign;
                }
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax)
                {
                    return false;
                }
            }
            if (axis < 0 || tmin < 0f || tmin > maxDistance)
            {
                return false;
            }
            Vector3 localNormal = Vector3.zero;
            localNormal[axis] = sign;
            Vector3 worldNormal = toLocal.transpose.MultiplyVector(localNormal).normalized;
            hitInfo.m_Point = ray.GetPoint(tmin);
            hitInfo.m_Normal = worldNormal;
            hitInfo.m_Distance = tmin;
            hitInfo.m_Collider = this;
            return true;
        }
    }
}
