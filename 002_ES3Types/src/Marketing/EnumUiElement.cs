/*
 * A dropdown-backed row whose value is the selected option's text; setting a text selects the
 * first option with exactly that text.
 */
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
            get => _dropdown.options[_dropdown.value].text;
            // Text that matches no option gives -1 from FindIndex.
            set => _dropdown.value = _dropdown.options.FindIndex(option => option.text == value);
        }

        public void SetValues(List<string> values)
        {
            _dropdown.ClearOptions();
            _dropdown.AddOptions(values);
        }
    }
}
