/*
 * Draws a fixed brown scrap-field scene. The offset is zeroed, and the layers go in order: nebula,
 * stars, scrap, mission text, dust motes and an orange glow.
 */
namespace CobaltCore
{
    public class BGGarbo : BG
    {
        public override void Render(G g, double t, Vec offset)
        {
            offset = new Vec(0, 0);
            Color col = new Color(0.1f, 0.05f, 0, 1);

            Draw.Fill(col);

            // NEBULA
            BGComponents.RegularNebula(g, offset, col);

            // STARS
            BGComponents.NormalStars(g, t, offset);

            // SCRAP FIELD
            BGComponents.ScrapField(g, offset, (col).gain(0.7), 1);

            // TEXT
            Draw.Sprite((DB.currentLocale.locale == "en" ? Spr.missiontext_garbo : Spr.missiontext_garbo_ja),
                480, 0, false, false, 0, null, new Vec(1, 0));
            
            //pixelart stars
            Voronois.DustMotes(g, 40, Colors.defaultDust, t, G.screenSize / 2, G.screenSize);

            // GLOWY BITS
            BGComponents.RegularGlowMono(g, offset, new Color(1, 0.5, 0, 1).gain(0.1f));
        }
    }
}
