// Stand-in for Unity's UnityEngine.Object: the base of scene objects, components and assets.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        #region Copies
        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)original.Clone();
        }

        public static GameObject Instantiate(GameObject original, Transform parent, bool worldPositionStays)
        {
            GameObject copy = Instantiate(original);
            copy.transform.SetParent(parent);
            return copy;
        }

        internal virtual Object Clone()
        {
            return (Object)MemberwiseClone();
        }
        #endregion

        #region Scene
        /// <summary>
        /// Removes only GameObjects, and at once, unlike Unity, which destroys components too and
        /// waits until after the current Update.
        /// </summary>
        public static void Destroy(Object obj)
        {
            (obj as GameObject)?.RemoveFromScene();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
        #endregion
    }
}
