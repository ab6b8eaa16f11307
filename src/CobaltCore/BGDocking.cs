/*
 * Draws a letterboxed docking scene whose effects are driven by boolean flags that OnAction sets
 * and clears in on/off pairs. Render reads the flags, advances the docking and rumble timers,
 * writes shake to the state and then calls UpdateSounds.
 */
using System;
using System.Linq;
using FMOD.Studio;

namespace CobaltCore;

public class BGDocking : BG
{
	public bool alarm;

	public bool beam;

	public bool docking;
	/// <summary>
	/// Ranges from 0 to 1; docking_off stops it from growing but never resets it.
	/// </summary>
	public double dockProgress;

	public bool killSound;
	public bool rumble;
	public double rumbleTimer;
	public bool titleCard;

	public override void Render(G g, double t, Vec offset)
	{
		State s = g.state;

		Color beamInnerColor = new Color(0, 0.5, 1, 1).gain(0.3);
		Draw.Fill(Colors.black);

		BGComponents.NormalStars(g, g.state.time, offset);

		Vec center = new Vec(344, 0);
		double radius = 1000;
		Color coreCenterColor = new Color(0, 0.5, 1, 1);
		Glow.Draw(center, radius, coreCenterColor.gain(0.5));
		Draw.Sprite(Spr.bg_exhaustPort, -200, 30, true);
		Draw.Sprite(Spr.bg_exhaustPort, 300, 30);
		Draw.Fill(beamInnerColor.gain(0.5), BlendMode.Screen);
		Draw.Sprite(Spr.bg_exhaustPort, 0, 39);


		// The sign of sin(t * 10) switches the alpha between 0.5 and 1, so the light blinks
		// instead of fading.
		if (alarm)
			Draw.Sprite(Spr.bg_exhaustPort_alarm, 291, 77, false, false, 0,
				null, null, null, null,
				Colors.white.fadeAlpha(0.5 + (Math.Sin(t * 10) > 0 ? 0.5 : 0)));

		double artemisBaseYpos = 95;
		// The ship's y is computed before progress advances, so each frame uses last frame's
		// value: it goes from 120 at progress 0 to 95 at progress 1, reached after frame deltas
		// totaling about 0.91.
		artemisBaseYpos += (1 - dockProgress) * 25;
		if (docking) 
			dockProgress = Math.Min(1, dockProgress + g.dt * 1.1);

		Draw.Sprite(Spr.bg_artemis_hero, 213, artemisBaseYpos);

		Color BarrelHighlights = new Color(0, 0.5, 1, 1);

		Draw.Fill(BarrelHighlights.gain(0.1), BlendMode.Screen);

		Color coreHighlights = new Color(0, 0.5, 1, 1);

		// Three glows at x 285, 329 and 373, with a wide glow at the middle one.
		for (int i = 0; i < 3; i++)
			Glow.Draw(new Vec(285 + i * 44, artemisBaseYpos + 45), 50,
				coreHighlights.gain(0.5 + Math.Sin(g.state.time * 50) * 0.05));
		
		Glow.Draw(new Vec(329, artemisBaseYpos + 45), new Vec(300, 50),
			coreHighlights.gain(0.9 + Math.Sin(g.state.time * 50) * 0.05));

		if (beam) Draw.Fill(new Color(0.1, 0.4, 1, 1).gain(0.5), BlendMode.Screen);

		if (rumble)
			rumbleTimer += g.dt;
		// Checked apart from rumble, so after rumble_off the timer holds its value and the shake
		// and white wash stay at that level.
		if (rumbleTimer > 0)
		{
			s.shake = rumbleTimer;
			Draw.Fill(new Color(0.25, 0.5, 1, 1).gain(rumbleTimer / 3), BlendMode.Screen);
			Draw.Fill(new Color(1, 1, 1, 1).fadeAlpha(rumbleTimer / 4));
		}

		// Runs after the rumble step so the title card overrides any shake set above.
		if (titleCard)
			s.shake = 0;

		UpdateSounds();

		BGComponents.Letterbox(1);
	}

	public void UpdateSounds()
	{
		if (rumble) Audio.Auto(FSPRO.Event.Scenes_CobaltCritical);

		// Returns only after the critical sound, so killSound silences ambience, alarm and laser
		// but not the rumble sound.
		if (killSound) return;
		Audio.Auto(FSPRO.Event.Scenes_CoreAmbience);
		if (alarm) Audio.Auto(FSPRO.Event.Scenes_CoreAlarmFromOutside);

		if (beam)
		{
			// The null-conditional call skips setting the parameter when Audio.Auto returns null.
			Audio.Auto(FSPRO.Event.Scenes_CoreLaserFromOutside)?.setParameterByName("CoreMode", 0);
		}
	}

	public override void OnAction(State s, string action)
	{
		switch (action)
		{
			case "docking_on":
				docking = true;
				break;
			case "docking_off":
				docking = false;
				break;
			case "rumble_on":
				rumble = true;
				break;
			case "rumble_off":
				rumble = false;
				break;
			case "kill_sound_on":
				killSound = true;
				break;
			case "kill_sound_off":
				killSound = false;
				break;
			case "beam_on":
				beam = true;
				break;
			case "beam_off":
				beam = false;
				break;
			case "alarm_on":
				alarm = true;
				break;
			case "alarm_off":
				alarm = false;
				break;
			case "title_card_on":
				titleCard = true;
				break;
			case "title_card_off":
				titleCard = false;
				break;
		}
	}
}
