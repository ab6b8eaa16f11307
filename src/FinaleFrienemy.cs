/*
 * Runs a scripted multi-phase final fight as an enemy AI. The current phase is read from the enemy
 * ship's survive status, and lower counts map to later phases. OnCombatStart replaces the player's
 * map, crew, deck, artifacts and ship, and gives the enemy 9 survive. Each OnSurvived call then
 * rebuilds the enemy for the phase read at that moment: hull, shields, parts, pilot and display
 * name. It also queues dialogue and rewards and moves the previous pilot into the player's crew.
 * PickNextIntent builds each turn from PhaseActions and PhaseIntents, which branch on the same
 * phase and share the aiCounter turn count.
 */
using FSPRO;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Enemy AI whose home zone is MapFinale; all per-fight progress lives in its public fields, so
/// they persist with the AI object.
/// </summary>
[AIMeta(homeZone = typeof(MapFinale))]
public class FinaleFrienemy : AI
{
    /// <summary>
    /// Part skin keys per part type, looked up in DB.parts by GetPart. GetPart falls back to this
    /// table for the EvilRiggs and Final variants, which have no table of their own.
    /// </summary>
    public static Dictionary<PType, List<string>> ghostPartsStandard = new()
    {
        { PType.cannon, new() { "cannon", "cannon_drone", "cannon_stag", "cannon_geminiB", "cannon_ancient", "cannon_cicada", "cannon_sandwich" } },
        { PType.cockpit, new() { "cockpit", "cockpit_lawless", "cockpit_boat", "cockpit_ancient", "cockpit_drone", "cockpit_jupiter", "cockpit_tiderunner" } },
        { PType.wing, new() { "wing", "wing_stag", "wing_junker", "wing_drone", "wing_sandwich", "wing_tiderunner" } },
        { PType.missiles, new() { "missiles", "missiles_lawless", "missiles_geminiB", "missiles_stag", "missiles_junker", "missiles_ancient" } },
        { PType.empty, new() { "scaffolding_ancient" } },
    };
    public static Dictionary<PType, List<string>> ghostPartsArtemis = new()
    {
        { PType.cannon, new() { "cannon_artemis", "cannon_cicada_charged", "cannon_cicada3" } },
        { PType.cockpit, new() { "crystal_1" } },
        { PType.wing, new() { "wing", "wing_cicada", "wing_cicada3" } },
        { PType.missiles, new() { "missiles_artemis", "missiles_apollo", "missiles_stinger" } },
    };
    /// <summary>
    /// Has no wing or empty entry, so GetPart returns null for those types while the Ares variant
    /// is active; its cannon list holds wing skins.
    /// </summary>
    public static Dictionary<PType, List<string>> ghostPartsAres = new()
    {
        { PType.cannon, new() { "wing_ares", "wing_crab", "wing_knight", "wing_spear" } },
        { PType.cockpit, new() { "crystal_0" } },
        { PType.missiles, new() { "missiles_lawless", "missiles_apollo", "missiles_ancient" } },
    };
    public static Dictionary<PType, List<string>> ghostPartsFireball = new()
    {
        { PType.cannon, new() { "wing_lawless", "wing_pirate", "wing_knight" } },
        { PType.cockpit, new() { "crystal_3" } },
        { PType.missiles, new() { "cannon_apollo", "cannon_cicada_charged", "cannon_geminiB" } },
    };
    /// <summary>
    /// Used once the boundary phase sets the Crystal variant, whose ship consists of crystal cannon
    /// parts only.
    /// </summary>
    public static Dictionary<PType, List<string>> ghostPartsCrystal = new()
    {
        { PType.cannon, new() { "crystal_0", "crystal_1", "crystal_2", "crystal_3" } },
        { PType.cockpit, new() { "crystal_0", "crystal_1", "crystal_2", "crystal_3" } },
        { PType.missiles, new() { "missiles_lawless" } },
    };
    public static Dictionary<PType, List<string>> ghostPartsJupiter = new()
    {
        { PType.cannon, new() { "wing_ares", "wing_crab", "wing_knight" } },
        { PType.cockpit, new() { "crystal_0" } },
        { PType.missiles, new() { "missiles_boat", "missiles_jupiter", "missiles_rust" } },
        { PType.wing, new() { "wing_jupiter_c", "wing_jupiter_b", "wing_jupiter_d" } },
        { PType.empty, new() { "scaffolding_jupiter" } },
    };
    public static Dictionary<PType, List<string>> ghostPartsTiderunner = new()
    {
        { PType.cannon, new() { "wing_tiderunner", "wing_stinger", "wing_cicada3", "wing_goliath" } },
        { PType.cockpit, new() { "crystal_1" } },
        { PType.missiles, new() { "missiles_boat", "missiles_rust", "missiles_stone" } },
        { PType.wing, new() { "wing_tiderunner" } },
        { PType.empty, new() { "scaffolding_boat" } },
    };

