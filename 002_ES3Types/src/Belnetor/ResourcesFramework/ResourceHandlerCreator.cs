/*
 * Creates handler components on new GameObjects, all parented under one lazily made root that
 * survives scene loads.
 */
using UnityEngine;

namespace Belnetor.ResourcesFramework
{
    public static class ResourceHandlerCreator
    {
        private static GameObject handlersRoot;

        private static GameObject HandlersRoot
        {
            get
            {
                if (handlersRoot == null)
                {
                    handlersRoot = new GameObject("[Resources.Handlers]");
                    handlersRoot.transform.position = Vector3.one * 100;
                    Object.DontDestroyOnLoad(handlersRoot);
                }

                return handlersRoot;
            }
        }

        /// <summary>
        /// Each call makes a new object and component, so calling it twice for one type yields two
        /// handlers.
        /// </summary>
        public static H GetHandler<H>() where H : MonoBehaviour, new()
        {
            var newObject = new GameObject(typeof(H).Name);
            newObject.transform.SetParent(HandlersRoot.transform);
            return newObject.AddComponent<H>();
        }
    }
}
