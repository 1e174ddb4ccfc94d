/*
 * Screen component that owns a fixed list of card views and keeps them in step with
 * IdleController. Create binds each view, once, to the controller's card at the same index. Show
 * and OnEnable subscribe UpdateCards to the controller's UpdateCardsEvent and redraw at once; Hide
 * and OnDisable unsubscribe. OnEnable and OnDisable act only after Create has run, because before
 * that no view has a card bound.
 */
using System.Collections.Generic;
using UnityEngine;

public class IdleUi : MonoBehaviour, IScreenComponent
{
    [SerializeField]
    private List<IdleCardUi> idleCards;

    private bool isInited = false;

    private void OnEnable()
    {
        if (isInited)
        {
            IdleController.Instance.UpdateCardsEvent -= UpdateCards;
            IdleController.Instance.UpdateCardsEvent += UpdateCards;
            UpdateCards(IdleController.Instance.idleCards);
        }
    }

    private void OnDisable()
    {
        if (isInited)
        {
            IdleController.Instance.UpdateCardsEvent -= UpdateCards;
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
    /// Show subscribes as OnEnable does; the handler is taken off first, so it is never added
    /// twice. The cards refresh when the controller updates them, which it does on balance changes.
    /// </summary>
    public void Show()
    {
        IdleController.Instance.UpdateCardsEvent -= UpdateCards;
        IdleController.Instance.UpdateCardsEvent += UpdateCards;
        UpdateCards(IdleController.Instance.idleCards);
    }

    public void Hide()
    {
        IdleController.Instance.UpdateCardsEvent -= UpdateCards;
    }

    /// <summary>
    /// The event's array is ignored; each view redraws from the card it was bound to.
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
        if (isInited) return;
        isInited = true;

        var cards = IdleController.Instance.idleCards;

        // Pairing is by index over the controller's array, so the list needs at least as many
        // views as there are cards; extra views stay unbound.
        for (var i = 0; i < cards.Length; i++)
        {
            var card = idleCards[i];
            card.InitCard(cards[i]);
        }
    }

    private IdleCardUi GetCardForType(string type)
    {
        // Unbound views, whose cardData is null, are skipped.
        return idleCards.Find(x => x.cardData != null && x.cardData.staticData.type == type);
    }
}
