/*
 * Draws a character portrait panel and drives the speech, tooltips, face animation, static noise
 * and artifact row that go with it. Render runs once per frame: it advances or drops the current
 * shout, pushes a UI box, adds hover tooltips, picks an animation tag, then calls DrawFace. After
 * that it overlays noise, draws artifacts and the dialogue blurb, and pops the box. The static
 * helpers build the crew column, the computer panel and the enemy portrait through Render.
 * Colours, sprite aliases and display names are all keyed by the string type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;

public class Character
{
	public struct CharRes
	{
		public bool onMouseDown;
	}

	/// <summary>
	/// Key string that selects the panel sprite, tooltips, text colour and face sprite; "comp" and
	/// "compOffline" get special handling throughout.
	/// </summary>
	public string type = "friend";

	/// <summary>
	/// Fallback animation tag used when no shout supplies one; it is also passed to GetTextColor.
	/// </summary>
	public string loopTag;

	/// <summary>
	/// When null, the UI key uses deck 0, the panel tint is white and the blurb flash colour is
	/// enemyName.
	/// </summary>
	public Deck? deckType;

	public bool canExplode = true;

	/// <summary>
	/// Six static frames, cycled by time and panel position, drawn over missing or exploding
	/// portraits.
	/// </summary>
	public static List<Spr> noiseSprites = new List<Spr>
	{
		Spr.noise_noise1,
		Spr.noise_noise2,
		Spr.noise_noise3,
		Spr.noise_noise4,
		Spr.noise_noise5,
		Spr.noise_noise6
	};

	/// <summary>
	/// Current speech line; it is cleared when exploding or once its progress runs past its text.
	/// </summary>
	public Shout shout;

	public List<Artifact> artifacts = new List<Artifact>();

	public void Render(G g, int x, int y, bool flipX = false, bool mini = false, bool isExploding = false, bool isDoneExploding = false, bool isEscaping = false, bool? isSelected = null, bool renderLocked = false, bool hideFace = false, bool showUnlockInstructions = false, bool showDialogue = true, OnMouseDown onMouseDown = null, UIKey? leftHint = null, UIKey? rightHint = null, UIKey? upHint = null, UIKey? downHint = null, bool canFocus = true, UIKey? overrideKey = null, bool autoFocus = false, bool showTooltips = true, int blurbYOffset = 0, double blurbAlign = -0.4)
	{
		if (isExploding)
		{
			shout = null;
		}
		if (showDialogue)
		{
			shout?.Update(g);
		}
		// A shout lives for its text length plus 200 progress units, so a 40-character line is
		// dropped once progress exceeds 240.
		if (showDialogue && shout != null && shout.progress > (double)(shout.GetText().Length + 200))
		{
			shout = null;
		}
		// The key mixes panel kind, deck number and type so each character gets its own focus
		// target; overrideKey replaces it entirely.
		Box box = g.Push(overrideKey ?? new UIKey(mini ? UK.mini : UK.character_panel, (int)deckType.GetValueOrDefault(), type), !mini ? new Rect(x, y, 64.0, 60.0) : new Rect(x, y, 35.0, 33.0), null, autoFocus, noHoverSound: false, gamepadUntargetable: false, ReticleMode.Quad, onMouseDown, null, null, null, 0, rightHint, leftHint, upHint, downHint);
		Vec add = box.rect.xy;
		if (canFocus && box.IsHover())
		{
			if (showTooltips)
			{
				// Tooltips sit just right of the panel: 66 px for the full panel, 37 px for the
				// mini one.
				Vec xy = add + ((!mini) ? new Vec(66.0, 1.0) : new Vec(37.0, 1.0));
				if (!renderLocked && deckType.HasValue)
				{
					Deck value = deckType.Value;
					// Missing characters show the missing description only on the full panel; the
					// comp in a FinaleFrienemy fight gets the colorless finale text.
					if (g.state.CharacterIsMissing(deckType) && !mini)
					{
						g.tooltips.AddGlossary(xy, "char." + value.ToString() + ".desc.missing");
					}
					else if (type == "comp" && g.state.route is Combat { otherShip: { ai: FinaleFrienemy } })
					{
						g.tooltips.AddGlossary(xy, "char.colorlessFinale.desc");
					}
					else
					{
						g.tooltips.AddGlossary(xy, "char." + value.ToString() + ".desc");
					}
				}
				if (renderLocked && deckType.HasValue)
				{
					Deck value2 = deckType.Value;
					if (showUnlockInstructions)
					{
						g.tooltips.Add(xy, new TTGlossary("char." + value2.ToString() + ".desc.locked"));
					}
					else
					{
						g.tooltips.AddGlossary(xy, "char.desc.locked");
					}
				}
				// Added on top of any deck tooltip, except when the comp has the colorless deck.
				if (type == "comp" && deckType != Deck.colorless)
				{
					g.tooltips.AddGlossary(xy, "char.comp.desc");
				}
				if (type == "compOffline")
				{
					g.tooltips.AddGlossary(xy, "char.compOffline.desc");
				}
			}
		}
		// Tag precedence is the shout's loopTag, then the field, then "neutral"; mini overrides
		// all of these, and a non-mini explosion overrides with "gameover" at frame 0.
		string text = shout?.loopTag ?? loopTag ?? "neutral";
		if (mini)
		{
			text = "mini";
		}
		double animationFrame = shout?.AnimationFrame() ?? 0.0;
		if (isExploding && !mini)
		{
			text = "gameover";
			animationFrame = 0.0;
		}
		DrawFace(g, add.x, add.y, flipX, text, animationFrame, mini, isSelected, renderLocked, hideFace);
		if (g.state.CharacterIsMissing(deckType) && !mini)
		{
			// Frame index is floor(time*12 + x + y) mod 6, so panels at different positions are
			// out of step; for example, time 1.0, x 10, y 0 gives 22 mod 6 = 4.
			int index = (int)Mutil.Mod(Math.Floor(g.state.time * 12.0 + (double)x + (double)y), noiseSprites.Count);
			Draw.Sprite(noiseSprites[index], add.x + (double)(flipX ? 1 : 4) + (double)(mini ? (-1) : 0), add.y + 1.0, flipX: false, flipY: false, 0.0, null, null, null, null, Colors.textMain);
		}
		if (isExploding || isEscaping)
		{
			double num = Mutil.Rand(y + x + (int)(g.state.time * 12.0));
			// A roll below 0.5 shows static, so an exploding panel flickers until isDoneExploding
			// makes it steady; escaping shows static only once done exploding.
			if ((!isEscaping && canExplode && num < 0.5) || isDoneExploding)
			{
				int index2 = (int)Mutil.Mod(Math.Floor(g.state.time * 12.0 + (double)x + (double)y), noiseSprites.Count);
				// Mini panels clip the noise to 29x29 so it stays inside the smaller face area.
				Draw.Sprite(noiseSprites[index2], add.x + (double)(flipX ? 1 : 4) + (double)(mini ? (-1) : 0), add.y + 1.0, flipX: false, flipY: false, 0.0, null, null, null, mini ? new Rect(0.0, 0.0, 29.0, 29.0) : null, Colors.textMain);
			}
		}
		Marker current = g.state.map.GetCurrent();
		bool flag;
		// Artifacts are hidden while the current marker is an unvisited battle against
		// LightFighterFirstEnemyEver.
		if (current?.contents is MapBattle { ai: LightFighterFirstEnemyEver } && !current.wasVisited)
		{
			flag = true;
		}
		else
		{
			flag = false;
		}
		if (!flag)
		{
			Artifact.RenderArtifactList(g, artifacts, mini ? new Vec(29.0, 5.0) : new Vec(57.0, 6.0), mini ? 2 : 4);
		}
		// The blurb appears only while the player hull is above 0 and the shout's delay has run
		// out.
		if (showDialogue && g.state.ship.hull > 0 && shout != null && shout.delay == 0.0)
		{
			string text2 = shout.GetText();
			double x2 = add.x + (double)(flipX ? 5 : 59);
			double y2 = add.y + 42.0 + (double)blurbYOffset;
			// GetTextColor returns null for ordinary types, which falls back to textBold.
			Color? color = GetTextColor(type, loopTag) ?? Colors.textBold;
			Color? flashColor = deckType.HasValue ? DB.decks[deckType.Value].color : Colors.enemyName;
			Blurbs.Render(g, text2, x2, y2, flipX ? BlurbDir.Right : BlurbDir.Left, blurbAlign, shout.progress, color, flashColor, 80.0, true);
		}
		// Closes the box pushed at the start of Render; the two calls must stay paired.
		g.Pop();
	}

	/// <summary>
	/// Returns a fixed colour for a few special types; the comp is void-coloured only during
	/// transition, feral or being loops, and null tells the caller to use its own default.
	/// </summary>
	public static Color? GetTextColor(string type, string loopTag = "neutral")
	{
		if (type == "void")
		{
			return Colors.textVoid;
		}
		if (type == "tentacle")
		{
			return Colors.textTentacles;
		}
		if (type == "scrap")
		{
			return Colors.downside;
		}
		if (type == "chunk")
		{
			return Colors.downside;
		}
		if (type == "comp")
		{
			if (loopTag == "transition" || loopTag == "transition2" || loopTag == "transitionVoid" || loopTag == "feralGlitch" || loopTag == "feral" || loopTag == "being")
			{
				return Colors.textVoid;
			}
			return null;
		}
		return null;
	}

	/// <summary>
	/// Draws the tinted panel, the selection highlight, the name and then the face or a void
	/// glitch; locked panels get a dimmed face and a lock icon.
	/// </summary>
	public void DrawFace(G g, double x, double y, bool flipX, string animTag, double animationFrame, bool mini = false, bool? isSelected = null, bool renderLocked = false, bool hideFace = false)
	{
		Spr panel = Spr.panels_char;
		Color color = deckType.HasValue ? DB.decks[deckType.Value].color : Colors.white;
		Color textColor = (mini ? color : Colors.white);
		Color face = Colors.white;
		if (flipX)
		{
			panel = Spr.panels_enemy;
		}
		// Panel precedence: enemy panel when flipped, a type-specific mini panel when mini,
		// otherwise a DB.charPanels entry for the type; locked full panels are always forced back
		// to panels_char.
		if (mini)
		{
			panel = Spr.panels_char_mini;
			if (type == "comp")
			{
				panel = Spr.panels_char_comp_mini;
			}
			if (type == "compOffline")
			{
				panel = Spr.panels_char_compOffline_mini;
			}
		}
		else if (DB.charPanels.TryGetValue(type, out var value))
		{
			panel = value;
			textColor = Colors.white;
		}
		if (renderLocked && !mini)
		{
			panel = Spr.panels_char;
		}
		Color bgColor = Color.Lerp(Colors.white.gain(0.5), Colors.buttonBoxNormal, 0.3);
		Color color2 = Color.Lerp(Colors.buttonBoxNormal, Colors.buttonInactive, 0.8);
		Color color3 = (mini ? bgColor : color2);
		// Only an explicit false dims the panel; null leaves the tint as it is.
		if (isSelected == false)
		{
			textColor = color.gain(0.4);
		}
		if (renderLocked)
		{
			face = color3;
			textColor = color3.gain(mini ? 0.4 : 1.0);
		}
		Draw.Sprite(panel, x, y, flipX, flipY: false, 0.0, null, null, null, null, textColor);
		if (isSelected == true)
		{
			Draw.Rect(x + 5.0, y + 3.0, 27.0, 27.0, color.gain(0.5), BlendMode.Screen);
		}
		// Name colour precedence: fixed purple for the comp, then the deck colour, then enemyName
		// for a flipped panel in combat.
		Color color4 = Colors.textMain.gain(0.75);
		if (type == "comp")
		{
			color4 = new Color("6b39c6");
		}
		else if (deckType.HasValue)
		{
			color4 = DB.decks[deckType.Value].color.gain(0.75);
		}
		else if (g.state.route is Combat && flipX)
		{
			color4 = Colors.enemyName;
		}
		if (!mini)
		{
			string displayName = GetDisplayName(type, g.state);
			double x2 = x + (double)(flipX ? 4 : 7);
			double y2 = y + 5.0;
			Color? color5 = (renderLocked ? Colors.buttonBoxNormal.gain(0.5) : color4);
			Color? shadowColor = Colors.black;
			Draw.Text(displayName, x2, y2, null, color5, null, null, null, null, dontDraw: false, null, shadowColor);
		}
		// Several types share another type's face sprites; hideFace forces the "locked" set.
		string text = GetSpriteAliasIfExists(type);
		if (hideFace)
		{
			text = "locked";
		}
		// The roll is reseeded from floor(map.age*8), so the chosen glitch frame changes at most
		// eight times per second; thresholds 0.7 and 0.9 split transition, glitchA and glitchB.
		if (text == "comp" && animTag == "transition")
		{
			double num = Mutil.Rand(Math.Floor(g.state.map.age * 8.0));
			animTag = ((num < 0.7) ? "transition" : ((num < 0.9) ? "glitchA" : "glitchB"));
		}
		if (text == "comp" && animTag == "transition2")
		{
			double num2 = Mutil.Rand(Math.Floor(g.state.map.age * 8.0));
			animTag = ((num2 < 0.4) ? "transition" : ((num2 < 0.6) ? "glitchA" : ((num2 < 0.7) ? "glitchB" : "being")));
		}
		if (text == "comp" && animTag == "transitionVoid")
		{
			double num3 = Mutil.Rand(Math.Floor(g.state.map.age * 8.0));
			animTag = ((num3 < 0.4) ? "transition" : ((num3 < 0.6) ? "glitchA" : ((num3 < 0.7) ? "glitchB" : "being")));
			// A second roll, offset by 0.2, can swap the whole face to the void effect when it
			// falls below 0.3.
			if (Mutil.Rand(0.2 + Math.Floor(g.state.map.age * 8.0)) < 0.3)
			{
				text = "void";
				animTag = "neutral";
			}
		}
		// Being and feral loops can also flash the void face, here seeded at six steps per second.
		if (text == "comp" && (animTag == "being" || animTag == "feral" || animTag == "feralGlitch") && Mutil.Rand(0.2 + Math.Floor(g.state.map.age * 6.0)) < 0.3)
		{
			text = "void";
			animTag = "neutral";
		}
		if (text == "pirateBossThrow" && animTag == "crystalThrow")
		{
			double num4 = Mutil.Rand(Math.Floor(g.state.map.age * 12.0));
			animTag = ((num4 < 0.5) ? "crystalThrow" : ((num4 < 0.75) ? "glitchA" : "glitchB"));
		}
		// The void face is two Screen-blended glitch layers, blue stepping 10 times per second and
		// magenta 5 times; the early return skips the face sprite and the lock icon.
		if (text == "void")
		{
			Spr glitchedLoopSprite = Spr.void_glitch;
			int x2 = (int)x + 3 + (flipX ? 1 : 4) - 1;
			int y2 = (int)y + 3;
			Vec xy = new Vec(55.0, 55.0);
			int index = (int)Math.Round(g.state.time * 10.0);
			Color? color6 = new Color(0.1, 0.5, 1.0, 1.0).gain(1.0);
			SpriteUtil.GlitchSpriteBounded(glitchedLoopSprite, x2, y2, xy, color6, index, 0.8, 0.5, BlendMode.Screen, 50);
			Spr glitchedLoopSprite2 = Spr.void_glitch;
			int x3 = (int)x + 3 + (flipX ? 1 : 4) - 1;
			int y3 = (int)y + 3;
			Vec xy2 = new Vec(55.0, 55.0);
			int index2 = (int)Math.Round(g.state.time * 5.0);
			Color? color7 = new Color(1.0, 0.0, 1.0, 1.0).gain(0.5);
			SpriteUtil.GlitchSpriteBounded(glitchedLoopSprite2, x3, y3, xy2, color7, index2, 0.8, 0.5, BlendMode.Screen, 50);
			return;
		}
		if (CharAnimations.GetCharAnimationSprite(text, animTag, animationFrame) is { } spr)
		{
			if (!flipX)
			{
				Draw.Sprite(spr, x + 4.0, y + 1.0, flipX: false, flipY: false, 0.0, null, null, null, null, face);
			}
			else
			{
				// A flipped face is placed from x+60 with a (1,0) origin argument so it mirrors
				// the unflipped placement at x+4.
				Draw.Sprite(spr, x + 60.0, y + 1.0, flipX: true, flipY: false, 0.0, null, new Vec(1.0, 0.0), null, null, face);
			}
		}
		if (!renderLocked)
		{
			return;
		}
		if (mini)
		{
			Draw.Sprite(Spr.icons_char_lock, x + 1.0, y + 18.0, flipX: false, flipY: false, 0.0, null, null, null, null, color3);
		}
		else
		{
			Draw.Sprite(Spr.icons_char_lock_big, x + 1.0, y + 46.0, flipX: false, flipY: false, 0.0, null, null, null, null, color3);
		}
	}

	/// <summary>
	/// Maps variant types onto an existing sprite set; any unlisted type keeps its own name.
	/// </summary>
	public static string GetSpriteAliasIfExists(string type)
	{
		return type switch
		{
			"eunice" => "pirate", 
			"crystalline_offshoot" => "crystal", 
			"theCobalt" => "crystal", 
			"stone" => "sensorError", 
			"fish" => "sensorError", 
			"timelineEnder" => "sensorError", 
			"colorless" => "comp", 
			"shard" => "books", 
			_ => type, 
		};
	}

	public static string GetDisplayName(Deck d, State state)
	{
		return GetDisplayName(d.Key(), state);
	}

	public static string GetDisplayName(string charId, State state)
	{
		if (charId == "spike")
		{
			// Spike's localisation key comes from the story variable; the switch has no default
			// arm, so only the four listed names are handled.
			string charId2 = state.storyVars.spikeName switch
			{
				StoryVars.SpikeNames.spike => "spike", 
				StoryVars.SpikeNames.george => "george", 
				StoryVars.SpikeNames.bramblepelt => "bramblepelt", 
				StoryVars.SpikeNames.spiketwo => "spiketwo", 
			};
			return Loc.T(DB.Join("char.", charId2));
		}
		return Loc.T(DB.Join("char.", charId));
	}

	/// <summary>
	/// Keeps at most one artifact per concrete runtime type; a second one of the same type is
	/// silently ignored.
	/// </summary>
	public void AddArtifact(Artifact artifact)
	{
		if (artifacts.Any((Artifact a) => a.GetType() == artifact.GetType()))
		{
			return;
		}
		artifacts.Add(artifact);
	}

	public static void RenderComputer(G g, Vec offset, bool showDialogue = true)
	{
		// The computer shows as offline against TheCobalt or when any crew member has the
		// colorless deck.
		bool isOffline = g.state.route is Combat { otherShip: { ai: TheCobalt } };
		foreach (Character character in g.state.characters)
		{
			if (character.deckType == Deck.colorless)
			{
				isOffline = true;
			}
		}
		string type = (isOffline ? "compOffline" : "comp");
		// A throwaway Character shares state.artifacts by reference, so the run's artifacts are
		// drawn on the mini computer panel.
		Character obj = new Character
		{
			type = type,
			artifacts = g.state.artifacts
		};
		int x = (int)offset.x;
		int y = (int)offset.y;
		obj.Render(g, x, y, flipX: false, mini: true, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue);
	}

	public static void RenderCharacters(G g, Vec offset, bool mini = false, double introTimer = 10.0, bool showDialogue = true, bool finaleMode = false)
	{
		g.Push(null, default(Rect) + offset, null, false, false, false, ReticleMode.None);
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < g.state.characters.Count; i++)
		{
			Character character = g.state.characters[i];
			// Each crew member's slide-in is staggered by 0.1 per index.
			int x = num2 + (int)Mutil.AnimHelper(introTimer, -90.0, 0.0, 360.0, 0.0 + (double)i * 0.1);
			int y = num;
			bool isExploding = g.state.ship.hull <= 0;
			bool isDoneExploding;
			if (g.state.ship.deathProgress is { } val)
			{
				isDoneExploding = val >= 1.0;
			}
			else
			{
				isDoneExploding = false;
			}
			bool isEscaping = g.state.ship.escapeTimer.HasValue;
			// Only the first panel links upward to the main-menu corner; blurbs shift up 0, 10,
			// then 20 px for later rows.
			UIKey? upHint = ((i != 0) ? null : ((UIKey?)new UIKey(UK.corner_mainmenu)));
			double blurbAlign = ((i >= 2) ? (-1.0) : (-0.4));
			int blurbYOffset;
			switch (i)
			{
			default:
				blurbYOffset = -20;
				break;
			case 0:
				blurbYOffset = 0;
				break;
			case 1:
				blurbYOffset = -10;
				break;
			}
			character.Render(g, x, y, flipX: false, mini, isExploding, isDoneExploding, isEscaping, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue, null, null, null, upHint, null, canFocus: true, null, autoFocus: false, showTooltips: true, blurbYOffset, blurbAlign);
			// Finale layout: with mini initially false, character 0 is full-size at (0,0), then
			// mini panels fill two columns at (0,60), (34,60), (0,92), (34,92) and so on.
			if (finaleMode)
			{
				if (i % 2 == 1)
				{
					num2 += 34;
				}
				else
				{
					num2 = 0;
					num += (mini ? 32 : 60);
				}
				mini = true;
			}
			else
			{
				num += (mini ? 32 : 60);
			}
		}
		g.Pop();
	}

	public static void RenderEnemyCharacter(G g, Combat c, bool mini = false, double introTimer = 10.0)
	{
		AI ai = c.otherShip.ai;
		if (ai == null)
		{
			return;
		}
		Box box = g.Push();
		Character character = ai.character;
		int x = (int)(Combat.marginRect.w - 64.0 + (double)(int)Mutil.AnimHelper(introTimer, 90.0, 0.0, 720.0));
		int y = -6;
		bool flipX = true;
		bool isExploding = c.otherShip.hull <= 0;
		double? deathProgress = c.otherShip.deathProgress;
		// Counts as done exploding as soon as deathProgress is set and non-negative.
		bool isDoneExploding = deathProgress.GetValueOrDefault() >= 0.0 && deathProgress.HasValue;
		bool isEscaping = c.otherShip.escapeTimer.HasValue;
		bool showDialogue = true;
		character.Render(g, x, y, flipX, mini, isExploding, isDoneExploding, isEscaping, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue, canFocus: false);
		Vec add = box.rect.xy + new Vec((int)Combat.marginRect.w + (int)Mutil.AnimHelper(introTimer, 180.0, 0.0, 720.0) - 8, -14.0);
		string locName = ai.GetLocName();
		double x2 = add.x;
		double y2 = add.y;
		Color? color = Colors.textMain;
		TAlign? align = TAlign.Right;
		Color? shadowColor = Colors.black;
		// Measures the name with dontDraw so the three-slice plate can be sized and padded first;
		// the text is then drawn over it.
		Rect rect = Draw.Text(locName, x2, y2, null, color, null, null, null, align, dontDraw: true, null, shadowColor) + new Rect(-6.0, -4.0, 14.0, 2.0) + add;
		SpriteUtil.ThreeSlice(Spr.panels_enemy_ship_name, (int)rect.x, (int)rect.y, (int)rect.w, 13, 63, 3, 5, g.state.map.GetCockpitTint());
		Draw.Text(locName, x2, y2, null, color, null, null, null, align, dontDraw: false, null, shadowColor);
		g.Pop();
	}
}
