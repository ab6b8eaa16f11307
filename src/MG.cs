/*
 * Hosts the game loop on the XNA framework. Initialize builds the shared G context and a queue of
 * start-up tasks. Draw then runs one queued task per frame behind a progress screen, and switches
 * to normal rendering once the queue is drained and set to null. Each frame first resizes the
 * render target and back buffer if the display or fullscreen setting changed. The game is drawn
 * into an offscreen render target at PIX_SCALE times the 480x270 logical size. TakeScreenshot
 * reads its pixels from that render target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

public class MG : Game
{
	public GraphicsDeviceManager graphics;

	public SpriteBatch sb;

	public Matrix cameraMatrix;

	public RenderTarget2D? renderTarget;

	public RenderTarget2D? upscaleRenderTarget;

	public int PIX_SCALE = 4;

	public int PIX_W = 480;

	public int PIX_H = 270;

	private G g;

	public Queue<(string Name, Action Action)>? loadingQueue;

	public double loadingQueueCount;

	public double loadingStartedAt;

	public static MG inst;

	/// <summary>
	/// Uses the FocusFix answer when it gives one, and falls back to the framework's own IsActive
	/// when it returns null.
	/// </summary>
	public bool IsActiveFix => FocusFix.IsActiveFix(this) ?? base.IsActive;

	public MG()
	{
		inst = this;
		graphics = new GraphicsDeviceManager(this);
		base.Content.RootDirectory = "Content";
	}

	protected override void Initialize()
	{
		base.Initialize();
		// A zero sleep time keeps the game updating at full speed while the window is unfocused.
		base.InactiveSleepTime = new System.TimeSpan(0L);
		bool isFixedTimeStep = false;
		if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
		{
			isFixedTimeStep = true;
		}
		base.IsFixedTimeStep = isFixedTimeStep;
		graphics.HardwareModeSwitch = false;
		graphics.ApplyChanges();
		sb = new SpriteBatch(base.GraphicsDevice);
		g = new G
		{
			mg = this
		};
		g.settings = Settings.LoadOrNew();
		// Only the total is stored here; DrawLoadingScreen compares it with the shrinking queue to
		// compute progress.
		loadingQueue = MakeLoadingQueue();
		loadingQueueCount = loadingQueue.Count;
		loadingStartedAt = Mutil.NowMs();
	}

	public Queue<(string Name, Action Action)> MakeLoadingQueue()
	{
		// The database tasks come first, so the locale data exists before the savegame task calls
		// DB.SetLocale with the loaded settings.
		Queue<(string, Action)> queue = DB.MakeInitQueue(!FeatureFlags.Debug);
		queue.Enqueue(("loading fmod", delegate
		{
			Audio.inst = new Audio();
		}));
		queue.Enqueue(("load savegame, settings", delegate
		{
			g.LoadSavegameOnStartup();
			g.settings.Save();
			g.state?.Save();
			DB.SetLocale(g.settings.locale, g.settings.highResFont);
			if (!FeatureFlags.Debug)
			{
				g.metaRoute = new MainMenu
				{
					subRoute = new Splash()
				};
			}
			if (FeatureFlags.Debug)
			{
				g.e = new Editor();
				g.e.IMGUI_Setup(this);
			}
		}));
		queue.Enqueue(("gc", delegate
		{
			System.GC.Collect();
		}));
		return queue;
	}

	public void UpdateRenderPipelineIfNeeded()
	{
		// Worked example on a 1920x1080 display in windowed mode: the margin is 100, and
		// min(1820/480, 980/270) = 3. PIX_SCALE becomes max(3,4) = 4, so the back buffer is
		// 1440x810 and the render target is 1920x1080. In fullscreen the same display gives a
		// scale of 4 and a 1920x1080 back buffer.
		bool fullscreen = FeatureFlags.NX || g.settings?.fullscreen == true;
		DisplayMode currentDisplayMode = base.GraphicsDevice.Adapter.CurrentDisplayMode;
		int width = currentDisplayMode.Width;
		int height = currentDisplayMode.Height;
		int num = (fullscreen ? 0 : 100);
		int num2 = System.Math.Min((width - num) / this.PIX_W, (height - num) / this.PIX_H);
		this.PIX_SCALE = System.Math.Max(num2, 4);
		int num3 = (fullscreen ? width : (this.PIX_W * num2));
		int num4 = (fullscreen ? height : (this.PIX_H * num2));
		int num5 = this.PIX_SCALE * this.PIX_W;
		int num6 = this.PIX_SCALE * this.PIX_H;
		// The pipeline is rebuilt only when the buffer size, the render target size or the
		// fullscreen state differs from what is wanted, so most frames skip this block.
		if (num3 != graphics.PreferredBackBufferWidth || num4 != graphics.PreferredBackBufferHeight || renderTarget == null || renderTarget.Width != num5 || renderTarget.Height != num6 || graphics.IsFullScreen != fullscreen)
		{
			graphics.PreferredBackBufferWidth = (fullscreen ? width : (this.PIX_W * num2));
			graphics.PreferredBackBufferHeight = (fullscreen ? height : (this.PIX_H * num2));
			upscaleRenderTarget?.Dispose();
			upscaleRenderTarget = null;
			renderTarget?.Dispose();
			renderTarget = new RenderTarget2D(base.GraphicsDevice, PIX_SCALE * PIX_W, PIX_SCALE * PIX_H);
			g.e?.UpdateImguiTex(this);
			if (graphics.IsFullScreen != fullscreen)
			{
				graphics.ToggleFullScreen();
			}
			graphics.ApplyChanges();
			Log.Line($"Updated gfx pipeline: rt {renderTarget.Width}x{renderTarget.Height}, upscale {upscaleRenderTarget?.Width}x{upscaleRenderTarget?.Height}, backbuffer {graphics.PreferredBackBufferWidth}x{graphics.PreferredBackBufferHeight}");
		}
	}

	protected override void Draw(GameTime gameTime)
	{
		double num = Mutil.NowMs();
		g.BetweenFramesQueue();
		UpdateRenderPipelineIfNeeded();
		if (loadingQueue != null)
		{
			DrawLoadingScreen();
		}
		else
		{
			g.e?.stats.Clear();
			// Clamped so that a long stall, such as the one during loading, never advances the
			// game by more than one second in a single frame.
			double num2 = gameTime.ElapsedGameTime.TotalSeconds;
			if (num2 > 1.0)
			{
				num2 = 1.0;
			}
			CobaltCore.Draw.spriteBatchGroups = 0;
			g.Render(num2);
			CobaltCore.Draw.mgReportedDrawCalls = (int)base.GraphicsDevice.Metrics.DrawCount;
			CobaltCore.Draw.spritesThisFrame = (int)base.GraphicsDevice.Metrics.SpriteCount;
			Editor editor = g.e;
			if (editor != null)
			{
				editor.lastFrameBusyTime = Mutil.NowMs() - num;
				editor.DrawEditor(g, gameTime, IsActiveFix);
			}
		}
		base.Draw(gameTime);
	}

	private void DrawLoadingScreen()
	{
		// Runs one loading task per frame, so the progress bar is redrawn between tasks.
		if (loadingQueue?.Count > 0)
		{
			(string, System.Action) tuple = loadingQueue.Dequeue();
			DB.DoLoadingTaskAndLogIt(tuple);
		}
		else
		{
			Log.Line($"Loading finished in {Mutil.NowMs() - loadingStartedAt:n2}ms");
			loadingQueue = null;
		}
		// Worked example: with 10 tasks, after 3 are dequeued p = (10-7)/10 = 0.3. After the queue
		// is cleared, p = (10-0)/10 = 1.
		double p = (loadingQueueCount - (double)(loadingQueue?.Count ?? 0)) / loadingQueueCount;
		g.DrawLoadScreen(p);
	}

	public void TakeScreenshot(string path, Microsoft.Xna.Framework.Rectangle? rect = null)
	{
		System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
		using FileStream fileStream = System.IO.File.OpenWrite(path);
		if (rect.HasValue)
		{
			Microsoft.Xna.Framework.Rectangle rect2 = rect.Value;
			// The rectangle is given in logical pixels and scaled to render-target pixels: with
			// PIX_SCALE 4, (10,20,100,50) becomes (40,80,400,200).
			rect2 = new Microsoft.Xna.Framework.Rectangle(rect2.X * PIX_SCALE, rect2.Y * PIX_SCALE, rect2.Width * PIX_SCALE, rect2.Height * PIX_SCALE);
			using Texture2D texture2D = new Texture2D(GraphicsDevice, rect2.Width, rect2.Height, mipmap: false, renderTarget.Format);
			Microsoft.Xna.Framework.Color[] array = new Microsoft.Xna.Framework.Color[rect2.Width * rect2.Height];
			renderTarget.GetData(0, rect2, array, 0, array.Length);
			texture2D.SetData(array);
			texture2D.SaveAsPng(fileStream, texture2D.Width, texture2D.Height);
		}
		else
		{
			renderTarget.SaveAsPng(fileStream, renderTarget.Width, renderTarget.Height);
		}
		fileStream.Flush();
	}
}
