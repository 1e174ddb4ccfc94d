/*
 * End-of-lock screen where GameOver shows the win or lose text and plays the win particles only on
 * a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinishLockScreen : ScreenBase
{
    [SerializeField] private Text _finalText;
    [SerializeField] private string _winText;
    [SerializeField] private string _loseText;
    [SerializeField] private ParticleSystem _winParticle;

    public void GameOver(bool isWin)
    {
        _finalText.text = isWin ? _winText : _loseText;
        if (isWin)
        {
            _winParticle.Play();
        }
    }
}
