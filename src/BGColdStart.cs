/*
 * Plays scripted cutscenes as parallel timed tracks that are picked by a scene name. OnAction sets
 * the scene name. Render looks up that scene's list of tracks and, for each track, runs the
 * segment that covers the shared timer. Render then advances the timer itself, so the cutscene
 * only moves forward while it is being drawn. GetMusicState and IsWaiting read the same timer to
 * hold music silent and to keep the scene blocking. The two triangle classes at the end reuse the
 * triangle grid drawing as standalone backgrounds.
 */
using System;
using System.Collections.Generic;

public class BGColdStart : BG 
{
	/// <summary>
	/// Only the three names in OnAction's switch resolve to a cutscene; any other value makes
	/// Render draw nothing.
	/// </summary>
	public string scene = "flashback_1";
	
	public double timer = 0;
	const double thisIsJustPadding = 100;
	const double blackScreenAfterTime = 4.0;
	const double musicWarmUpTime = 0.0f;

	/// <summary>
	/// An unknown action leaves scene as it was. The timer is not reset here, so the new scene
	/// starts from whatever time has already built up.
	/// </summary>
	public override void OnAction(State s, string action)
	{
		switch (action)
		{
			case "flashback_1":
				scene = "flashback_1";
				break;
			case "flashback_2":
				scene = "flashback_2";
				break;
			case "finale_intro":
				scene = "finale_intro";
				break;
		}
	}

	public override void _JustUpdate(G g, double t) {
		timer += t;
	}

