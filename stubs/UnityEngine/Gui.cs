// Stand-in for the Unity engine: the screen, the perspective camera and the immediate-mode GUI,
// which draws into a list that the host reads.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }

        /// <summary>The host starts each run at 800 × 480.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public class Camera : Behaviour
    {
        internal float fieldOfView = 60;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main { get { return Array.Find(allCameras, c => c.tag == "MainCamera"); } }

        public static Camera[] allCameras
        {
            get
            {
                List<Camera> cameras = new List<Camera>();
                foreach (GameObject go in Host.objects)
                {
                    Camera camera = go.GetComponent<Camera>();
                    if (camera != null && camera.enabled && go.activeInHierarchy)
                    {
                        cameras.Add(camera);
                    }
                }
                return cameras.ToArray();
            }
        }

        float TanHalfFov { get { return MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }
        float Aspect { get { return Screen.width / (float)Screen.height; } }

        /// <summary>From the camera through a screen point, origin bottom-left.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 local = new Vector3((position.x / Screen.width * 2 - 1) * TanHalfFov * Aspect, (position.y / Screen.height * 2 - 1) * TanHalfFov, 1);
            // The ray starts at the camera's position here, whereas in Unity it starts on the
            // camera's near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }

        /// <summary>Screen pixels, origin bottom-left; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3(
                (local.x / (local.z * TanHalfFov * Aspect) + 1) / 2 * Screen.width,
                (local.y / (local.z * TanHalfFov) + 1) / 2 * Screen.height,
                local.z);
        }
    }

    public enum ScaleMode { StretchToFill, ScaleToFit }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
    }

    /// <summary>One label, button or texture drawn in a frame, with its rect on the screen.</summary>
    public class GuiDraw
    {
        public string Kind;
        public string Text;
        public Rect Rect;
        public int Depth;
        public Color Color;

        public override string ToString() { return Kind + " \"" + Text + "\" " + Rect; }
    }

    public static class GUI
    {
        public static Matrix4x4 matrix;
        public static Color color;
        /// <summary>Higher depths lie behind lower ones.</summary>
        public static int depth;

        internal static void Begin()
        {
            matrix = Matrix4x4.identity;
            color = Color.white;
            depth = 0;
        }

        public static void DrawTexture(Rect position, Texture image) { Draw("texture", image == null ? "null" : image.name, position); }
        /// <summary>
        /// This stub ignores scaleMode and records the full rect. Unity fits or crops the image
        /// inside the rect according to the scale mode.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }
        /// <summary>
        /// alphaBlend and imageAspect are ignored here as well.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

        /// <summary>
        /// The style is ignored here, while Unity takes the label's font and colour from it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Draw("label", text, position); }

        /// <summary>True in the frame in which the left button went down inside it.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Rect onScreen = Draw("button", text, position);
            Vector3 mouse = Input.mousePosition;
            // Here a button fires in the frame the left button goes down inside it, whereas
            // Unity's GUI.Button reports the click when the mouse is released over the button.
            return Input.GetMouseButtonDown(0) && onScreen.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        static Rect Draw(string kind, string text, Rect position)
        {
            float left = float.PositiveInfinity, top = float.PositiveInfinity, right = float.NegativeInfinity, bottom = float.NegativeInfinity;
            foreach (Vector3 corner in new[] { new Vector3(position.x, position.y, 0), new Vector3(position.x + position.width, position.y, 0), new Vector3(position.x, position.y + position.height, 0), new Vector3(position.x + position.width, position.y + position.height, 0) })
            {
                Vector3 p = matrix.MultiplyPoint3x4(corner);
                left = Math.Min(left, p.x);
                top = Math.Min(top, p.y);
                right = Math.Max(right, p.x);
                bottom = Math.Max(bottom, p.y);
            }
            Rect onScreen = new Rect(left, top, right - left, bottom - top);
            Host.Drawn.Add(new GuiDraw { Kind = kind, Text = text, Rect = onScreen, Depth = depth, Color = color });
            return onScreen;
        }
    }

    public static class GUIUtility
    {
        /// <summary>Turns what is drawn next by angle degrees about the pivot.</summary>
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 pivot = GUI.matrix.MultiplyPoint3x4(pivotPoint);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
