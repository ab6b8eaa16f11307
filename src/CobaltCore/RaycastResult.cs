/*
 * Carries a raycast outcome: ship or drone hit, worldX, and fromDrone.
 */
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class RaycastResult
{
	public bool hitShip = false;
	public bool hitDrone = false;
	public int worldX;
	public bool fromDrone;
}
