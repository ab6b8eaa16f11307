/// <summary>
/// Configures a small zone of Knight, Wizard and DragonBoss fights on 8 floors of 5 rooms, with one
/// elite, two shops and two events, leading to MapLawless.
/// </summary>
public class MapMagic :MapBase
{
	public override Color GetPrimaryColor () {return new Color("26396a");}
	public override Color GetUnvisitedColor () { return GetPrimaryColor().gain(1.2); }

	public override string GetZoneDialogueTag () {return "zone_magic";}
	public override MapBase GetNextMap () {return new MapLawless();}
	public override Song GetSongIdForMap(State state) { return Song.Lawless; }
	public override MapSpawnConfig GetSpawnConfig(State s,Rand rng)
	{
		return new MapSpawnConfig
		{
			floorsNotCountingExit = 8,
			roomsPerFloor = 5,
			elites = 1,
			shops = 2,
			events = 2
		};
	}
	public override MapEnemyPool GetEnemyPools(State s)
	{
		// Knight fills both the easy and normal pools, so those two tiers hold the same enemy.
		return new MapEnemyPool
		{
			easy =
			{
				new Knight()
			},
			normal =
			{
				new Knight()
			},
			elites =
			{
				new Wizard()
			},
			bosses =
			{
				new DragonBoss()
			}
		};
	}
}
