/// <summary>
/// Draws one frame of an eleven-sprite container animation, shifted one unit up and left of v and
/// flipped vertically when aimed at the player.
/// </summary>
public static class DroneUtils
{
    private static List<Spr> containerAnim = new() { Spr.drones_container_1, Spr.drones_container_2, Spr.drones_container_3, Spr.drones_container_4, Spr.drones_container_5, Spr.drones_container_6, Spr.drones_container_7, Spr.drones_container_8, Spr.drones_container_9, Spr.drones_container_10, Spr.drones_container_11 };

    public static void RenderContainer(Vec v, int frame, bool targetPlayer)
    {
        Draw.Sprite(containerAnim.GetOrNull(frame), v.x - 1.0, v.y - 1.0, false, targetPlayer);
    }
}
