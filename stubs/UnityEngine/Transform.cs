// Stand-in for the Unity engine: transforms with simple geometry (world position and rotation = parent's + local; scale stays local).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal Transform parentRef;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentRef; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get { return parentRef == null ? this : parentRef.root; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // The local offset is added without rotation or scale, while Unity first applies the
            // parent's rotation and scale to it.
            get { return parentRef == null ? localPosition : parentRef.position + localPosition; }
            set { localPosition = parentRef == null ? value : value - parentRef.position; }
        }

        public Quaternion rotation
        {
            get { return parentRef == null ? localRotation : Quaternion.Euler(parentRef.eulerAngles + localRotation.eulerAngles); }
            set { localRotation = parentRef == null ? value : Quaternion.Euler(value.eulerAngles - parentRef.eulerAngles); }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Moving under another object also moves into its scene and takes on its active state.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            if (newParent == parentRef)
                return;
            Vector3 world = position;
            Quaternion worldRotation = rotation;
            var oldScene = root.gameObject.sceneData;
            List<GameObject> nodes = gameObject.Subtree();
            if (parentRef != null)
                parentRef.children.Remove(this);
            parentRef = newParent;
            if (newParent != null)
                newParent.children.Add(this);
            else
                gameObject.sceneData = oldScene;
            if (worldPositionStays)
            {
                position = world;
                rotation = worldRotation;
            }
            GameObject.FireActivation(nodes);
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Each of these is a separate stored value that moves nothing, while in Unity they are
        /// tied to the layout and setting one changes the position or size.
        /// </summary>
        public Vector3 anchoredPosition3D { get; set; }
        public Vector2 offsetMin { get; set; }
        public Vector2 offsetMax { get; set; }
    }
}
