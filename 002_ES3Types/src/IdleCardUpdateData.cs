/// <summary>
/// Carries a card's state with level and price already turned into text, as built by GetUpdateData
/// for IdleCardUi.
/// </summary>
public struct IdleCardUpdateData
{
    public IdleCardStates state;
    public string levelText;
    public string priceText;

    public IdleCardUpdateData(IdleCardStates state, string levelText, string priceText)
    {
        this.state = state;
        this.levelText = levelText;
        this.priceText = priceText;
    }
}
