/*
 * Fills one reward's text and image from a RewardSO.
 */
using Belnetor.ResourcesFramework;

using UnityEngine;
using UnityEngine.UI;

public class RewardUIElement : MonoBehaviour
{
    [SerializeField]
    private Text rewardText;
    [SerializeField]
    private Image rewardImage;
    [SerializeField]
    private RewardUiSettings uiSettings;

    public UnityEngine.Transform ImageTransform => rewardImage.transform;

    public void Initialize(RewardSO info)
	{
		rewardText.text = info.Text;
		// The sprite set for this reward type wins; the asset's own sprite is used only when the
		// settings have none.
		rewardImage.sprite = uiSettings.GetSprite(info.RewardType) ?? info.Sprite;
	}
}
