/*
 * Defines the selectable player ships by string key. Each entry pairs a fully configured Ship with
 * its starting artifacts and any extra cards. A Ship's configuration covers hull, shield cap,
 * chassis sprite and an ordered list of parts with types, skins and flags. The objects are created
 * once in a static table and shared by every reader.
 */
using System.Collections.Generic;

public class StarterShip
{
	/// <summary>
	/// The ship template. In all five entries hull starts equal to hullMax and x is 7. Only gemini
	/// and boat set baseEnergy, to 3; the others keep the Ship default.
	/// </summary>
	public Ship ship;
	/// <summary>
	/// Every entry includes ShieldPrep plus one or two ship-specific artifacts.
	/// </summary>
	public List<Artifact> artifacts = new List<Artifact>();
	/// <summary>
	/// Only jupiter adds a card here; the other ships leave this list empty.
	/// </summary>
	public List<Card> cards = new List<Card>();

	/// <summary>
	/// Each dictionary key matches the ship's own key field. Part flags vary by ship. The ares
	/// cannons carry armor and set the override for while active to none, with one cannon starting
	/// active and one inactive. Gemini has a second cannon and missile pair that starts inactive.
	/// Jupiter's comms part is weak, and jupiter and boat fill slots with empty scaffolding parts.
	/// Parts marked flip are the mirrored ones at the right end of each list.
	/// </summary>
	public static Dictionary<string, StarterShip> ships = new Dictionary<string, StarterShip>()
	{
		{
			"artemis", new StarterShip
			{
				ship = new Ship
				{
					key = "artemis", x = 7, hull = 12, hullMax = 12, shieldMaxBase = 4, isPlayerShip = true, chassisUnder = "chassis_boxy",
					parts = {
						new Part { type = PType.wing, skin = "wing_player" },
						new Part { type = PType.missiles, skin = "missiles_artemis" },
						new Part { type = PType.cannon, skin = "cannon_artemis" },
						new Part { type = PType.cockpit, skin = "cockpit_artemis" },
						new Part { type = PType.wing, skin = "wing_player", flip = true }
					}
				},
				artifacts =
				{
					new ShieldPrep(),
					new CargoHold()
				}
			}
		},
		{
			"ares", new StarterShip
			{
				ship = new Ship
				{
					key = "ares", x = 7, hull = 9, hullMax = 9, shieldMaxBase = 5, isPlayerShip = true, chassisUnder = "chassis_lawless",
					parts = {
						new Part { type = PType.cannon, skin = "wing_ares", active = false, damageModifier = PDamMod.armor, damageModifierOverrideWhileActive = PDamMod.none },
						new Part { type = PType.cockpit, skin = "cockpit_lawless" },
						new Part { type = PType.missiles, skin = "missiles_lawless" },
						new Part { type = PType.cannon, skin = "wing_ares", active = true, damageModifier = PDamMod.armor, damageModifierOverrideWhileActive = PDamMod.none, flip = true}
					}
				},
				artifacts =
				{
					new ShieldPrep(),
					new AresCannon(),
					new ControlRods()
				}
			}
		},
		{
			"jupiter", new StarterShip
			{
				ship = new Ship
				{
					key = "jupiter", x = 7, hull = 10, hullMax = 10, shieldMaxBase = 3, isPlayerShip = true, chassisUnder = "chassis_jupiter",
					parts = {
						new Part { type = PType.wing, skin = "wing_jupiter_c" },
						new Part { type = PType.empty, skin = "scaffolding_jupiter" },
						new Part { type = PType.comms, skin = "wing_jupiter_b", damageModifier = PDamMod.weak },
						new Part { type = PType.missiles, skin = "missiles_jupiter" },
						new Part { type = PType.cockpit, skin = "cockpit_jupiter" },
						new Part { type = PType.wing, skin = "wing_jupiter_d", flip = true }
					}
				},
				artifacts =
				{
					new ShieldPrep(),
					new JupiterDroneHub(),
				},
				cards = { new DroneshiftColorless() },
			}
		},
		{
			"gemini", new StarterShip
			{
				ship = new Ship
				{
					key = "gemini", baseEnergy = 3, x = 7, hull = 11, hullMax = 11, shieldMaxBase = 4, isPlayerShip = true, chassisUnder = "chassis_gemini",
					parts = {
						new Part { type = PType.missiles, skin = "missiles_gemini", active = true },
						new Part { type = PType.cannon, skin = "cannon_gemini", active = true },
						new Part { type = PType.cockpit, skin = "cockpit_gemini" },
						new Part { type = PType.cannon, skin = "cannon_geminiB", active = false, flip = true },
						new Part { type = PType.missiles, skin = "missiles_geminiB", flip = true, active = false }
					}
				},
				artifacts =
				{
					new ShieldPrep(),
					new GeminiCore(),
				}
			}
		},
		{
			"boat", new StarterShip
			{
				ship = new Ship
				{
					key = "boat", baseEnergy = 3, x = 7, hull = 7, hullMax = 7, shieldMaxBase = 3, isPlayerShip = true, chassisUnder = "chassis_tiderunner",
					parts = {
						new Part { type = PType.cockpit, skin = "cockpit_tiderunner" },
						new Part { type = PType.missiles, skin = "missiles_boat", active = true },
						new Part { type = PType.empty, skin = "scaffolding_boat" },
						new Part { type = PType.empty, skin = "scaffolding_boat" },
						new Part { type = PType.cannon, skin = "cannon_boat", active = true },
						new Part { type = PType.wing, skin = "wing_tiderunner", flip = true }
					}
				},
				artifacts =
				{
					new ShieldPrep(),
					new TideRunner(),
				}
			}
		},
	};
}
