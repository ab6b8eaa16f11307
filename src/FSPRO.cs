/*
 * Event ids for the FMOD audio events the game plays. Other files reach them as Event.Click or
 * FSPRO.Event.Click, which Dialogue.OnMouseDown plays before taking a choice. Each id is an
 * FMOD.GUID whose only set field is Data1, so Data1 alone tells the ids apart, and a new id needs
 * a Data1 that no other entry uses.
 */
namespace FSPRO;

/// <summary>
/// Audio event ids played through Audio.Play. Each id is distinct.
/// </summary>
public static class Event
{
	/// <summary>
	/// Entries run alphabetically by name, and Data1 counts up with them from 1, so the next unused
	/// value is 50.
	/// </summary>
	public static readonly FMOD.GUID Babble_chunk = new FMOD.GUID { Data1 = 1 };
	public static readonly FMOD.GUID Babble_default = new FMOD.GUID { Data1 = 2 };
	public static readonly FMOD.GUID Babble_dizzy = new FMOD.GUID { Data1 = 3 };
	public static readonly FMOD.GUID Babble_nerd = new FMOD.GUID { Data1 = 4 };
	public static readonly FMOD.GUID Babble_peri = new FMOD.GUID { Data1 = 5 };
	public static readonly FMOD.GUID Babble_periBaby = new FMOD.GUID { Data1 = 6 };
	public static readonly FMOD.GUID Babble_riggs = new FMOD.GUID { Data1 = 7 };
	public static readonly FMOD.GUID Babble_scrap = new FMOD.GUID { Data1 = 8 };
	/// <summary>
	/// static readonly keeps each field on its id, and because FMOD.GUID is a struct, Data1 cannot
	/// be reassigned through the field either.
	/// </summary>
	public static readonly FMOD.GUID CardHandling = new FMOD.GUID { Data1 = 9 };
	/// <summary>
	/// Dialogue plays this when a choice button is clicked, just before the choice is taken.
	/// </summary>
	public static readonly FMOD.GUID Click = new FMOD.GUID { Data1 = 10 };
	public static readonly FMOD.GUID Drones_MissileIncoming = new FMOD.GUID { Data1 = 11 };
	public static readonly FMOD.GUID Drones_MissileLaunch = new FMOD.GUID { Data1 = 12 };
	public static readonly FMOD.GUID Drones_MissileMiss = new FMOD.GUID { Data1 = 13 };
	/// <summary>
	/// Names are grouped by prefix, such as Hits_ and Status_, but the prefix sets no value; only
	/// Data1 tells the ids apart.
	/// </summary>
	public static readonly FMOD.GUID Hits_BeamHit = new FMOD.GUID { Data1 = 14 };
	public static readonly FMOD.GUID Hits_BeamMiss = new FMOD.GUID { Data1 = 15 };
	public static readonly FMOD.GUID Hits_DroneCollision = new FMOD.GUID { Data1 = 16 };
	public static readonly FMOD.GUID Hits_HitDrone = new FMOD.GUID { Data1 = 17 };
	public static readonly FMOD.GUID Hits_HitHurt = new FMOD.GUID { Data1 = 18 };
	public static readonly FMOD.GUID Hits_Miss = new FMOD.GUID { Data1 = 19 };
	public static readonly FMOD.GUID Hits_OutgoingHit = new FMOD.GUID { Data1 = 20 };
	public static readonly FMOD.GUID Hits_ShieldHit = new FMOD.GUID { Data1 = 21 };
	public static readonly FMOD.GUID Hits_ShieldPop = new FMOD.GUID { Data1 = 22 };
	public static readonly FMOD.GUID Hits_ShipExplosion = new FMOD.GUID { Data1 = 23 };
	public static readonly FMOD.GUID Hover = new FMOD.GUID { Data1 = 24 };
	public static readonly FMOD.GUID HoverCard = new FMOD.GUID { Data1 = 25 };
	public static readonly FMOD.GUID Move = new FMOD.GUID { Data1 = 26 };
	public static readonly FMOD.GUID Scenes_CobaltCritical = new FMOD.GUID { Data1 = 27 };
	public static readonly FMOD.GUID Scenes_ColdStart = new FMOD.GUID { Data1 = 28 };
	public static readonly FMOD.GUID Scenes_CoreAlarmFromOutside = new FMOD.GUID { Data1 = 29 };
	public static readonly FMOD.GUID Scenes_CoreAmbience = new FMOD.GUID { Data1 = 30 };
	public static readonly FMOD.GUID Scenes_CoreLaserFromOutside = new FMOD.GUID { Data1 = 31 };
	public static readonly FMOD.GUID Scenes_FinaleBeamUp = new FMOD.GUID { Data1 = 32 };
	public static readonly FMOD.GUID Songs_Epoch = new FMOD.GUID { Data1 = 33 };
	public static readonly FMOD.GUID Status_CorrodeApply = new FMOD.GUID { Data1 = 34 };
	public static readonly FMOD.GUID Status_CorrodeHurt = new FMOD.GUID { Data1 = 35 };
	public static readonly FMOD.GUID Status_EvadeDown = new FMOD.GUID { Data1 = 36 };
	public static readonly FMOD.GUID Status_EvadeUp = new FMOD.GUID { Data1 = 37 };
	/// <summary>
	/// Status sounds mostly come in Down and Up pairs on consecutive Data1 values, such as
	/// PowerDown 38 and PowerUp 39.
	/// </summary>
	public static readonly FMOD.GUID Status_PowerDown = new FMOD.GUID { Data1 = 38 };
	public static readonly FMOD.GUID Status_PowerUp = new FMOD.GUID { Data1 = 39 };
	public static readonly FMOD.GUID Status_ShieldDown = new FMOD.GUID { Data1 = 40 };
	public static readonly FMOD.GUID Status_ShieldUp = new FMOD.GUID { Data1 = 41 };
	public static readonly FMOD.GUID Status_Stun = new FMOD.GUID { Data1 = 42 };
	public static readonly FMOD.GUID Status_TempshieldDown = new FMOD.GUID { Data1 = 43 };
	public static readonly FMOD.GUID Status_TempshieldUp = new FMOD.GUID { Data1 = 44 };
	public static readonly FMOD.GUID TogglePart = new FMOD.GUID { Data1 = 45 };
	public static readonly FMOD.GUID VaultIntro = new FMOD.GUID { Data1 = 46 };
	public static readonly FMOD.GUID WarpOut = new FMOD.GUID { Data1 = 47 };
	public static readonly FMOD.GUID WarpZone = new FMOD.GUID { Data1 = 48 };
	/// <summary>
	/// ZeroEnergy holds 49, the highest Data1 in use.
	/// </summary>
	public static readonly FMOD.GUID ZeroEnergy = new FMOD.GUID { Data1 = 49 };
}
