// Stand-in for Unity.Mathematics: the float3 and quaternion types and quaternion.Euler (radians, Unity's default
// ZXY order: rotate about Z, then X, then Y), with the implicit conversions the scripts rely on (Vector3 to float3,
// quaternion to and from UnityEngine.Quaternion).
using System;

#pragma warning disable CS8981 // the package's own lower-case type names (float3, quaternion)

namespace Unity.Mathematics
{
    [Serializable]
    public struct float3
    {
        public float x;
        public float y;
        public float z;

        public float3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static implicit operator float3(UnityEngine.Vector3 v) => new float3(v.x, v.y, v.z);
    }

    [Serializable]
    public struct quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        /// <summary>
        /// The rotation by xyz radians about each axis, applied Z first, then X, then Y (q = qY * qX * qZ).
        /// </summary>
        public static quaternion Euler(float3 xyz) =>
            UnityEngine.Quaternion.Euler(xyz.x * UnityEngine.Mathf.Rad2Deg, xyz.y * UnityEngine.Mathf.Rad2Deg,
                xyz.z * UnityEngine.Mathf.Rad2Deg);

        public static implicit operator UnityEngine.Quaternion(quaternion q) => new UnityEngine.Quaternion(q.x, q.y, q.z, q.w);

        public static implicit operator quaternion(UnityEngine.Quaternion q) => new quaternion(q.x, q.y, q.z, q.w);
    }
}
