/// <summary>
/// Configures the zone that MapFirst and MapMagic lead to, which in turn leads to MapThree;
/// GetWeirdWithIt adds Knight to its normal enemies.
/// </summary>
public class MapLawless :MapBase
{
	public override Color GetPrimaryColor () {return new Color("41162d");}
	/// <summary>
	/// With no map line color override in this class, the unvisited color is derived from the
	/// primary color.
	/// </summary>
	public override Color GetUnvisitedColor () { return GetPrimaryColor().gain(1.2); }
	public override Color GetVanillaGlowColor () {return new Color(1, 0.2, 0.6, 1).gain(0.2);}
	
	public override Song GetSongIdForMap(State state) { return Song.Lawless; }
	public override string GetZoneDialogueTag () {return "zone_lawless";}
	public override double GetUpgradeChance () { return 0.25; }
	public override MapBase GetNextMap () {return new MapThree();}
	public override MapSpawnConfig GetSpawnConfig(State s,Rand rng)
	{
		return new MapSpawnConfig
		{
			elites = 2,
			shops = 3,
			events = 3
		};
	}
	public override MapEnemyPool GetEnemyPools(State s)
	{
		var pools = new MapEnemyPool
		{
			easy =
			{
				new LightFighterZone2()
			},
			normal =
			{
				new WideMissiler(),
				new WideCruiserAlt(),
				new LockdownBruiser(),
				new OxygenLeakGuy(),
				new GoliathDefender(),
			},
			elites =
			{
				new CrystalMiniboss(),
				new AsteroidBoss()
			},
			bosses =
			{
				new PirateBoss()
			}
		};

		
		// Knight is appended after the five normal enemies, giving six in that case.
		if (s.GetWeirdWithIt()) {
			pools.normal.Add(new Knight());
		}


		return pools;
	}
}
