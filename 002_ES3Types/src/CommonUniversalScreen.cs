/*
 * Shows the main-money and keys balances as numbers, keeps them in step with the two currency
 * handlers while the screen is shown, and plays currency fly animations. Show writes the current
 * balances without animation and then subscribes to both handlers' balance events and the game
 * manager's state event; Hide removes the same subscriptions before the base hide runs. Currency
 * entries are looked up by a type string that equals the handler class name. Each entry supplies a
 * text field and a set of animation controllers, one of which is picked at random per call. The
 * last shown count is remembered per text, so later balance changes tween from that value to the
 * new one.
 */
using System;
using System.Collections.Generic;
using Belnetor;
using Belnetor.ResourcesFramework;
using Belnetor.ResourcesFramework.Demo;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class CommonUniversalScreen : ScreenBase {
    /// <summary>
    /// Length in seconds of the counting tween that runs when a balance changes while the screen is
    /// shown.
    /// </summary>
    [SerializeField] private float durationOfAccrual;
    [SerializeField] private List<CustomCurrencyAnimateInfo> currencyAnimateInfos;
    [SerializeField] private KeysRow keysRow;

    /// <summary>
    /// Last count written for each currency text; an animated refresh starts its tween from this
    /// value.
    /// </summary>
    private readonly Dictionary<Text, int> _currentCurrenciesCount = new Dictionary<Text, int>();

    public override void Show() {
        // Counters are written without animation on show, which also records them as the start
        // values for the first animated change.
        RefreshMainCurrencyCount(false);
        RefreshKeysCurrencyCount(false);
        MainMoneyHandler.Instance.UpdateBalance += MainOnUpdateBalance;
        // Each handler listens to its own currency's event, so each balance update refreshes one
        // counter.
        KeysCurrencyHandler.Instance.UpdateBalance += KeysOnUpdateBalance;
        // The null-conditional subscription is skipped when no game manager instance exists, and
        // the matching unsubscribe in Hide is skipped the same way.
        GameManager.Instance?.OnGameStateChanged += InstanceOnGameStateChanged;
        
        base.Show();
    }

    /// <summary>
    /// Unsubscribing here mirrors Show; a screen shown again would otherwise receive every balance
    /// event twice.
    /// </summary>
    public override void Hide(ScreenBaseHideInfo data = null) {
        MainMoneyHandler.Instance.UpdateBalance -= MainOnUpdateBalance;
        KeysCurrencyHandler.Instance.UpdateBalance -= KeysOnUpdateBalance;
        GameManager.Instance?.OnGameStateChanged -= InstanceOnGameStateChanged;

        base.Hide(data);
    }

    /// <summary>
    /// Finds the entry by currency name and uses a random controller from it; an unknown name gives
    /// a default entry with no controllers and the call throws.
    /// </summary>
    public void PlayCurrencyAnimation(string type, CurrencyAnimationSpawnInfo currencyAnimationSpawnInfo, Action animationCallback = null, Action firstCollideCallback = null) {
        var currencyAnimationController =
            currencyAnimateInfos.Find(x => x.Type == type).CurrencyAnimationInfos.GetRandomItem();
        
        // The chosen controller's object is registered in the spawn info's ObjectsOnDestroy list,
        // next to the temporary end point added later.
        currencyAnimationSpawnInfo.ObjectsOnDestroy.Add(currencyAnimationController.gameObject);

        PlayCurrencyAnimation(currencyAnimationSpawnInfo, currencyAnimationController.Settings, currencyAnimationController, animationCallback, firstCollideCallback);
    }
    
    /// <summary>
    /// Same lookup as the overload above, but the caller's settings are used instead of the
    /// controller's own Settings.
    /// </summary>
    public void PlayCurrencyAnimation(string type, CurrencyAnimationSpawnInfo currencyAnimationSpawnInfo, CurrencyAnimationSettings currencyAnimationInfo, Action animationCallback = null, Action firstCollideCallback = null) {
        var currencyAnimationController =
            currencyAnimateInfos.Find(x => x.Type == type).CurrencyAnimationInfos.GetRandomItem();
        
        currencyAnimationSpawnInfo.ObjectsOnDestroy.Add(currencyAnimationController.gameObject);

        PlayCurrencyAnimation(currencyAnimationSpawnInfo, currencyAnimationInfo, currencyAnimationController, animationCallback, firstCollideCallback);
    }

    /// <summary>
    /// With no point given, the controller bounces where it already stands, using its own settings
    /// and its own transform as the target.
    /// </summary>
    public void BounceCurrency(string type, Transform point = null) {
        var currencyAnimationController =
            currencyAnimateInfos.Find(x => x.Type == type).CurrencyAnimationInfos.GetRandomItem();
        
        if(point != null) currencyAnimationController.transform.position = point.position;

        currencyAnimationController.BounceTargetPoint(currencyAnimationController.Settings, currencyAnimationController.transform);
    }
    
    /// <summary>
    /// When an entry has several controllers, only one randomly chosen controller is toggled per
    /// call, not all of them.
    /// </summary>
    public void SwitchPanelActivity(string type, bool isActive) {
        var currencyAnimationController =
            currencyAnimateInfos.Find(x => x.Type == type).CurrencyAnimationInfos.GetRandomItem();

        currencyAnimationController.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Empty hook for subclasses; it is called through InstanceOnGameStateChanged only while the
    /// screen is subscribed between Show and Hide.
    /// </summary>
    protected virtual void GameStateChanged(GameState newState) { }

    private void PlayCurrencyAnimation(CurrencyAnimationSpawnInfo currencyAnimationSpawnInfo, CurrencyAnimationSettings currencyAnimationInfo, CurrencyAnimationController currencyAnimationController, Action animationCallback = null, Action firstCollideCallback = null) {
        currencyAnimationController.SpawnCurrencyRoot.position = currencyAnimationSpawnInfo.SpawnPoints.GetRandomItem().position;
            
        var endPoint = currencyAnimationSpawnInfo.EndPoint;
        var maxRandomEndPoint = currencyAnimationSpawnInfo.EndPointRadius;

        // A new empty object serves as the flight target so the end point can be jittered. For
        // example, EndPointRadius (10, 5, 0) gives an x offset in [-10, 10], a y offset in [-5, 5]
        // and no z offset.
        var endPointTransform = new GameObject().transform;
        endPointTransform.position = endPoint.position + new Vector3(
                                         Random.Range(-maxRandomEndPoint.x, maxRandomEndPoint.x),
                                         Random.Range(-maxRandomEndPoint.y, maxRandomEndPoint.y),
                                         Random.Range(-maxRandomEndPoint.z, maxRandomEndPoint.z));

        // The temporary target is added to the same ObjectsOnDestroy list, so it is handled
        // together with the controller object.
        currencyAnimationSpawnInfo.ObjectsOnDestroy.Add(endPointTransform.gameObject);

        currencyAnimationController.TargetCurrencyPoint = endPointTransform;
        currencyAnimationController.Play(currencyAnimationSpawnInfo, currencyAnimationInfo, animationCallback, firstCollideCallback);
    }

    private void RefreshMainCurrencyCount(bool isAnimate = true) {
        var count = MainMoneyHandler.Instance.Balance;
        RefreshCurrencyCount(nameof(MainMoneyHandler), count, isAnimate);
    }
    
    private void RefreshKeysCurrencyCount(bool isAnimate = true) {
        var count = KeysCurrencyHandler.Instance.Balance;
        RefreshCurrencyCount(nameof(KeysCurrencyHandler), count, isAnimate);
        // Keys also drive the keys row, besides the numeric text.
        RefreshKeysCount(count, isAnimate);
    }
    
    private void RefreshCurrencyCount(string type, int newCount, bool isAnimate = true) {
        var currencyText = currencyAnimateInfos.Find(x => x.Type == type).CurrencyText;

        // Entries without a text field are skipped, so no count is stored for them.
        if(currencyText == null) return;
            
        // The non-animated path writes the text and records the count directly, with no tween.
        if (isAnimate != true) {
            SetCurrencyText(currencyText, newCount);
            _currentCurrenciesCount[currencyText] = newCount;
            return;
        }
        
        // With no stored value, oldCount stays 0, so the first animated update counts up from
        // zero; for example, a new balance of 50 shows 0 rising to 50.
        if(!_currentCurrenciesCount.TryGetValue(currencyText, out var oldCount)) _currentCurrenciesCount.Add(currencyText, 0);

        // The tween writes each integer step into the text and is targeted at that Text object.
        // Example: old 100, new 130, durationOfAccrual 0.5 shows 100 climbing to 130 over half a
        // second.
        DOVirtual.Int(oldCount, newCount, durationOfAccrual, val => SetCurrencyText(currencyText, val)).SetTarget(currencyText);

        // The new count is stored at once, so a second update during a running tween starts from
        // the previous target, not from the number on screen.
        _currentCurrenciesCount[currencyText] = newCount;
    }
    
    /// <summary>
    /// Defaults to no animation; Show passes false and the balance event handler passes true.
    /// </summary>
    private void RefreshKeysCount(int newCount, bool isAnimate = false) {
        keysRow.SetKeysCount(newCount, isAnimate);
    }
    
    private void SetCurrencyText(Text text, int amount) {
        text.text = amount.ToString();
    }

    /// <summary>
    /// Balance events refresh with animation, since RefreshCurrencyCount animates by default.
    /// </summary>
    private void MainOnUpdateBalance(CurrencyUpdateData data) {
        RefreshCurrencyCount(nameof(MainMoneyHandler), data.newBalance);
    }
    
    private void KeysOnUpdateBalance(CurrencyUpdateData data) {
        RefreshCurrencyCount(nameof(KeysCurrencyHandler), data.newBalance);
        RefreshKeysCount(data.newBalance, true);
    }
    
    private void InstanceOnGameStateChanged(GameState newState) {
        GameStateChanged(newState);
    }
}
