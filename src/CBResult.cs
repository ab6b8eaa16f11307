/// <summary>
/// Two results, Done and Cancel; Done is the default value.
/// </summary>
public enum CBResult
{
	Done,
	Cancel
}
