/// <summary>
/// Chooses the music state on each update. It starts from a fallback built from the map, which the
/// route's own music replaces when the route gives one. The result is then adjusted for sector
/// starts and an open meta route before it goes to the audio player. The class also holds fixed
/// states for the menu, death and void scenes.
/// </summary>
public static class Music
{
	public static MusicState menu = new MusicState { scene = Song.Epoch };

	public static MusicState death = new MusicState { scene = Song.Death };

	public static MusicState cobaltDeath = new MusicState { scene = Song.CobaltDeath };

	public static MusicState @void = new MusicState { scene = Song.Void };

	public static MusicState UpdateMusic(G g, State state)
	{
		MusicState fallback = new MusicState
		{
			scene = g.state.map.GetSong(g.state),
			sceneLayer = g.state.map.GetSceneLayer(g.state),
			combat = 0.0
		};
		// A sector start is row 0 of an uncleared node on any map except MapFirst and MapDemo; its
		// fallback plays at full combat intensity with no transition.
		bool atSectorStart = state.map is not MapFirst && state.map is not MapDemo && g.state.map.currentLocation.y == 0.0 && !g.state.map.GetCurrent().wasCleared;
		if (atSectorStart)
		{
			fallback.combat = 1.0;
			fallback.noTransition = true;
		}
		MusicState ms = g.state.route.GetMusic(g) ?? fallback;
		if (atSectorStart && state.route is Combat)
		{
			ms.noTransition = true;
		}
		// With a meta route open, the Epoch, Lawless and Three songs drop their combat intensity
		// and take the low-pass filter; all other songs drop the filter.
		if (g.metaRoute != null)
		{
			ms.combat = ms.scene switch
			{
				Song.Epoch or Song.Lawless or Song.Three => 0.0,
				_ => ms.combat,
			};
			ms.menuLowPass = ms.scene switch
			{
				Song.Epoch or Song.Lawless or Song.Three => 1.0,
				_ => 0.0,
			};
		}
		SetMusicState(g, ms);
		return ms;
	}

	public static void SetMusicState(G g, MusicState ms)
	{
		// Muted music is played at volume 0 rather than stopped.
		Audio.inst?.PlaySong(FSPRO.Event.Songs_Epoch, ms, g.settings.muteMusic ? 0.0 : 1.0, ms.ignoreSeekSpeed, ms.noTransition);
	}
}
