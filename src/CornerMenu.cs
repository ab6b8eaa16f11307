public partial class CornerMenu : OnMouseDown, OnInputPhase
{
	/// <summary>
	/// Orange highlight for when gamepad focus is inside the corner menu: the panel uses it at half
	/// gain, and the Select icon uses it at full strength.
	/// </summary>
	private static Color focusTint = new Color(1, 0.5, 0, 1);

	public void Render(G g, State s)
	{
		// Outer box with this menu as handler; it stays open until the final Pop at the end, so
		// every button box below sits inside it.
		g.Push(null, null, null, false, false, false, ReticleMode.Quad, null, null, this);

		var gamepad = Input.gamepadIsActiveInput;
		// The panel grows 5 wider under gamepad input to make room for the Select icon drawn at x
		// 47; for example, 50 becomes 55 and the slice width becomes 71.
		var xOffset = 50 + (gamepad ? 5 : 0);
		// True only while the gamepad is the active input and its current key is one of the corner
		// menu's keys.
		var joystickFocus = Input.gamepadIsActiveInput && G.IsInCornerMenu(Input.currentGpKey);

		SpriteUtil.ThreeSlice(
			Spr.panels_corner_menu,
			-16,
			-16,
			xOffset + 16,
			36,
			65,
			1,
			16,
			joystickFocus ? focusTint.gain(0.5): s.map.GetCockpitTint());

		Box mainMenuBox = g.Push(
			new UIKey(UK.corner_mainmenu),
			new Rect(1, 1, 15, 15),
			null,
			false,
			false,
			false,
			ReticleMode.Bottom,
			this);

		if (mainMenuBox.IsHover())
			g.tooltips.AddText(mainMenuBox.rect.xy + new Vec(15, 15), Loc.T("cornerMenu.mainMenu", "Show main menu"));

		Draw.Sprite(
			mainMenuBox.IsHover() ? Spr.corner_main_menu_hover : Spr.corner_main_menu,
			mainMenuBox.rect.x,
			mainMenuBox.rect.y);

		g.Pop();

        // The map and deck buttons exist only when the state allows, so the gamepad target below
        // must still fall back to main menu outside a run.
        if (s.CanLookAtMapRightOrDeckNow()) 
		{
            Box mapBox = g.Push(
                new UIKey(UK.corner_map),
                new Rect(17, 1, 15, 15),
                null,
                false,
                false,
                false,
                ReticleMode.Bottom,
                this);

            if (mapBox.IsHover())
                g.tooltips.AddText(mapBox.rect.xy + new Vec(15, 15), Loc.T("cornerMenu.map", "Show map"));

            Draw.Sprite(
                s.routeOverride is MapRoute || s.route is MapRoute ? Spr.corner_map_hover : mapBox.IsHover() ? Spr.corner_map_hover : Spr.corner_map,
                mapBox.rect.x,
                mapBox.rect.y);

            g.Pop();

            // The deck button is 12 wide at x 33, ending at 45 before the Select icon's x of 47.
            Box deckBox = g.Push(
                new UIKey(UK.corner_deck),
                new Rect(33, 1, 12, 15),
                null,
                false,
                false,
                false,
                ReticleMode.Bottom,
                this);

            Vec deckPos = deckBox.rect.xy;
            if (deckBox.IsHover())
                g.tooltips.AddText(deckPos + new Vec(15, 15), Loc.T("cornerMenu.deck", "Show deck"));

            Draw.Sprite(
                s.routeOverride is CardBrowse ? Spr.corner_cards_hover : deckBox.IsHover() ? Spr.corner_cards_hover : Spr.corner_cards,
                deckBox.rect.x,
                deckBox.rect.y);

            g.Pop();
        }

        // The Xbox, NX and PS platforms tint the icon with the button box colour; any other
        // platform draws it white.
        if (gamepad) 
        {
            Spr? selectIcon = PlatformIcons.GetPlatformIcon(Btn.Select);
            Draw.Sprite(
            	selectIcon, 
            	47, 
            	2, 
            	color: joystickFocus ? focusTint : PlatformIcons.PLATFORM switch
            	{
                    Platform.Xbox => Colors.buttonBoxNormal,
                    Platform.NX => Colors.buttonBoxNormal,
                    Platform.PS => Colors.buttonBoxNormal,
                    _ => Colors.white
                });
        }

        g.Pop();
    }

	public UIKey? GetGamepadTarget(State s) 
	{
		// Returns null when the current route hides the menu, so no gamepad target is offered;
		// otherwise it returns main menu outside a run and deck inside one.
		if (!s.route.GetShowCornerMenu()) 
			return null;

		if (s.IsOutsideRun())
			return new(UK.corner_mainmenu);

		return new(UK.corner_deck);
	}

	public int GetExtraOffset() => Input.gamepadIsActiveInput ? 10 : 0;

	public void OnMouseDown(G g, Box b)
	{
		if (b.key == UK.corner_mainmenu)
		{
			Audio.Play(FSPRO.Event.Click);
			g.metaRoute = new MainMenu();
		}
		// The map and deck toggles play the click themselves and open or close their screen as
		// the state's route override.
		if (b.key == UK.corner_map)
			g.state.ToggleMap(g);
		if (b.key == UK.corner_deck)
			g.state.ToggleDeckView(g);
	}

	public void OnInputPhase(G g, Box b) 
	{
		// Pressing B inside the menu returns focus to the key saved before entering it, then
		// clears that saved key.
		if (G.IsInCornerMenu(Input.currentGpKey) && Input.GetGpDown(Btn.B))
		{
			Input.currentGpKey = Input.lastGpKeyBeforeMenu;
			Input.lastGpKeyBeforeMenu = null;
			Audio.Play(Event.Click);
		}
	}
}
