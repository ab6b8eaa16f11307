/// <summary>
/// Confirm or Cancel; Confirm is zero, so the default.
/// </summary>
public enum CUResult
{
	Confirm,
	Cancel
}
