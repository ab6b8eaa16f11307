/// <summary>
/// Configures a small zone with a single enemy per tier (LightFighterZone3, GnatZ3,
/// CrystalMiniboss, TheCobalt), one elite, three shops and two events, and derives its unvisited
/// color from the primary color.
/// </summary>
public class MapTunnels :MapBase
{
	public override Color GetPrimaryColor () {return new Color("404116");}
	public override Color GetUnvisitedColor () { return GetPrimaryColor().gain(1.2); }

	public override string GetZoneDialogueTag () {return "zone_hollow";}
	public override Song GetSongIdForMap(State state) { return Song.Lawless; }
	public override MapSpawnConfig GetSpawnConfig(State s,Rand rng)
	{
		return new MapSpawnConfig
		{
			elites = 1,
			shops = 3,
			events = 2
		};
	}
	public override MapEnemyPool GetEnemyPools(State s)
	{
		return new MapEnemyPool
		{
			easy =
			{
				new LightFighterZone3()
			},
			normal =
			{
				new GnatZ3()
			},
			elites =
			{
				new CrystalMiniboss()
			},
			bosses =
			{
				new TheCobalt()
			}
		};
	}
}
