/// <summary>
/// Configures a zone flagged as final, sharing MapFinale's colors, song and 0.5 upgrade chance, but
/// with a generated layout of 2 elites, 3 shops and 3 events. Explicit Add calls fill its pools
/// with one easy enemy, seven normal, two elites and TheCobalt as boss.
/// </summary>
public class MapThree : MapBase
{
	public override Color GetPrimaryColor () {return new Color("151144");}
	public override Color GetVanillaGlowColor () {return new Color("151144").gain(0.4);}
	public override Color GetMapLineColor () { return new Color("092a86"); }
	public override Color GetUnvisitedColor () { return GetMapLineColor().gain(1.2); }

	public override Song GetSongIdForMap(State state) { return Song.Three; }
	public override string GetZoneDialogueTag () {return "zone_three";}
	public override double GetUpgradeChance () { return 0.5; }
	public override bool IsFinalZone() {return true;}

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
		// The Add calls below rely on MapEnemyPool creating its own lists, the same lists the
		// other maps' object initializers add to.
		var pools = new MapEnemyPool();
		
		pools.easy.Add(new LightFighterZone3());
		
		pools.normal.Add(new GnatZ3());
		pools.normal.Add(new MediumAncient());
		pools.normal.Add(new MediumFighterZone3());
		pools.normal.Add(new MissileCowardZ3());
		pools.normal.Add(new AsteroidDriller());
		pools.normal.Add(new UnderwaterGuy());
		pools.normal.Add(new CrabGuy());

		pools.elites.Add(new RustingColossus());
		pools.elites.Add(new StoneGuy());

		pools.bosses.Add(new TheCobalt());
		
		if (s.GetWeirdWithIt()) {
		}

		return pools;
	}
}
