/*
 * Attribute for classes or structs, holding a screenshot-omission flag and a home zone type.
 */
using System;

#nullable enable
namespace CobaltCore;

[AttributeUsageAttribute(
    AttributeTargets.Class | 
    AttributeTargets.Struct)]
public class AIMeta : Attribute
{
    public bool omitFromScreenshots;
    public Type? homeZone;
}
