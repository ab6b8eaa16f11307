/*
 * Render reads the current dialogue's script name and turns it into a set of flags and offsets for
 * DrawVaultBg. DrawVaultBg draws the scene back to front: stars, nebula and screen-blended tints,
 * then the singularity between two hero sprites. Optional scaffolding, shuttle, debris, glitching
 * suit copies, camera noise and a letterbox follow. The two helper draws are public statics that
 * DrawVaultBg also uses. Outside a dialogue every script comparison is false except extraDark,
 * because null differs from "Peri_Memory_1". Letterbox is always on.
 */
using System;
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using static Cobalt.Core.BG;

namespace CobaltCore;

public class BGVault : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        // d is null when the route is not a Dialogue, so every d?.ctx.script below yields null.
        Dialogue? d = g.state.route as Dialogue;
        // riggsJitter steps with the dialogue index, and only during "Riggs_Memory_3". For
        // example, idx 12 gives 0, idx 13 gives 0.2, idx 25 gives 0.5 and idx 30 or more gives 1.
        DrawVaultBg(g, 
            	lookAway: d?.ctx.script switch
                {
                    "Peri_Memory_1" => new Vec(150, -60),
                    "Peri_Memory_3" or "Riggs_Memory_1" or "Riggs_Memory_2" or "Riggs_Memory_3" or "Goat_Memory_1" or "Goat_Memory_2" or "Eunice_Memory_3" => new Vec(150, 0),
                    "Dizzy_Memory_2" => new Vec(-150, 0),
                    _ => new Vec(0, 0)
                }, 
                singularityScale: (d?.ctx.script == "Riggs_Memory_3" ? 1 + 0.05 * Mutil.MultiSinNoise(g.state.time * 2) : 1), 
                cobaltExploded: d?.ctx.script == "Riggs_Memory_3",
                cobaltExplodedFg: d?.ctx.script == "Riggs_Memory_3",
                showOverlook: d?.ctx.script == "Peri_Memory_1",
                extraDark: d?.ctx.script != "Peri_Memory_1",
                riggsSuit: d?.ctx.script == "Riggs_Memory_3",
                warp: d?.ctx.script == "Peri_Memory_3",
                letterbox: true, 
                shuttle: d?.ctx.script is "Riggs_Memory_1" or "Eunice_Memory_3",
		        voidFragments: d?.ctx.script ==  "Riggs_Memory_3",
		        lightning: d?.ctx.script ==  "Riggs_Memory_3",
                riggsJitter: d?.ctx.script ==  "Riggs_Memory_3" ? (d.ctx.idx>=30 ? 1 : (d.ctx.idx>=22 ?0.5 : (d.ctx.idx>=13 ? 0.2: 0))) : 0
            );
    }

    /// <summary>
    /// Every flag is independent, and animation comes from g.state.time, not from a passed t. Later
    /// draws cover earlier ones, so the order of steps is the layering.
    /// </summary>
    public static void DrawVaultBg(G g, Vec lookAway = new(), double singularityScale = 1, bool cobaltExploded = false, bool cobaltExplodedFg = false, bool showOverlook = false, bool extraDark = false, bool riggsSuit = false, bool warp = false, bool letterbox = false, bool shuttle = false, bool voidFragments = false, bool lightning = false, double riggsJitter = 0)
    {
	    // The scroll offset drifts diagonally by 10 per time unit when exploded, stays fixed for
	    // the overlook, and otherwise moves left by 30 per time unit. lookAway is then added on
	    // top.
	    var at = cobaltExploded ? new Vec(g.state.time * 10, g.state.time * 10) : (showOverlook ? new Vec(0, 0) : new Vec(g.state.time * -30, 0));
	    at += lookAway;
	    // The debris offset always drifts up-left at 10 per time unit, whatever the mode.
	    var psat = new Vec(g.state.time * -10, g.state.time * -10) + lookAway;
		    
	    var singsc = singularityScale;
	    // This point is the centre of the 480 by 270 area that DrawDigitalCameraNoise covers,
	    // shifted by lookAway.
	    Vec singPos = new Vec(240, 135) + lookAway;
	    var singCol = new Color(0.05, 0.7, 1);
	    var singSc = Vec.One * singsc;
	    var fgNebColor = new Color(0, 0.5, 1);
	    // Both nebula colours are equal unless extraDark is set, which passes the background one
	    // through gain(0.3).
	    var bgNebColor = extraDark ? fgNebColor.gain(0.3) : new Color(0, 0.5, 1);
	    

	    Draw.Fill(Colors.black);
	    BGComponents.NormalStars(g, g.state.time, at);
			if (!extraDark) BGComponents.RegularNebula(g, at, new Color(0, 0.2, 0.3).gain(0.7));

	    Draw.Fill(bgNebColor.gain(0.1), BlendMode.Screen);
	    if (cobaltExploded) BGComponents.ScrapField(g, psat, Colors.black);

	    Glow.Draw(singPos, 500 * singsc, bgNebColor.gain(1));
        if (showOverlook)
        {
	        // Six scaffolding sprites step right by 50 from lookAway.x - 150. The second loop
	        // steps left from lookAway.x + 630, so i = 0 sits at 630 and i = 5 at 380.
	        for (int i = 0; i < 6; i++)
	        {
				Draw.Sprite(Spr.bg_shipyard_scaffolding, lookAway.x - 150 + i*50, 0, color: bgNebColor.gain(0.10));
	        }
	        for (int i = 0; i < 6; i++)
	        {
				Draw.Sprite(Spr.bg_shipyard_scaffolding, lookAway.x + 480 + 150 - i*50, 0, true, false, 0, null, new Vec(1, 0), color: bgNebColor.gain(0.10));
	        }
        }
        
	    Draw.Fill(bgNebColor.gain(0.1), BlendMode.Screen);
	    if(shuttle) Draw.Sprite(Spr.bg_shuttle, 280, 200 + Math.Sin(g.state.time * 1.5) * 3, false, false, 0, null, new Vec(1,1));

	    // The hero back is drawn before the singularity and the front after it, which sandwiches
	    // the singularity. Both are skipped once exploded.
	    if(!cobaltExploded) Draw.Sprite(Spr.bg_cobalt_hero_back, singPos.x, singPos.y-0, false, false, 0, null, new Vec(0.5, 0.5));
        if(lightning) BGComponents.Lightning(g, at, new Color(0, 0.5, 1));
        if(cobaltExplodedFg) Draw.Fill(new Color(0, 0.5, 1).gain(0.2 * Mutil.MultiSinNoise(g.state.time)), BlendMode.Screen);
        // Above a scale of 1.5 the Strong sprite is used at half scale. For example, a scale of 2
        // draws it at 1.
        Draw.Sprite(singsc > 1.5 ? Spr.bg_cobalt_singularity_Strong : Spr.bg_cobalt_singularity, singPos.x, singPos.y, false, false, 0, null, new Vec(0.5,0.5), singSc * (singsc > 1.5 ? 0.5 : 1), null, singCol.gain(1));
        if(!cobaltExploded) Draw.Sprite(Spr.bg_cobalt_hero_front, singPos.x, singPos.y+0, false, false, 0, null, new Vec(0.5, 0.5));
        if(voidFragments) DrawMediumIsosphere(g,  singPos);
        if(cobaltExplodedFg) BGComponents.ScrapField(g, at, Colors.black, 2);
		Draw.Fill(fgNebColor.gain(0.1), BlendMode.Screen);

        if (showOverlook)
        {
	        BGComponents.RegularGlowMono(g, new Vec(0, g.state.map.age * -100), new Color(0, 0.5, 1).gain(0.5));
	        Draw.Sprite(Spr.bg_shipyard_platform, 0, 200, true, false, 0, null, new Vec(0,1));
        }

        
        if(riggsSuit) 
        {
	        // The suit bobs by 3 pixels on a sine of time.
	        Vec riggsPos = new (60, 130 + Math.Sin(g.state.time * 1.5) * 3);
            SpriteUtil.GlitchSpriteBounded(Spr.riggs_suit, riggsPos.x, riggsPos.y, new Vec(38, 66), new Color(0, 1, 0, 1), (int)(g.state.time * 10), 1, riggsJitter, BlendMode.Screen);
            // At a jitter of 0.5 or more, the second copy moves left by 40 on frames where Rand of
            // its seed is below 0.5. The two copies use different seeds (time × 10 and time × 11),
            // so they glitch apart.
            if(riggsJitter >= 0.5 && Mutil.Rand((int)(g.state.time * 11)) < 0.5) riggsPos.x -= 40;
			SpriteUtil.GlitchSpriteBounded(Spr.riggs_suit, riggsPos.x, riggsPos.y, new Vec(38, 66), new Color(1, 0, 1, 1), (int)(g.state.time * 11), 1, riggsJitter, BlendMode.Screen);
        }
        if(voidFragments) DrawDigitalCameraNoise(g);
        if(letterbox)  BGComponents.Letterbox();
        
        // Audio starts here, inside the draw, for two scripts only.
        if(g.state.route is Dialogue d) 
        {
	        if(d.ctx.script == "Eunice_Memory_3" || d.ctx.script == "Peri_Memory_3") 
			{
				Audio.Auto(Event.Scenes_CoreAmbience);
		    }
        }
    }

    /// <summary>
    /// Glitches the sprite when Rand of the time × 5 seed is below 0.8, offsetting by half of its
    /// 170 size so it stays centred on sunPos, then returns early. Otherwise a plain sprite is
    /// drawn centred by the 0.5 origin.
    /// </summary>
    public static void DrawMediumIsosphere(G g, Vec sunPos)
    {
        if (Mutil.Rand((int)(g.state.time * 5)) < 0.8)
        {
            SpriteUtil.GlitchSprite(Spr.effects_icosphere, (int)sunPos.x - 85, (int)sunPos.y - 85, 240, new(170, 170),
                (int)Math.Round(g.state.time * 10), 0.8,
                new Color(0, 0.2, 1).gain(1), BlendMode.Screen);
            return;
        }
        Draw.Sprite(Spr.effects_icosphere, sunPos.x, sunPos.y, false, false, 0, null, new Vec(0.5, 0.5), null,
            null, new Color(0, 0.2, 1).gain(1), BlendMode.Screen);
    }

    /// <summary>
    /// Covers the whole 480 by 270 area. The glitch seed changes three times per time unit, and
    /// duty and colour fall back to 0.1 and a dim blue.
    /// </summary>
    public static void DrawDigitalCameraNoise(G g, double duty = 0.1, Color? color = null)
    {
	    SpriteUtil.GlitchSprite(Spr.effects_decay, 0, 0, 240, new Vec(480, 270),
		    (int)Math.Round(g.state.time * 3), duty,
		    color ?? new Color(0, 0.2, 1).gain(0.2), BlendMode.Screen);
    }
}
