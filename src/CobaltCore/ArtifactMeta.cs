/*
 * Attribute on artifact types. Its pools field defaults to one element with the enum's default
 * value.
 */
using System;

namespace CobaltCore;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class ArtifactMeta : Attribute
{
	public Deck owner;

	public bool unremovable;

	public bool dontLoc;

	public string[] extraGlossary = Array.Empty<string>();

	public ArtifactPool[] pools = new ArtifactPool[1];
}
