/*
 * Holds a card's fixed and changing data and passes buy requests on to subscribers of
 * TryBuyCardEvent.
 */
using System;

public class IdleCard
{
    public event Action<IdleCard> TryBuyCardEvent;

    public IdleCardStaticData staticData;
    public IdleCardDynamicData dynamicData;

    public void TryBuyCard()
    {
        TryBuyCardEvent?.Invoke(this);
    }
}
