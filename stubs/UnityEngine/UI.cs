// Stand-in for Unity's UI package (not the real one): the Text, Image and Toggle values that the
// game's scripts read and write; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public float fillAmount
		{
			get { return fill; }
			set { fill = Mathf.Clamp01(value); }
		}
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