	/// <summary>
	/// Each inner list is one track, and its segments play one after another. All tracks run at the
	/// same time, and later tracks draw over earlier ones. In the first track, noise runs from 0 to
	/// 4 s, the first text from 4 to 12, the rapid cuts from 12 to 16 and the second text from 16
	/// to 24. A null render leaves a gap in which that track draws nothing.
	/// </summary>
	private static List<List<Segment>> Flashback_1 = new()
	{
		new()
		{
			new Segment { duration = blackScreenAfterTime, render=NoiseSegment},
			new Segment { duration = 8.0f, render = Flashback_1_Text_1},
			new Segment { duration = blackScreenAfterTime, render = RapidSegment},
			new Segment { duration = 8.0f, render = Flashback_1_Text_2},
		},
		new()
		{
			new Segment { duration = blackScreenAfterTime, render = CatFloatSegment},
			new Segment { duration = 12.0f+musicWarmUpTime, render = null },
			new Segment { duration = 8.0f, render = CatDropSegment}
		},
		new ()
		{
			new Segment { duration  = 11.95, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 0)},
			new Segment { duration  = 4.05, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 1)},
			new Segment { duration  = 10.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 2)}
		},
		new() { new(){duration = thisIsJustPadding, render=JustLetterbox} },
	};
	private static List<List<Segment>> Flashback_2 = new()
	{
		new()
		{
			new Segment { duration = 2.0f, render=NoiseSegment},
			new Segment { duration = 8.0f, render = CorruptionSegment},
			new Segment { duration = 8.0f, render = Flashback_2_Text_2},
		},
		new ()
		{
			new Segment { duration  = 5.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 0)},
			new Segment { duration  = 4.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 1)},
			new Segment { duration  = 10.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 2)}
		},
		new() { new(){duration = thisIsJustPadding, render=JustLetterbox} },
	};
	private static List<List<Segment>> FinaleIntro = new()
	{
		new()
		{
			new Segment { duration = 2.0f, render=NoiseSegment},
			new Segment { duration = 8.0f, render = CorruptionSegment},
			new Segment { duration = 8.0f, render = FinaleText},
		},
		new ()
		{
			new Segment { duration  = 5.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 0)},
			new Segment { duration  = 4.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 1)},
			new Segment { duration  = 10.0f, render = (g, t) => Audio.Auto(FSPRO.Event.Scenes_ColdStart)?.setParameterByName("ColdStart", 2)}
		},
		new() { new(){duration = thisIsJustPadding, render=JustLetterbox} },
	};
	
	public override void Render(G g, double t, Vec offset)
	{
		// Any unknown scene name maps to null here, so this frame draws nothing and the timer does
		// not advance.
		List<List<Segment>>? Scene = scene switch
		{
			"flashback_1" => Flashback_1,
			"flashback_2" => Flashback_2,
			"finale_intro" => FinaleIntro,
			_ => null
		};
		if (Scene == null) return;
		
		Draw.Fill(Colors.black);
		foreach (List<Segment> SubScene in Scene)
		{
			// Segment start times are rebuilt from the durations on every frame. For example, with
			// timer = 13 in the first Flashback_1 track, the segments before it sum to 12, so
			// RapidSegment gets t = 1.
			double SegmentTime = 0;
			foreach (Segment Segment in SubScene)
			{
				// When the timer is past a track's total length, no segment matches and that track
				// draws nothing.
				if (timer < SegmentTime + Segment.duration)
				{
					Segment.render?.Invoke(g, timer - SegmentTime);
					break;
				}
				SegmentTime += Segment.duration;
			}
		}
		// The timer advances only after drawing, by the frame's dt.
		_JustUpdate(g, g.dt);
	}

	public static void JustLetterbox(G g, double t) {
		BGComponents.Letterbox();
	}
	public static void RapidSegment(G g, double t) {
		// The cut index is floor(t·5) mod 11, so the image changes every 0.2 s. For example, t =
		// 1.3 gives floor(6.5) = 6, which is the seventh branch.
		int listSize = 7 + 4;
		double speed = 5;
		double listIndex = Mutil.Mod(Math.Floor(t * speed), listSize);
		int rSegI = 0;
		// rSegI is incremented in each condition as it is tested, so each branch matches the next
		// index in turn.
		if (rSegI++ == listIndex)
			BGVault.DrawVaultBg(g, new Vec());
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGPlanetVolcanic().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			BGVault.DrawVaultBg(g, new Vec(), 1.0, true, true, false, true);
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGPlanetCity().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGBlackHole().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGCrime().Render(g, t, new Vec());
		else if (rSegI++ == listIndex)
			new BGBootSequence().Render(g, t, new Vec());
		
		// Shake and a screen-blended blue wash both grow with t over the segment.
		g.state.shake = t*0.1;
		Draw.Fill(new Color(0.1, 0.2, 1.0f, 1).gain(t), BlendMode.Screen);
	}
	public static void CorruptionSegment(G g, double t) {
		double padding = 3;
		double truePadding = 7;
		// The phases are a still board from 0 to 3 s, a glitched board with a magenta glow from 3
		// to 7 s, then a second board with a blue glow. Both glows pulse at a gain of 0.3 ± 0.1.
		if (t < padding)
			Draw.Sprite(Spr.effects_comp_board);
		else if (t < truePadding)
		{
			SpriteUtil.GlitchSprite(Spr.effects_comp_board_void, 0, 0, 240, new Vec(480, 270), (int)Math.Round(g.state.time * 3.0f), 1);
			Glow.Draw(new Vec(240, 135), 800, new Color(1, 0, 1, 1).gain(.3+Math.Sin(t*3)*0.1));
		}
		else
		{
			Draw.Sprite(Spr.effects_comp_board_void_2);
			Glow.Draw(new Vec(240, 135), 800, new Color(0, 0, 1, 1).gain(.3+Math.Sin(t*3)*0.1));
		}
		SpreadingGeometryThing(t);

		// Screen shake is on only during the glitched middle phase.
		g.state.shake = (t > padding && t < truePadding)?1:0;
	}

	public static void SpreadingGeometryThing(double t) {
		// Draws a 16 × 9 grid of tiles 32 px apart, starting at (-16, -10).
		for (int y = 0; y <= 8; y++)
			for (int x = 0; x <= 15; x++)
			{
				int tx = x * 32 - 16, ty = y * 32 - 10;
				double rand = Mutil.Rand(x * 0.01 + y * 0.01121);
				// Tiles farther from (240, 135) get a more negative delay, so the triangles spread
				// outward from the centre.
				double distanceDelay = -500-3*Math.Sqrt(Math.Pow(240-tx,2) + Math.Pow(135-ty,2));
				// The index rises by 1 every third of a second. For example, the tile at (240,
				// 150) lies 15 px from the centre, so its delay is -545. With a rand term of 0.5,
				// the index is floor(-7.45 + 3t), which first reaches 1 at about t = 2.82.
				var spriteI = Math.Floor(-4 + rand * 4 + (distanceDelay * 0.01) + t * 3);
				double speed = (Mutil.Rand(x * 0.021 + y * 0.02121)) * 5;
				// The flips are chosen again each time floor(t·speed) steps, and the speed differs
				// from tile to tile.
				bool xFlip = Mutil.Rand(x * 0.0231 + y * 0.01410 + Math.Floor(t * speed)) > 0.5;
				bool yFlip = Mutil.Rand(x * 0.02321 + y * 0.01431 + Math.Floor(t * speed)) > 0.5;

				// Indices outside 1 to 8 give null, so a tile is invisible before its wave arrives
				// and again after the final sprite.
				var _sprite = spriteI switch
				{
					1 => Spr.effects_void_tri,
					2 => Spr.effects_void_tri_filled,
					3 => Spr.effects_void_tri_full,
					4 => Spr.effects_void_tri_fuller,
					5 => Spr.effects_void_tri_fullest,
					6 => Spr.effects_void_tri_dead,
					7 => Spr.effects_void_tri_final,
					8 => Spr.effects_void_tri_final,
					_ => (Spr?)null
				};
				if (_sprite is Spr sprite)
					Draw.Sprite(sprite, tx, ty, flipX: xFlip, flipY: yFlip, color: new Color(1, 0.2, 1, 1).gain(1));
			}
	}

	public static void NoiseSegment(G g, double t) {
		new BGBootSequence().Render(g, t, new Vec());
	}

	public static void CatFloatSegment(G g, double t) {
		// The offset goes from 24 to -8 over the 4 s segment, so the sprite rises by 32 px.
		double offset = 24 - t * 8;
		// Red and cyan copies are screen-blended with different glitch seeds (+7), which splits
		// them into separate colour channels.
		SpriteUtil.GlitchSpriteBounded(Spr.cat_blink, 228, 111+offset, new Vec(24, 48), new Color(1, 0, 0, 1), (int)((t)*10), 1, 0.5, BlendMode.Screen, 4);
		SpriteUtil.GlitchSpriteBounded(Spr.cat_blink, 228, 111+offset, new Vec(24, 48), new Color(0, 1, 1, 1), (int)((t)*10+7), 1, 0.5, BlendMode.Screen, 4);
	}
	
	public static void CatDropSegment(G g, double t) {
		double offset = (40) - 40*Mutil.Parabola(0.5 + t);
		// The drawn position stops at 40, but the uncapped offset still picks the sprite: blink
		// below 40, dizzy from 40 to below 50, dizzy_dead at 50 and above.
		double cap_offset = offset;
		if (offset > 40)
			cap_offset = 40;
		Spr _sprite = offset < 40 ? Spr.cat_blink : offset < 50 ? Spr.cat_dizzy : Spr.cat_dizzy_dead;
		SpriteUtil.GlitchSpriteBounded(_sprite, 228, 111+cap_offset, new Vec(24, 48), new Color(1, 0, 0, 1), (int)((t)*10), 1, 0.1, BlendMode.Screen, 4);
		SpriteUtil.GlitchSpriteBounded(_sprite, 228, 111+cap_offset, new Vec(24, 48), new Color(0, 1, 1, 1), (int)((t)*10+7), 1, 0.1, BlendMode.Screen, 4);
	}

	public static void Flashback_1_Text_1(G g, double t) {
		Draw.Fill(Colors.black);
		if (t > 0.0f)
			Draw.Text(Loc.T($"intro.1.1", "COBALT ACTIVE TERMINAL <c=textFaint>v3120</c>"), 160, 115, color: Colors.textBold);
		if (t > 2.0f)
			Draw.Text(Loc.T($"intro.1.2", "LOADING PERSONALITY CORE..."), 160, 130, color: Colors.textBold);
		// Each loop lasts 0.25 s, and the text shows for the first half of it, which makes it
		// blink.
		if (t > 4.0f && ((t * 4) % 1.0f) < 0.5f)
			Draw.Text(Loc.T($"intro.1.3", "CORRUPTED"), 160, 145, color: new Color("ff6666"));
		Draw.Fill(new Color(0, 0.2, 1, 1).gain(0.1), BlendMode.Screen);
		// Brightens the screen over the last quarter-second of the 8 s segment, leading into the
		// next cut.
		Draw.Fill(new Color(0, 0.5f, 1, 1).gain(Mutil.RemapClamped(8.0f - 0.25f, 8.0f, 0.0f, 0.5f, t)), BlendMode.Screen);
	}
	public static void Flashback_1_Text_2(G g, double t) {
		Draw.Fill(Colors.black);
		// The lines appear one by one at 2, 4 and 6 s.
		if (t > 2.0f)
			Draw.Text(Loc.T($"intro.2.1", "PERSONALITY CORE PATCHED <c=textFaint>(6.02s)</c>"), 160, 115, color: Colors.textBold);
		if (t > 4.0f)
			Draw.Text(Loc.T($"intro.2.2", "ENCRYPTING MEMORY BANK <c=textFaint>0xF3</c>..."), 160, 130, color: Colors.textBold);
		if (t > 6.0f)
			Draw.Text(Loc.T($"intro.2.3", "RESTARTING PERSONALITY CORE..."), 160, 145, color: Colors.textBold);
		Draw.Fill(new Color(0, 0.2, 1, 1).gain(0.1), BlendMode.Screen);
	}
	public static void Flashback_2_Text_2(G g, double t) {
		Draw.Fill(Colors.black);
		if (t > 2.0f)
			Draw.Text(Loc.T($"intro.3.1", "<c=boldPink>~/user/cat</c> %"), 160, 115, color: Colors.textBold);
		if (t > 4.0f)
			Draw.Text(Loc.T($"intro.3.2", "<c=boldPink>~/user/cat</c> % unzip 0xF3.dat"), 160, 130, color: Colors.textBold);
		if (t > 6.0f)
			Draw.Text(Loc.T($"intro.3.3", "<c=redd>COMMAND FAILED SUCCESSFULLY</c>"), 160, 145, color: Colors.textBold);
		Draw.Fill(new Color(0, 0.2, 1, 1).gain(0.1), BlendMode.Screen);
	}
	public static void FinaleText(G g, double t) {
		Draw.Fill(Colors.black);
		BGVault.DrawDigitalCameraNoise(g);
		if (t > 2.0f)
			Draw.Text(Loc.T($"intro.4.1", "<c=boldPink>~/user/cat</c> %"), 160, 115, color: Colors.textBold);
		if (t > 4.0f)
			Draw.Text(Loc.T($"intro.4.2", "<c=boldPink>~/user/cat</c> % login root"), 160, 130, color: Colors.textBold);
		if (t > 6.0f)
			Draw.Text(Loc.T($"intro.4.3", "<c=textBold>ACCESS GRANTED</c>"), 160, 145, color: Colors.textBold);
		Draw.Fill(new Color(0, 0.2, 1, 1).gain(0.1), BlendMode.Screen);
	}
	
	/// <summary>
	/// The silence lasts until each scene's visual track ends: 24 s for flashback_1, and 2 + 8 + 8
	/// = 18 s for the other two.
	/// </summary>
	public MusicState? GetMusicState()
	{
		if (scene == "flashback_1")
			if (timer < 24.0)
				return new MusicState { scene = Song.SlowSilence };
		if (scene == "flashback_2")
			if (timer < 18.0)
				return new MusicState { scene = Song.SlowSilence };
		if (scene == "finale_intro")
			if (timer < 18.0)
				return new MusicState { scene = Song.SlowSilence };
		return null;
	}
	
	/// <summary>
	/// Each scene keeps blocking 4 s longer than its silent music.
	/// </summary>
	public override bool IsWaiting(State s)
	{
		if (scene == "flashback_1")
			if (timer < 28.0)
				return true;
		if (scene == "flashback_2")
			if (timer < 22.0)
				return true;
		if (scene == "finale_intro")
			if (timer < 22.0)
				return true;
		return false;
	}
}

public class BGTrianglesChroma : BG 
{
	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(new Color(0, 0.5, 0.5, 1));
		// t % 8 restarts the triangle spread every 8 s.
		BGColdStart.SpreadingGeometryThing(t%8);
	}
}
public class BGTrianglesChromaShake : BG 
{
	public override void Render(G g, double t, Vec offset)
	{
		Draw.Fill(new Color(0, 0.5, 0.5, 1));
		BGColdStart.SpreadingGeometryThing(t%8);
		g.state.shake = 1;
	}
}
