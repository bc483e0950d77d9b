// Stand-in for Unity's TextMeshPro package, not TextMeshPro: the text component that the narrator
// scripts write to, holding only the members they call.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
