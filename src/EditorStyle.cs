using System.Numerics;
using ImGuiNET;

/// <summary>
/// Look of the ImGui debug editor, set once when the editor starts: ImGui's dark theme with square
/// corners and the game's blue and pink for the interactive parts.
/// </summary>
public static class EditorStyle
{
	public static void SetEditorStyle()
	{
		ImGui.StyleColorsDark();
		ImGuiStylePtr style = ImGui.GetStyle();
		style.WindowRounding = 0;
		style.FrameRounding = 0;
		style.GrabRounding = 0;
		style.ScrollbarRounding = 0;
		style.TabRounding = 0;

		Vector4 blue = new(0.32f, 0.6f, 1f, 1f); // Colors.buttonBoxNormal, 5199ff
		Vector4 pink = new(1f, 0.4f, 1f, 1f); // Colors.boldPink, ff66ff
		style.Colors[(int)ImGuiCol.WindowBg] = new Vector4(0.04f, 0.06f, 0.12f, 0.94f);
		style.Colors[(int)ImGuiCol.TitleBgActive] = blue * new Vector4(0.5f, 0.5f, 0.5f, 1f);
		style.Colors[(int)ImGuiCol.Button] = blue * new Vector4(0.6f, 0.6f, 0.6f, 0.6f);
		style.Colors[(int)ImGuiCol.ButtonHovered] = blue;
		style.Colors[(int)ImGuiCol.ButtonActive] = pink;
		style.Colors[(int)ImGuiCol.Header] = blue * new Vector4(0.6f, 0.6f, 0.6f, 0.5f);
		style.Colors[(int)ImGuiCol.HeaderHovered] = blue;
		style.Colors[(int)ImGuiCol.HeaderActive] = pink;
		style.Colors[(int)ImGuiCol.CheckMark] = pink;
		style.Colors[(int)ImGuiCol.SliderGrab] = pink;
	}
}
