/// <summary>
/// Configures the demo zone with MapFirst's colors, song, dialogue tag and base enemy pools, but
/// without its GetWeirdWithIt extras, with no upgrade chance and a non-final victory dialogue;
/// FeatureFlags.Demo picks its floor spacing and spawn layout.
/// </summary>
public class MapDemo :MapBase
{
	public override Color GetPrimaryColor () {return new Color("19294f");}
	public override Color GetVanillaGlowColor () {return new Color(0, 1, 1, 1).gain(0.2);}

	public override Color GetMapLineColor () { return new Color("0f244d"); }
	public override Color GetUnvisitedColor () { return GetMapLineColor().gain(1.5); }

	public override Song GetSongIdForMap(State state) { return Song.Epoch; }
	public override string GetZoneDialogueTag () {return "zone_first";}
	public override double GetUpgradeChance () { return 0; }

	public override bool IsFinalZone() {return false;}
	public override string GetVictoryDialogue() {return ".runWinDemo";}

	public override int GetFloorSpacing()
	{
		// PAX mode spaces floors 40 apart; every other mode, LondonDemoStation included, uses 36.
		return FeatureFlags.Demo == DemoMode.PAX ? 40 : 36;
	}

	public override MapSpawnConfig GetSpawnConfig(State s,Rand rng)
	{

		// The station build fixes the map at 8 floors of 5 rooms with one shop and two events; the
		// fallback sets no floor or room fields, so those keep MapSpawnConfig's defaults.
		if (FeatureFlags.Demo == DemoMode.LondonDemoStation) {
			return new MapSpawnConfig
			{
				floorsNotCountingExit = 8,
				roomsPerFloor = 5,
				elites = 2,
				shops = 1,
				events = 2
			};
		}

		return new MapSpawnConfig
		{
			elites = 2,
			shops = 3,
			events = 3
		};
	}
	public override MapEnemyPool GetEnemyPools(State s)
	{
		return new MapEnemyPool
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
	}
}
