using UnityEngine;

namespace Marketing
{
    public class MarketingBuilder : MonoBehaviour
    {
        /// <summary>
        /// The scene to load and the level to enter, set per builder in the inspector.
        /// </summary>
        [SerializeField]
        protected string SceneName;

        [SerializeField]
        protected string LEVEL;

        protected virtual void Awake()
        {
        }
    }
}
