// Stand-in for UnityEngine (Unity's engine API, UI module), written from this game's calls: Canvas (worldCamera,
// renderMode), RenderMode, CanvasGroup (alpha, interactable, blocksRaycasts).
using StandIn;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    // A root canvas that is not in world space covers the screen: like Unity, it places its RectTransform so that world
    // x and y are screen pixels (pivot at pivot × screen size, no rotation, scale 1). That is done before each frame
    // and by ForceUpdateCanvases. A screen-space-camera canvas is placed the same way (not in front of its camera).
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;

        static Canvas()
        {
            Engine.EarlyUpdate += ForceUpdateCanvases;
        }

        public bool isRootCanvas
        {
            get
            {
                for (Transform t = transform.parent; t != null; t = t.parent)
                    if (t.GetComponent<Canvas>() != null) return false;
                return true;
            }
        }

        public static void ForceUpdateCanvases()
        {
            foreach (GameObject go in Engine.SceneObjects)
            {
                if (!go.activeInHierarchy) continue;
                Canvas canvas = go.GetComponent<Canvas>();
                if (canvas == null || canvas.renderMode == RenderMode.WorldSpace || !canvas.isRootCanvas) continue;
                if (!(go.transform is RectTransform rt)) continue;
                rt.rotation = Quaternion.identity;
                Vector3 lossy = rt.lossyScale, local = rt.localScale;
                rt.localScale = new Vector3(Div(local.x, lossy.x), Div(local.y, lossy.y), Div(local.z, lossy.z));
                rt.position = new Vector3(rt.pivot.x * Screen.width, rt.pivot.y * Screen.height, 0f);
            }
        }

        static float Div(float local, float lossy) => Mathf.Abs(lossy) < 1e-6f ? 1f : local / lossy;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
