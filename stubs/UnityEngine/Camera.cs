// Stand-in for the engine's Camera (UnityEngine): one perspective projection shared by the
// viewport, screen and ray conversions.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Engine.Live().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                                           .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        float HalfHeight(float depth) => Mathf.Tan(fieldOfView * 0.5f * Mathf.PI / 180f) * depth;
        static float Aspect => (float)Screen.width / Screen.height;

        /// <summary>x and y run 0 to 1 across the view; z is the distance in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            float h = HalfHeight(p.z);
            return transform.position + transform.rotation * new Vector3((p.x * 2f - 1f) * h * Aspect, (p.y * 2f - 1f) * h, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) => ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, ScreenToWorldPoint(new Vector3(p.x, p.y, 1f)) - transform.position);

        /// <summary>For the host: the screen point a world point is seen at.</summary>
        internal Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float h = HalfHeight(l.z);
            return new Vector3((l.x / (h * Aspect) + 1f) / 2f * Screen.width, (l.y / h + 1f) / 2f * Screen.height, l.z);
        }
    }
}
