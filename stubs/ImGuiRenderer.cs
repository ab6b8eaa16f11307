// Stand-in for the ImGui.NET sample renderer for XNA/MonoGame (ImGuiNET.SampleProgram.XNA.ImGuiRenderer):
// feeds MonoGame mouse/keyboard/time into ImGui and draws ImGui's draw lists with the GraphicsDevice.
// ImGui.NET 1.89.1 ships its native cimgui for x86-64 (and osx) only: on other machines the debug
// editor fails when it first calls into ImGui.
namespace ImGuiNET.SampleProgram.XNA
{
	using System.Runtime.InteropServices;
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using Microsoft.Xna.Framework.Input;
	using Num = System.Numerics;
	using XColor = Microsoft.Xna.Framework.Color;

	public class ImGuiRenderer
	{
		private readonly Game game;
		private readonly GraphicsDevice device;
		private BasicEffect? effect;
		private readonly RasterizerState rasterizer = new RasterizerState
		{
			CullMode = CullMode.None,
			ScissorTestEnable = true,
			FillMode = FillMode.Solid,
			MultiSampleAntiAlias = false,
		};

		private byte[] vertexData = Array.Empty<byte>();
		private VertexBuffer? vertexBuffer;
		private int vertexCapacity;
		private byte[] indexData = Array.Empty<byte>();
		private IndexBuffer? indexBuffer;
		private int indexCapacity;

		private readonly Dictionary<IntPtr, Texture2D> textures = new();
		private int nextTextureId = 1;
		private IntPtr? fontTextureId;
		private int scrollWheel, scrollWheelH;

		/// <summary>ImDrawVert: position (2 floats), uv (2 floats), colour (packed RGBA), 20 bytes.</summary>
		private static readonly VertexDeclaration vertexDeclaration = new VertexDeclaration(20,
			new VertexElement(0, VertexElementFormat.Vector2, VertexElementUsage.Position, 0),
			new VertexElement(8, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
			new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0));

		private static readonly (Keys, ImGuiKey)[] keyMap = BuildKeyMap();

		public ImGuiRenderer(Game game)
		{
			this.game = game;
			device = game.GraphicsDevice;
			ImGui.SetCurrentContext(ImGui.CreateContext());
			game.Window.TextInput += (_, e) =>
			{
				if (e.Character != '\t')
					ImGui.GetIO().AddInputCharacter(e.Character);
			};
		}

		/// <summary>Builds ImGui's font atlas into a texture and hands its id to ImGui.</summary>
		public unsafe void RebuildFontAtlas()
		{
			ImGuiIOPtr io = ImGui.GetIO();
			io.Fonts.GetTexDataAsRGBA32(out byte* pixels, out int width, out int height, out int bpp);
			var data = new byte[width * height * bpp];
			Marshal.Copy((IntPtr)pixels, data, 0, data.Length);
			var tex = new Texture2D(device, width, height, false, SurfaceFormat.Color);
			tex.SetData(data);
			if (fontTextureId is { } old)
				UnbindTexture(old);
			fontTextureId = BindTexture(tex);
			io.Fonts.SetTexID(fontTextureId.Value);
			io.Fonts.ClearTexData();
		}

		/// <summary>Returns the id ImGui draws this texture by (ImGui.Image etc.).</summary>
		public IntPtr BindTexture(Texture2D texture)
		{
			var id = new IntPtr(nextTextureId++);
			textures[id] = texture;
			return id;
		}

		public void UnbindTexture(IntPtr id) => textures.Remove(id);

		/// <summary>Feeds this frame's input, time and display size into ImGui and starts its frame.</summary>
		public void BeforeLayout(GameTime gameTime, bool hasFocus)
		{
			ImGuiIOPtr io = ImGui.GetIO();
			io.DeltaTime = Math.Max((float)gameTime.ElapsedGameTime.TotalSeconds, 1e-5f);
			PresentationParameters pp = device.PresentationParameters;
			io.DisplaySize = new Num.Vector2(pp.BackBufferWidth, pp.BackBufferHeight);
			io.DisplayFramebufferScale = Num.Vector2.One;
			if (hasFocus)
				UpdateInput(io);
			ImGui.NewFrame();
		}

		/// <summary>Ends ImGui's frame and draws what it laid out.</summary>
		public void AfterLayout()
		{
			ImGui.Render();
			RenderDrawData(ImGui.GetDrawData());
		}

