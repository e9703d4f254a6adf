// Stand-in for the Unity engine's Quaternion: the rotation from Euler angles in degrees, applied
// about z, then x, then y, as the engine does.
using System;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public static Quaternion Euler(Vector3 euler)
        {
            double toHalfRadians = Math.PI / 360.0;
            double cx = Math.Cos(euler.x * toHalfRadians), sx = Math.Sin(euler.x * toHalfRadians);
            double cy = Math.Cos(euler.y * toHalfRadians), sy = Math.Sin(euler.y * toHalfRadians);
            double cz = Math.Cos(euler.z * toHalfRadians), sz = Math.Sin(euler.z * toHalfRadians);
            return new Quaternion()
            {
                x = (float)(cy * sx * cz + sy * cx * sz),
                y = (float)(sy * cx * cz - cy * sx * sz),
                z = (float)(cy * cx * sz - sy * sx * cz),
                w = (float)(cy * cx * cz + sy * sx * sz)
            };
        }
    }
}