    /// <summary>
    /// Serialized by value name through StringEnumConverter, so renaming a value changes the stored
    /// text.
    /// </summary>
    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FinaleCombatPhase { start, dizzy, riggs, peri, goat, eunice, hacker, shard, evilriggs, bigcrystal, boundary };
    /// <summary>
    /// Sprites picked at random for the 150-particle burst in OnSurvived.
    /// </summary>
    private static List<Spr> crystalSprites = new()
    {
        Spr.effects_crystal_particle_1,
        Spr.effects_crystal_particle_2,
        Spr.effects_crystal_particle_3,
    };
    /// <summary>
    /// Shown as the enemy's name only when the locale is "en"; each phase setup in OnSurvived
    /// overwrites it.
    /// </summary>
    public string finaleShipName = "G72 Artemis?";
    /// <summary>
    /// Set true by OnSurvived for every phase except boundary.
    /// </summary>
    public bool hideEnemy = false;
    /// <summary>
    /// Set only by the boundary phase; once true, MakeAMessOfTheEnemyShip leaves the enemy parts
    /// unchanged.
    /// </summary>
    public bool finalPhase = false;
    public Deck deck = Deck.dizzy;
    public double spawnAnimation = 0;

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum FinaleMusicState { start, firstthree, nextfour, evilriggs, boundary, end }
    /// <summary>
    /// Read by GetMusicState; set here directly in the goat and boundary phases.
    /// </summary>
    public FinaleMusicState musicState = FinaleMusicState.start;
    /// <summary>
    /// Counts PickNextIntent calls, and is used to alternate moves and missile intents between
    /// turns.
    /// </summary>
    public int aiCounter = 0;
    /// <summary>
    /// Cleared by the first hit taken during the start phase; while true, a survive count of 9
    /// reads as start instead of dizzy.
    /// </summary>
    public bool neverHurt = true;
    public int survivedCount = 0;

