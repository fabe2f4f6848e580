// Stand-in for TextMesh Pro: a text component that holds its text.
namespace TMPro
{
	public class TextMeshProUGUI : UnityEngine.Behaviour
	{
		public string text = "";
	}
}
