// Stand-in for the Unity engine (UnityEngine): Camera, with orthographic screen/world maths (nothing is drawn).
namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        /// <summary>
        /// Defaults to orthographic, unlike Unity, where a new camera is perspective.
        /// </summary>
        public bool orthographic { get; set; } = true;
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        /// <summary>
        /// Derived from Screen (1 for zero height) and read-only, unlike Unity's settable aspect.
        /// </summary>
        public float aspect => Screen.height > 0 ? (float)Screen.width / Screen.height : 1f;

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Scene.Objects())
                    if (g.activeInHierarchy && g.CompareTag("MainCamera") && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        // The camera looks along its forward axis; viewport (0,0)-(1,1) spans the orthographic view.
        public Vector3 ViewportToWorldPoint(Vector3 viewport)
        {
            // Orthographic whatever orthographic is set to, unlike Unity for perspective cameras;
            // size 5, aspect 2 maps viewport (1, 1) to 10 right, 5 up.
            var local = new Vector3((viewport.x - 0.5f) * 2f * orthographicSize * aspect, (viewport.y - 0.5f) * 2f * orthographicSize, viewport.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            return new Vector3(local.x / (2f * orthographicSize * aspect) + 0.5f, local.y / (2f * orthographicSize) + 0.5f, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen) =>
            ViewportToWorldPoint(new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z));

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 viewport = WorldToViewportPoint(world);
            return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
        }

        public Ray ScreenPointToRay(Vector3 screen) =>
            new Ray(ScreenToWorldPoint(new Vector3(screen.x, screen.y, nearClipPlane)), transform.forward);
    }
}
