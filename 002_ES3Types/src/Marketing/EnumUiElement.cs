using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Marketing
{
    public class EnumUiElement : UiElementBase
    {
        [SerializeField]
        private Dropdown _dropdown;

        public override string Value
        {
            get => null;
            set { }
        }

        public void SetValues(List<string> values)
        {
            
        }
    }
}
