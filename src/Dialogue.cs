using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;

/// <summary>
/// The story scene route (events, shops, memories, and mid-combat talks shown over a Combat). It runs
/// one story node's script through ctx, shows the current line over the background and offers the
/// node's choices as buttons. Once the script has run out, the card actions its choices queued run,
/// then the dialogue goes to the route onDone names.
/// </summary>
public class Dialogue : Route, IScriptTarget, OnMouseDown
{
	public ScriptCtx ctx = new ScriptCtx();
	public BG? bg;
	public Shout? shout;
	public string? titleCard;
	public OnDone onDone;
	/// <summary>
	/// A route shown over the dialogue (a card pick, an upgrade screen...); the script waits until it closes.
	/// </summary>
	public Route? routeOverride;
	/// <summary>
	/// Card actions queued by choices outside combat; they run once the script has ended.
	/// </summary>
	public List<CardAction> actionQueue = new List<CardAction>();
	private bool started;

	/// <summary>
	/// A dialogue for the node the key names (a leading dot queries for one), or, when it names no
	/// node, straight the route onDone names.
	/// </summary>
	public static Route MakeDialogueRouteOrSkip(State s, string? key, OnDone onDone)
	{
		string? exact = DB.story.QuickLookup(s, key);
		if (DB.story.GetNode(exact) == null)
			return MakeNextRoute(s, onDone);
		return new Dialogue
		{
			ctx = new ScriptCtx { script = exact },
			onDone = onDone
		};
	}

	public static Route MakeNextRoute(State s, OnDone onDone)
	{
		return onDone switch
		{
			OnDone.visitCurrent => s.map.MakeRoute(s, s.map.currentLocation),
			OnDone.runWin or OnDone.vault or OnDone.vaultMemory => new Vault(),
			OnDone.vaultMemoryToNewRun => new NewRunOptions { subRoute = new Vault() },
			_ => new MapRoute()
		};
	}

	/// <summary>
	/// A named background replaces the current one; the setup actions then run on whichever is shown.
	/// </summary>
	public void SetBg(State s, string? name, List<string>? setup = null)
	{
		if (name != null)
		{
			if (DB.backgrounds.TryGetValue(name, out Type? type))
				bg = (BG)Activator.CreateInstance(type)!;
			else
				Log.Line("Missing background: " + name);
		}
		foreach (string action in setup ?? [])
			bg?.OnAction(s, action);
	}

	/// <summary>
	/// Steps the script on. The player's advance (autoplay) first shows a typing line whole and does
	/// nothing during a wait or while choices are up; the editor's step keys pass false to run the
	/// next instruction at once. fromDoJump runs the script from where a jump just put it.
	/// </summary>
	public void Advance(G g, bool autoplay = true, bool fromDoJump = false)
	{
		if (g.state.GetDialogue() != this)
			return;
		if (autoplay && !fromDoJump)
		{
			if (ctx.waitTimer != null || ctx.waitingForBg)
				return;
			if (shout != null && !shout.IsDonePrinting())
			{
				shout.SkipToEnd();
				return;
			}
			if (shout?.GetChoices(g) is { Count: > 0 })
				return;
		}
		ctx.Advance(g, this);
		if (!ctx.running)
			Finish(g);
	}

	void TakeChoice(G g, int i)
	{
		if (shout?.GetChoices(g) is not { } choices || i < 0 || i >= choices.Count)
			return;
		Choice choice = choices[i];
		State s = g.state;
		// A choice with a chance takes its main branch with that chance, its chance branch otherwise.
		bool main = choice.chance is not { } chance || s.rngCurrentEvent.Next() < chance;
		// In combat they join the combat's queue (run once the dialogue closes), here the dialogue's.
		s.GetCurrentQueue().AddRange(main ? choice.actions : choice.actionsChance);
		string? next = DB.story.QuickLookup(s, main ? choice.key : choice.keyChance);
		shout = null;
		if (DB.story.GetNode(next) != null)
		{
			Jump.DoJump(g, this, ctx, next!);
			Advance(g, fromDoJump: true);
		}
		else
		{
			ctx.running = false;
			Finish(g);
		}
	}

