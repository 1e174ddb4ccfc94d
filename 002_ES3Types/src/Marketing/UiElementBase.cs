/*
 * Unity UI controls that expose an editable value as a string and raise a shared OnApplied event
 * when that value is applied. The base class wires its apply button in Awake to raise the event.
 * The field variant reads and writes an input field's text. The toggle variant converts the toggle
 * state to and from "True" or "False", and it also raises the event whenever the toggle changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Il2CppDummyDll;
using Marketing;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Marketing
{
    [Token(Token = "0x2000285")]
    public class FieldUiElement : UiElementBase
    {
        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        private InputField _text;
        public override string Value
        {
            [Token(Token = "0x6000F58")]
            [Address(RVA = "0x864A20", Offset = "0x864A20", VA = "0x864A20", Slot = "4")]
            get => _text.text;
            [Token(Token = "0x6000F59")]
            [Address(RVA = "0x864A3C", Offset = "0x864A3C", VA = "0x864A3C", Slot = "5")]
            set => _text.text = value;
        }
    }

    [Token(Token = "0x2000286")]
    public class ToggleUiElement : UiElementBase
    {
        [FieldOffset(Offset = "0x30")]
        [SerializeField]
        private Toggle _toggle;
        public override string Value
        {
            [Token(Token = "0x6000F5B")]
            [Address(RVA = "0x8658E4", Offset = "0x8658E4", VA = "0x8658E4", Slot = "4")]
            get => _toggle.isOn.ToString();
            [Token(Token = "0x6000F5C")]
            [Address(RVA = "0x865920", Offset = "0x865920", VA = "0x865920", Slot = "5")]
            set => _toggle.isOn = bool.Parse(value);
        }

        [Token(Token = "0x6000F5D")]
        [Address(RVA = "0x8659E4", Offset = "0x8659E4", VA = "0x8659E4", Slot = "6")]
        protected override void Awake()
        {
            // The base call must stay, or the apply button never gets its click listener.
            base.Awake();
            _toggle.onValueChanged.AddListener(OnToggleValueChanged);
        }

        [Token(Token = "0x6000F5E")]
        [Address(RVA = "0x865B6C", Offset = "0x865B6C", VA = "0x865B6C")]
        private void OnToggleValueChanged(bool isOn)
        {
            // Routes every toggle change through the shared raiser, so subscribers react without a
            // button press.
            OnApplyButtonClicked();
        }
    }

    [Token(Token = "0x2000287")]
    public abstract class UiElementBase : MonoBehaviour
    {
        /// <summary>
        /// Carries no arguments; handlers read Value themselves.
        /// </summary>
        public event Action OnApplied;

        [FieldOffset(Offset = "0x20")]
        [SerializeField]
        private Text _label;

        [FieldOffset(Offset = "0x28")]
        [SerializeField]
        private Button _applyButton;

        public abstract string Value { get; set; }

        public string Label
        {
            [Token(Token = "0x6000F62")]
            [Address(RVA = "0x86478C", Offset = "0x86478C", VA = "0x86478C")]
            set => _label.text = value;
        }

        [Token(Token = "0x6000F65")]
        [Address(RVA = "0x865A90", Offset = "0x865A90", VA = "0x865A90", Slot = "6")]
        protected virtual void Awake()
        {
            _applyButton.onClick.AddListener(OnApplyButtonClicked);
        }

        [Token(Token = "0x6000F66")]
        [Address(RVA = "0x8659D0", Offset = "0x8659D0", VA = "0x8659D0")]
        protected void OnApplyButtonClicked()
        {
            // The null-conditional makes a click with no subscribers a no-op.
            OnApplied?.Invoke();
        }
    }
}
