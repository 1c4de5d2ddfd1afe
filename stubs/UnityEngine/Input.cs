// Stand-in for the Unity engine (not Unity itself): touch and key input set by the host, the
// orthographic camera (size 5, 1280x720 px) and raycasts against BoxColliders.
namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool escape;

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == KeyCode.Escape && escape;
        }
    }

    public class Camera : Behaviour
    {
        const float pixelsPerUnit = 72; // 720 px over an orthographic size of 5 above and below

        /// <summary>
        /// Takes the camera of the first active object in creation order, whatever its tag, unlike
        /// Unity, which returns the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get { return Player.objects.FindAll(o => o.activeInHierarchy).ConvertAll(o => o.GetComponent<Camera>()).Find(c => c != null); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 640) / pixelsPerUnit, c.y + (p.y - 360) / pixelsPerUnit, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) * pixelsPerUnit + 640, (p.y - c.y) * pixelsPerUnit + 360, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            return ScreenToWorldPoint(new Vector3(p.x * 1280, p.y * 720, p.z));
        }

        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray { origin = ScreenToWorldPoint(p) };
        }
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The ray runs along +z from the camera: the nearest enabled collider under its x and y is hit.
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            foreach (GameObject o in Player.objects)
            {
                BoxCollider box = o.GetComponent<BoxCollider>();
                Vector3 p = o.transform.position;
                Vector3 s = o.transform.localScale;
                if (o.activeInHierarchy && box != null && box.enabled
                    && Mathf.Abs(ray.origin.x - p.x) <= box.size.x * s.x / 2 && Mathf.Abs(ray.origin.y - p.y) <= box.size.y * s.y / 2
                    && (hit.transform == null || p.z < hit.transform.position.z))
                {
                    hit.transform = o.transform;
                }
            }
            return hit.transform != null;
        }
    }
}
