/*
 * Runs the fingerprint lock mini-game. SetSettings draws a secret code of distinct keypad numbers
 * and builds one hint slot per digit, ShowLockScreen wires up the finder and keypad buttons, and
 * EndGame unwires them. Each button the finder reports is scanned; when a scan completes on a
 * number in the code, the hint slot at that number's position reveals it, and once no slot shows
 * its placeholder the paper is highlighted and OnPrintsFound fires. Separately, the player types
 * numbers on the keypad, and Enter compares the entry with the code: a match ends the game as
 * opened, while a mismatch shakes the text and clears the entry after a delay.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

[Il2CppDummyDll.TokenAttribute(Token = "0x20001EA")]
public class FingerPrintLockController : BaseLockController
{
	[Il2CppDummyDll.TokenAttribute(Token = "0x4000735")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x58")]
	private readonly List<int> AvailableNumbers;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000736")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x0")]
	private static readonly int Shake;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000737")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x4")]
	private static readonly int PaperCompleteIdleAnimationName;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000738")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x60")]
	[SerializeField]
	private Transform _hintRoot;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000739")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x68")]
	[SerializeField]
	private TextMeshProUGUI _enteredCodeText;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073A")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x70")]
	[SerializeField]
	private FingerPrintHintElement _fingerPrintHintPrefab;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073B")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x78")]
	[SerializeField]
	private List<FingerPrintButton> _fingerPrintButtons;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073C")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x80")]
	[SerializeField]
	private FingerPrintFinder _finderPrintFinder;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073D")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x88")]
	[SerializeField]
	private ClickableGameButton _enterGameButton;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073E")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x90")]
	[SerializeField]
	private ClickableGameButton _removeGameButton;

	[Il2CppDummyDll.TokenAttribute(Token = "0x400073F")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0x98")]
	[SerializeField]
	private ClickableButtonsController _clickableButtonsController;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000740")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xA0")]
	[SerializeField]
	private float _timeOfColorChanged;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000741")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xA4")]
	[SerializeField]
	private Color _defaultColor;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000742")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xB4")]
	[SerializeField]
	private Color _wrongColor;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000743")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xC4")]
	[SerializeField]
	private Color _rightColor;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000744")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xD8")]
	[SerializeField]
	private Animator _enteredCodeAnimator;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000745")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xE0")]
	[SerializeField]
	private Animator _paperAnimator;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000746")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xE8")]
	[SerializeField]
	private Outline _paperOutline;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000747")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xF0")]
	private List<FingerPrintHintElement> _createdHints;

	[Il2CppDummyDll.TokenAttribute(Token = "0x4000748")]
	[Il2CppDummyDll.FieldOffsetAttribute(Offset = "0xF8")]
	private string _enteredCode;

	/// <summary>
	/// Raised for each accepted keypad press, each Enter and each actual deletion; ignored presses
	/// do not raise it.
	/// </summary>
	[Il2CppDummyDll.TokenAttribute(Token = "0x1400005B")]
	public event Action OnButtonClicked;

	[Il2CppDummyDll.TokenAttribute(Token = "0x1400005C")]
	public event Action OnPrintsFound;

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DC")]
	public override string CameraType
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C7D")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x82395C", Offset = "0x82395C", VA = "0x82395C", Slot = "6")]
		get
		{
			return CameraTypes.OpenFingerPrintLockCamera;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DD")]
	public override string LoseType
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C7E")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x8239A4", Offset = "0x8239A4", VA = "0x8239A4", Slot = "7")]
		get
		{
			return AnalyticsKeys.Levels.LevelFinishTypes.FingerprintLockLose;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DE")]
	public override TutorialType TutorialType
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C7F")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x8239EC", Offset = "0x8239EC", VA = "0x8239EC", Slot = "8")]
		get
		{
			return TutorialType.OpenFingerprintLock;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001DF")]
	public string CurrentCode
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C80")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x8239F4", Offset = "0x8239F4", VA = "0x8239F4")]
		[Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x63D730", Offset = "0x63D730")]
		get;
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C81")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x8239FC", Offset = "0x8239FC", VA = "0x8239FC")]
		[Il2CppDummyDll.AttributeAttribute(Name = "CompilerGeneratedAttribute", RVA = "0x63D740", Offset = "0x63D740")]
		set;
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001E0")]
	public string EnteredCode
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C82")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x823A04", Offset = "0x823A04", VA = "0x823A04")]
		get
		{
			return _enteredCode;
		}
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C83")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x823A0C", Offset = "0x823A0C", VA = "0x823A0C")]
		set
		{
			_enteredCode = value;
			// The displayed text is refreshed on every assignment, so any change made through this
			// property shows at once.
			_enteredCodeText.text = value;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x170001E1")]
	public int EmptyNumbersCount
	{
		[Il2CppDummyDll.TokenAttribute(Token = "0x6000C84")]
		[Il2CppDummyDll.AddressAttribute(RVA = "0x823AE8", Offset = "0x823AE8", VA = "0x823AE8")]
		get
		{
			// Counts the hints still showing the placeholder; zero means every digit of the code
			// has been revealed.
			return _createdHints.FindAll(x => x.IsDefault).Count;
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C85")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823B48", Offset = "0x823B48", VA = "0x823B48", Slot = "11")]
	protected override void ShowLockScreen()
	{
		// The subscriptions made here are undone one by one in EndGame and TryStopFinder.
		ShowLockScreen<FingerprintLockScreen>();
		SwitchPaperActivity(false);
		_clickableButtonsController.Initialize();
		// The finder's idle search waits out its delay before it can report, so subscribing right
		// after Initialize misses no report.
		_finderPrintFinder.Initialize();
		_finderPrintFinder.OnCollideButton += FingerPrintFinderOnCollideButton;
		foreach (FingerPrintButton button in _fingerPrintButtons)
		{
			button.OnDownEvent += NumberOnOnDownEvent;
		}
		_enterGameButton.OnDownEvent += EnterGameButtonOnOnDownEvent;
		_removeGameButton.OnDownEvent += RemoveGameButtonOnOnDownEvent;
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C86")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823BDC", Offset = "0x823BDC", VA = "0x823BDC", Slot = "9")]
	public override void SetSettings(BaseLockSettings settings)
	{
		base.SetSettings(settings);
		FingerPrintLockSettings fingerPrintSettings = (FingerPrintLockSettings)settings;

		// The code takes NumbersCount different digits of the keypad.
		AvailableNumbers.Clear();
		foreach (FingerPrintButton button in _fingerPrintButtons)
		{
			AvailableNumbers.Add(button.Number);
		}
		string code = "";
		for (int i = 0; i < fingerPrintSettings.NumbersCount; i++)
		{
			// Each pick removes its number from the pool, so digits never repeat, and NumbersCount
			// must not exceed the button count. Example: with buttons 1 to 9 and NumbersCount 3,
			// drawing index 3 gives 4, the pool becomes 1, 2, 3, 5 through 9, and the code might
			// end as "427".
			int index = UnityEngine.Random.Range(0, AvailableNumbers.Count);
			code += AvailableNumbers[index];
			AvailableNumbers.RemoveAt(index);
		}
		CurrentCode = code;
		EnteredCode = "";

		// Hints from a previous round are destroyed, so the row always holds exactly NumbersCount
		// slots.
		foreach (FingerPrintHintElement hint in _createdHints)
		{
			Destroy(hint.gameObject);
		}
		_createdHints.Clear();
		for (int i = 0; i < fingerPrintSettings.NumbersCount; i++)
		{
			FingerPrintHintElement hint = Instantiate(_fingerPrintHintPrefab, _hintRoot);
			// New slots start on the placeholder and count as unrevealed.
			hint.SetText();
			_createdHints.Add(hint);
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C87")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x82409C", Offset = "0x82409C", VA = "0x82409C", Slot = "12")]
	protected override void EndGame(bool isOpenLock, bool isSkipped = false)
	{
		// The finder is stopped first so that no scan callback can reveal hints while the game is
		// ending.
		TryStopFinder();
		foreach (FingerPrintButton button in _fingerPrintButtons)
		{
			button.OnDownEvent -= NumberOnOnDownEvent;
		}
		_enterGameButton.OnDownEvent -= EnterGameButtonOnOnDownEvent;
		_removeGameButton.OnDownEvent -= RemoveGameButtonOnOnDownEvent;
		_clickableButtonsController.Dispose();
		// Base handling runs last, after all listeners have been removed.
		base.EndGame(isOpenLock, isSkipped);
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C88")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x8240D4", Offset = "0x8240D4", VA = "0x8240D4")]
	private void TryStopFinder()
	{
		_finderPrintFinder.OnCollideButton -= FingerPrintFinderOnCollideButton;
		// Dispose also sends the finder to its finish point.
		_finderPrintFinder.Dispose();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C89")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x823FE8", Offset = "0x823FE8", VA = "0x823FE8")]
	private void SwitchPaperActivity(bool isActive)
	{
		// Switching the paper off only disables the outline; the animation is played only when
		// switching it on.
		_paperOutline.enabled = isActive;
		if (isActive)
		{
			_paperAnimator.Play(PaperCompleteIdleAnimationName);
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8A")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x82422C", Offset = "0x82422C", VA = "0x82422C")]
	private void RemoveGameButtonOnOnDownEvent(ClickableGameButton button)
	{
		if (EnteredCode.Length == 0)
		{
			return;
		}
		// Drops the last typed digit, so "427" becomes "42".
		EnteredCode = EnteredCode.Substring(0, EnteredCode.Length - 1);
		OnButtonClicked?.Invoke();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8B")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x824280", Offset = "0x824280", VA = "0x824280")]
	private void EnterGameButtonOnOnDownEvent(ClickableGameButton button)
	{
		OnButtonClicked?.Invoke();
		// Both strings hold digits in order, so a plain string comparison decides the result.
		bool isRight = EnteredCode == CurrentCode;
		_enteredCodeText.color = isRight ? _rightColor : _wrongColor;
		if (!isRight)
		{
			_enteredCodeAnimator.SetTrigger(Shake);
		}
		// The colour is held for _timeOfColorChanged seconds, and a wrong entry is cleared only
		// then, so the player still sees it during the shake.
		DelayManager.Instance.ExecuteInTime(_timeOfColorChanged, () =>
		{
			_enteredCodeText.color = _defaultColor;
			if (!isRight)
			{
				EnteredCode = "";
			}
		});
		if (isRight)
		{
			// The game ends at once on success, while the delayed colour reset still runs
			// afterwards.
			EndGame(true);
		}
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8C")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x82441C", Offset = "0x82441C", VA = "0x82441C")]
	private void NumberOnOnDownEvent(ClickableGameButton button)
	{
		// Presses beyond the code's length are ignored and raise no event.
		if (EnteredCode.Length >= CurrentCode.Length)
		{
			return;
		}
		// The cast holds because this handler is attached only to the buttons in the
		// FingerPrintButton list.
		EnteredCode += ((FingerPrintButton)button).Number;
		OnButtonClicked?.Invoke();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8D")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x8244F4", Offset = "0x8244F4", VA = "0x8244F4")]
	private void FingerPrintFinderOnCollideButton(FingerPrintButton collisionButton)
	{
		// Position of the number in the code, found before the scan starts; it is -1 when the
		// number is not in the code, and then the scan still plays but reveals nothing. Example:
		// code "427" and button 2 give index 1.
		int index = CurrentCode.IndexOf(collisionButton.Number.ToString());
		TapticPlugin.TapticManager.Instance.Impact(TapticSettings.Instance.FingerprintLockScan);
		_finderPrintFinder.Scan(collisionButton, () =>
		{
			// A repeat scan of an already revealed digit changes nothing, because its slot is no
			// longer on the placeholder.
			if (index < 0 || !_createdHints[index].IsDefault)
			{
				return;
			}
			_createdHints[index].SetText(collisionButton.Number.ToString());
			TapticPlugin.TapticManager.Instance.Impact(TapticSettings.Instance.FingerprintLockOpenNumber);
			// The paper and OnPrintsFound fire only on the reveal that fills the last placeholder.
			if (EmptyNumbersCount == 0)
			{
				SwitchPaperActivity(true);
				OnPrintsFound?.Invoke();
			}
		});
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8E")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x824678", Offset = "0x824678", VA = "0x824678")]
	public FingerPrintLockController()
	{
		// The lists are created here so that SetSettings and EmptyNumbersCount can use them before
		// any round has run.
		AvailableNumbers = new List<int>();
		_createdHints = new List<FingerPrintHintElement>();
	}

	[Il2CppDummyDll.TokenAttribute(Token = "0x6000C8F")]
	[Il2CppDummyDll.AddressAttribute(RVA = "0x8247F0", Offset = "0x8247F0", VA = "0x8247F0")]
	static FingerPrintLockController()
	{
		// Animator hashes for the shake trigger and the paper's idle state, computed once and
		// shared by all instances.
		Shake = Animator.StringToHash("Shake");
		PaperCompleteIdleAnimationName = Animator.StringToHash("PaperCompleteIdle");
	}
}
