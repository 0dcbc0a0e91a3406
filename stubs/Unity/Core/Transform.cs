// Stand-in for the Unity engine: Transform. A plain hierarchy where the world position is the
// parent's world position plus localPosition (no parent scale or rotation applied to positions).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 localPos = Vector3.zero;
        private Quaternion localRot = Quaternion.identity;
        private Vector3 localScl = Vector3.one;

        public Vector3 localPosition
        {
            get { return localPos; }
            set { localPos = value; }
        }

        public Vector3 position
        {
            get
            {
                if ((object)parentTransform == null)
                {
                    return localPos;
                }
                return parentTransform.position + localPos;
            }
            set
            {
                if ((object)parentTransform == null)
                {
                    localPos = value;
                }
                else
                {
                    localPos = value - parentTransform.position;
                }
            }
        }

        public Quaternion localRotation
        {
            get { return localRot; }
            set { localRot = value; }
        }

        public Quaternion rotation
        {
            get
            {
                if ((object)parentTransform == null)
                {
                    return localRot;
                }
                return parentTransform.rotation * localRot;
            }
            set
            {
                if ((object)parentTransform == null)
                {
                    localRot = value;
                }
                else
                {
                    localRot = Quaternion.Inverse(parentTransform.rotation) * value;
                }
            }
        }

        public Vector3 localScale
        {
            get { return localScl; }
            set { localScl = value; }
        }

        public Vector3 lossyScale
        {
            get
            {
                if ((object)parentTransform == null)
                {
                    return localScl;
                }
                return Vector3.Scale(parentTransform.lossyScale, localScl);
            }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public Transform root
        {
            get
            {
                Transform t = this;
                while ((object)t.parentTransform != null)
                {
                    t = t.parentTransform;
                }
                return t;
            }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException, whereas Unity
            // throws a UnityException for a child out of bounds.
            return children[index];
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        // As in Unity, worldPositionStays keeps the world position, rotation and scale.
        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            if (ReferenceEquals(newParent, parentTransform))
            {
                return;
            }
            if ((object)newParent != null && newParent.IsChildOf(this))
            {
                Debug.LogError("Cannot parent a transform to its own child.");
                return;
            }
            Vector3 worldPos = position;
            Quaternion worldRot = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = owner.activeInHierarchy;
            if ((object)parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if ((object)newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = worldPos;
                rotation = worldRot;
                Vector3 parentScale = (object)newParent == null ? Vector3.one : newParent.lossyScale;
                localScl = new Vector3(
                    parentScale.x == 0f ? worldScale.x : worldScale.x / parentScale.x,
                    parentScale.y == 0f ? worldScale.y : worldScale.y / parentScale.y,
                    parentScale.z == 0f ? worldScale.z : worldScale.z / parentScale.z);
            }
            EngineLoop.HierarchyChanged(owner, wasActive);
        }

        public bool IsChildOf(Transform other)
        {
            Transform t = this;
            while ((object)t != null)
            {
                if (ReferenceEquals(t, other))
                {
                    return true;
                }
                t = t.parentTransform;
            }
            return false;
        }

        public void SetSiblingIndex(int index)
        {
            // A root transform keeps its place in this stub, whereas Unity also reorders root
            // objects among the scene's other root objects.
            if ((object)parentTransform == null)
            {
                return;
            }
            List<Transform> list = parentTransform.children;
            list.Remove(this);
            if (index < 0)
            {
                index = 0;
            }
            if (index > list.Count)
            {
                index = list.Count;
            }
            list.Insert(index, this);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void Translate(Vector3 translation, Space relativeTo)
        {
            if (relativeTo == Space.World)
            {
                position = position + translation;
            }
            else
            {
                position = position + rotation * translation;
            }
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle), Space.Self);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion delta = Quaternion.Euler(eulers);
            if (relativeTo == Space.Self)
            {
                localRot = localRot * delta;
            }
            else
            {
                rotation = delta * rotation;
            }
        }
    }
}
