/*
 * Looks up a character's frames by tag and returns null if either is absent. Frame 0 shows only
 * while floor(frameOverflow) is 0, then frames 1..count−1 loop; 4 frames at 5.7 give 1 + 4 % 3 =
 * 2.
 */
using System.Collections.Generic;

public static class CharAnimations
{
	public static Spr? GetCharAnimationSprite(string who, string tag = "neutral", double frameOverflow = 0.0)
	{
		Dictionary<string, Dictionary<string, List<Spr>>> dictionary = DB.charAnimations;
		if (!dictionary.ContainsKey(who) || !dictionary[who].ContainsKey(tag))
		{
			return null;
		}
		List<Spr> list = dictionary[who][tag];
		int count = list.Count;
		int num = (int)System.Math.Floor(frameOverflow);
		int index = num % count;
		if (count > 1)
		{
			index = 1 + (num - 1) % (count - 1);
		}
		else if (count <= 1)
		{
			index = 0;
		}
		return list[index];
	}
}
