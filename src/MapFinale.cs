/// <summary>
/// Defines the final zone as a single fight: instead of a generated layout, Populate places one
/// boss battle against FinaleFrienemy at the origin and starts the player there.
/// </summary>
public class MapFinale : MapBase
{
	public override Color GetPrimaryColor () {return new Color("151144");}
	public override Color GetVanillaGlowColor () {return new Color("151144").gain(0.4);}
	public override Color GetMapLineColor () { return new Color("092a86"); }
	public override Color GetUnvisitedColor () { return GetMapLineColor().gain(1.2); }	
	public override string GetZoneDialogueTag () {return "zone_finale";}
	public override Song GetSongIdForMap(State state) { return Song.Three; }
	public override double GetUpgradeChance () { return 0.5; }
	public override bool IsFinalZone() {return true;}

	public override void Populate(State s,Rand rng)
	{
		markers[new Vec(0, 0)] = new Marker(){contents = new MapBattle(){battleType = BattleType.Boss,ai = new FinaleFrienemy()}};
		// The start location is the same cell as the boss marker set just above.
		currentLocation = new Vec(0, 0);
	}
}
