using System.Collections.Generic;

public class Localization
{
	private static Dictionary<string, string> texts = new Dictionary<string, string>
	{
		{ "win", "You win!" },
		{ "lose", "You lose" }
	};

	/// <summary>
	/// The English text for key; an unknown key comes back as itself.
	/// </summary>
	public static string getText(string key)
	{
		string text;
		return texts.TryGetValue(key, out text) ? text : key;
	}
}
