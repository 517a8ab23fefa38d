// Stand-in for the engine's Mathf and Random (UnityEngine).
using System;

namespace UnityEngine
{
    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;

        public static float Abs(float f) => Math.Abs(f);
        public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
        public static float Clamp01(float v) => Clamp(v, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
        public static float InverseLerp(float a, float b, float v) => a == b ? 0f : Clamp01((v - a) / (b - a));
        public static float Round(float f) => (float)Math.Round(f);
        public static float Tan(float f) => (float)Math.Tan(f);

        /// <summary>
        /// A critically damped spring toward target: x(t) = target + (c0 + c1 t) e^(-wt), with
        /// w = 2 / smoothTime, c0 the start offset and c1 = v0 + w c0, stepped by deltaTime.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Solves the spring exactly and has no maxSpeed; Unity approximates the exponential
            // and clamps overshoot, so results differ slightly.
            double w = 2.0 / Math.Max(0.0001, smoothTime);
            double dt = Time.deltaTime;
            double c0 = current - target;
            double c1 = currentVelocity + w * c0;
            double e = Math.Exp(-w * dt);
            currentVelocity = (float)((c1 - w * (c0 + c1 * dt)) * e);
            return (float)(target + (c0 + c1 * dt) * e);
        }

        public static float DeltaAngle(float current, float target)
        {
            float d = (target - current) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
            => SmoothDamp(current, current + DeltaAngle(current, target), ref currentVelocity, smoothTime);
    }

    /// <summary>Seeded by the host, so runs repeat.</summary>
    public static class Random
    {
        /// <summary>
        /// A fixed seed here, where Unity seeds randomly at startup.
        /// </summary>
        internal static System.Random source = new System.Random(1);

        public static int Range(int min, int max) => min >= max ? min : source.Next(min, max);
        /// <summary>
        /// NextDouble stays below 1, so max is never returned; Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * (float)source.NextDouble();

        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (v.sqrMagnitude <= 1f) return v;
                }
            }
        }
    }
}
