/*
 * Drives one slot of the fingerprint hint row: a text label that shows either a placeholder symbol
 * or a revealed digit, with IsDefault recording which. Revealing a value plays the animator's
 * Change trigger, while resetting to the placeholder changes the text silently. The lock
 * controller counts the slots whose IsDefault is still true to know when every digit has been
 * found.
 */
using TMPro;
using UnityEngine;

[Il2CppDummyDll.TokenAttribute(Token = "0x20001E9")]
public class FingerPrintHintElement : MonoBehaviour
{
	[Il2CppDummyDll.TokenAttribute(Token = "0x400072E")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
	private static readonly int Change;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400072F")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x18")]
	[SerializeField]
	private TextMeshProUGUI _hintText;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000730")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x20")]
	[SerializeField]
	private string _defaultSymbol;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000731")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x28")]
	[SerializeField]
	private Animator _animator;

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DB")]
	public bool IsDefault
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C73")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x823530", Offset = "0x823530", VA = "0x823530")]
		[Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x63D6D0", Offset = "0x63D6D0")]
		get;
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C74")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x823538", Offset = "0x823538", VA = "0x823538")]
		[Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x63D6E0", Offset = "0x63D6E0")]
		private set;
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C75")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823544", Offset = "0x823544", VA = "0x823544")]
	public void SetText()
	{
		SetText(_defaultSymbol, true);
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C76")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823550", Offset = "0x823550", VA = "0x823550")]
	public void SetText(string text, bool isDefault = false)
	{
		_hintText.text = text;
		IsDefault = isDefault;
		// Only a reveal animates; a return to the placeholder does not.
		if (!isDefault)
		{
			_animator.SetTrigger(Change);
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C78")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823668", Offset = "0x823668", VA = "0x823668")]
	static FingerPrintHintElement()
	{
		Change = Animator.StringToHash("Change");
	}
}
