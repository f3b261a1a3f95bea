using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// The name check for new roles: a name is refused when it holds a word of the list in
/// Resources/Data/Words.txt, one word a line, in any letter case.
/// </summary>
public class WordsInfo
{
	private static string[] words;

	public static bool checkWord(string name)
	{
		if (words == null)
		{
			words = ((TextAsset)Resources.Load("Data/Words")).text.Split('\n').Select(w => w.Trim()).Where(w => w.Length > 0).ToArray();
		}
		return words.Any(w => name.IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0);
	}
}
