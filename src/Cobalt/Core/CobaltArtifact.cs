/*
 * A fixed-name event artifact whose receive hook has an empty body, so gaining it runs no code of
 * its own.
 */
namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class CobaltArtifact : Artifact
{
    public override string Name() => "THE COBALT CORE";

	public override string Description() => "Careful, it's fragile. <c=textVoid>Don't lose it again.</c>";

	public override void OnReceiveArtifact(State state) {}
}