    [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum GhostShipVariant { Artemis, Ares, Jupiter, Fireball, Tiderunner, EvilRiggs, Crystal, Final };
    /// <summary>
    /// Selects the part table used by GetPart; every variant not matched there uses
    /// ghostPartsStandard.
    /// </summary>
    public GhostShipVariant ghostShipVar = GhostShipVariant.Artemis;
    public override string Name() => "???";
    public override string GetLocName() => DB.currentLocale.locale == "en" ? finaleShipName : base.GetLocName();
    /// <summary>
    /// Maps the music state to a fixed position from 0 to 1 in the Timestream song. The switch
    /// lists every FinaleMusicState value.
    /// </summary>
    public override MusicState? GetMusicState(State s)
    {
        double song = musicState switch
        {
            FinaleMusicState.start => 0.0,
            FinaleMusicState.firstthree => 0.27,
            FinaleMusicState.nextfour => 0.52,
            FinaleMusicState.evilriggs => 0.77,
            FinaleMusicState.boundary => 0.90,
            FinaleMusicState.end => 1.0,
        };
        // An enemy at zero hull or less forces the end position, whatever musicState holds.
        if (s.route is Combat c && c.otherShip.hull <= 0) song = 1;
        return new MusicState
        {
            scene = Song.Timestream,
            combat = song,
            ignoreSeekSpeed = true
        };
    }
    public override bool HasCoolerExplosion() => true;
    /// <summary>
    /// Counts spawnAnimation down by 0.9 per unit of g.dt. Starting from 1, it reaches 0 after
    /// about 1.11 units.
    /// </summary>
    public override void Update(G g, State s, Combat c, Ship ownShip)
    {
        double newSpawnAnimation = Math.Max(0, spawnAnimation - g.dt * 0.9);
        // Fires once, on the frame the value first reaches zero; the following frames start at 0
        // and fail the second test.
        if(newSpawnAnimation == 0 && spawnAnimation > 0)
        {
            g.state.shake = 2;
            g.state.flash = new Color(0, 0.5, 1, 1);
        }
        spawnAnimation = newSpawnAnimation;
    }
    /// <summary>
    /// Only the start phase reacts. Clearing neverHurt makes GetCurrentPhase read the survive count
    /// of 9 as dizzy from then on. The queued dialogue and the music change then follow a short
    /// delay.
    /// </summary>
    public override void OnHitByAttack(State s, Combat c, int worldX, AAttack attack)
    {
        var phase = GetCurrentPhase(s, c);
        if (phase == FinaleCombatPhase.start)
        {
            neverHurt = false;
            c.Queue(new ADelay { time = 0, timer = 0.3 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Dizzy_1" });
            c.Queue(new AFinaleUpdate { musicState = FinaleMusicState.firstthree, betweenPhases = false });
            // Replaces the crystal pilot set in BuildShipForSelf with Dizzy.
            character = new Character { type = "dizzy", loopTag = "crystallized" };
        }
    }
    /// <summary>
    /// Reads the enemy's survive count and returns the matching phase.
    /// </summary>
    public FinaleCombatPhase GetCurrentPhase(State s, Combat c)
    {
        //significant, there is an extra phase if you don't take damage until this one on the same encounter
        int currentPhaseCounter = c.otherShip.Get(Status.survive);
        // Example: after OnCombatStart the count is 9; with neverHurt still true it becomes 10,
        // giving start, and after the first hit it gives dizzy.
        if (currentPhaseCounter == 9 && neverHurt)
        {
            currentPhaseCounter += 1;
        }
        // 10 down to 1 name the ten scripted phases; 0, negative counts or any count above 10 fall
        // to boundary.
        return currentPhaseCounter switch
        {
            10 => FinaleCombatPhase.start,
            9 => FinaleCombatPhase.dizzy,
            8 => FinaleCombatPhase.riggs,
            7 => FinaleCombatPhase.peri,
            6 => FinaleCombatPhase.goat,
            5 => FinaleCombatPhase.eunice,
            4 => FinaleCombatPhase.hacker,
            3 => FinaleCombatPhase.shard,
            2 => FinaleCombatPhase.evilriggs,
            1 => FinaleCombatPhase.bigcrystal,
            _ => FinaleCombatPhase.boundary,
        };
    }
    /// <summary>
    /// Replaces the whole run state for this fight. The player gets a new map, a single crew member
    /// with a colorless deck, three basic cards, an 11-part ship with 30 hull, and no artifacts
    /// apart from CobaltArtifact on that crew member.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGFinaleFrienemy();
        s.map = new MapFinale();
        s.map.Populate(s, s.rngZone);
        c.specialFight = "finale";
        s.characters = new() {
        new() {type = "comp", deckType=Deck.colorless, loopTag="grumpy"},
    };
        s.deck = new List<Card>() { new CannonColorless(), new DodgeColorless(), new BasicShieldColorless() };
        s.ship = new()
        {
            x = 7,
            xLerped = 7,
            hull = 30,
            hullMax = 30,
            shieldMaxBase = 5,
            isPlayerShip = true,
            chassisUnder = "chassis_cobalt_cracked",
            parts = new() {
            new() {type =PType.wing, skin="wing_cobalt" },
            new() {type =PType.cannon, skin="cannon_cobalt_side"},
            new() {type =PType.missiles, skin="missiles_cobalt"},
            new() {type =PType.empty, skin="scaffolding_cobalt"},
            new() {type =PType.cannon, skin="cannon_cobalt_main"},
            new() {type =PType.special, skin="cannon_cobalt_eye"},
            new() {type =PType.cannon, skin="cannon_cobalt_main",flip=true},
            new() {type =PType.empty, skin="scaffolding_cobalt",flip=true},
            new() {type =PType.missiles, skin="missiles_cobalt",flip=true  },
            new() {type =PType.cannon, skin="cannon_cobalt_side",flip=true  },
            new() {type =PType.wing, skin="wing_cobalt",flip=true  },
            }
        };
        s.artifacts = new();
        // Must follow the line that replaces s.characters, or the artifact would go to the crew
        // member being discarded.
        s.characters[0].artifacts.Add(new CobaltArtifact());
        s.ship.baseEnergy = 1;
        c.energy = 1;
        // Adds 9 survive, which GetCurrentPhase reads as start while neverHurt is true.
        c.otherShip.Add(Status.survive, 9);
    }

    /// <summary>
    /// Returns the sprite for a part of the given type from the active variant's table, using idx
    /// through GetModulo to pick from the list. Returns null when that table has no entry for the
    /// type.
    /// </summary>
    public Spr? GetPart(PType ptype, int idx)
    {
        Dictionary<PType, List<string>> dict = ghostShipVar switch
        {
            GhostShipVariant.Artemis => ghostPartsArtemis,
            GhostShipVariant.Ares => ghostPartsAres,
            GhostShipVariant.Jupiter => ghostPartsJupiter,
            GhostShipVariant.Crystal => ghostPartsCrystal,
            GhostShipVariant.Fireball => ghostPartsFireball,
            GhostShipVariant.Tiderunner => ghostPartsTiderunner,
            _ => ghostPartsStandard,
        };
        if (dict.TryGetValue(ptype, out List<string> list))
        {
            return DB.parts.GetOrNull(list.GetModulo(idx));
        }
        return null;
    }
    /// <summary>
    /// The opening enemy: 1 hull, 3 shield capacity and five parts, piloted by the crystal
    /// character.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character { type = "crystal" };
        return new()
        {
            x = 10,
            shieldMaxBase = 3,
            hullMax = 1,
            hull = 1,
            chassisUnder = "chassis_frienemy",
            ai = this,
            parts = {
            new() {type =PType.wing, skin="wing_player" },
            new() {type =PType.missiles, skin="missiles_artemis"},
            new() {type =PType.cannon, skin="cannon_artemis"},
            new() {type =PType.cockpit, skin="cockpit_artemis"},
            new() {type =PType.wing, skin="wing_player",flip=true  }}
        };
    }
    /// <summary>
    /// Runs the transition for the phase read at this moment. That covers the shared effects, then
    /// one phase-specific setup block, then new intents for every phase except boundary. Most setup
    /// blocks put the pilot of the phase just ended into the player's crew, give the player one
    /// more base energy, and rebuild the enemy for the next pilot.
    /// </summary>
    public override void OnSurvived(State s, Combat c)
    {
        // Drops any queued card actions before the transition queues its own sequence.
        c.cardActions.Clear();
        FinaleCombatPhase phase = GetCurrentPhase(s, c);
        bool shouldMakeEnemyLeave = true;
        if (phase == FinaleCombatPhase.boundary)
        {
            shouldMakeEnemyLeave = false;
        }
        if (shouldMakeEnemyLeave)
        {
            hideEnemy = true;
        }
        if (c.bg is BGFinaleFrienemy)
        {
            // A fresh Rand, seeded from Mutil, picks the sprites; the other random values come
            // straight from Mutil.
            Rand rand = new Rand((uint)Mutil.NextRandInt());
            for (var i = 0; i < 150; i++)
            {
                // The random velocity is squashed vertically to 40 percent, then its x part is
                // pushed away from zero by 0.05 plus up to another 0.05. Because Math.Sign(0) is
                // 0, an x of exactly zero gets only the random part.
                Vec offset = Mutil.RandVel() * new Vec(1.0, 0.4);
                offset.x += (Math.Sign(offset.x)) * 0.05 + Mutil.NextRand() * 0.05;
                PFX.combatScreenFadeOut.Add(new Particle
                {
                    sprite = crystalSprites.Random(rand),
                    sizeMode = SizeMode.Constant,
                    rotation = (float)(Mutil.NextRand() * Math.PI),
                    lifetime = 1.0 + 1.0 * Mutil.NextRand(),
                    size = 0.8 + 0.4 * Mutil.NextRand(),
                    vel = offset * 100,
                    dragCoef = 0.5 + 1 * Mutil.NextRand(),
                    pos = c.otherShip.GetWorldPos(s, c) + new Vec(8.0, 0.0) * c.otherShip.parts.Count + offset.normalized() * 30,
                });
            }
            //8 is the width of a part
            if (shouldMakeEnemyLeave)
            {
                Audio.Play(Event.Scenes_FinaleBeamUp);

                // From point: the player's ship offset by 8 per part, 10 units higher. To point:
                // the enemy's ship offset by 8 per part.
                Vec from = s.ship.GetWorldPos(s, c) + new Vec(8.0, 0.0) * s.ship.parts.Count + new Vec(0.0, -10);
                Vec to = c.otherShip.GetWorldPos(s, c) + new Vec(8.0, 0.0) * c.otherShip.parts.Count;

                // Starts at the enemy end; dragVel holds the difference between the two points,
                // from minus to.
                PFX.combatAlpha.Add(new Particle
                {
                    sprite = Spr.effects_frozenFriend,
                    sizeMode = SizeMode.Parabola,
                    lifetime = 2.0,
                    size = 1,
                    vel = new Vec(0.0, 0.0),
                    dragCoef = 0.9,
                    dragVel = new Vec(from.x - to.x, from.y - to.y),
                    pos = to,
                });
                c.fx.Add(new GlowFX
                {
                    color = new Color(0.0, 0.5, 1.0, 1),
                    pos = to,
                    size = new Vec(512, 512),
                });
            }
        }
        // Applies to every phase, including boundary, which later overwrites flash and shake with
        // stronger values.
        s.flash = new Color(0.0, 0.2, 1.0, 1).gain(0.5);
        s.shake = 2;
        //realtime reorderings
        if (phase == FinaleCombatPhase.dizzy)
        {
            // Dizzy keeps the opening ship and pilot and only raises it to 2 hull and 5 shield.
            c.otherShip.hullMax = 2;
            c.otherShip.hull = 2;
            c.otherShip.shieldMaxBase = 5;
            c.otherShip.Add(Status.shield, 5);
        }
        if (phase == FinaleCombatPhase.riggs)
        {
            // Each later setup queues the same sequence: a 2-unit delay, the dialogue for the
            // phase just ended, a move, a discard, a new player turn, and an AFinaleUpdate
            // carrying the reward card. Energy is zeroed directly, before the queued actions run.
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Dizzy_2" });
            c.Queue(new AStatus { status = Status.autododgeRight, statusAmount = 3, targetPlayer = false });
            // The move size is the gap between the two ships' x positions plus 3. Example: player
            // at 7, enemy at 10 gives 7 - 10 + 3 = 0.
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 3 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, musicState = FinaleMusicState.firstthree, cards = new() { new BlockShot() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            character = new Character { type = "riggs", loopTag = "crystallized" };
            // Six setups (riggs through shard) each add one, so base energy rises from 1 to 7 if
            // each runs once.
            s.ship.baseEnergy++;
            // The pilot being replaced becomes a crew member with that pilot's deck.
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.dizzy), deckType = Deck.dizzy });
            c.otherShip.hullMax = 3;
            c.otherShip.hull = 3;
            c.otherShip.shieldMaxBase = 3;
            c.otherShip.Add(Status.shield, 3);
        }
        if (phase == FinaleCombatPhase.peri)
        {
            s.characters[0].loopTag = "transition";
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Riggs_1" });
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 3 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new EvasiveShot() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            character = new Character { type = "peri", loopTag = "crystallized" };
            s.ship.baseEnergy++;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.riggs), deckType = Deck.riggs });
            ghostShipVar = GhostShipVariant.Ares;
            // The Ares hull gets armored cannon parts at both ends; the intents for peri fire from
            // indexes 0 and 3, which are these two parts.
            c.otherShip.parts = new() {
                new(){type = PType.cannon, skin = "wing_ares", damageModifier = PDamMod.armor},
                new(){type = PType.cockpit,skin = "cockpit_lawless"},
                new(){type = PType.missiles, skin = "missiles_lawless"},
                new(){type = PType.cannon, skin = "wing_ares", damageModifier = PDamMod.armor, flip = true}
            };
            finaleShipName = "A-686 \"Ares\"?";
            c.otherShip.hullMax = 6;
            c.otherShip.hull = 6;
            c.otherShip.shieldMaxBase = 2;
            c.otherShip.Add(Status.shield, 2);
        }
        if (phase == FinaleCombatPhase.goat)
        {
            // Music is set directly here instead of through AFinaleUpdate.
            musicState = FinaleMusicState.nextfour;
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Peri_1" });
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 3 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new MultiShot() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            // Queue order: a repair kit at each of indexes 0 to 5, then an attack from each, then
            // upgraded attack drones at 0, 2 and 4, then a one-step enemy move.
            for (int i = 0; i < 6; i += 1)
            {
                c.Queue(new ASpawn { thing = new RepairKit(), fromPlayer = false, fromX = i, timer = 0.2 });
            }
            for (int i = 0; i < 6; i += 1)
            {
                c.Queue(new AAttack { targetPlayer = true, fromX = i, fast = true });
            }
            for (int i = 0; i < 6; i += 2)
            {
                c.Queue(new ASpawn { thing = new AttackDrone { upgraded = true, targetPlayer = true }, fromPlayer = false, fromX = i, timer = 0.5 });
            }
            c.Queue(new AMove { dir = 1, targetPlayer = false });
            s.characters[0].loopTag = "transition";
            character = new Character { type = "goat", loopTag = "crystallized" };
            s.ship.baseEnergy++;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.peri), deckType = Deck.peri });
            ghostShipVar = GhostShipVariant.Jupiter;
            c.otherShip.parts = new() {
                new(){type = PType.wing, skin = "wing_jupiter_c"},
                new(){type = PType.empty, skin = "scaffolding_jupiter"},
                new(){type = PType.wing, skin = "wing_jupiter_b", damageModifier = PDamMod.weak},
                new(){type = PType.missiles, skin = "missiles_jupiter"},
                new(){type = PType.cockpit, skin = "cockpit_jupiter"},
                new(){type = PType.wing, skin = "wing_jupiter_d", flip = true}
            };
            finaleShipName = "JP-87-95 \"Jupiter\"?";
            c.otherShip.hullMax = 12;
            // Starts at 1 hull out of 12, behind 6 shield.
            c.otherShip.hull = 1;
            c.otherShip.shieldMaxBase = 6;
            c.otherShip.Add(Status.shield, 6);
        }
        if (phase == FinaleCombatPhase.eunice)
        {
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Goat_1" });
            // Eunice's move offset is 4, one more than the other phases use.
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 4 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new AttackDroneCard() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            character = new Character { type = "pirate", loopTag = "crystallized" };
            s.ship.baseEnergy++;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.goat), deckType = Deck.goat });
            ghostShipVar = GhostShipVariant.Fireball;
            c.otherShip.parts = new() {
                new(){type = PType.cannon, skin = "wing_pirate"},
                new(){type = PType.cockpit},
                new(){type = PType.missiles, skin = "cannon_lawless"},
                new(){type = PType.cannon, skin = "wing_pirate", flip = true}
            };
            finaleShipName = "Fireball?";
            c.otherShip.hullMax = 15;
            c.otherShip.hull = 15;
            // Fireball starts with no shield capacity and no shield status.
            c.otherShip.shieldMaxBase = 0;
        }
        if (phase == FinaleCombatPhase.hacker)
        {
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Eunice_1" });
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 3 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new EMPSlug() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            character = new Character { type = "hacker", loopTag = "crystallized" };
            s.ship.baseEnergy++;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.eunice), deckType = Deck.eunice });
            ghostShipVar = GhostShipVariant.Tiderunner;
            // Two parts are created active; index 4 is the cannon that both hacker intents fire
            // from.
            c.otherShip.parts = new() {
                new(){type = PType.cockpit, skin = "cockpit_tiderunner"},
                new(){type = PType.missiles,skin = "missiles_boat", active = true},
                new(){type = PType.empty, skin = "scaffolding_boat"},
                new(){type = PType.empty, skin = "scaffolding_boat"},
                new(){type = PType.cannon, skin = "cannon_boat", active = true},
                new(){type = PType.wing, skin = "wing_tiderunner", flip = true}
            };
            finaleShipName = "The Tiderunner?";
            c.otherShip.hullMax = 6;
            c.otherShip.hull = 6;
            c.otherShip.shieldMaxBase = 7;
            c.otherShip.Add(Status.shield, 7);
        }
        if (phase == FinaleCombatPhase.shard)
        {
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Hacker_1" });
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 3 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new ShuffleShot() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            // Shard keeps the Tiderunner parts from the hacker phase and only resets hull and
            // shield.
            s.characters[0].loopTag = "being";
            character = new Character { type = "shard", loopTag = "crystallized" };
            s.ship.baseEnergy++;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.hacker), deckType = Deck.hacker });
            ghostShipVar = GhostShipVariant.Tiderunner;
            c.otherShip.hullMax = 6;
            c.otherShip.hull = 6;
            c.otherShip.shieldMaxBase = 7;
            c.otherShip.Add(Status.shield, 7);
        }
        if (phase == FinaleCombatPhase.evilriggs)
        {
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_Books_1" });
            // Offset 0, so the move size is just the gap between the two x positions.
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 0 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            // Unlike the earlier setups, this one grants no card and no base energy, but it
            // switches the music.
            c.Queue(new AFinaleUpdate { musicState = FinaleMusicState.evilriggs, betweenPhases = false, spawnAnimation = 1 });
            character = new Character { type = "pirateBoss", loopTag = "crystallized" };
            ghostShipVar = GhostShipVariant.EvilRiggs;
            s.characters.Add(new Character() { type = EnumExtensions.Key(Deck.shard), deckType = Deck.shard });
            finaleShipName = "The Dreadnought?";
            s.characters[0].loopTag = "transition";
            // Twelve parts; PhaseIntents for evilriggs derives its attacks and missiles from these
            // skins and types.
            c.otherShip.parts = new() {
            new Part { type = PType.wing, skin = "wing_sandwich" },
            new Part { type = PType.wing, skin = "wing_lawless" },
            new Part { type = PType.cannon, skin = "cannon_lawless" },
            new Part { type = PType.missiles, skin = "missiles_apollo" ,damageModifier = PDamMod.weak },
            new Part { type = PType.cannon,skin = "cannon_drone" },
            new Part { type = PType.cockpit, skin = "cockpit_lawlessGiant" },
            new Part { type = PType.cockpit, skin = "cockpit_lawlessGiant",flip = true },
            new Part { type = PType.cannon, skin = "cannon_lawless" },
            new Part { type = PType.missiles, skin = "missiles_apollo", stunnable = true},
            new Part { type = PType.missiles, skin = "missiles_lawless", stunnable = true},
            new Part { type = PType.wing, skin = "wing_lawless", flip = true },
            new Part { type = PType.wing, skin = "wing_sandwich", flip = true },
            };
            c.otherShip.hullMax = 24;
            c.otherShip.hull = 24;
            c.otherShip.shieldMaxBase = 12;
            c.otherShip.Add(Status.shield, 12);
        }
        // No base energy or crew gain; the ship is rebuilt randomly by MakeAMessOfTheEnemyShip,
        // and hull is set to 40 after it.
        if (phase == FinaleCombatPhase.bigcrystal)
        {
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_PirateBoss_1" });
            c.Queue(new AMove { dir = s.ship.x - c.otherShip.x + 2 });
            c.energy = 0;
            c.Queue(new ADiscard { });
            c.Queue(new AStartPlayerTurn { });
            c.Queue(new AFinaleUpdate { betweenPhases = false, cards = new() { new EvilRiggsCard() { upgrade = Upgrade.A } }, spawnAnimation = 1 });
            character = new Character { type = "crystal" };
            finaleShipName = "???";
            s.characters[0].loopTag = "being";
            ghostShipVar = GhostShipVariant.Final;
            MakeAMessOfTheEnemyShip(s, c);
            c.otherShip.hullMax = 40;
            c.otherShip.hull = 40;
            c.otherShip.shieldMaxBase = 0;
        }
        // Assigns fresh intents to the rebuilt ship at once. Each intent's fromX must be a valid
        // index into the enemy's parts.
        if (phase != FinaleCombatPhase.boundary)
        {
            List<Intent> intents = PhaseIntents(s, c);
            foreach (Intent intent in intents)
            {
                if (c.otherShip.parts[intent.fromX] != null)
                {
                    c.otherShip.parts[intent.fromX].intent = intent;
                }
            }
        }
        // The riggs phase tags every part intent with the saveTheCrewShout dialogue, which runs
        // after the intents above are assigned.
        if (phase == FinaleCombatPhase.riggs)
        {
            foreach (Part part in c.otherShip.parts)
            {
                if (part.intent != null)
                {
                    part.intent.dialogueTag = "saveTheCrewShout";
                }
            }
        }
        // Final phase: it wipes the player's cards, statuses and the field, and replaces the enemy
        // with 45 crystal cannons. The enemy is placed 17 units left of the player with 36 hull.
        // The block then queues eight overdrive stacks split by dialogue, and deals a fixed hand.
        if (phase == FinaleCombatPhase.boundary)
        {
            musicState = FinaleMusicState.boundary;
            s.characters[0].loopTag = "feralGlitch";
            finalPhase = true;
            c.cardActions.Clear();
            c.hand.Clear();
            c.discard.Clear();
            c.exhausted.Clear();
            s.deck.Clear();
            s.ship.statusEffects.Clear();
            c.stuff.Clear();
            ghostShipVar = GhostShipVariant.Crystal;
            // Each part gets a crystal_ skin from NextRandInt() % 4, a random flip, and a vertical
            // offset from NextRandInt() % 5.
            c.otherShip.parts = Enumerable.Range(0, 45).Select(i => new Part { type = PType.cannon, skin = "crystal_" + (Mutil.NextRandInt() % 4).ToString(), flip = Mutil.NextRand() < 0.5, offset = new Vec(0, Mutil.NextRandInt() % 5) }).ToList();
            // Every one of the 45 parts gets a fast 1-damage attack from its own index.
            for (int i = 0; i < c.otherShip.parts.Count; i += 1)
            {
                c.otherShip.parts[i].intent = new IntentAttack { fromX = i, damage = 1, fast = true };
            }
            c.otherShip.chassisUnder = "chassisInfiniteVoidSpecial";
            // xLerped is set too, so the ship is drawn at the new position at once instead of
            // sliding there.
            c.otherShip.x = s.ship.x - 17;
            c.otherShip.xLerped = c.otherShip.x;
            c.otherShip.hullMax = 36;
            c.otherShip.hull = 36;
            c.otherShip.statusEffects.Clear();
            c.otherShip.shieldMaxBase = 0;
            s.flash = new Color(0.0, 0.5, 1.0, 1).gain(2);
            s.shake = 3;
            c.energy = 1;
            c.Queue(new ADelay { time = 0, timer = 2 });
            c.Queue(new AMidCombatDialogue { script = "Finale_LastMidcombatCutscene_1" });
            c.Queue(new ADelay { time = 1 });
            // Eight queued overdrive stacks for the enemy, in two groups of four separated by
            // dialogue.
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 1 });
            c.Queue(new AMidCombatDialogue { script = "Finale_LastMidcombatCutscene_2" });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 0.5 });
            c.Queue(new AStatus { status = Status.overdrive, statusAmount = 1, targetPlayer = false, timer = 1 });
            c.Queue(new AMidCombatDialogue { script = "Finale_LastMidcombatCutscene_3" });
            c.Queue(new ADelay { time = 0.8 });
            c.Queue(new AAddCard { card = new AcidCannon(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new WeakenHull(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new Strafe(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new Battalion(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new HellsHeartCard(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new CleanExhaustCard(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new ZeroDraw(), destination = CardDestination.Hand });
            c.Queue(new AAddCard { card = new EvilRiggsCard(), destination = CardDestination.Hand });
            c.Queue(new ADelay { time = 1 });
            // Added after a one-unit delay, at hand position 4.
            c.Queue(new AAddCard { card = new PrismAttackCard(), destination = CardDestination.Hand, handPosition = 4 });
        }
    }
    /// <summary>
    /// Builds an 8-part ship: a sandwich wing, six deep copies of random unskinned common parts,
    /// and a flipped wing. DeepCopy keeps two slots from sharing one Part object.
    /// </summary>
    void MakeAMessOfTheEnemyShip(State s, Combat c)
    {
        List<Part> common = new()
        {
            new Part { type = PType.cockpit},
            new Part { type = PType.cannon},
            new Part { type = PType.missiles},
            new Part { type = PType.empty}
        };
        List<Part> finalEnemyShip = new() { new Part { type = PType.wing, skin = "wing_sandwich" } };
        for (int i = 0; i < 6; i += 1)
        {
            finalEnemyShip.Add(Mutil.DeepCopy(common[Mutil.NextRandInt() % 4]));
        }
        finalEnemyShip.Add(new Part { type = PType.wing, flip = true });
        // Once the boundary phase has begun, the crystal ship must not be replaced.
        if (!finalPhase)
        {
            c.otherShip.parts = finalEnemyShip;
        }
    }
    /// <summary>
    /// Returns the enemy's intents for the current phase. Most phases use fixed part indexes
    /// matching the ship their setup built; evilriggs and bigcrystal scan the actual parts.
    /// </summary>
    List<Intent> PhaseIntents(State s, Combat c)
    {
        FinaleCombatPhase phase = GetCurrentPhase(s, c);
        if (phase == FinaleCombatPhase.start)
        {
            return new() { new IntentAttack { damage = 2, fromX = 2 } };
        }
        if (phase == FinaleCombatPhase.dizzy)
        {
            return new() { new IntentAttack { damage = 2, fromX = 2 } };
        }
        if (phase == FinaleCombatPhase.riggs)
        {
            return new() { new IntentAttack { damage = 3, fromX = 2 } };
        }
        if (phase == FinaleCombatPhase.peri)
        {
            return new() {
            new IntentAttack { fromX = 0, damage = 1, multiHit = 3 },
            new IntentAttack { fromX = 3, damage = 1, multiHit = 3}
            };
        }
        if (phase == FinaleCombatPhase.goat)
        {
            return new() {
            new IntentSpawn { thing = new AttackDrone { upgraded = true, targetPlayer = true }, fromX = 0 },
            new IntentSpawn { thing = new AttackDrone { upgraded = true, targetPlayer = true }, fromX = 2 },
            new IntentSpawn { thing = new AttackDrone { upgraded = true, targetPlayer = true }, fromX = 4 },
            };
        }
        if (phase == FinaleCombatPhase.eunice)
        {
            return new() {
            new IntentAttack { fromX = 3, damage = 3, status = Status.heat, statusAmount = 3 },
            new IntentAttack { fromX = 0, damage = 3, status = Status.heat, statusAmount = 3 }
            };
        }
        if (phase == FinaleCombatPhase.hacker)
        {
            return new() {
            new IntentAttack { fromX = 4, damage = 3 },
            new IntentAttack { fromX = 4, damage = 1, multiHit = 2 }
            };
        }
        if (phase == FinaleCombatPhase.shard)
        {
            return new() {
            new IntentAttack { fromX = 1, damage = 2, multiHit = 2 },
            new IntentAttack { fromX = 4, damage = 1, multiHit = 4 }
            };
        }
        // Example with the Dreadnought parts: wing_lawless at 1 and 10 attack for 1,
        // cannon_lawless at 2 and 7 for 2, cannon_drone at 4 for 1, and the missile parts at 3, 8
        // and 9 act.
        if (phase == FinaleCombatPhase.evilriggs)
        {
            List<Intent> ret = new();
            for (int i = 0; i < c.otherShip.parts.Count; i += 1)
            {
                if (c.otherShip.parts[i].type == PType.cannon || c.otherShip.parts[i].skin == "wing_lawless")
                {
                    ret.Add(new IntentAttack { damage = c.otherShip.parts[i].skin == "cannon_lawless" ? 2 : 1, fromX = i, fast = true });
                }
                if (c.otherShip.parts[i].type == PType.missiles)
                {
                    // Missile parts alternate by turn: even aiCounter gives each one 1 temp
                    // shield, odd gives a normal missile.
                    if (aiCounter % 2 == 0)
                    {
                        ret.Add(new IntentStatus { targetSelf = true, status = Status.tempShield, amount = 1, fromX = i });
                    }
                    else
                    {
                        ret.Add(new IntentMissile { missileType = MissileType.normal, fromX = i });
                    }
                }

            }
            return ret;
        }
        // Every cannon attacks for 3 and every missile bay launches; the rerolled ship from
        // PhaseActions decides how many of each there are.
        if (phase == FinaleCombatPhase.bigcrystal)
        {
            List<Intent> ret = new();
            for (int i = 0; i < c.otherShip.parts.Count; i += 1)
            {
                if (c.otherShip.parts[i].type == PType.cannon || c.otherShip.parts[i].skin == "wing_lawless")
                {
                    ret.Add(new IntentAttack { damage = 3, fromX = i, fast = true });
                }
                if (c.otherShip.parts[i].type == PType.missiles)
                {
                    ret.Add(new IntentMissile { missileType = MissileType.normal, fromX = i });
                }
            }
            return ret;
        }
        return new();
    }
    /// <summary>
    /// Returns the enemy's movement and spawn actions for the current phase. Inside PickNextIntent,
    /// aiCounter has already been incremented when this runs.
    /// </summary>
    List<CardAction> PhaseActions(State s, Combat c)
    {
        FinaleCombatPhase phase = GetCurrentPhase(s, c);
        if (phase == FinaleCombatPhase.start)
        {
            // Because the increment comes first, the first turn sees 1, so the enemy holds still
            // only on the first turn.
            if (aiCounter == 0 || aiCounter == 1)
            {
                return new();
            }
            return AIHelpers.MoveToAimAt(s, c.otherShip, s.ship, 2, 99);
        }
        if (phase == FinaleCombatPhase.dizzy)
        {
            return AIHelpers.MoveToAimAt(s, c.otherShip, s.ship, 2, 99);
        }
        if (phase == FinaleCombatPhase.riggs)
        {
            // Moves by the full gap between the x positions after gaining 3 autododgeRight.
            int moveDir = s.ship.x - c.otherShip.x;
            return new() {
            new AStatus { status = Status.autododgeRight, statusAmount = 3, targetPlayer = false},
            new AMove { dir = moveDir }
            };
        }
        if (phase == FinaleCombatPhase.peri)
        {
            return AIHelpers.MoveToAimAt(s, c.otherShip, s.ship, 2, 99);
        }
        if (phase == FinaleCombatPhase.goat)
        {
            return AIHelpers.Move(PlayerIsLeftishOfBoss(s, c, c.otherShip) ? -1 : 1);
        }
        if (phase == FinaleCombatPhase.eunice)
        {
            return AIHelpers.Move(PlayerIsLeftishOfBoss(s, c, c.otherShip) ? -3 : 3);
        }
        if (phase == FinaleCombatPhase.hacker)
        {
            // Alternates between turns: odd aiCounter moves 2, even moves -2.
            int moveDir = ((aiCounter + 1) % 2 == 0) ? 2 : -2;
            return new() { new AMove { dir = moveDir } };
        }
        if (phase == FinaleCombatPhase.shard)
        {
            // Moves 2, then spawns geodes at indexes 0, 1 and 5 aimed at the player; the middle
            // one has a bubble shield.
            return new() {
            new AMove { targetPlayer = false, dir = 2 },
            new ASpawn { thing = new Geode { targetPlayer = true }, fromPlayer = false, fromX=0},
            new ASpawn { thing = new Geode { targetPlayer = true, bubbleShield = true }, fromPlayer = false, fromX=1},
            new ASpawn { thing = new Geode { targetPlayer = true }, fromPlayer = false, fromX=5},
            };
        }
        if (phase == FinaleCombatPhase.evilriggs)
        {
            return AIHelpers.Move(PlayerIsLeftishOfBoss(s, c, c.otherShip) ? -2 : 2);
        }
        if (phase == FinaleCombatPhase.bigcrystal)
        {
            // Rerolls the ship every turn. PickNextIntent evaluates actions before intents, so the
            // intents are built from the new parts.
            MakeAMessOfTheEnemyShip(s, c);
            return AIHelpers.Move(PlayerIsLeftishOfBoss(s, c, c.otherShip) ? -3 : 3);
        }
        return new();
    }
    /// <summary>
    /// Compares the player's ship x plus half its part count plus 1 against the enemy's ship x plus
    /// half its part count, using integer halves.
    /// </summary>
    public bool PlayerIsLeftishOfBoss(State s, Combat c, Ship ownShip)
    {
        int ownShipSize = ownShip.parts.Count;
        int playerShipSize = s.ship.parts.Count;
        // Example: player at 7 with 11 parts gives 7 + 5 + 1 = 13; enemy at 10 with 4 parts gives
        // 10 + 2 = 12, so the result is false.
        return s.ship.x + playerShipSize / 2 + 1 <= ownShip.x + ownShipSize / 2;
    }
    /// <summary>
    /// Passes the pre-increment counter to MoveSet. The lambda runs after the increment, so
    /// PhaseActions and PhaseIntents see the new value.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // The initializer evaluates actions before intents, which matters in bigcrystal, where
        // PhaseActions replaces the parts that PhaseIntents then reads.
        return MoveSet(aiCounter++, () =>
            {
                return new EnemyDecision
                {
                    actions = PhaseActions(s, c),
                    intents = PhaseIntents(s, c),
                };
            }
        );
    }
}
