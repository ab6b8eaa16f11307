/*
 * Runs one frame of the game's UI and rendering. Render clears the previous frame's UI boxes, then
 * updates input, the state or meta route, tooltips and audio. It draws into the pixel render
 * target, where Push and Pop record a tree of boxes while routes draw. OnAfterFrame then calls
 * BubbleEvents, which resolves hover, clicks and gamepad focus against the boxes built that frame
 * and runs their callbacks. hoverKey from one frame is read by Push on the next. UpscalePixelRT
 * letterboxes the finished image onto the back buffer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using FMOD;
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CobaltCore;

public class G
{
	/// <summary>
	/// Logical pixel resolution that camera, mouse and load-screen coordinates are laid out in;
	/// screenRect is built from it once when the type initialises.
	/// </summary>
	public static Vec screenSize = new Vec(480.0, 270.0);
	public static Rect screenRect = new Rect(0.0, 0.0, screenSize.x, screenSize.y);
	public double time;
	public double dt;
	public MG mg;
	public State state;
	public Settings settings;
	public Editor e;
	public MainMenu metaRoute = null;
	public const double SAVE_INTERVAL_SECONDS = 5.0;

	public Tooltips tooltips = new Tooltips();
	public Tutorial tutorial = new Tutorial();
	public CornerMenu cornerMenu = new CornerMenu();
	/// <summary>
	/// Actions added through Dispatch and run later by BetweenFramesQueue, outside the UI pass.
	/// </summary>
	public List<GAction> queue = new List<GAction>();

	public TestRunner testRunner;
	public LocaleScreenshotTask? localeScreenshots;

	/// <summary>
	/// Every box pushed this frame, in push order; the capacities are initial sizes, not limits.
	/// </summary>
	public List<Box> boxes = new List<Box>(1000);
	public Stack<Box> uiStack = new Stack<Box>(100);
	public SimplePool<Box> pool = new SimplePool<Box>();
	/// <summary>
	/// Keys of boxes that listen for hover; cleared in UIAfterFrame and refilled while the same
	/// frame's boxes are pushed and bubbled.
	/// </summary>
	public HashSet<UIKey> lastFrameHoverListeners = new HashSet<UIKey>();

	/// <summary>
	/// Set by BubbleEvents: the key of the box clicked this frame and the key hovered, which the
	/// next frame's Push turns into _isHover.
	/// </summary>
	public UIKey? mouseDownKey;
	public UIKey? hoverKey;
	public bool cursorIsHand;

	private const double DPAD_INITIAL_REPEAT_DELAY = 0.4;
	private const double DPAD_FAST_REPEAT_DELAY = 0.12;
	/// <summary>
	/// D-pad auto-repeat state carried between frames by DoGamepadDirectionalInput.
	/// </summary>
	private double dpadHoldTimer;
	private double dpadFastRepeatTimer;
	private Btn? lastDpadKey;

	/// <summary>
	/// Corner menu keys; directional navigation never crosses between these and the rest of the UI.
	/// </summary>
	private static HashSet<UK> corners = new HashSet<UK>
	{
		UK.corner_mainmenu,
		UK.corner_map,
		UK.corner_deck
	};

	private void GlobalHotKeys()
	{
		// Fullscreen is saved immediately, so the toggle persists even if the game exits before
		// the next periodic save.
		if (Input.GetKeyDown(Keys.F11) || (Input.alt && Input.GetKeyDown(Keys.Enter)))
		{
			settings.fullscreen = !settings.fullscreen;
			settings.Save();
		}

		if (FeatureFlags.Demo is DemoMode.PAX && Input.GetKeyDown(Keys.F12))
		{
			this.metaRoute = new MainMenu
			{
				subRoute = new SettingsRoute()
			};
		}
	}

	/// <summary>
	/// A slot with no loadable state sends the player to profile select instead of starting with a
	/// null state.
	/// </summary>
	public void LoadSavegameOnStartup()
	{
		Log.Line($"Trying to load savegame in slot {settings.saveSlot}");
		var save = State.Load(settings.saveSlot);
		if (save.state == null)
		{
			Log.Line($"Couldn't load slot {settings.saveSlot}, opening profile select");
			metaRoute = new MainMenu { subRoute = new ProfileSelect() };
		}
		else
		{
			state = save.state;
			Cheevos.CheckOnLoad(state);
		}
	}

	private void UpdateAudio()
	{
		// Settings volumes run on a 0–10 scale; for example 7 becomes 0.7f, and 15 is clamped to
		// 1.0f.
		Audio.inst?.SetVolume(settings.mute, settings.muteMusic,
			(float)Mutil.Clamp(settings.volume / 10.0, 0.0, 1.0),
			(float)Mutil.Clamp(settings.sfxVolume / 10.0, 0.0, 1.0),
			(float)Mutil.Clamp(settings.musicVolume / 10.0, 0.0, 1.0));
		Audio.inst?.Update();
	}

	public void BetweenFramesQueue()
	{
		// The count is re-checked each pass, so actions queued by an executing action also run in
		// this same drain.
		while (queue.Count > 0)
		{
			GAction action = queue.Dequeue();
			action.Execute(this);
		}
	}

	public void Render(double deltaTime)
	{
		// Time stops advancing while a locale screenshot run is active.
		if (localeScreenshots != null)
			deltaTime = 0;

		// Releases last frame's boxes first; everything pushed below belongs to this frame only.
		UIAfterFrame();
		dt = deltaTime; // (!) dt can change between frames!
		time = time + dt;

		// Escape/Start opens the main menu only when a game state exists, no meta route is open
		// and profile select is not showing; on the Defeat route it leaves that screen instead.
		if (metaRoute?.subRoute is not ProfileSelect && state != null)
		{
            if ((Input.GetKeyDown(Keys.Escape) || Input.GetGpDown(Btn.Start)) && metaRoute == null)
                if (state.route is Defeat defeat)
                    defeat.LeaveScreen(this);
                else
                    metaRoute = new MainMenu();
		}

		Input.BeforeUpdate(this);
		if (FeatureFlags.Debug)
		{
			EditorShortcuts.DebugKeys(this);
			testRunner?.Update(this);
			e?.screenshotGalleryTask?.Update(this);
		}
		GlobalHotKeys();

		// Exactly one of metaRoute or state is updated and drawn, and the meta route takes
		// priority.
		if (metaRoute != null)
		{
			metaRoute.Update(this);
		}
		else
		{
			state?.Update(this);
		}
		tooltips.OnFrameDone();
		tutorial.OnFrameDone();
		tooltips.Update(this);
		UpdateAudio();
		mg.cameraMatrix = GetCameraMatrix();
		mg.GraphicsDevice.SetRenderTarget(mg.renderTarget);
		Draw.StartAutoBatchFrame(); // start drawing frame
		// Root box for the frame; every route box is pushed under it and inherits its offset and
		// noInput.
		Push(UK.global);
		if (metaRoute != null)
			metaRoute.Render(this);
		else
		{
			state?.Render(this);
			if (state?.route?.GetShowCornerMenu() == true)
				cornerMenu.Render(this, state!);
			state?.DrawOverlay(this);
		}

		Pop();
		if (state != null && state.storyVars.hasStartedGame)
		{
			Music.UpdateMusic(this, state);
		}
		else
		{
			Music.SetMusicState(this, new MusicState
			{
				scene = Song.Epoch,
				combat = 0.0
			});
		}
		tutorial.AttachTutorialsByKey(this);
		Draw.DEBUG_ALPHA = FeatureFlags.Debug && Input.GetKeyHeld(Keys.F6);

		bool showGamepadCursor = Input.gamepadIsActiveInput;
		// The gamepad cursor is hidden once the enemy hull reaches zero.
		if ((state?.route as Combat)?.otherShip.hull <= 0)
			showGamepadCursor = false;
		if (showGamepadCursor)
		{
			Box? box = GetGamepadBox();
			if (box != null && tutorial.WillAllowFocusOn(box))
				MouseUtil.DrawGamepadCursor(box);
		}

		if (tutorial.IsBlockingInput())
		{
			if (!(state?.route is Combat combat && !combat.PlayerCanAct(state)))
				tutorial.Render(this);
		}
		else
		{
			// Tooltips show only while the player ship is alive, except on a few post-run routes,
			// and never during the enemy's death or special explosion.
			bool showTooltips = state is not null && (state.ship.hull > 0 || state.route is UnlockedDeck or NewRunOptions or RunSummaryRoute);
			if (state?.route is Combat c && (c.otherShip.hull <= 0 || c.otherShip.ai is TheCobaltV2 { specialExplosion: not null }))
				showTooltips = false;
			if (showTooltips && !FeatureFlags.DisableTooltips)
				tooltips.Render(this);

		}

		if (!(FeatureFlags.Debug && Input.GetKeyHeld(Keys.F1)))
			DrawScreenLayer();


		if (!FeatureFlags.HardwareMouse)
			MouseUtil.DrawCursor();

		Draw.EndAutoBatchFrame();     // end drawing frame
		UpscalePixelRT();
		RichPresence.Update(this);
		OnAfterFrame();
	}

	/// <summary>
	/// BubbleEvents runs here, after all drawing, so input is tested against the boxes that were
	/// actually rendered this frame.
	/// </summary>
	private void OnAfterFrame()
	{
		if (state?.route is Combat combat)
		{
			combat.ResetHilights();
		}

		var none = true;
		// While either ship is dead in combat with no meta route open, no hover, click,
		// input-phase or after-UI callbacks run at all.
		if (metaRoute == null && state?.route is Combat combat2 && combat2.EitherShipIsDead(state))
		{
			none = false;
		}

		if (none)
		{
			BubbleEvents();
		}

		if (FeatureFlags.HardwareMouse)
		{
			// A null cursor hides the hardware cursor, which happens with gamepad input or when
			// the active route hides it; otherwise a hand is shown over clickable boxes.
			var cursor =
				Input.gamepadIsActiveInput ? null
				: (metaRoute ?? state?.route)?.GetShowCursor() == false ? null
				: cursorIsHand ? CursorType.Hand
				: (CursorType?)CursorType.Default;
			MouseUtil.UpdateHardwareCursor(cursor);
		}

		e?.screenshotGalleryTask?.AfterRender(this);
	}

	private void DrawScreenLayer()
	{
		Draw.Fill(Colors.screenOverlay, BlendMode.Screen);
	}

	/// <summary>
	/// Two passes: an optional nearest-neighbour upscale into upscaleRenderTarget, then a
	/// letterboxed draw of that image (or the raw render target) onto the back buffer.
	/// </summary>
	private void UpscalePixelRT()
	{
		if (mg.upscaleRenderTarget != null)
		{
			mg.GraphicsDevice.SetRenderTarget(mg.upscaleRenderTarget);
			mg.sb.Begin(
				SpriteSortMode.Deferred,
				BlendMode.Normal,
				SamplerState.PointClamp,
				DepthStencilState.None,
				RasterizerState.CullCounterClockwise,
				transformMatrix: Matrix.CreateScale(
					(float)mg.upscaleRenderTarget.Width / mg.renderTarget.Width,
					(float)mg.upscaleRenderTarget.Height / mg.renderTarget.Height,
					1f)
			);
			mg.sb.Draw(mg.renderTarget, Vector2.Zero, Microsoft.Xna.Framework.Color.White);
			mg.sb.End();
		}

		RenderTarget2D src = mg.upscaleRenderTarget ?? mg.renderTarget;

		SamplerState downscaleFilter;
		// Point sampling only when the back buffer is an exact multiple of the source; for
		// example, a 960x540 source on a 1920x1080 screen stays sharp, while on 1366x768 it is
		// filtered linearly.
		if (mg.graphics.PreferredBackBufferWidth % src.Width == 0
		    && mg.graphics.PreferredBackBufferHeight % src.Height == 0)
		{
			downscaleFilter = SamplerState.PointClamp;
		}
		else
		{
			downscaleFilter = SamplerState.LinearClamp;
		}

		mg.GraphicsDevice.SetRenderTarget(null);
		Matrix matrix = LetterboxTransform(src.Width, src.Height,
			mg.graphics.PreferredBackBufferWidth, mg.graphics.PreferredBackBufferHeight);

		mg.sb.Begin(
			SpriteSortMode.Deferred,
			BlendMode.Normal,
			downscaleFilter,
			DepthStencilState.None,
			RasterizerState.CullCounterClockwise,
			transformMatrix: matrix
		);
		mg.sb.Draw(src, Vector2.Zero, Microsoft.Xna.Framework.Color.White);
		mg.sb.End();

		if (FeatureFlags.Debug)
		{
			// Debug F2 saves a desktop screenshot; Shift+F2 instead starts a run that steps
			// through every available locale, one per frame.
			if (Input.GetKeyDown(Keys.F2))
			{
				if (Input.shift)
				{
					localeScreenshots = new LocaleScreenshotTask
					{
						queue = new Queue<string>(LocaleDetect.GetAvailableLocales().Select(ld => ld.code))
					};
				}
				else
				{
					string desktopFolder = System.Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
					string screenshotPath = System.IO.Path.Combine(desktopFolder, $"cobaltcore_{System.DateTime.Now.ToFileTime()}.png");
					mg.TakeScreenshot(screenshotPath);
				}
			}

			if (localeScreenshots != null)
			{
				localeScreenshots.Next(this);
				if (localeScreenshots.IsDone())
				{
					queue.Add(new GChangeLocale { locale = "en" }); // ensure localization set back to English so we don't accidentally screenshot in different localizations
					localeScreenshots = null;
				}
			}
		}
	}

	/// <summary>
	/// Uniform scale to fit plus centring; for example, 480x270 into 1920x1200 gives scaleX 4 and
	/// scaleY about 4.44, so scale 4 and offsets (0, 60).
	/// </summary>
	private static Matrix LetterboxTransform(int sourceW, int sourceH, int destW, int destH) {
		var scaleX = (float)destW / sourceW;
		var scaleY = (float)destH / sourceH;
		var scale = Math.Min(scaleX, scaleY);

		var offsetX = (destW - sourceW * scale) / 2f;
		var offsetY = (destH - sourceH * scale) / 2f;

		return Matrix.CreateScale(scale) * Matrix.CreateTranslation(offsetX, offsetY, 0);
	}

	/// <summary>
	/// Moves the camera position to the origin, applies the debug zoom (0.25 while minus is held)
	/// and recentres on the screen. With no state or an open meta route, camPos is screenSize/2, so
	/// the result is the identity at scale 1.
	/// </summary>
	private Matrix GetMatrix() {

		var camPos = state == null || metaRoute != null ? screenSize / 2 : state.GetCameraPos(this);
		Matrix m1 = Matrix.CreateTranslation(-(float)camPos.x, -(float)camPos.y, 0.0f);
		Matrix m2 = Matrix.CreateScale(FeatureFlags.Debug ? (Input.GetKeyHeld(Keys.OemMinus) ? 0.25f : 1f) : 1f);
		Matrix m3 = Matrix.CreateTranslation((float)(screenSize.x / 2.0), (float)(screenSize.y / 2.0), 0.0f);
		return m1 * m2 * m3;
	}

	/// <summary>
	/// Maps logical coordinates onto the render target's real resolution relative to PIX_W/PIX_H.
	/// </summary>
	private Matrix GetCameraMatrix() => GetMatrix() * Matrix.CreateScale(
		(float)mg.renderTarget.Width / mg.PIX_W,
		(float)mg.renderTarget.Height / mg.PIX_H,
		1f);

	/// <summary>
	/// The same world transform followed by the back-buffer letterbox, so mouse positions can be
	/// mapped back through it.
	/// </summary>
	public Matrix GetMouseMatrix() => GetMatrix()
		* LetterboxTransform(mg.PIX_W, mg.PIX_H, mg.graphics.PreferredBackBufferWidth, mg.graphics.PreferredBackBufferHeight);

	public void Dispatch(GAction a)
	{
		queue.Add(a);
	}

	public void ToggleTestRunner()
	{
		if (testRunner == null)
			testRunner = new TestRunner();
		else
			testRunner = null;
	}

	/// <summary>
	/// Looks for the route in order: the meta route itself, then the meta route's subroutes, then
	/// the game state's routes.
	/// </summary>
	public void CloseRoute(Route r, object? arg = null)
	{
		if (metaRoute == r)
		{
			metaRoute = null;
		}
		else if (metaRoute?.TryCloseSubRoute(this, r, arg) == true)
		{
			// MainMenu's subroutes was the target
		}
		else
		{
			state?.TryCloseRoute(this, r, arg);
		}
	}

	/// <summary>
	/// Draws and presents a complete frame without Render, so it works before any state or route
	/// exists.
	/// </summary>
	public void DrawLoadScreen(double percent)
	{
		mg.cameraMatrix = GetCameraMatrix();
		mg.GraphicsDevice.SetRenderTarget(mg.renderTarget);
		Draw.StartAutoBatchFrame(); // start drawing frame
		Draw.Fill(Colors.black);

		Draw.Sprite(Spr.miscUI_loading_px, 138, 128, color: Colors.textMain.gain(0.3), scale: new Vec(204, 14));
		Draw.Sprite(Spr.miscUI_loading_px, 139, 129, color: Colors.black, scale: new Vec(202, 12));
		// The bar is never empty: at percent 0 it is 2 px wide, and at 0.5 it is 200 × 0.505 = 101
		// px.
		Draw.Sprite(Spr.miscUI_loading_px, 140, 130, color: Colors.textMain, scale: new Vec(200 * Mutil.Lerp(0.01, 1.0, percent), 10));
		Draw.Sprite(Spr.miscUI_loading_px, 0, 0, color: Colors.screenOverlay, scale: new Vec(480, 270), blend: BlendMode.Screen);
		Draw.EndAutoBatchFrame();     // end drawing frame

		mg.IsMouseVisible = !Input.gamepadIsActiveInput;
		MouseUtil.UpdateHardwareCursor(Input.gamepadIsActiveInput ? null : CursorType.Default);
		UpscalePixelRT();
	}

	/// <summary>
	/// Boxes nest: rect is given relative to the parent on uiStack and stored in screen
	/// coordinates. For example, a parent at (100,50) with a child rect of (10,5,20,20) gives
	/// (110,55,20,20). Every Push needs a matching Pop.
	/// </summary>
	public Box Push(
		UIKey? key = null,
		Rect? rect = null,
		Rect? rectForReticle = null,
		bool autoFocus = false, // in gamepad focus state or when box comes into existence
		bool noHoverSound = false,
		bool gamepadUntargetable = false, // game pad dpad can't stop here!!
		ReticleMode reticleMode = ReticleMode.Quad,
		OnMouseDown? onMouseDown = null,
		OnMouseDownRight? onMouseDownRight = null,
		OnInputPhase? onInputPhase = null,
		OnAfterUI? onAfterUI = null,
		int depth = 0,
		UIKey? rightHint = null,
		UIKey? leftHint = null,
		UIKey? upHint = null,
		UIKey? downHint = null,
		bool noInput = false,
		// Accepted from callers, but a box keeps nothing for these, so they change nothing here.
		bool inactive = false,
		bool noLerpPos = false,
		bool isFullGameUi = false
	)
	{
		Rect rValue = rect.GetValueOrDefault();
		Box? box = this.uiStack.Count > 0 ? this.uiStack.Peek() : null;
		Rect offset = box?.rect ?? default(Rect);
		Box box2 = this.pool.Get();
		box2.key = key;
		box2.rect = rValue + offset.xy;
		Vec xy = offset.xy;
		Rect valueOrDefault = rectForReticle.GetValueOrDefault();
		box2.rectForReticle = ((rectForReticle != null) ? new Rect(valueOrDefault.x + xy.x, valueOrDefault.y + xy.y, valueOrDefault.w, valueOrDefault.h) : ((Rect?)null));
		// Hover comes from the hoverKey resolved at the end of the previous frame, so hover state
		// lags input by one frame.
		box2._isHover = this.hoverKey.HasValue && key.HasValue && this.hoverKey.GetValueOrDefault() == key.GetValueOrDefault();
		box2._isHover_listen = false;
		box2.onMouseDown = onMouseDown;
		box2.onMouseDownRight = onMouseDownRight;
		box2.onInputPhase = onInputPhase;
		box2.onAfterUI = onAfterUI;
		box2.gamepadUntargetable = gamepadUntargetable;
		box2.reticleMode = reticleMode;
		box2.autoFocus = autoFocus;
		box2.noHoverSound = noHoverSound;
		box2.depth = depth;
		box2.rightHint = rightHint;
		box2.leftHint = leftHint;
		box2.upHint = upHint;
		box2.downHint = downHint;
		// noInput is inherited: any box under a noInput parent is noInput too.
		box2.noInput = box?.noInput == true || noInput;
		if (FeatureFlags.Debug && !box2.key.HasValue && box2._isHover_listen)
		{
			throw new Exception("A box is listening for hover events but has no key set, this is a mistake!");
		}

		if (box2._isHover_listen && box2.key.HasValue)
		{
			UIKey value = box2.key.Value;
			this.lastFrameHoverListeners.Add(value);
		}

		this.boxes.Add(box2);
		this.uiStack.Push(box2);
		return box2;
	}

	/// <summary>
	/// Pops only the stack; the box stays in boxes for BubbleEvents. Debug F4 outlines each box,
	/// cyan if hovered and red otherwise.
	/// </summary>
	public void Pop()
	{
		Box box = uiStack.Pop();
		if (FeatureFlags.Debug && Input.GetKeyHeld(Keys.F4))
			Draw.Rect(box.rect.x, box.rect.y, box.rect.w, box.rect.h, box._isHover ? new Color(0, 1, 1, 0.2) : new Color(1, 0, 0, 0.2));
	}

	// We let the host build UI, then
	// we need to bubble events at the end of the frame
	// ie. boxes with onmousedown but no keys wont bubble
	// which is stupid!
	public void BubbleEvents()
	{
		cursorIsHand = false;
		mouseDownKey = null;
		Box? box = null;
		Box? box2 = null;
		Box? box3 = null;
		// num tracks the highest depth hit so far. Boxes are scanned in push order, so a later box
		// at the same or greater depth replaces an earlier hit, while a shallower later one is
		// skipped.
		int num = int.MinValue;

		DebugCheckKeys();

		if (!Input.gamepadIsActiveInput)
		{
			foreach (Box box4 in boxes)
			{
				if (box4.depth < num || !tutorial.WillAllowFocusOn(box4) || !box4.key.HasValue)
					continue;
				UIKey uiKeyGuaranteed = box4.key.Value;

				if (box4.noInput)
					continue;
				if (box4._isHover_listen)
				{
					lastFrameHoverListeners.Add(uiKeyGuaranteed);
				}

				var hovering = box4.rect.Contains(Input.mousePositionPixels);

				if (lastFrameHoverListeners.Contains(uiKeyGuaranteed) && hovering)
				{
					num = box4.depth;
					box3 = box4;
				}

				if ((box4.onMouseDown != null || box4.onMouseDownRight != null) && hovering)
				{
					num = box4.depth;
					cursorIsHand = true;
					// A left click without Ctrl is the primary action; a right click or Ctrl+left
					// click goes to the right-click handler.
					if (Input.mouseLeftDown && !Input.ctrl)
					{
						box = box4;
					}

					if (Input.mouseRightDown || (Input.mouseLeftDown && Input.ctrl))
					{
						box2 = box4;
					}

					box3 = box4;
				}
			}
		}
		else
		{
			// GAMEPAD INPUT ONLY FROM THIS POINT ON
			UpdateGamepadFocus();
			DoGamepadDirectionalInput();
			box3 = GetGamepadBox();

			// On gamepad, A triggers the focused box's primary action, and X triggers its
			// right-click handler only when it has one.
			if (box3 != null && Input.GetGpDown(Btn.A))
				box = box3;
			else
				box = null;

			if (box3?.onMouseDownRight != null && Input.GetGpDown(Btn.X))
				box2 = box3;
			else
				box2 = null;

		}

		if (box3 != null)
		{
			box3._isHover = true;
		}

		tutorial.DoInput(this);

		foreach (Box box5 in boxes)
		{
			if (!box5.noInput)
				box5.onInputPhase?.OnInputPhase(this, box5);
		}

		HoverSound(box3);

		if (FeatureFlags.Debug && box == null)
			box = testRunner?.AutoPlay(this, boxes);

		// A primary action takes precedence over a right click in the same frame. The tutorial may
		// veto the handler, but mouseDownKey is still recorded.
		if (box != null)
		{
			if (tutorial.TryInputOn(this, box))
			{
				box.onMouseDown?.OnMouseDown(this, box);
			}

			mouseDownKey = box?.key;
		}
		else if (box2 != null)
		{
			box2.onMouseDownRight?.OnMouseDownRight(this, box2);
		}

		hoverKey = box3?.key;

		foreach (Box box6 in boxes)
		{
			box6.onAfterUI?.OnAfterUI(this, box6);
		}
	}

	HashSet<UIKey> keyCheck = new();
	/// <summary>
	/// In debug builds, throws if two keyed, input-enabled boxes share a key; noInput boxes may
	/// reuse keys.
	/// </summary>
	void DebugCheckKeys()
	{
		if (!FeatureFlags.Debug)
			return;

		keyCheck.Clear();
		foreach (var box in boxes)
		{
			if (!box.key.HasValue)
				continue;
			UIKey k = box.key.Value;

			if (box.noInput)
				continue;

			if (!keyCheck.Add(k))
				throw new Exception("Duplicate ui key: " + k.ToString());
		}
		keyCheck.Clear();
	}

	/// <summary>
	/// When several boxes share the focused key, the last one pushed wins. If none match, gamepad
	/// focus is cleared as a side effect.
	/// </summary>
	public Box? GetGamepadBox()
	{
		if (!Input.currentGpKey.HasValue)
			return null;
		Box? box = null;
		foreach (Box b in boxes)
		{
			if (b.key == Input.currentGpKey)
				box = b;
		}

		if (box == null)
			Input.currentGpKey = null;
		return box;
	}

	// tl;dr: looks for boxes with autoFocus=true if there's no way for the gamepadToBox
	private void UpdateGamepadFocus()
	{
		// An active tutorial item pins focus to its allowed key, or to nothing.
		if (tutorial.item != null)
		{
			if (tutorial.item.allowBoxKey is UIKey allowBoxKey)
				Input.currentGpKey = allowBoxKey;
			else
				Input.currentGpKey = null;
			return;
		}

		Box? box = GetGamepadBox();
		if (box == null || !box.IsFocusable())
		{
			Input.currentGpKey = null;
			Box? autoFocusBox = null;
			// Falls back to the first focusable, input-enabled autoFocus box in push order.
			foreach (Box b2 in boxes)
			{
				if (autoFocusBox == null && !b2.noInput && b2.autoFocus && b2.IsFocusable())
					autoFocusBox = b2;
			}

			if (autoFocusBox != null)
				Input.currentGpKey = autoFocusBox.key;
		}
	}

	public static bool IsInCornerMenu(UIKey? uikey)
	{
		if (uikey?.k is UK uK && corners.Contains(uK))
			return true;
		return false;
	}

	/// <summary>
	/// A press moves focus once. After holding the same direction for more than 0.28 s it repeats
	/// each time the fast timer passes 0.12 s; at 60 fps that is about every 8 frames. Horizontal
	/// input takes priority over vertical.
	/// </summary>
	private void DoGamepadDirectionalInput()
	{
		if (tutorial.item != null)
			return;

		var defaultDirMatchState = (bestScore: 0.0d, bestBox: default(Box));
		int input_delta_x = (Input.GetGpDown(Btn.DpLeft, false) ? -1 : 0) + (Input.GetGpDown(Btn.DpRight, false) ? 1 : 0);
		int input_delta_y = (Input.GetGpDown(Btn.DpUp, false) ? -1 : 0) + (Input.GetGpDown(Btn.DpDown, false) ? 1 : 0);

		var dpadKey =
			Input.GetGpHeld(Btn.DpLeft) ? Btn.DpLeft :
			Input.GetGpHeld(Btn.DpRight) ? Btn.DpRight :
			Input.GetGpHeld(Btn.DpUp) ? Btn.DpUp :
			Input.GetGpHeld(Btn.DpDown) ? Btn.DpDown :
			(Btn?)null;
		// Both being null also counts as equal, but the timer resets as soon as a direction is
		// pressed, because it then differs from null.
		if (dpadKey == lastDpadKey)
			dpadHoldTimer += this.dt;
		else
			dpadHoldTimer = 0;

		var repeat = false;
		if (dpadHoldTimer > 0.28)
		{
			dpadFastRepeatTimer += this.dt;
			if (dpadFastRepeatTimer > DPAD_FAST_REPEAT_DELAY)
			{
				dpadFastRepeatTimer = 0;
				repeat = true;
			}
		}
		else
			dpadFastRepeatTimer = 0;

		if (repeat)
		{
			switch (lastDpadKey)
			{
				case Btn.DpLeft:  input_delta_x = -1; break;
				case Btn.DpRight: input_delta_x =  1; break;
				case Btn.DpUp:    input_delta_y = -1; break;
				case Btn.DpDown:  input_delta_y =  1; break;
			}
		}

		lastDpadKey = dpadKey;

		if (input_delta_x == 0 && input_delta_y == 0)
			return;

		defaultDirMatchState.bestScore = 0.0;
		defaultDirMatchState.bestBox = null;
		Box? box = GetGamepadBox();
		HashSet<UIKey> hashSet = new HashSet<UIKey>();
		// With no current focus the key is null, so only non-corner boxes are candidates.
		bool isInCornerMenu = IsInCornerMenu(box?.key);

		foreach (Box box2 in boxes)
		{
			if (!box2.IsFocusable())
				continue;
			if (FeatureFlags.Debug)
			{
				if (!box2.key.HasValue)
					throw new Exception("Hey!!! An interactable box MUST have an owner!");
				if (!hashSet.Add(box2.key.Value))
					throw new Exception("Oh!!! You make a duplicate UI key? You duplicate UI key like the `" + box2.key?.ToString() + "`??? 1000 years jail for mother!!!");
			}
			var isCandidateInMenu = IsInCornerMenu(box2.key);
			if (isInCornerMenu != isCandidateInMenu)
				continue;
			if (input_delta_x > 0)
				ScoreDirectionalCandidate(box, box2, new Vec(1.0, 0.0), box?.rightHint, ref defaultDirMatchState);
			else if (input_delta_x < 0)
				ScoreDirectionalCandidate(box, box2, new Vec(-1.0, 0.0), box?.leftHint, ref defaultDirMatchState);
			else if (input_delta_y < 0)
				ScoreDirectionalCandidate(box, box2, new Vec(0.0, -1.0), box?.upHint, ref defaultDirMatchState);
			else if (input_delta_y > 0)
				ScoreDirectionalCandidate(box, box2, new Vec(0.0, 1.0), box?.downHint, ref defaultDirMatchState);
		}
		Box? dirBox = defaultDirMatchState.bestBox;
		if (dirBox != null && dirBox.key.HasValue)
			Input.currentGpKey = dirBox.key;
	}

	/// <summary>
	/// Scores a candidate by its alignment with dir divided by its distance. For example, from
	/// centre (100,100) to (130,140), the offset is (30,40), the distance is 50 and the alignment
	/// with right is 0.6, giving 0.012. Boxes under 0.3 alignment (about 72° off axis) are ignored.
	/// A matching hint forces double.MaxValue, which later candidates cannot beat because the
	/// comparison is strict; a NO_TARGET hint blocks every candidate.
	/// </summary>
	private static void ScoreDirectionalCandidate(Box? from, Box candidate, Vec dir, [Optional] UIKey? hint, ref (double bestScore, Box? bestBox) a)
	{
		if (hint?.IsKey(UK.NO_TARGET) == true)
			return;
		if (candidate.gamepadUntargetable)
			return;
		Vec vec = (from?.rect.Center() ?? screenSize / 2);
		Vec vec2 = candidate.rect.Center() - vec;
		double num = vec2.len();
		double num2 = Vec.Dot(vec2.normalized(), dir.normalized());
		if (num2 < 0.3)
			return;
		double num3 = 1.0 / num * num2;
		if (num3 > a.bestScore)
		{
			a.bestBox = candidate;
			a.bestScore = num3;
		}

		if (hint.HasValue && hint == candidate.key)
		{
			a.bestBox = candidate;
			a.bestScore = double.MaxValue;
		}
	}

	public static UIKey? lastHoverKey = null;
	/// <summary>
	/// Plays only when the hovered key changes, and lastHoverKey updates before the checks, so a
	/// suppressed sound is not retried. A mouse that did not move, for example when UI slides under
	/// a still cursor, stays silent; card keys get their own sound.
	/// </summary>
	public static void HoverSound(Box? box)
	{
		UIKey? hoverKey = box?.key;
		if (hoverKey != lastHoverKey)
		{
			lastHoverKey = hoverKey;
			if (MG.inst?.IsActiveFix != true)
				return;
			if (!Input.gamepadIsActiveInput && Input.lastMousePos == Input.mousePosition)
				return;
			if (Input.gamepadIsActiveInput && box?.HasGamepadHoverSound() != true)
				return;
			if (!Input.gamepadIsActiveInput && box?.HasMouseHoverSound() != true)
				return;
			if (hoverKey?.k == UK.card)
				Audio.Play(Event.HoverCard);
			else
				Audio.Play(Event.Hover);
		}
	}

	// Next frame
	public void UIAfterFrame()
	{
		boxes.Clear();
		uiStack.Clear();
		lastFrameHoverListeners.Clear();
		pool.Reset();
	}


}
