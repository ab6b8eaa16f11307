/*
 * Builds and draws a vault screen where each listed character has a column of story nodes shown as
 * memory buttons; the player can open a memory as dialogue or leave. GetVaultMemories rebuilds the
 * memory data from the story database and story variables on every call, and Render calls it once
 * per frame. Render advances introAnimTime each frame and plays the intro animation. Buttons
 * appear only once INTRO_DURATION has passed. Clicks arrive through OnMouseDown and back input
 * through OnInputPhase, and these end up in either LoadFromVault, which swaps the current route
 * for a dialogue route, or Leave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;
using FMOD;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using ButtonResult = CobaltCore.SharedArt.ButtonResult;

namespace CobaltCore;

public partial class Vault : Route, OnMouseDown, OnInputPhase
{
	/// <summary>
	/// The list order sets the column order from left to right, and it is also the x index that
	/// GetNeighborKeyOrNull uses.
	/// </summary>
	public static List<Deck> charsWithLore = new List<Deck>
	{
		Deck.dizzy,
		Deck.riggs,
		Deck.peri,
		Deck.goat,
		Deck.eunice,
		Deck.hacker
	};

	/// <summary>
	/// Counts seconds since the screen opened and grows by g.dt in each Render. It drives the
	/// flash, the shake, the background slide and the moment the buttons appear.
	/// </summary>
	public double introAnimTime;

	private const double INTRO_DURATION = 2.0;

	private const double TIME_TO_SHOW_CHOICES_BEFORE_ACCEPTING_INPUT = 0.5;

	/// <summary>
	/// While this is non-null, Render draws only this route and skips everything else.
	/// </summary>
	public Route subRoute;

	/// <summary>
	/// Keeps the intro sound from playing again on later frames; it plays only if rendering starts
	/// before the intro ends.
	/// </summary>
	private bool playedIntroSound;

	public class MemorySet
	{
		public Deck deck;

		public List<MemoryEntry> memoryKeys;
	}

	public class MemoryEntry
	{
		public string key;

		public bool unlocked;

		public bool seen;
	}

	/// <summary>
	/// An entry is unlocked when its index is below the character's unlock level. For example,
	/// level 2 with four entries unlocks entries 0 and 1. A character missing from the dictionary
	/// gets 0, so all its entries stay locked. Entries keep the enumeration order of DB.story.all.
	/// </summary>
	public static List<MemorySet> GetVaultMemories(State s)
	{
		return charsWithLore.Select(delegate(Deck deck)
		{
			string lookupKey = "vault_" + deck.Key();
			MemorySet memorySet = new MemorySet
			{
				deck = deck,
				memoryKeys = (from n in DB.story.all
					where n.Value.lookup?.Contains(lookupKey) ?? false
					select new MemoryEntry
					{
						key = n.Key,
						seen = s.storyVars.visitedNodes.Contains(n.Key)
					}).ToList()
			};
			int num = s.storyVars.memoryUnlockLevel.GetValueOrDefault(memorySet.deck);
			for (int i = 0; i < memorySet.memoryKeys.Count; i++)
			{
				memorySet.memoryKeys[i].unlocked = i < num;
			}
			return memorySet;
		}).ToList();
	}

	/// <summary>
	/// Returns null for a column or row out of range. For example, asking for row 3 in a
	/// neighbouring column that has two entries gives null, so there is no left or right hint for
	/// that button.
	/// </summary>
	public static UIKey? GetNeighborKeyOrNull(List<MemorySet> memories, int x, int y)
	{
		if (x < 0 || x >= memories.Count)
		{
			return null;
		}
		if (y < 0 || y >= memories[x].memoryKeys.Count)
		{
			return null;
		}
		return new UIKey(UK.vault_memory, 0, memories[x].memoryKeys[y].key);
	}

	public override void Render(G g)
	{
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}
		if (!playedIntroSound && introAnimTime < INTRO_DURATION)
		{
			playedIntroSound = true;
			Audio.Play(FSPRO.Event.VaultIntro);
		}
		List<MemorySet> vaultMemories = GetVaultMemories(g.state);
		// Background scale eases from 0 to 1 over the first second, then holds at 1.
		double num = Mutil.EaseInOutCubic(Mutil.RemapClamped(0.0, 1.0, 0.0, 1.0, introAnimTime));
		if (introAnimTime < 1.0)
		{
			g.state.flash = new Color(0.0, 0.2, 1.0).gain(introAnimTime / 1.0);
		}
		if (introAnimTime > 1.0 && introAnimTime < 1.2)
		{
			g.state.shake = 1.0;
		}
		// The finale needs every entry of every character to be both unlocked and seen, and the
		// feature flag must also be on.
		bool flag = vaultMemories.SelectMany((MemorySet m) => m.memoryKeys).All((MemoryEntry m) => m.unlocked && m.seen);
		if (!FeatureFlags.FinaleButtonAccess)
		{
			flag = false;
		}
		// Between 1 and 2 seconds the background slides up by 80 units.
		BGVault.DrawVaultBg(g, new Vec(0.0, -80.0 * Mutil.EaseInOutCubic(Mutil.RemapClamped(1.0, 2.0, 0.0, 1.0, introAnimTime))), num + Math.Sin(g.state.time * 2.0) * 0.02, true, false, false, introAnimTime < 1.0 || flag, false, false, false, false, introAnimTime > 1.0, flag, 0.0);
		// Computed before introAnimTime advances. The value is 5 right when the intro ends and
		// falls to 0 over the next 0.1 seconds.
		int b = GetSlideIn(introAnimTime - INTRO_DURATION);
		introAnimTime += g.dt;
		// Nothing has been pushed yet, so returning here leaves no Pop unmatched.
		if (introAnimTime < INTRO_DURATION)
		{
			return;
		}
		// The g.Pop after the finale button closes this Push. xy positions the finale backdrop
		// sprite.
		Vec xy = g.Push(null, new Rect(0.0, b), null, false, false, false, ReticleMode.Quad, null, null, this).rect.xy;
		HashSet<Deck> unlockedChars = g.state.storyVars.GetUnlockedChars();
		for (int i = 0; i < vaultMemories.Count; i++)
		{
			MemorySet memorySet = vaultMemories[i];
			// Columns are 66 units apart and centred on x 240. With six characters, column 0 sits
			// at 240 − 3·66 = 42 and column 5 at 372.
			Vec vec2 = g.Push(null, new Rect(240.0 + (-vaultMemories.Count / 2.0 + i) * 66.0, 70.0)).rect.xy;
			bool flag2 = unlockedChars.Contains(memorySet.deck);
			new Character
			{
				type = memorySet.deck.Key(),
				deckType = memorySet.deck
			}.Render(g, 0, 0, false, false, false, false, false, null, !flag2, false, true, true, null, null, null, null, null, true, null, false, true, 0, -0.4);
			for (int j = 0; j < memorySet.memoryKeys.Count; j++)
			{
				MemoryEntry memoryEntry = memorySet.memoryKeys[j];
				// Rows are 18 units apart, starting 66 units below the column origin.
				Vec vec3 = new Vec(0.0, 66 + j * 18);
				ButtonResult buttonResult = DrawMemoryButton(g, vec2, vec3, new UIKey(UK.vault_memory, 0, memoryEntry.key), memoryEntry.unlocked ? Loc.T("vault.memoryButton", "MEMORY {0}", j + 1) : "", memoryEntry.unlocked, memoryEntry.seen, GetNeighborKeyOrNull(vaultMemories, i - 1, j), GetNeighborKeyOrNull(vaultMemories, i + 1, j));
				if (!memoryEntry.unlocked && buttonResult.isHover)
				{
					g.tooltips.Add(vec2 + vec3 + new Vec(16.0, 16.0), new TTText(flag2 ? Loc.T("vault.memoryLocked", "This memory is locked. Unlock more {0} memories to view it.", Character.GetDisplayName(memorySet.deck.Key(), g.state)) : Loc.T("vault.memoryLocked.lockedChar", "This memory is locked. Unlock this character to view their memories.")));
				}
			}
			g.Pop();
		}
		Vec vec = new Vec(201.0, 204.0);
		Draw.Sprite(Spr.bg_vaultButton, xy.x + 240.0 - 66.0, xy.y + 215.0);
		// The finale button is keyed under vault_memory with a story node name, so a click loads
		// it like any memory. When the finale is not available, it is drawn inactive and given no
		// handler.
		ButtonResult buttonResult2 = SharedArt.ButtonSprite(g, new Rect(0.0, 0.0, 78.0, 43.0) + vec, new UIKey(UK.vault_memory, 0, "Finale_Begins_1"), flag ? Spr.vault_finale_enabled : Spr.buttons_vault, flag ? Spr.vault_finale_enabled_on : Spr.buttons_vault, null, null, !flag, false, false, flag ? this : null);
		Draw.Text(Loc.T("vault.finaleButton", "???"), buttonResult2.v.x + 39.0 + 1.0, buttonResult2.v.y + 13.0 + ((buttonResult2.isHover && flag) ? 2 : 0), null, flag ? Colors.white.fadeAlpha(0.8) : Colors.textFaint.fadeAlpha(0.5), null, null, null, TAlign.Center);
		if (buttonResult2.FIXME_isHoverForTooltip)
		{
			g.tooltips.Add(vec + new Vec(78.0, 0.0), new TTText
			{
				text = (FeatureFlags.FinaleButtonAccess ? Loc.T("vault.finaleTooltip", "Future memory...?") : "Future memory??? (Not live in current build, sorry!)")
			});
		}
		g.Pop();
		// Continue shows when nothing is unlocked, or when at least one memory has been seen. A
		// player with unlocked memories but none seen gets no Continue button, though Escape or B
		// still leaves.
		bool flag3 = true;
		if (vaultMemories.SelectMany((MemorySet m) => m.memoryKeys).Any((MemoryEntry m) => m.unlocked))
		{
			flag3 = vaultMemories.SelectMany((MemorySet m) => m.memoryKeys).Any((MemoryEntry m) => m.seen);
		}
		if (flag3)
		{
			// The label reads Back over NewRunOptions. The B hint is passed only when this vault
			// is not itself the active route.
			SharedArt.ButtonText(g, new Vec(413.0, 228.0), UK.vault_continue, (g.state.route is NewRunOptions) ? Loc.T("uiShared.btnBack") : Loc.T("uiShared.btnContinue"), null, null, false, this, null, null, null, null, false, false, false, false, (g.state.route != this) ? new Btn?(Btn.B) : null);
			List<MemoryEntry> list = vaultMemories.SelectMany((MemorySet m) => m.memoryKeys).Where((MemoryEntry m) => m.unlocked && !m.seen)
				.ToList();
			if (list.Any((MemoryEntry m) => !m.seen))
			{
				Draw.Text(Loc.T("vault.unseenMemories", "Unseen memories: {0}", list.Count), 473.0, 220.0, null, Colors.buttonBoxNormal, null, null, null, TAlign.Right, false, null, Colors.black);
			}
		}
	}

	/// <summary>
	/// For example, 0.05 seconds past the intro maps to 2.5, which the cast truncates to 2.
	/// </summary>
	public static int GetSlideIn(double introAnimTime)
	{
		return (int)Mutil.RemapClamped(0.0, 0.1, 5.0, 0.0, introAnimTime);
	}

	/// <summary>
	/// Colour precedence: seen overrides locked, and locked overrides the default shiny colour.
	/// German and Russian text gets a smaller scale.
	/// </summary>
	private ButtonResult DrawMemoryButton(G g, Vec v, Vec buttonPos, UIKey uiKey, string label, bool unlockedMemory, bool seenMemory, UIKey? leftHint = null, UIKey? rightHint = null)
	{
		Color color = Colors.buttonNewRunShiny;
		if (!unlockedMemory)
		{
			color = Color.Lerp(Colors.buttonBoxNormal, Colors.buttonInactive, 0.8);
		}
		if (seenMemory)
		{
			color = Colors.buttonBoxNormal.gain(1.3);
		}
		ButtonResult result = SharedArt.ButtonText(g, buttonPos, uiKey, label, color, color, !unlockedMemory, unlockedMemory ? this : null, Spr.buttons_vault, Spr.buttons_vault_on, null, new Rect(0.0, 0.0, 64.0, 17.0), unlockedMemory && !seenMemory, false, false, false, null, leftHint, rightHint, TAlign.Left, -20, 50.0, 0.0, (DB.currentLocale.locale) switch
		{
			"de" => 0.8, 
			"ru" => 0.7, 
			_ => 1.0, 
		});
		if (!unlockedMemory)
		{
			Draw.Sprite(Spr.buttons_vault_locked, v.x + buttonPos.x + 58.0, v.y + buttonPos.y + 4.0, flipX: false, flipY: false, 0.0, null, null, null, null, color);
		}
		else
		{
			// For unseen memories the play icon's alpha oscillates between 0.55 and 1.05 at a rate
			// of g.time·8; for seen memories it stays at 0.5.
			Draw.Sprite(Spr.buttons_vault_play, v.x + buttonPos.x + 4.0, v.y + buttonPos.y + 4.0 + ((result.isHover == true) ? 1 : 0), flipX: false, flipY: false, 0.0, null, null, null, null, color.fadeAlpha(seenMemory ? 0.5 : (0.8 + 0.25 * Math.Sin(g.time * 8.0))));
		}
		if (seenMemory)
		{
			Draw.Sprite(Spr.buttons_vault_seen, v.x + buttonPos.x + 58.0, v.y + buttonPos.y + 4.0 + ((result.isHover == true) ? 1 : 0), flipX: false, flipY: false, 0.0, null, null, null, null, color);
		}
		return result;
	}

	public void OnMouseDown(G g, Box b)
	{
		// Memory buttons, the finale one included, carry their story node as the key's string.
		if (b.key?.StringFor(UK.vault_memory) is string memoryKey)
		{
			Audio.Play(FSPRO.Event.Click);
			LoadFromVault(g.state, memoryKey);
		}
		// This check is independent of the memory check above, since a box key is tested against
		// both.
		if (b.key == UK.vault_continue)
		{
			Audio.Play(FSPRO.Event.Click);
			Leave(g);
		}
	}

	public void Leave(G g)
	{
		g.CloseRoute(this);
	}

	public static void LoadFromVault(State s, string memoryKey)
	{
		// The ship's hull is set to 1 before the memory dialogue route is built.
		s.ship.hull = 1;
		// Where the dialogue returns depends on whether the vault was opened from NewRunOptions.
		Route route = Dialogue.MakeDialogueRouteOrSkip(s, memoryKey, ((s.route is NewRunOptions) ? OnDone.vaultMemoryToNewRun : OnDone.vaultMemory));
		s.ChangeRoute(() => route);
	}

	public override MusicState? GetMusic(G g)
	{
		return new MusicState
		{
			scene = Song.Vault
		};
	}

	public void OnInputPhase(G g, Box b)
	{
		// Escape or B leaves at any time, even during the intro.
		if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
		{
			Leave(g);
		}
	}
}