		private void UpdateInput(ImGuiIOPtr io)
		{
			MouseState mouse = Mouse.GetState();
			KeyboardState keyboard = Keyboard.GetState();
			io.AddMousePosEvent(mouse.X, mouse.Y);
			io.AddMouseButtonEvent(0, mouse.LeftButton == ButtonState.Pressed);
			io.AddMouseButtonEvent(1, mouse.RightButton == ButtonState.Pressed);
			io.AddMouseButtonEvent(2, mouse.MiddleButton == ButtonState.Pressed);
			io.AddMouseWheelEvent((mouse.HorizontalScrollWheelValue - scrollWheelH) / 120f, (mouse.ScrollWheelValue - scrollWheel) / 120f);
			scrollWheel = mouse.ScrollWheelValue;
			scrollWheelH = mouse.HorizontalScrollWheelValue;

			foreach (var (key, imKey) in keyMap)
				io.AddKeyEvent(imKey, keyboard.IsKeyDown(key));
			io.AddKeyEvent(ImGuiKey.ImGuiMod_Ctrl, keyboard.IsKeyDown(Keys.LeftControl) || keyboard.IsKeyDown(Keys.RightControl));
			io.AddKeyEvent(ImGuiKey.ImGuiMod_Shift, keyboard.IsKeyDown(Keys.LeftShift) || keyboard.IsKeyDown(Keys.RightShift));
			io.AddKeyEvent(ImGuiKey.ImGuiMod_Alt, keyboard.IsKeyDown(Keys.LeftAlt) || keyboard.IsKeyDown(Keys.RightAlt));
			io.AddKeyEvent(ImGuiKey.ImGuiMod_Super, keyboard.IsKeyDown(Keys.LeftWindows) || keyboard.IsKeyDown(Keys.RightWindows));
		}

		private static (Keys, ImGuiKey)[] BuildKeyMap()
		{
			var map = new List<(Keys, ImGuiKey)>
			{
				(Keys.Tab, ImGuiKey.Tab), (Keys.Left, ImGuiKey.LeftArrow), (Keys.Right, ImGuiKey.RightArrow),
				(Keys.Up, ImGuiKey.UpArrow), (Keys.Down, ImGuiKey.DownArrow), (Keys.PageUp, ImGuiKey.PageUp),
				(Keys.PageDown, ImGuiKey.PageDown), (Keys.Home, ImGuiKey.Home), (Keys.End, ImGuiKey.End),
				(Keys.Insert, ImGuiKey.Insert), (Keys.Delete, ImGuiKey.Delete), (Keys.Back, ImGuiKey.Backspace),
				(Keys.Space, ImGuiKey.Space), (Keys.Enter, ImGuiKey.Enter), (Keys.Escape, ImGuiKey.Escape),
				(Keys.LeftControl, ImGuiKey.LeftCtrl), (Keys.RightControl, ImGuiKey.RightCtrl),
				(Keys.LeftShift, ImGuiKey.LeftShift), (Keys.RightShift, ImGuiKey.RightShift),
				(Keys.LeftAlt, ImGuiKey.LeftAlt), (Keys.RightAlt, ImGuiKey.RightAlt),
				(Keys.LeftWindows, ImGuiKey.LeftSuper), (Keys.RightWindows, ImGuiKey.RightSuper),
				(Keys.OemComma, ImGuiKey.Comma), (Keys.OemPeriod, ImGuiKey.Period), (Keys.OemMinus, ImGuiKey.Minus),
				(Keys.OemPlus, ImGuiKey.Equal), (Keys.OemQuestion, ImGuiKey.Slash), (Keys.OemSemicolon, ImGuiKey.Semicolon),
				(Keys.OemQuotes, ImGuiKey.Apostrophe), (Keys.OemOpenBrackets, ImGuiKey.LeftBracket),
				(Keys.OemCloseBrackets, ImGuiKey.RightBracket), (Keys.OemPipe, ImGuiKey.Backslash), (Keys.OemTilde, ImGuiKey.GraveAccent),
			};
			for (int i = 0; i < 26; i++)
				map.Add((Keys.A + i, ImGuiKey.A + i));
			for (int i = 0; i < 10; i++)
			{
				map.Add((Keys.D0 + i, ImGuiKey._0 + i));
				map.Add((Keys.NumPad0 + i, ImGuiKey.Keypad0 + i));
			}
			for (int i = 0; i < 12; i++)
				map.Add((Keys.F1 + i, ImGuiKey.F1 + i));
			return map.ToArray();
		}

		private unsafe void RenderDrawData(ImDrawDataPtr drawData)
		{
			if (drawData.CmdListsCount == 0 || drawData.TotalVtxCount == 0 || drawData.TotalIdxCount == 0)
				return;

			Viewport lastViewport = device.Viewport;
			Rectangle lastScissor = device.ScissorRectangle;
			RasterizerState lastRasterizer = device.RasterizerState;
			BlendState lastBlend = device.BlendState;
			DepthStencilState lastDepth = device.DepthStencilState;
			SamplerState lastSampler = device.SamplerStates[0];

			device.BlendFactor = XColor.White;
			device.BlendState = BlendState.NonPremultiplied;
			device.RasterizerState = rasterizer;
			device.DepthStencilState = DepthStencilState.DepthRead;
			device.SamplerStates[0] = SamplerState.PointClamp;
			drawData.ScaleClipRects(ImGui.GetIO().DisplayFramebufferScale);
			device.Viewport = new Viewport(0, 0, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight);

			UploadBuffers(drawData);
			RenderCommandLists(drawData);

			device.Viewport = lastViewport;
			device.ScissorRectangle = lastScissor;
			device.RasterizerState = lastRasterizer;
			device.BlendState = lastBlend;
			device.DepthStencilState = lastDepth;
			device.SamplerStates[0] = lastSampler;
		}

