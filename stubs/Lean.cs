// Stand-in for the Lean Localization asset (not the real one): the one instance that lasts across
// scenes and the language that the game sets on it.
namespace Lean
{
	public class LeanLocalization
	{
		public static readonly LeanLocalization Instance = new LeanLocalization();

		public string CurrentLanguage = "";

		public void SetLanguage(string newLanguage) { CurrentLanguage = newLanguage; }
	}
}
