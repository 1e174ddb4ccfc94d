/*
 * On click, runs the base button handling and then plays every configured sound name, in array
 * order, through the shared sound manager.
 */
using UnityEngine;

public class SoundButton : ButtonBase
{
  [SerializeField]
  [Enum(typeof(SoundType))]
  private string[] _clickSounds;

  protected override void Click()
  {
    base.Click();

    for (int i = 0; i < _clickSounds.Length; i++)
    {
      var sound = _clickSounds[i];
      MonetizationFramework.SoundManager.SoundManager.Instance.PlaySfx(sound);
    }
  }
}
