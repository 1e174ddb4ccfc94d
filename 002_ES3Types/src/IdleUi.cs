using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Screen component listing idle cards; it refreshes them on money and card changes.
/// </summary>
public class IdleUi : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private List<IdleCardUi> idleCards;

    private bool isInited = false;

    /// <summary>
    /// Only resubscribes after InitCards has run, so the first enable before Create does not touch
    /// the singletons early.
    /// </summary>
    private void OnEnable()
    {
        if (isInited)
        {
            BalanceManager.Instance.currencyChangedEvent += OnMoneyValueChanged;
            // Pushes the current balance immediately, so the view does not wait for the next
            // change.
            OnMoneyValueChanged(CurrencyType.Money, BalanceManager.Instance.Money);

            IdleModel.Instance.cardsChangedEvent += UpdateCards;
            UpdateCards(IdleModel.Instance.idleCards);
        }
    }

    /// <summary>
    /// Must mirror OnEnable exactly, or the singletons keep handlers for a disabled object.
    /// </summary>
    private void OnDisable()
    {
        if (isInited)
        {
            BalanceManager.Instance.currencyChangedEvent -= OnMoneyValueChanged;
            IdleModel.Instance.cardsChangedEvent -= UpdateCards;
        }
    }

    public void Create()
    {
        InitCards();
    }

    public void Initialize(ScreenBaseShowInfo info)
    {
        
    }

    /// <summary>
    /// Show subscribes as OnEnable does; both running adds the handler twice, so Hide and OnDisable
    /// must balance them.
    /// </summary>
    public void Show()
    {
        BalanceManager.Instance.currencyChangedEvent += OnMoneyValueChanged;
        OnMoneyValueChanged(CurrencyType.Money, BalanceManager.Instance.Money);

        IdleModel.Instance.cardsChangedEvent += UpdateCards;
        UpdateCards(IdleModel.Instance.idleCards);
    }

    public void Hide()
    {
        BalanceManager.Instance.currencyChangedEvent -= OnMoneyValueChanged;
        IdleModel.Instance.cardsChangedEvent -= UpdateCards;
    }

    /// <summary>
    /// Ignores the passed array; each card rereads its own data.
    /// </summary>
    private void UpdateCards(IdleCard[] data)
    {
        foreach (IdleCardUi card in idleCards)
        {
            card.UpdateCard();
        }
    }

    private void InitCards()
    {
        // Guards against a second Create binding cards again.
        if (isInited) return;
        isInited = true;

        var cards = IdleModel.Instance.idleCards;

        // Indexes idleCards by model position, so the serialized list needs at least as many
        // entries as the model, in the same order.
        for (var i = 0; i < cards.Length; i++)
        {
            var card = idleCards[i];
            card.InitCard(cards[i]);
        }
    }

    private IdleCardUi GetCardForType(string type)
    {
        return null;
    }
}
