// Stand-in for Unity's Transform: the object tree, local and world position (world = parent's world
// position + local position; scale does not compound) and path lookup. Scenes and prefabs are not
// shipped, so a lookup of a child the scene lacks makes a blank placeholder child of that name.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>Setting the parent keeps the world position, as Unity does.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (parentTransform != null)
                {
                    parentTransform.children.Remove(this);
                }
                else
                {
                    Engine.roots.Remove(this);
                }
                parentTransform = value;
                if (value != null)
                {
                    value.children.Add(this);
                }
                else
                {
                    Engine.roots.Add(this);
                }
                position = world;
                if (gameObject.activeInHierarchy)
                {
                    Engine.AwakeTree(this);
                }
            }
        }

        /// <summary>Hangs a detached object under this one, keeping its local position.</summary>
        internal void Attach(Transform child)
        {
            child.parentTransform = this;
            children.Add(child);
        }

        internal Transform Root => parentTransform == null ? this : parentTransform.Root;

        /// <summary>
        /// The child at the path. Where several children share a segment's name, the first one that
        /// holds the rest of the path wins; where none does, the missing part is made as blank
        /// placeholders.
        /// </summary>
        public Transform Find(string name)
        {
            string[] path = name.Split('/');
            return Resolve(path, 0, false) ?? Resolve(path, 0, true);
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        private Transform Resolve(string[] path, int index, bool make)
        {
            if (index == path.Length)
            {
                return this;
            }
            List<Transform> named = children.Where(c => c.name == path[index] && !c.gameObject.destroyed).ToList();
            if (make)
            {
                Transform next = named.FirstOrDefault();
                if (next == null)
                {
                    next = new GameObject(path[index]).transform;
                    Engine.roots.Remove(next);
                    Attach(next);
                }
                return next.Resolve(path, index + 1, true);
            }
            return named.Select(c => c.Resolve(path, index + 1, false)).FirstOrDefault(t => t != null);
        }
    }
}
