// Stand-in for the Unity engine (not Unity's code): the transform hierarchy and UI rectangles.
// World position is the parent's position plus the local position; parents' rotation and scale are ignored.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 _euler;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 eulerAngles
        {
            get => _euler;
            set => _euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation { get => Quaternion.Euler(_euler); set => eulerAngles = value.eulerAngles; }

        public Transform parent { get => parentTransform; set => SetParent(value); }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this transform under another one, keeping its world position.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        /// <summary>Turns the forward (z) axis toward the point.</summary>
        public void LookAt(Vector3 worldPosition)
        {
            var d = worldPosition - position;
            float yaw = Mathf.Atan2(d.x, d.z) * Mathf.Rad2Deg;
            float pitch = -Mathf.Atan2(d.y, (float)Math.Sqrt(d.x * d.x + d.z * d.z)) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(pitch, yaw, 0f);
        }

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            _euler = other._euler;
        }

        static float Wrap(float angle) => ((angle % 360f) + 360f) % 360f;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            if (other is RectTransform rt) { sizeDelta = rt.sizeDelta; pivot = rt.pivot; }
        }
    }

    public static class RectTransformUtility
    {
        /// <summary>
        /// Without a camera the canvas is an overlay whose world units are screen pixels; with one, the
        /// point goes through the camera first.
        /// </summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            Vector3 world = cam == null ? (Vector3)screenPoint : cam.ScreenToWorldPoint(screenPoint);
            localPoint = new Vector2(world.x - rect.position.x, world.y - rect.position.y);
            return true;
        }
    }
}
