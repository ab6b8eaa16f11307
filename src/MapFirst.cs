/// <summary>
/// Configures the opening zone, which leads to MapLawless. When State.GetWeirdWithIt is true, it
/// adds one elite slot and puts Wizard among normal enemies and PaybackBruiserZ1 among elites.
/// </summary>
public class MapFirst : MapBase
{
	public override Color GetPrimaryColor () {return new Color("19294f");}
	public override Color GetVanillaGlowColor () {return new Color(0, 1, 1, 1).gain(0.2);}

	public override Color GetMapLineColor () { return new Color("0f244d"); }
	public override Color GetUnvisitedColor () { return GetMapLineColor().gain(1.5); }	

	public override Song GetSongIdForMap(State state) { return Song.Epoch; }
	public override string GetZoneDialogueTag () {return "zone_first";}
	public override MapBase GetNextMap () {return new MapLawless();}
	public override double GetUpgradeChance () { return 0; }

	public override MapSpawnConfig GetSpawnConfig(State s,Rand rng)
	{
		// Elites go from 2 to 3 when GetWeirdWithIt is true; misc is set to an empty stack rather
		// than left at its default.
		return new MapSpawnConfig
		{
			elites = s.GetWeirdWithIt() ? 3 : 2,
			misc = new Stack<MapNodeContents> { },
			shops = 3,
			events = 3
		};
	}
	public override MapEnemyPool GetEnemyPools(State s)
	{
		// The nested initializers call Add on lists MapEnemyPool already holds instead of
		// replacing them, so the pools can still be appended to below.
		var pools = new MapEnemyPool
		{
			easy =
			{
				new LightFighter()
			},
			normal =
			{
				new SimpleMissiler(),
				new MediumFighter(),
				new HeavyFighter(),
				new LightScouter(),
				new DroneDropperZ1(),
			},
			elites =
			{
				new WideCruiser(),
				new DrakePirate()
			},
			bosses =
			{
				new CrystalBoss()
			}
	};

		
		if (s.GetWeirdWithIt()) {		
			pools.normal.Add(new Wizard());
			pools.elites.Add(new PaybackBruiserZ1());
		}


		return pools;
	}
}