		/// <summary>Copies every list's vertices and indices, back to back, into one vertex and one index buffer.</summary>
		private unsafe void UploadBuffers(ImDrawDataPtr drawData)
		{
			int vtxSize = vertexDeclaration.VertexStride;
			if (drawData.TotalVtxCount > vertexCapacity)
			{
				vertexBuffer?.Dispose();
				vertexCapacity = (int)(drawData.TotalVtxCount * 1.5f);
				vertexBuffer = new VertexBuffer(device, vertexDeclaration, vertexCapacity, BufferUsage.None);
				vertexData = new byte[vertexCapacity * vtxSize];
			}
			if (drawData.TotalIdxCount > indexCapacity)
			{
				indexBuffer?.Dispose();
				indexCapacity = (int)(drawData.TotalIdxCount * 1.5f);
				indexBuffer = new IndexBuffer(device, IndexElementSize.SixteenBits, indexCapacity, BufferUsage.None);
				indexData = new byte[indexCapacity * sizeof(ushort)];
			}

			int vtxOffset = 0, idxOffset = 0;
			for (int n = 0; n < drawData.CmdListsCount; n++)
			{
				ImDrawListPtr list = drawData.CmdListsRange[n];
				if (list.VtxBuffer.Size > 0)
					fixed (byte* dst = &vertexData[vtxOffset * vtxSize])
						Buffer.MemoryCopy((void*)list.VtxBuffer.Data, dst, vertexData.Length - vtxOffset * vtxSize, list.VtxBuffer.Size * vtxSize);
				if (list.IdxBuffer.Size > 0)
					fixed (byte* dst = &indexData[idxOffset * sizeof(ushort)])
						Buffer.MemoryCopy((void*)list.IdxBuffer.Data, dst, indexData.Length - idxOffset * sizeof(ushort), list.IdxBuffer.Size * sizeof(ushort));
				vtxOffset += list.VtxBuffer.Size;
				idxOffset += list.IdxBuffer.Size;
			}
			vertexBuffer!.SetData(vertexData, 0, drawData.TotalVtxCount * vtxSize);
			indexBuffer!.SetData(indexData, 0, drawData.TotalIdxCount * sizeof(ushort));
		}

		private void RenderCommandLists(ImDrawDataPtr drawData)
		{
			device.SetVertexBuffer(vertexBuffer);
			device.Indices = indexBuffer;
			ImGuiIOPtr io = ImGui.GetIO();
			effect ??= new BasicEffect(device) { TextureEnabled = true, VertexColorEnabled = true };
			effect.World = Matrix.Identity;
			effect.View = Matrix.Identity;
			effect.Projection = Matrix.CreateOrthographicOffCenter(0f, io.DisplaySize.X, io.DisplaySize.Y, 0f, -1f, 1f);

			int vtxOffset = 0, idxOffset = 0;
			for (int n = 0; n < drawData.CmdListsCount; n++)
			{
				ImDrawListPtr list = drawData.CmdListsRange[n];
				for (int i = 0; i < list.CmdBuffer.Size; i++)
				{
					ImDrawCmdPtr cmd = list.CmdBuffer[i];
					// A command whose texture id was never bound, or was unbound, is skipped here.
					// The ImGui.NET sample renderer throws InvalidOperationException in that case
					// instead.
					if (cmd.ElemCount == 0 || !textures.TryGetValue(cmd.TextureId, out Texture2D? tex))
						continue;
					Num.Vector4 clip = cmd.ClipRect;
					device.ScissorRectangle = new Rectangle((int)clip.X, (int)clip.Y, (int)(clip.Z - clip.X), (int)(clip.W - clip.Y));
					effect.Texture = tex;
					foreach (EffectPass pass in effect.CurrentTechnique.Passes)
					{
						pass.Apply();
						device.DrawIndexedPrimitives(PrimitiveType.TriangleList, vtxOffset + (int)cmd.VtxOffset, idxOffset + (int)cmd.IdxOffset, (int)cmd.ElemCount / 3);
					}
				}
				vtxOffset += list.VtxBuffer.Size;
				idxOffset += list.IdxBuffer.Size;
			}
		}
	}
}
