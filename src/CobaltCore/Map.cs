/*
 * Builds and runs a zone map: a grid of Marker nodes keyed by Vec(room, floor), with x the room
 * within a floor and y the floor. Populate fills every cell, carves random non-crossing paths from
 * a fixed start room toward a fixed end room, drops unused cells, then assigns contents, fixed
 * floors first and the rest from a spawn budget. Zone subclasses supply spawn config, enemy pools,
 * colours and music through the virtual members. During play CanGoHere and MakeRoute advance one
 * floor at a time, and the entered node's contents produce the Route.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CobaltCore;

public class MapBase
{
	public const int MORE_THAN_WE_NEED = 100;

	public Dictionary<Vec, Marker> markers = new Dictionary<Vec, Marker>();
	public Vec currentLocation;
	public double age;

	/// <summary>
	/// Set by GetDim on its first call and not recomputed afterwards, so they reflect the markers
	/// present at that moment.
	/// </summary>
	private int? floorCount;
	private int? floorWidth;

	public virtual int GetFloorSpacing()
	{
		return 36;
	}

	public virtual Color GetPrimaryColor() { return new Color("19294f"); }
	public virtual Color GetVanillaGlowColor() { return new Color(1, 0.2, 1, 1).gain(0.3); }

	public virtual Color GetMapLineColor()
	{
		return GetPrimaryColor();
	}

	public virtual Color GetCockpitTint()
	{
		var color = GetPrimaryColor();
		color = color.normalize();
		return color.gain(0.75);
	}

	public virtual Color GetUnvisitedColor() { return new Color("192f59"); }
	public virtual Color GetActiveChoiceColor() { return new Color("2e93ff"); }

	public virtual string GetZoneDialogueTag() { return "enter_zone_zonenamegoeshere"; }

	public string Key()
	{
		return this.GetType().Name;
	}

	public string GetLocName()
	{
		return Loc.T($"zone.{GetZoneDialogueTag()}");
	}

	public virtual double GetUpgradeChance()
	{
		return 0;
	}

	public Marker GetCurrent() { return markers[currentLocation]; }

	public Song GetSong(State state)
	{
		return GetSongFromBattleNode(state) ?? GetSongIdForMap(state);
	}

	public SceneLayer GetSceneLayer(State state)
	{
		if (!GetCurrent().wasCleared)
			return SceneLayer.Intro;
		else
			return SceneLayer.Outro;
	}

	public Song? GetSongFromBattleNode(State state)
	{
		var battleNode = GetCurrent().contents as MapBattle;

		
		if (battleNode != null)
		{
			return battleNode.ai?.GetSong(state);
		}

		return null;
	}

	public virtual Song GetSongIdForMap(State state)
	{
		return Song.Epoch;
	}

	public virtual void Update(G g)
	{
		age += g.dt;
	}

	public virtual void RenderBg(G g, double t, Vec offset)
	{
		new BGVanilla().Render(g, t, offset);
	}

	/// <summary>
	/// PrefillMap must run before GeneratePaths, which indexes markers directly, and the fixed
	/// floors are assigned before PopulateTheRest, which fills only empty markers. With the default
	/// 10 floors outside the final zone there are 11 rows: easy fights on floor 0, artifact on 5,
	/// shop on 8, boss on 9 and exit on 10.
	/// </summary>
	public virtual void Populate(State s, Rand rng)
	{
		var time = Mutil.NowMs();

		var START_X = 2;
		var END_X = 3;

		currentLocation = new Vec(START_X, 0);
		var pools = GetSpawnConfig(s, rng);

		PrefillMap(pools);
		GeneratePaths(pools, rng, START_X, END_X, pools.floorsNotCountingExit + (IsFinalZone() ? 0 : 1));
		PopulateFloor(0, pools.roomsPerFloor, () => new MapBattle() { battleType = BattleType.Easy });
		PopulateFloor(pools.floorsNotCountingExit / 2, pools.roomsPerFloor, () => new MapArtifact());
		PopulateFloor(pools.floorsNotCountingExit - 2, pools.roomsPerFloor, () => new MapShop());

		// The fixed shop floor uses up one unit of the shop budget.
		pools.shops--;

		PopulateFloor(pools.floorsNotCountingExit - 1, pools.roomsPerFloor, () => new MapBattle() { battleType = BattleType.Boss });
		if (!IsFinalZone())
		{
			PopulateFloor(pools.floorsNotCountingExit, pools.roomsPerFloor, () => new MapExit());
		}

		PopulateTheRest(pools, rng, eliteMinFloor: 3);

		Log.Line($"Generated zone map in {Mutil.NowMs() - time:n2} ms");
	}

	public (int floorCount, int floorWidth) GetDim()
	{
		// Example: a highest key of room 4 and floor 10 gives 11 floors by 5 rooms.
		floorCount ??= (int)(markers.Max(m => m.Key.y) + 1);
		floorWidth ??= (int)(markers.Max(m => m.Key.x) + 1);

		return (floorCount.Value, floorWidth.Value);
	}

	/// <summary>
	/// Only cells that survived path generation receive contents.
	/// </summary>
	void PopulateFloor(int floor, int perFloor, Func<MapNodeContents> contentSelector)
	{
		for (var x = 0; x < perFloor; x++)
		{
			var key = new Vec(x, floor);
			if (markers.TryGetValue(key, out var found))
			{
				found.contents = contentSelector();
			}
		}
	}

	void PopulateTheRest(MapSpawnConfig pools, Rand rng, int eliteMinFloor)
	{
		// Empty markers are taken in shuffled order, and each gets the first rule that applies: a
		// shop while budget remains and no shop is adjacent, then queued misc contents, then an
		// elite from floor eliteMinFloor up, then an event with no adjacent event, otherwise a
		// normal battle.
		var markersList = markers.Where(m => m.Value.contents == null)
			.Shuffle(rng)
			.ToList();
		foreach (var kv in markersList)
		{
			var marker = kv.Value;
			if (pools.shops > 0 && !HasNeighborOfType(kv, typeof(MapShop)))
			{
				pools.shops--;
				marker.contents = new MapShop();
				continue;
			}

			if (pools.misc.Count > 0)
			{
				marker.contents = pools.misc.Pop();
				continue;
			}

			if (pools.elites > 0 && kv.Key.y >= eliteMinFloor)
			{
				pools.elites--;
				marker.contents = new MapBattle() { battleType = BattleType.Elite };
				continue;
			}

			if (pools.events > 0 && !HasNeighborOfType(kv, typeof(MapEvent)))
			{
				pools.events--;
				marker.contents = new MapEvent();
				continue;
			}

			marker.contents = new MapBattle() { battleType = BattleType.Normal };
		}
	}

	/// <summary>
	/// MapFillCondition admits a diamond: floor 0 only at startX, the last three floors only at
	/// endX, and in between room x on floor y only when |x - startX| &lt;= y and |x - endX| &lt;=
	/// floorCount - 3 - y. At y = 0 the double division gives infinity, which rejects every room
	/// but startX. Example with startX 2, endX 3 and 11 floors: floor 1 admits rooms 1 to 3, floor
	/// 7 admits rooms 2 to 4.
	/// </summary>
	void GeneratePaths(MapSpawnConfig config, Rand rng, int startX, int endX, int floorCount)
	{
		bool MapFillCondition(int x, int y)
		{
			var fill = true;
			if (x == startX && y == 0)
				return true;
			if (y >= floorCount - 3)
				return x == endX;

			if (Math.Abs((double)(x - startX) / (double)y) > 1) fill = false;
			if (Math.Abs((double)(x - endX) / (double)(y - (floorCount - 3))) > 1) fill = false;
			return fill;
		};

		var markerCount = 0;
		StringBuilder sb = null;
		for (var y = 0; y < config.roomsPerFloor; y++)
		{
			for (var x = 0; x < floorCount; x++)
			{
				// The call passes the room index first and the floor second.
				var isFilled = MapFillCondition(y, x);

				if (isFilled == true)
				{
					markerCount++;
				}

				sb?.Append(isFilled ? "o" : ".");
			}

			sb?.Append('\n');
		}

		if (sb != null)
			Log.Line(sb);

		// Paths are added until 65% of admitted cells have an outgoing edge, e.g. 20 admitted
		// cells need 13; after 1000 paths generation throws.
		var desiredMarkerFill = markerCount * 0.65;
		var attempts = 1000; // let's just limit it just in case
		while (markers.Values.Count(m => m.paths.Count > 0) < desiredMarkerFill)
		{
			if (attempts-- <= 0)
			{
				throw new Exception("Took too long making paths! Math must be bad.");
			}

			// Each path starts at startX on floor 0 and moves one floor at a time, at most one
			// room sideways, into admitted cells. A step that would cross an existing edge is
			// discarded and redrawn for the same floor by decrementing path.
			var currentRoom = startX;
			var pathRooms = new List<int>() { currentRoom };
			for (var path = 0; path < floorCount - 1; path++)
			{
				bool CanPath(int x)
				{
					return Math.Abs(x - currentRoom) <= 1 && MapFillCondition(x, path + 1);
				}

				var possibleRooms = Enumerable.Range(0, config.roomsPerFloor)
					.Where(CanPath)
					.ToList();

				if (possibleRooms.Count == 0)
					throw new Exception($"This shouldn't be possible: map had no possible routes to path to");

				var nextRoom = possibleRooms.Random(rng);

				if (PathWouldCrossExistingPath(config, new(currentRoom, path), nextRoom))
				{
					path--;
					continue;
				}
				else
				{
					currentRoom = nextRoom;
					pathRooms.Add(currentRoom);
				}
			}

			// An edge is stored on its source marker as the destination room index, the
			// destination floor being one higher; the HashSet makes reusing an edge harmless.
			for (var i = 0; i < pathRooms.Count - 1; i++)
			{
				var fromLoc = new Vec(pathRooms[i], i);
				markers[fromLoc].paths.Add(pathRooms[i + 1]);
			}
		}

		// Every path runs to the last floor, so each kept cell below it lies on a path from the
		// start.
		for (var y = 0; y < floorCount - 1; y++)
		{
			for (var x = 0; x < config.roomsPerFloor; x++)
			{
				var loc = new Vec(x, y);
				if (markers[loc].paths.Count == 0)
				{
					markers.Remove(loc);
				}
			}
		}

		// Last-floor cells never have outgoing edges, so they are kept only when a marker on the
		// floor below points at them.
		for (var i = 0; i < config.roomsPerFloor; i++)
		{
			var y = floorCount - 1;

			var hasConnection = false;
			for (var j = 0; j < config.roomsPerFloor; j++)
			{
				var up1Loc = new Vec(j, y - 1);
				if (markers.TryGetValue(up1Loc, out var m) && m.paths.Contains(i))
				{
					hasConnection = true;
					break;
				}
			}

			if (!hasConnection)
			{
				var finalLoc = new Vec(i, y);
				markers.Remove(finalLoc);
			}
		}
	}

	/// <summary>
	/// The floor count here must equal the one Populate passes to GeneratePaths, or path generation
	/// indexes cells that do not exist.
	/// </summary>
	void PrefillMap(MapSpawnConfig config)
	{
		var floors = config.floorsNotCountingExit + (IsFinalZone() ? 0 : 1);
		for (var y = 0; y < floors; y++)
		{
			for (var x = 0; x < config.roomsPerFloor; x++)
			{
				var marker = new Marker();
				markers.Add(new(x, y), marker);
			}
		}
	}

	/// <summary>
	/// Budget consumed by PopulateTheRest: the counts drop as nodes are placed, and misc is popped
	/// one entry per marker.
	/// </summary>
	public class MapSpawnConfig
	{
		public int elites = 0;
		public int shops = 0;
		public int events = 0;
		public int floorsNotCountingExit = 10;
		public int roomsPerFloor = 5;
		public Stack<MapNodeContents> misc = new();
	}

	public class MapEnemyPool
	{
		public List<AI> easy = new();
		public List<AI> normal = new();
		public List<AI> elites = new();
		public List<AI> bosses = new();
	}

	/// <summary>
	/// Checks both the markers this one links to on the next floor and every marker on the floor
	/// below, linked or not. The type must match exactly, so a subclass of t does not count.
	/// </summary>
	private bool HasNeighborOfType(KeyValuePair<Vec, Marker> m, Type t)
	{
		foreach (var nextLocation in m.Value.paths)
		{
			var newPos = new Vec(nextLocation, m.Key.y + 1);
			if (markers[newPos].contents?.GetType() == t)
				return true;
		}

		foreach (var marker in markers)
		{
			if (marker.Key.y != m.Key.y - 1)
				continue;

			if (marker.Value.contents?.GetType() == t)
				return true;
		}

		return false;
	}

	/// <summary>
	/// A new edge a to b crosses an existing edge c to d on the same floor when c &lt; a and d &gt;
	/// b, or c &gt; a and d &lt; b. Example: an existing 1 to 3 blocks a new 2 to 2, while 1 to 2
	/// beside 2 to 2 is allowed because edges may merge.
	/// </summary>
	private bool PathWouldCrossExistingPath(MapSpawnConfig config, Vec from, int toRoom)
	{
		for (var testRoom = 0; testRoom < config.roomsPerFloor; testRoom++)
		{
			if (testRoom == from.x)
				continue;
			var testFrom = new Vec(testRoom, from.y);
			if (markers[testFrom].paths.Any(path =>
				{
					if (testFrom.x < from.x && path > toRoom)
						return true;

					if (testFrom.x > from.x && path < toRoom)
						return true;

					return false;
				}))
				return true;
		}

		return false;
	}

	public bool CanGoHere(Vec key)
	{
		return key.y == this.currentLocation.y + 1 && markers[currentLocation].paths.Contains((int)key.x);
	}

	public Route MakeRoute(State s, Vec key)
	{
		var marker = markers[key];
		marker.wasVisited = true;
		this.currentLocation = key;

		// One value is drawn and discarded from rngCurrentEvent on every move, whatever the node
		// holds.
		s.rngCurrentEvent.NextInt();
		return marker.contents.MakeRoute(s);
	}

	public virtual bool IsFinalZone()
	{
		return false;
	}

	public virtual string GetVictoryDialogue()
	{
		return ".runWin";
	}

	public virtual MapBase GetNextMap()
	{
		return null;
	}

	/// <summary>
	/// The base versions throw, so Populate and PullEnemyFromHat need a subclass overriding this
	/// and GetEnemyPools.
	/// </summary>
	public virtual MapSpawnConfig GetSpawnConfig(State s, Rand rng)
	{
		throw new Exception("Don't call MapBase directly thx;");
	}

	public virtual MapEnemyPool GetEnemyPools(State s)
	{
		throw new Exception("Don't call MapBase directly thx;");
	}

	public virtual AI PullEnemyFromHat(State s, BattleType battleType)
	{
		var enemies = GetEnemyPools(s);
		var pool = battleType switch
		{
			BattleType.Easy => enemies.easy,
			BattleType.Normal => enemies.normal,
			BattleType.Elite => enemies.elites,
			BattleType.Boss => enemies.bosses,
			_ => enemies.normal
		};
		// Picked enemies are tracked by key, so each draw prefers unseen ones. When one or none
		// remain unseen, the whole pool's keys are cleared for later draws while this draw still
		// takes the last unseen one. Example: pool A, B, C with A and B picked yields C, and the
		// next draw chooses between A and B.
		var unseenPool = pool.Where(e => !s.storyVars.enemyHatPicked.Contains(e.Key())).ToList();
		if (unseenPool.Count <= 1)
		{
			foreach (var enemy in pool)
				s.storyVars.enemyHatPicked.Remove(enemy.Key());
		}

		var newlyPickedEnemy = (unseenPool.Count > 0 ? unseenPool : pool).Random(s.rngZone);
		s.storyVars.enemyHatPicked.Add(newlyPickedEnemy.Key());
		s.storyVars.lastEnemy = newlyPickedEnemy.Key();
		return newlyPickedEnemy;
	}

	public Vec GetMarkerPos(Vec coord)
	{
		// Floors run left to right and rooms stack vertically around 135. Example: 11 floors at
		// spacing 36 give width 360 and first floor x (480 - 360) / 2 = 60; with 5 rooms, room 2
		// sits at 135 and room 0 at 207.
		var (floorCount, floorWidth) = GetDim();
		var totalWidth = (floorCount - 1) * GetFloorSpacing();
		var firstFloorX = ((480 - totalWidth) / 2);

		return new Vec(firstFloorX + coord.y * GetFloorSpacing(), 135 + -(coord.x - floorWidth / 2.0 + 0.5) * GetFloorSpacing()).floor();
	}
}

public class Marker
{
	public MapNodeContents contents;
	public HashSet<int> paths = new();
	public bool wasVisited;
	public bool wasCleared;
	public bool isMystery;

	public List<Tooltip> GetTooltips(G g)
	{
		// A mystery marker shows the generic glossary entry instead of its contents' own tooltips.
		if (isMystery)
		{
			return new List<Tooltip>
			{
				new TTGlossary($"map.node.mystery")
			};
		}

		return contents.GetTooltips(g);
	}
}

public class MapNodeContents
{
	public virtual Route MakeRoute(State s)
	{
		return s.route;
	}

	public virtual List<Tooltip> GetTooltips(G g)
	{
		return new List<Tooltip>
		{
			new TTGlossary($"map.node.mystery")
		};
	}

	public virtual void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_question, v.x, v.y);
	}
}

public class MapBattle : MapNodeContents
{
	public bool hasSeenPreDialogue = false;
	public BattleType battleType;
	public AI? ai;

	public override void Render(G g, Vec v)
	{
		Spr sprite;
		if (battleType == BattleType.Easy || battleType == BattleType.Normal)
		{
			sprite = Spr.map_battle;
		}
		else if (battleType == BattleType.Elite)
		{
			sprite = Spr.map_elite;
		}
		else if (battleType == BattleType.Boss)
		{
			sprite = Spr.map_boss;
		}
		else
		{
			sprite = Spr.map_battle;
		}

		Draw.Sprite(sprite, v.x, v.y);
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		List<Tooltip> tips = new();

		var tooltipText = battleType switch
		{
			BattleType.Elite => Loc.T("map.node.elite", "An unusually strong enemy encounter.\n<c=mapinfo>Reward: Artifacts & Cards</c>"),
			BattleType.Boss => Loc.T("map.node.boss", "An unknown powerful entity.\n<c=mapinfo>Reward: ???</c>"),
			_ => Loc.T("map.node.common", "A common enemy encounter.\n<c=mapinfo>Reward: Cards</c>")
		};

		tips.Add(new TTText(tooltipText));
		return tips;
	}

	/// <summary>
	/// The first call picks the enemy once for this node, keeps it in ai and returns the pre-fight
	/// dialogue ending with OnDone.visitCurrent; the next call clears the flag and starts combat,
	/// so a later call would show the dialogue again.
	/// </summary>
	public override Route MakeRoute(State s)
	{
		if(ai == null)
		{
			ai = s.map.PullEnemyFromHat(s, battleType);
		}

		if (!hasSeenPreDialogue)
		{
			hasSeenPreDialogue = true;
			ai.BuildShipForSelf(s); // HACK: ensure enemy ships have access to normal hand range for enemies that use card refs in prelude

			return Dialogue.MakeDialogueRouteOrSkip(
				s,
				DB.story.QuickLookup(s, $".before_{ai.character.type}"),
				onDone: OnDone.visitCurrent
			);
		}
		else
		{
			hasSeenPreDialogue = false;
			return Combat.Make(s, ai, true);
		}
	}

}


public class MapShop : MapNodeContents
{
	public override void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_shop, v.x, v.y);
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		return new List<Tooltip> { new TTText(Loc.T("map.node.shop", "A repair yard. Also offers card upgrades and removal.")) };
	}

	public override Route MakeRoute(State s)
	{
		Analytics.Log(s, "mapShop", new
		{
			zone = s.map.GetZoneDialogueTag(),
			s.map.currentLocation
		});

		// Holding any BrokenGlasses artifact swaps the usual shop dialogue for the EmptyShop one.
		var hasGlasses = s.EnumerateAllArtifacts().Any(a => a is BrokenGlasses);
		return Dialogue.MakeDialogueRouteOrSkip(
			s,
			DB.story.QuickLookup(s, hasGlasses ? "EmptyShop" : ".shopBefore"),
			onDone: OnDone.map
		);
	}
}

public class MapEvent : MapNodeContents
{
	public override void Render(G g, Vec v)
	{
		Draw.Sprite(Spr.map_question, v.x, v.y);
	}

	public override List<Tooltip> GetTooltips(G g)
	{
		return new List<Tooltip> { new TTText(Loc.T("map.node.mystery", "An unknown energy signature. It's sure to be something interesting...")) };
	}

	public override Route MakeRoute(State s)
	{
		// The tag comes from DB.story.Query over event nodes flagged canSpawnOnMap, and the chosen
		// tag is also logged.
		var tag = DB.story.Query(s, NodeType.@event, null, n => n.canSpawnOnMap == true);

		Analytics.Log(s, "mapEvent", new
		{
			zone = s.map.GetZoneDialogueTag(),
			s.map.currentLocation,
			tag
		});

		return Dialogue.MakeDialogueRouteOrSkip(
			s,
			tag,
			onDone: OnDone.map
		);
	}
}
