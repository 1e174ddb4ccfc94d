/// <summary>
/// Holds a card's changing state, level and price, and packs them into an IdleCardUpdateData with
/// the level and price turned into text for display.
/// </summary>
public class IdleCardDynamicData
{
    public IdleCardStates state;
    public int level;
    public int price;

    public void Set(IdleCardStates state, int level, int price)
    {
        this.state = state;
        this.price = price;
        this.level = level;
    }

    public IdleCardUpdateData GetUpdateData()
    {
        return new IdleCardUpdateData(state, this.level.ToString(), this.price.ToString());
    }
}
