/*
 * Editor-created asset giving a currency its icon sprite and the starting balance a handler loads
 * when nothing is saved.
 */
using UnityEngine;

namespace Belnetor.ResourcesFramework
{
    [CreateAssetMenu(fileName = "Currency", menuName = "Rewards/Currency")]
    public class CurrencyDataSO : ScriptableObject
    {
        [SerializeField] protected int defaultValue;
        [SerializeField] protected Sprite sprite;

        public int DefaultValue => defaultValue;
        public Sprite Sprite => sprite;
    }
}
