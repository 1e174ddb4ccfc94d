/*
 * A popup whose constructor marks it as the UI blocker type.
 */
using Source;

public class UiBlocker : PopupBase
{
    public UiBlocker()
    {
        ScreenType = ScreenType.UI_BLOCKER;
    }
}