	/// <summary>
	/// Runs the queued actions (a route one returns is shown over the dialogue, and the rest wait
	/// for it to close), then leaves: a dialogue shown over a Combat closes, any other changes route.
	/// </summary>
	void Finish(G g)
	{
		State s = g.state;
		while (routeOverride == null && !ctx.running && s.GetDialogue() == this)
		{
			if (actionQueue.Count == 0)
			{
				if (s.route == this)
					s.ChangeRoute(() => MakeNextRoute(s, onDone));
				else
					g.CloseRoute(this);
				return;
			}
			CardAction action = actionQueue[0];
			actionQueue.RemoveAt(0);
			routeOverride = action.BeginOrRouteHelper(g, s, new Combat());
		}
	}

	public override void Update(G g)
	{
		if (routeOverride != null)
		{
			routeOverride.Update(g);
			return;
		}
		// Built without a G, the dialogue runs its first lines on its first update.
		if (!started)
		{
			started = true;
			ctx.Advance(g, this);
		}
		else
		{
			ctx.Update(g, this);
		}
		shout?.Update(g);
		if (!ctx.running)
			Finish(g);
	}

	public override bool TryCloseSubRoute(G g, Route r, object? arg)
	{
		if (routeOverride != r)
			return routeOverride?.TryCloseSubRoute(g, r, arg) == true;
		routeOverride = null;
		return true;
	}

	public override void DrawBG(G g)
	{
		bg?.Render(g, g.state.time, default);
	}

	public override void Render(G g)
	{
		if (routeOverride != null)
		{
			routeOverride.Render(g);
			return;
		}
		if (titleCard != null)
			Draw.Text(titleCard, 240, 130, DB.stapler, Colors.textMain, align: TAlign.Center);

		List<Choice>? choices = null;
		if (shout is { delay: 0.0 } line)
		{
			// The speaker's panel sits bottom left, or bottom right when the line is flipped, with
			// the line's box beside it.
			bool right = line.flipped;
			new Character
			{
				type = line.who,
				deckType = g.state.characters.FirstOrDefault(ch => ch.type == line.who)?.deckType,
				shout = line
			}.Render(g, right ? 408 : 8, 194, flipX: right, showDialogue: false, canFocus: false);
			double x = right ? 8 : 80;
			Draw.Rect(x, 198, 392, 52, Colors.black.fadeAlpha(0.8));
			Draw.Text(line.GetText(), x + 6, 204, color: Character.GetTextColor(line.who, line.loopTag) ?? Colors.textBold, progress: line.progress, maxWidth: 380);
			if (line.IsDonePrinting())
				choices = line.GetChoices(g);
		}

		if (choices is { Count: > 0 })
		{
			// Stacked upward from just above the line's box, the first choice on top.
			double y = 194;
			for (int i = choices.Count - 1; i >= 0; i--)
			{
				Choice choice = choices[i];
				double h = Draw.Text(choice.label, 0, 0, maxWidth: 290, dontDraw: true).h + 4;
				y -= h + 2;
				Box box = g.Push(new UIKey(UK.dialogueChoice, i), new Rect(80, y, 300, h), autoFocus: i == 0, onMouseDown: this);
				bool hover = box.IsHover();
				Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, Colors.black.fadeAlpha(0.8));
				Draw.Text(choice.label, box.rect.x + 5, box.rect.y + 2, color: hover ? Colors.textChoiceHoverActive : Colors.textChoice, maxWidth: 290);
				if (hover)
				{
					List<Tooltip> tips = CardAction.GetTooltipsForActions(g.state, choice.actions);
					if (choice.chance != null)
					{
						tips.Insert(0, new TTGlossary("dialogue.chance"));
						tips.AddRange(CardAction.GetTooltipsForActions(g.state, choice.actionsChance));
					}
					g.tooltips.Add(box.rect.xy + new Vec(box.rect.w + 2, 0), tips);
				}
				g.Pop();
			}
		}
		else
		{
			// Clicking anywhere advances the line.
			g.Push(new UIKey(UK.txt_dialogue_go), G.screenRect, autoFocus: true, onMouseDown: this);
			g.Pop();
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		if (b.key?.ValueFor(UK.dialogueChoice) is int i)
		{
			Audio.Play(FSPRO.Event.Click);
			TakeChoice(g, i);
		}
		else if (b.key?.IsKey(UK.txt_dialogue_go) == true)
		{
			Advance(g);
		}
	}
}
