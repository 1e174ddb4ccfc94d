using UnityEngine;

namespace Marketing
{
    public class MarketingBuilder : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}
