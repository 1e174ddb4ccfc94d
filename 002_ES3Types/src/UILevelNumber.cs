/*
 * On Show, writes Index plus _offset into the label, either plain or through a custom format
 * string. Index is the completed-level count unless a subclass overrides it. For example, 4
 * completed levels with offset 1 and the format "Level {0}" display "Level 5".
 */
using UnityEngine;
using UnityEngine.UI;

public class UiLevelNumber : MonoBehaviour, IScreenComponent
{
  [SerializeField]
  private Text _levelText;
  [SerializeField]
  private int _offset;
  [SerializeField]
  private bool _shouldUseCustomFormat;
  [SerializeField]
  private string _customFormat;
  
  public void Create()
  {
  }

  public void Initialize(ScreenBaseShowInfo info)
  {
  }

  public void Show()
  {
    SetNumber(Index + _offset);
  }

  public void SetNumber(int number)
  {
    if (!_shouldUseCustomFormat)
    {
      _levelText.text = number.ToString();
      return;
    }
    
    _levelText.text = string.Format(_customFormat, number);
  }

  public void Hide()
  {
  }

  protected virtual int Index => StatisticsManager.Instance.CompletedLevelsCount;
}
