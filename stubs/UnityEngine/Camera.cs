// Stand-in for the Unity engine: Camera. It draws nothing, but projects between world, viewport and
// screen points as the engine does (perspective or orthographic, over its rect of the screen).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public Rect pixelRect
        {
            get
            {
                var r = rect;
                return new Rect(r.x * ScreenWidth, r.y * ScreenHeight, r.width * ScreenWidth, r.height * ScreenHeight);
            }
        }

        float ScreenWidth { get { return Screen.width; } }
        float ScreenHeight { get { return Screen.height; } }

        public int pixelWidth { get { return (int)pixelRect.width; } }
        public int pixelHeight { get { return (int)pixelRect.height; } }

        float m_aspect = -1f;
        public float aspect
        {
            get { return m_aspect > 0f ? m_aspect : (pixelRect.height == 0f ? 1f : pixelRect.width / pixelRect.height); }
            set { m_aspect = value; }
        }

        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                // Camera space looks down -z, as the engine's is.
                var flip = Matrix4x4.identity;
                flip.m22 = -1f;
                return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                var m = new Matrix4x4();
                float n = nearClipPlane, f = farClipPlane;
                if (orthographic)
                {
                    float h = orthographicSize, w = h * aspect;
                    m.m00 = 1f / w;
                    m.m11 = 1f / h;
                    m.m22 = -2f / (f - n);
                    m.m23 = -(f + n) / (f - n);
                    m.m33 = 1f;
                }
                else
                {
                    float t = 1f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                    m.m00 = t / aspect;
                    m.m11 = t;
                    m.m22 = -(f + n) / (f - n);
                    m.m23 = -2f * f * n / (f - n);
                    m.m32 = -1f;
                }
                return m;
            }
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var cam = worldToCameraMatrix.MultiplyPoint3x4(position);
            var clip = projectionMatrix;
            float x = clip.m00 * cam.x + clip.m01 * cam.y + clip.m02 * cam.z + clip.m03;
            float y = clip.m10 * cam.x + clip.m11 * cam.y + clip.m12 * cam.z + clip.m13;
            float w = clip.m30 * cam.x + clip.m31 * cam.y + clip.m32 * cam.z + clip.m33;
            if (w == 0f) w = 1e-6f;
            return new Vector3((x / w + 1f) * 0.5f, (y / w + 1f) * 0.5f, -cam.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return ViewportToScreenPoint(WorldToViewportPoint(position));
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }

        /// <summary>The world point at a viewport point and a distance z in front of the camera.</summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float nx = position.x * 2f - 1f, ny = position.y * 2f - 1f;
            Vector3 local;
            if (orthographic)
            {
                local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, position.z);
            }
            else
            {
                float t = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
                local = new Vector3(nx * t * aspect * position.z, ny * t * position.z, position.z);
            }
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            if (orthographic)
            {
                var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
            var far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
            // This ray starts at the camera's own position, while Unity starts a perspective ray
            // on the near clip plane; the direction is the same.
            return new Ray(transform.position, far - transform.position);
        }

        public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
    }
}
