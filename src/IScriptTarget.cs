/// <summary>
/// Something a story script runs against (Combat or Dialogue); instructions check the concrete type.
/// </summary>
public interface IScriptTarget
{
}
