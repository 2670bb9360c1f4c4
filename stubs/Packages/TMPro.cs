// Stand-in for TextMesh Pro's UI text (TMP_Text, TextMeshProUGUI); its enums and structs are in src/TMPro.
namespace TMPro
{
	public abstract class TMP_Text : UnityEngine.UI.MaskableGraphic
	{
		public string text = "";
		public float fontSize = 36f;
	}

	public class TextMeshProUGUI : TMP_Text { }
}
