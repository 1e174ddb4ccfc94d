/*
 * Asset that holds a text and a float duration, created from the Unity Assets create menu.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "GameScreenInfoTextSettings", menuName = "Create ScriptableObjects/GameScreenInfoTextSettings", order = 0)]
public class GameScreenInfoTextSettings : ScriptableObject
{
	public string Text;

	public float Duration;
}
