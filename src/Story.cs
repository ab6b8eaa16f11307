/*
 * Picks dialogue nodes and records them as seen. Query snapshots the run into a StorySearch and
 * keeps each node that StoryNode.Filter accepts. In combat the snapshot also covers the enemy's
 * parts, intents and drones. Query then narrows to unvisited nodes, prefers priority nodes, and
 * picks one at random with the script RNG. MarkNodeSeen updates the visit set, the visit counts
 * and the once-per-run and once-per-combat tags in storyVars. StoryCommands holds two commands
 * that switch the current route.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class Story
{
	public Dictionary<string, StoryNode> all = new Dictionary<string, StoryNode>();

	private List<KeyValuePair<string, StoryNode>> _candidateCache = new List<KeyValuePair<string, StoryNode>>(2000); // Preallocated to cap amount of GC required
	private List<KeyValuePair<string, StoryNode>> _priorityCache = new List<KeyValuePair<string, StoryNode>>(2000); // Preallocated to cap amount of GC required

	public StoryNode? GetNode(string? key)
	{
		if (key is null)
			return null;
		if (!all.TryGetValue(key, out StoryNode? found))
			return null;
		return found;
	}

	public IEnumerable<KeyValuePair<string, StoryNode>> SearchNodes(string? searchStr)
	{
		// A null search returns every node. Otherwise the match is a case-insensitive substring
		// test on the key.
		return all.Where(pair => searchStr is null || pair.Key.ToLower().Contains(searchStr.ToLower()));
	}

	public string? QuickLookup(State s, string? query)
	{
		if (query == null)
			return null;
		// A leading dot turns the rest into a lookup query, so ".intro" queries with lookup
		// {"intro"}. A lone "." or any string without the dot is returned unchanged as a node key.
		if (query.Length >= 2 && query[0] == '.')
			return Query(s, lookup: [query[1..]]);
		return query;
	}

	public string? Query(State s, NodeType? ty = null, HashSet<string>? lookup = null, Func<StoryNode, bool>? extraConditions = null)
	{
		StorySearch ss = new StorySearch
		{
			ty = ty,
			lookup = lookup,
			extraConditions = extraConditions
		};
		foreach (Character character in s.characters)
		{
			// Characters flagged as missing are not counted as present.
			if (!s.CharacterIsMissing(character.deckType))
				ss.charactersConsideredPresent.Add(character.type);
		}
		foreach (Deck unlockedChar in s.storyVars.GetUnlockedChars())
			ss.unlockedChars.Add(unlockedChar.Key());
		foreach (Artifact artifact in s.EnumerateAllArtifacts())
			ss.artifactKeys.Add(artifact.Key());
		if (s.route is Combat cbt)
		{
			// During combat the enemy ship's character also counts as present.
			ss.charactersConsideredPresent.Add(cbt.otherShip.ai.character.type);
			foreach (Part part in cbt.otherShip.parts)
			{
				if (part.intent?.dialogueTag != null)
					ss.allEnemyIntents.Add(part.intent.dialogueTag);
				ss.allEnemyParts.Add(part.type.Key());
				var mod = part.GetDamageModifier();
				switch (mod)
				{
					case PDamMod.weak:
						ss.enemyHasWeakPart = true;
						break;
					case PDamMod.armor:
						ss.enemyHasArmoredPart = true;
						break;
					// A brittle part counts only when its brittleness is not hidden.
					case PDamMod.brittle when !part.brittleIsHidden:
						ss.enemyHasBrittlePart = true;
						break;
				}
			}

			ss.specialFight = cbt.specialFight;
			foreach (var kv in cbt.stuff)
			{
				var obj = kv.Value;
				var m = obj.GetDialogueTag();
				if (m != null)
					ss.allDroneTypes.Add(m);
				// Objects without a dialogue tag are left out of all three drone sets.
				if (obj.IsHostile() && m != null)
					ss.allHostileDroneTypes.Add(m);
				if (obj.IsFriendly() && m != null)
					ss.allFriendlyDroneTypes.Add(m);
			}
		}

		_candidateCache.Clear();
		foreach (var dt in all)
			if (StoryNode.Filter(dt.Key, dt.Value, s, ss))
				_candidateCache.Add(dt);
		
		// When every candidate has already been visited, their visited marks are cleared and all
		// of them stay eligible, so dialogue cycles instead of running dry. For example, if
		// candidates A and B are both visited, both are unmarked and one is picked. With no
		// candidates the count is also zero and the loop does nothing.
		if (_candidateCache.Count(kv => !s.storyVars.visitedNodes.Contains(kv.Key)) == 0)
		{
			// run out of nodes - clear
			foreach (KeyValuePair<string, StoryNode> kv in _candidateCache)
			{
				s.storyVars.visitedNodes.Remove(kv.Key);
			}
		}
		else
		{
			// otherwise - only use unvisited nodes
			_candidateCache.RemoveAll(kv => s.storyVars.visitedNodes.Contains(kv.Key));
		}
		
		_priorityCache.Clear();
		foreach (KeyValuePair<string, StoryNode> kv in _candidateCache)
			if (kv.Value.priority)
				_priorityCache.Add(kv);

		// A priority node wins whenever any remaining candidate has the flag.
		if (_priorityCache.Count > 0)
			return _priorityCache.Random(s.rngScript).Key;
		if (_candidateCache.Count > 0)
			return _candidateCache.Random(s.rngScript).Key;
		// Returns null only when Filter accepted no node.
		return null;
	}
	
	public void MarkNodeSeen(State s, string? key)
	{
		if (key == null)
			return;
		
		// Keys not found in the node table are ignored and record nothing.
		if (all.TryGetValue(key, out StoryNode? node))
		{
			s.storyVars.visitedNodes.Add(key);
			// Visiting this one node also unlocks the shard deck.
			if (key == "PostCrystal_Books_4")
			{
				s.storyVars.UnlockChar(Deck.shard);
			}

			// Counts start at zero on a node's first visit and then increase by one on each call.
			if (!s.storyVars.visitedNodesCount.ContainsKey(key))
				s.storyVars.visitedNodesCount[key] = 0;
			s.storyVars.visitedNodesCount[key]++;

			if (node.oncePerRun)
				s.storyVars.oncePerRunTags.Add(key);

			if (node.oncePerCombat)
				s.storyVars.oncePerCombatTags.Add(key);

			if (node.oncePerRunTags != null)
			{
				foreach (string tag in node.oncePerRunTags)
					s.storyVars.oncePerRunTags.Add(tag);
			}

			if (node.oncePerCombatTags != null)
			{
				foreach (string tag in node.oncePerCombatTags)
					s.storyVars.oncePerCombatTags.Add(tag);
			}
		}
	}
}

public static class StoryCommands
{
	/// <summary>
	/// Both commands switch the route through a factory lambda and return false.
	/// </summary>
	public static bool DemoEnding(G g)
	{
		g.state.ChangeRoute(() => new DemoEnding());
		return false;
	}

	public static bool EnterFinaleCombat(G g)
	{
		g.state.ChangeRoute(() => Combat.Make(g.state, new FinaleFrienemy(), true));
		return false;
	}
}

/// <summary>
/// A fresh instance is built for each Query call and passed to StoryNode.Filter for every node.
/// </summary>
public class StorySearch
{
	public HashSet<string> allDroneTypes = [];
	public HashSet<string> allFriendlyDroneTypes = [];
	public HashSet<string> allHostileDroneTypes = [];
	public HashSet<string> charactersConsideredPresent = [];
	public HashSet<string> allEnemyParts = [];
	public HashSet<string> unlockedChars = [];
	public HashSet<string> allEnemyIntents = [];
	public HashSet<string> artifactKeys = [];
	public NodeType? ty;
	public Func<StoryNode, bool>? extraConditions;
	public HashSet<string>? lookup;
	public string? specialFight;
	public bool enemyHasWeakPart;
	public bool enemyHasBrittlePart;
	public bool enemyHasArmoredPart;
}
