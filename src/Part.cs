/*
 * Serializable ship part. Its highlight and animation fields are left out of JSON, and
 * GetDamageModifier lets an override apply only while the part is active.
 */
using Newtonsoft.Json;

public class Part
{
	public PType type;

	public string skin;

	public bool flip;

	public PDamMod damageModifier;

	public PDamMod? damageModifierOverrideWhileActive;

	public bool invincible;

	public bool brittleIsHidden;

	public bool stunnable;

	public Vec offset;

	public Intent intent;

	[JsonIgnore]
	public bool hilight;

	[JsonIgnore]
	public bool hilightToggle;

	[JsonIgnore]
	public double xSwoose;

	[JsonIgnore]
	public double pulse;

	public bool active = true;

	public PDamMod GetDamageModifier()
	{
		// For example, an inactive part that has an override still reports its base
		// damageModifier.
		if (active && damageModifierOverrideWhileActive.HasValue)
		{
			return damageModifierOverrideWhileActive.Value;
		}
		return damageModifier;
	}
}
