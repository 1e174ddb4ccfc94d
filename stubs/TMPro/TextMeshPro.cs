// Stand-in for TextMesh Pro's UI text: keeps the text and colour the game sets; nothing is drawn.
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        private string current = "";
        public virtual string text { get => current; set => current = value ?? ""; }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
