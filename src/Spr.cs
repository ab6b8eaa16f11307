/// <summary>
/// Sprite ids. Each field names its file under Data/sprites/ through SpritePath; see SpriteMapping.
/// Some values are fixed because code casts numbers to Spr.
/// </summary>
public enum Spr
{
	/// <summary>
	/// Value 0 is default(Spr), so any Spr field or array slot that is never assigned names this
	/// GeminiCore sprite, not artifacts_Unknown (24). Each name is its path with every / turned
	/// into _ and .png dropped, so an entry for "x/y.png" would be named x_y.
	/// </summary>
	[SpritePath("artifacts/GeminiCore.png")]
	artifacts_GeminiCore = 0,
	/// <summary>
	/// _left and _right follow their base at 1 and 2. In every artifact group a variant sits
	/// directly after its plain sprite, as the _on, _off, _hard and _harder entries below do.
	/// </summary>
	[SpritePath("artifacts/GeminiCore_left.png")]
	artifacts_GeminiCore_left = 1,
	[SpritePath("artifacts/GeminiCore_right.png")]
	artifacts_GeminiCore_right = 2,
	[SpritePath("artifacts/HARDMODE.png")]
	artifacts_HARDMODE = 3,
	[SpritePath("artifacts/HARDMODE_hard.png")]
	artifacts_HARDMODE_hard = 4,
	/// <summary>
	/// harder is HARDMODE + 2 (3 + 2 = 5). An offset of 1 from a base reaches only the first
	/// variant, so stepping by offset needs to know how many variants a group has.
	/// </summary>
	[SpritePath("artifacts/HARDMODE_harder.png")]
	artifacts_HARDMODE_harder = 5,
	[SpritePath("artifacts/IgnitionCoil.png")]
	artifacts_IgnitionCoil = 6,
	[SpritePath("artifacts/IgnitionCoil_on.png")]
	artifacts_IgnitionCoil_on = 7,
	[SpritePath("artifacts/MultiThreading.png")]
	artifacts_MultiThreading = 8,
	[SpritePath("artifacts/MultiThreading_off.png")]
	artifacts_MultiThreading_off = 9,
	[SpritePath("artifacts/Piercer.png")]
	artifacts_Piercer = 10,
	[SpritePath("artifacts/Piercer_off.png")]
	artifacts_Piercer_off = 11,
	[SpritePath("artifacts/RevengeDrive.png")]
	artifacts_RevengeDrive = 12,
	[SpritePath("artifacts/RevengeDrive_off.png")]
	artifacts_RevengeDrive_off = 13,
	[SpritePath("artifacts/ScrapArmor.png")]
	artifacts_ScrapArmor = 14,
	[SpritePath("artifacts/ScrapArmor_off.png")]
	artifacts_ScrapArmor_off = 15,
	[SpritePath("artifacts/ShardEnchanter.png")]
	artifacts_ShardEnchanter = 16,
	[SpritePath("artifacts/ShardEnchanter_off.png")]
	artifacts_ShardEnchanter_off = 17,
	[SpritePath("artifacts/SharpEdges.png")]
	artifacts_SharpEdges = 18,
	[SpritePath("artifacts/SharpEdges_off.png")]
	artifacts_SharpEdges_off = 19,
	[SpritePath("artifacts/StandbyMode.png")]
	artifacts_StandbyMode = 20,
	[SpritePath("artifacts/StandbyMode_on.png")]
	artifacts_StandbyMode_on = 21,
	[SpritePath("artifacts/StunCalibrator.png")]
	artifacts_StunCalibrator = 22,
	[SpritePath("artifacts/StunCalibrator_off.png")]
	artifacts_StunCalibrator_off = 23,
	/// <summary>
	/// Unknown has no variant, so the next value, 25, already belongs to ZeroDoubler;
	/// artifacts_Unknown + 1 is not an Unknown variant.
	/// </summary>
	[SpritePath("artifacts/Unknown.png")]
	artifacts_Unknown = 24,
	[SpritePath("artifacts/ZeroDoubler.png")]
	artifacts_ZeroDoubler = 25,
	[SpritePath("artifacts/ZeroDoubler_off.png")]
	artifacts_ZeroDoubler_off = 26,
	/// <summary>
	/// The six asteroid sprites hold 27 through 32 in number order, so asteroid n is 26 + n, for
	/// example asteroid_4 = 30. A seventh would need a value outside this run, because 33 is
	/// already atlas and every later value is fixed.
	/// </summary>
	[SpritePath("asteroids/asteroid_1.png")]
	asteroids_asteroid_1 = 27,
	[SpritePath("asteroids/asteroid_2.png")]
	asteroids_asteroid_2 = 28,
	[SpritePath("asteroids/asteroid_3.png")]
	asteroids_asteroid_3 = 29,
	[SpritePath("asteroids/asteroid_4.png")]
	asteroids_asteroid_4 = 30,
	[SpritePath("asteroids/asteroid_5.png")]
	asteroids_asteroid_5 = 31,
	[SpritePath("asteroids/asteroid_6.png")]
	asteroids_asteroid_6 = 32,
	/// <summary>
	/// atlas.png lies directly in the sprite folder, so its name has no folder prefix and it sorts
	/// between asteroids and bg.
	/// </summary>
	[SpritePath("atlas.png")]
	atlas = 33,
	[SpritePath("bg/abandoned_shipyard.png")]
	bg_abandoned_shipyard = 34,
	/// <summary>
	/// artemis_bits 1 to 3 take 35 to 37, so bits n is 34 + n; the bubbles entries (39 to 41) keep
	/// the same number-to-offset step.
	/// </summary>
	[SpritePath("bg/artemis_bits_1.png")]
	bg_artemis_bits_1 = 35,
	[SpritePath("bg/artemis_bits_2.png")]
	bg_artemis_bits_2 = 36,
	[SpritePath("bg/artemis_bits_3.png")]
	bg_artemis_bits_3 = 37,
	[SpritePath("bg/artemis_hero.png")]
	bg_artemis_hero = 38,
	[SpritePath("bg/bg_bubbles_1.png")]
	bg_bg_bubbles_1 = 39,
	[SpritePath("bg/bg_bubbles_2.png")]
	bg_bg_bubbles_2 = 40,
	[SpritePath("bg/bg_bubbles_3.png")]
	bg_bg_bubbles_3 = 41,
	[SpritePath("bg/bg_core_rocks.png")]
	bg_bg_core_rocks = 42,
	[SpritePath("bg/bg_core_rocks_inner.png")]
	bg_bg_core_rocks_inner = 43,
	[SpritePath("bg/books_crystal_seat.png")]
	bg_books_crystal_seat = 44,
	[SpritePath("bg/cafe.png")]
	bg_cafe = 45,
	[SpritePath("bg/castle_1.png")]
	bg_castle_1 = 46,
	[SpritePath("bg/castle_2.png")]
	bg_castle_2 = 47,
	[SpritePath("bg/cats_peach_0.png")]
	bg_cats_peach_0 = 48,
	[SpritePath("bg/cats_yammy_0.png")]
	bg_cats_yammy_0 = 49,
	[SpritePath("bg/clouds_castle.png")]
	bg_clouds_castle = 50,
	[SpritePath("bg/cobalt_hero_back.png")]
	bg_cobalt_hero_back = 51,
	[SpritePath("bg/cobalt_hero_front.png")]
	bg_cobalt_hero_front = 52,
	[SpritePath("bg/cobalt_singularity.png")]
	bg_cobalt_singularity = 53,
	/// <summary>
	/// cobalt_singularity_Strong (54) is the plain singularity sprite + 1.
	/// </summary>
	[SpritePath("bg/cobalt_singularity_Strong.png")]
	bg_cobalt_singularity_Strong = 54,
	[SpritePath("bg/conveyor.png")]
	bg_conveyor = 55,
	[SpritePath("bg/crime_station.png")]
	bg_crime_station = 56,
	/// <summary>
	/// crystal_1 through crystal_8 run 57 to 64, so crystal n is 56 + n; for example crystal_5 =
	/// 61.
	/// </summary>
	[SpritePath("bg/crystal_1.png")]
	bg_crystal_1 = 57,
	[SpritePath("bg/crystal_2.png")]
	bg_crystal_2 = 58,
	[SpritePath("bg/crystal_3.png")]
	bg_crystal_3 = 59,
	[SpritePath("bg/crystal_4.png")]
	bg_crystal_4 = 60,
	[SpritePath("bg/crystal_5.png")]
	bg_crystal_5 = 61,
	[SpritePath("bg/crystal_6.png")]
	bg_crystal_6 = 62,
	[SpritePath("bg/crystal_7.png")]
	bg_crystal_7 = 63,
	[SpritePath("bg/crystal_8.png")]
	bg_crystal_8 = 64,
	[SpritePath("bg/desert_orbit.png")]
	bg_desert_orbit = 65,
	/// <summary>
	/// The desertStuff names sort as text, so values do not follow the trailing number:
	/// desert_stuff1 = 67, desert_stuff10 = 68 through desert_stuff16 = 74, then desert_stuff2 = 75
	/// through desert_stuff9 = 82. Adding 1 to desert_stuff1 gives desert_stuff10, not
	/// desert_stuff2.
	/// </summary>
	[SpritePath("bg/desertStuff/desert_combat_bg.png")]
	bg_desertStuff_desert_combat_bg = 66,
	[SpritePath("bg/desertStuff/desert_stuff1.png")]
	bg_desertStuff_desert_stuff1 = 67,
	[SpritePath("bg/desertStuff/desert_stuff10.png")]
	bg_desertStuff_desert_stuff10 = 68,
	[SpritePath("bg/desertStuff/desert_stuff11.png")]
	bg_desertStuff_desert_stuff11 = 69,
	[SpritePath("bg/desertStuff/desert_stuff12.png")]
	bg_desertStuff_desert_stuff12 = 70,
	[SpritePath("bg/desertStuff/desert_stuff13.png")]
	bg_desertStuff_desert_stuff13 = 71,
	[SpritePath("bg/desertStuff/desert_stuff14.png")]
	bg_desertStuff_desert_stuff14 = 72,
	[SpritePath("bg/desertStuff/desert_stuff15.png")]
	bg_desertStuff_desert_stuff15 = 73,
	[SpritePath("bg/desertStuff/desert_stuff16.png")]
	bg_desertStuff_desert_stuff16 = 74,
	/// <summary>
	/// desert_stuff2 resumes at 75 after the two-digit entries; for n from 2 to 9, desert_stuff n
	/// is 73 + n, e.g. desert_stuff5 = 78.
	/// </summary>
	[SpritePath("bg/desertStuff/desert_stuff2.png")]
	bg_desertStuff_desert_stuff2 = 75,
	[SpritePath("bg/desertStuff/desert_stuff3.png")]
	bg_desertStuff_desert_stuff3 = 76,
	[SpritePath("bg/desertStuff/desert_stuff4.png")]
	bg_desertStuff_desert_stuff4 = 77,
	[SpritePath("bg/desertStuff/desert_stuff5.png")]
	bg_desertStuff_desert_stuff5 = 78,
	[SpritePath("bg/desertStuff/desert_stuff6.png")]
	bg_desertStuff_desert_stuff6 = 79,
	[SpritePath("bg/desertStuff/desert_stuff7.png")]
	bg_desertStuff_desert_stuff7 = 80,
	[SpritePath("bg/desertStuff/desert_stuff8.png")]
	bg_desertStuff_desert_stuff8 = 81,
	[SpritePath("bg/desertStuff/desert_stuff9.png")]
	bg_desertStuff_desert_stuff9 = 82,
	[SpritePath("bg/drake_batboy_meetup.png")]
	bg_drake_batboy_meetup = 83,
	[SpritePath("bg/exhaustPort.png")]
	bg_exhaustPort = 84,
	/// <summary>
	/// exhaustPort_alarm (85) is the plain exhaustPort sprite + 1.
	/// </summary>
	[SpritePath("bg/exhaustPort_alarm.png")]
	bg_exhaustPort_alarm = 85,
	/// <summary>
	/// factoryPane_1 through factoryPane_7 take 86 to 92, so pane n is 85 + n.
	/// </summary>
	[SpritePath("bg/factoryPane_1.png")]
	bg_factoryPane_1 = 86,
	[SpritePath("bg/factoryPane_2.png")]
	bg_factoryPane_2 = 87,
	[SpritePath("bg/factoryPane_3.png")]
	bg_factoryPane_3 = 88,
	[SpritePath("bg/factoryPane_4.png")]
	bg_factoryPane_4 = 89,
	[SpritePath("bg/factoryPane_5.png")]
	bg_factoryPane_5 = 90,
	[SpritePath("bg/factoryPane_6.png")]
	bg_factoryPane_6 = 91,
	[SpritePath("bg/factoryPane_7.png")]
	bg_factoryPane_7 = 92,
	/// <summary>
	/// The finale ship sprites sort big, small, tiny (93 to 95) by spelling.
	/// </summary>
	[SpritePath("bg/finaleShips/finale_ship_big_1.png")]
	bg_finaleShips_finale_ship_big_1 = 93,
	[SpritePath("bg/finaleShips/finale_ship_small_1.png")]
	bg_finaleShips_finale_ship_small_1 = 94,
	[SpritePath("bg/finaleShips/finale_ship_tiny_1.png")]
	bg_finaleShips_finale_ship_tiny_1 = 95,
	[SpritePath("bg/fog_dense.png")]
	bg_fog_dense = 96,
	[SpritePath("bg/forest_orbit.png")]
	bg_forest_orbit = 97,
	[SpritePath("bg/forest_tree.png")]
	bg_forest_tree = 98,
	[SpritePath("bg/god.png")]
	bg_god = 99,
	[SpritePath("bg/greebles240.png")]
	bg_greebles240 = 100,
	[SpritePath("bg/hover_ship_a.png")]
	bg_hover_ship_a = 101,
	[SpritePath("bg/hover_ship_b.png")]
	bg_hover_ship_b = 102,
	[SpritePath("bg/hub_bg.png")]
	bg_hub_bg = 103,
	[SpritePath("bg/hub_fg.png")]
	bg_hub_fg = 104,
	/// <summary>
	/// husks 1 to 8 (105 to 112) and jaggedrocks 1 to 7 (113 to 119) are back to back, so husks_8 +
	/// 1 is jaggedrocks_1, not a ninth husk.
	/// </summary>
	[SpritePath("bg/husks_1.png")]
	bg_husks_1 = 105,
	[SpritePath("bg/husks_2.png")]
	bg_husks_2 = 106,
	[SpritePath("bg/husks_3.png")]
	bg_husks_3 = 107,
	[SpritePath("bg/husks_4.png")]
	bg_husks_4 = 108,
	[SpritePath("bg/husks_5.png")]
	bg_husks_5 = 109,
	[SpritePath("bg/husks_6.png")]
	bg_husks_6 = 110,
	[SpritePath("bg/husks_7.png")]
	bg_husks_7 = 111,
	[SpritePath("bg/husks_8.png")]
	bg_husks_8 = 112,
	[SpritePath("bg/jaggedrocks_1.png")]
	bg_jaggedrocks_1 = 113,
	[SpritePath("bg/jaggedrocks_2.png")]
	bg_jaggedrocks_2 = 114,
	[SpritePath("bg/jaggedrocks_3.png")]
	bg_jaggedrocks_3 = 115,
	[SpritePath("bg/jaggedrocks_4.png")]
	bg_jaggedrocks_4 = 116,
	[SpritePath("bg/jaggedrocks_5.png")]
	bg_jaggedrocks_5 = 117,
	[SpritePath("bg/jaggedrocks_6.png")]
	bg_jaggedrocks_6 = 118,
	[SpritePath("bg/jaggedrocks_7.png")]
	bg_jaggedrocks_7 = 119,
	[SpritePath("bg/lightning.png")]
	bg_lightning = 120,
	[SpritePath("bg/memory.png")]
	bg_memory = 121,
	[SpritePath("bg/memory_clear.png")]
	bg_memory_clear = 122,
	[SpritePath("bg/memory_frame.png")]
	bg_memory_frame = 123,
	[SpritePath("bg/missile_bg.png")]
	bg_missile_bg = 124,
	[SpritePath("bg/nebula_gnat.png")]
	bg_nebula_gnat = 125,
	[SpritePath("bg/nebula_trippy.png")]
	bg_nebula_trippy = 126,
	[SpritePath("bg/nebula_trippy_fg.png")]
	bg_nebula_trippy_fg = 127,
	[SpritePath("bg/outro_bg.png")]
	bg_outro_bg = 128,
	[SpritePath("bg/outro_fg.png")]
	bg_outro_fg = 129,
	[SpritePath("bg/rewards.png")]
	bg_rewards = 130,
	/// <summary>
	/// scrap has entries 1 to 6 (131 to 136) and then scrap_8; there is no scrap_7 member, so the
	/// number-to-value step (130 + n) holds only up to scrap_6.
	/// </summary>
	[SpritePath("bg/scrap_1.png")]
	bg_scrap_1 = 131,
	[SpritePath("bg/scrap_2.png")]
	bg_scrap_2 = 132,
	[SpritePath("bg/scrap_3.png")]
	bg_scrap_3 = 133,
	[SpritePath("bg/scrap_4.png")]
	bg_scrap_4 = 134,
	[SpritePath("bg/scrap_5.png")]
	bg_scrap_5 = 135,
	[SpritePath("bg/scrap_6.png")]
	bg_scrap_6 = 136,
	/// <summary>
	/// scrap_8 takes 137, the slot right after scrap_6; 130 + 8 = 138 is bg_sharpWalls_conveyor48.
	/// </summary>
	[SpritePath("bg/scrap_8.png")]
	bg_scrap_8 = 137,
	[SpritePath("bg/sharpWalls_conveyor48.png")]
	bg_sharpWalls_conveyor48 = 138,
	[SpritePath("bg/ship_warp.png")]
	bg_ship_warp = 139,
	[SpritePath("bg/shipyard_platform.png")]
	bg_shipyard_platform = 140,
	[SpritePath("bg/shipyard_scaffolding.png")]
	bg_shipyard_scaffolding = 141,
	[SpritePath("bg/shuttle.png")]
	bg_shuttle = 142,
	[SpritePath("bg/space_station_alt.png")]
	bg_space_station_alt = 143,
	[SpritePath("bg/space_station_hull.png")]
	bg_space_station_hull = 144,
	[SpritePath("bg/sport_location.png")]
	bg_sport_location = 145,
	[SpritePath("bg/star_near_blur_x.png")]
	bg_star_near_blur_x = 146,
	[SpritePath("bg/station_ring.png")]
	bg_station_ring = 147,
	[SpritePath("bg/stoneGuyAsteroid.png")]
	bg_stoneGuyAsteroid = 148,
	[SpritePath("bg/sunshine.png")]
	bg_sunshine = 149,
	[SpritePath("bg/sunshine_it.png")]
	bg_sunshine_it = 150,
	[SpritePath("bg/train_tracks.png")]
	bg_train_tracks = 151,
	[SpritePath("bg/tunnel_480.png")]
	bg_tunnel_480 = 152,
	[SpritePath("bg/tunnel_base.png")]
	bg_tunnel_base = 153,
	[SpritePath("bg/tunnel_dragon_480.png")]
	bg_tunnel_dragon_480 = 154,
	[SpritePath("bg/vaultButton.png")]
	bg_vaultButton = 155,
	[SpritePath("bg/warp_glow.png")]
	bg_warp_glow = 156,
	[SpritePath("bg/weird_space_station.png")]
	bg_weird_space_station = 157,
	[SpritePath("bg/zone_warp.png")]
	bg_zone_warp = 158,
	/// <summary>
	/// bigNumbers (159) is alone in its folder, between the bg run that ends at bg_zone_warp (158)
	/// and the button sprites from 160.
	/// </summary>
	[SpritePath("bignumbers/bigNumbers.png")]
	bignumbers_bigNumbers = 159,
	[SpritePath("ButtonBox/tlr_light.png")]
	ButtonBox_tlr_light = 160,
	[SpritePath("ButtonBox/tlr_main.png")]
	ButtonBox_tlr_main = 161,
	[SpritePath("buttons/artifact_glow.png")]
	buttons_artifact_glow = 162,
	[SpritePath("buttons/artifact_hover.png")]
	buttons_artifact_hover = 163,
	[SpritePath("buttons/artifact_normal.png")]
	buttons_artifact_normal = 164,
	/// <summary>
	/// base_gray and its down, on and over states are 165 to 168, so each state is the plain gray
	/// sprite + 1, + 2 or + 3 in spelling order.
	/// </summary>
	[SpritePath("buttons/base_gray.png")]
	buttons_base_gray = 165,
	[SpritePath("buttons/base_gray_down.png")]
	buttons_base_gray_down = 166,
	[SpritePath("buttons/base_gray_on.png")]
	buttons_base_gray_on = 167,
	[SpritePath("buttons/base_gray_over.png")]
	buttons_base_gray_over = 168,
	[SpritePath("buttons/duh_cmon_sprite_buttons_plain_on.png")]
	buttons_duh_cmon_sprite_buttons_plain_on = 169,
	[SpritePath("buttons/duh_cmon_sprite_buttons_plain_press_on.png")]
	buttons_duh_cmon_sprite_buttons_plain_press_on = 170,
	[SpritePath("buttons/eyeball_peek_overlay.png")]
	buttons_eyeball_peek_overlay = 171,
	[SpritePath("buttons/eyeball_underlay.png")]
	buttons_eyeball_underlay = 172,
	/// <summary>
	/// move_leftright_on (174) is move_leftright + 1, but the moveDrone group below does not keep
	/// that spacing.
	/// </summary>
	[SpritePath("buttons/move_leftright.png")]
	buttons_move_leftright = 173,
	[SpritePath("buttons/move_leftright_on.png")]
	buttons_move_leftright_on = 174,
	/// <summary>
	/// moveDrone groups four sprites by spelling: moveDrone 175, moveDrone_big 176,
	/// moveDrone_big_on 177, moveDrone_on 178. So the _on form of the small button is its base + 3
	/// while the big one's is big + 1; the selectShip group at 182 to 185 has the same layout.
	/// </summary>
	[SpritePath("buttons/moveDrone.png")]
	buttons_moveDrone = 175,
	[SpritePath("buttons/moveDrone_big.png")]
	buttons_moveDrone_big = 176,
	[SpritePath("buttons/moveDrone_big_on.png")]
	buttons_moveDrone_big_on = 177,
	[SpritePath("buttons/moveDrone_on.png")]
	buttons_moveDrone_on = 178,
	[SpritePath("buttons/popup_line.png")]
	buttons_popup_line = 179,
	[SpritePath("buttons/select_normal.png")]
	buttons_select_normal = 180,
	[SpritePath("buttons/select_over.png")]
	buttons_select_over = 181,
	[SpritePath("buttons/selectShip.png")]
	buttons_selectShip = 182,
	[SpritePath("buttons/selectShip_big.png")]
	buttons_selectShip_big = 183,
	[SpritePath("buttons/selectShip_big_on.png")]
	buttons_selectShip_big_on = 184,
	[SpritePath("buttons/selectShip_on.png")]
	buttons_selectShip_on = 185,
	[SpritePath("buttons/tiderunnerMove.png")]
	buttons_tiderunnerMove = 186,
	/// <summary>
	/// vault, vault_locked, vault_on, vault_play and vault_seen hold 187 to 191 in spelling order,
	/// so comparing their values only compares spellings.
	/// </summary>
	[SpritePath("buttons/vault.png")]
	buttons_vault = 187,
	[SpritePath("buttons/vault_locked.png")]
	buttons_vault_locked = 188,
	[SpritePath("buttons/vault_on.png")]
	buttons_vault_on = 189,
	[SpritePath("buttons/vault_play.png")]
	buttons_vault_play = 190,
	[SpritePath("buttons/vault_seen.png")]
	buttons_vault_seen = 191,
	/// <summary>
	/// The cards folder runs from AbyssalVisions (192) to Zoom (276), sorted as if case were
	/// ignored, which is why colorless (209) falls between ChiselAndSledge and Corrode and dizzy
	/// (214) between DesperateMeasures and Dodge.
	/// </summary>
	[SpritePath("cards/AbyssalVisions.png")]
	cards_AbyssalVisions = 192,
	[SpritePath("cards/Ace.png")]
	cards_Ace = 193,
	[SpritePath("cards/AggressiveArmoring.png")]
	cards_AggressiveArmoring = 194,
	[SpritePath("cards/Anchor.png")]
	cards_Anchor = 195,
	/// <summary>
	/// Anchor_Overlay (196) follows Anchor (195) directly.
	/// </summary>
	[SpritePath("cards/Anchor_Overlay.png")]
	cards_Anchor_Overlay = 196,
	[SpritePath("cards/BigShield.png")]
	cards_BigShield = 197,
	[SpritePath("cards/BlockerBurnout.png")]
	cards_BlockerBurnout = 198,
	[SpritePath("cards/BlockShot.png")]
	cards_BlockShot = 199,
	[SpritePath("cards/BloodstoneBolt.png")]
	cards_BloodstoneBolt = 200,
	[SpritePath("cards/BooksRocks.png")]
	cards_BooksRocks = 201,
	[SpritePath("cards/BooksShard.png")]
	cards_BooksShard = 202,
	[SpritePath("cards/BooksShield.png")]
	cards_BooksShield = 203,
	[SpritePath("cards/BooksShieldSword.png")]
	cards_BooksShieldSword = 204,
	[SpritePath("cards/BoostCapacitors.png")]
	cards_BoostCapacitors = 205,
	[SpritePath("cards/Cannon.png")]
	cards_Cannon = 206,
	[SpritePath("cards/Catch.png")]
	cards_Catch = 207,
	[SpritePath("cards/ChiselAndSledge.png")]
	cards_ChiselAndSledge = 208,
	[SpritePath("cards/colorless.png")]
	cards_colorless = 209,
	[SpritePath("cards/Corrode.png")]
	cards_Corrode = 210,
	[SpritePath("cards/Deflection.png")]
	cards_Deflection = 211,
	[SpritePath("cards/Desktop.png")]
	cards_Desktop = 212,
	[SpritePath("cards/DesperateMeasures.png")]
	cards_DesperateMeasures = 213,
	[SpritePath("cards/dizzy.png")]
	cards_dizzy = 214,
	[SpritePath("cards/Dodge.png")]
	cards_Dodge = 215,
	[SpritePath("cards/DrakeCannon.png")]
	cards_DrakeCannon = 216,
	[SpritePath("cards/DrakeTech.png")]
	cards_DrakeTech = 217,
	[SpritePath("cards/eunice.png")]
	cards_eunice = 218,
	[SpritePath("cards/ExtraBattery.png")]
	cards_ExtraBattery = 219,
	[SpritePath("cards/Fleetfoot.png")]
	cards_Fleetfoot = 220,
	[SpritePath("cards/Flux.png")]
	cards_Flux = 221,
	[SpritePath("cards/GarnetGatling.png")]
	cards_GarnetGatling = 222,
	[SpritePath("cards/goat.png")]
	cards_goat = 223,
	[SpritePath("cards/hacker.png")]
	cards_hacker = 224,
	[SpritePath("cards/HandCannon.png")]
	cards_HandCannon = 225,
	[SpritePath("cards/Heat.png")]
	cards_Heat = 226,
	[SpritePath("cards/HeatSink.png")]
	cards_HeatSink = 227,
	[SpritePath("cards/Inverter.png")]
	cards_Inverter = 228,
	[SpritePath("cards/Juke.png")]
	cards_Juke = 229,
	[SpritePath("cards/MagiBattery.png")]
	cards_MagiBattery = 230,
	[SpritePath("cards/Meteor.png")]
	cards_Meteor = 231,
	[SpritePath("cards/MineralDeposit.png")]
	cards_MineralDeposit = 232,
	[SpritePath("cards/Mitosis.png")]
	cards_Mitosis = 233,
	[SpritePath("cards/MultiBlast.png")]
	cards_MultiBlast = 234,
	[SpritePath("cards/MultiShot.png")]
	cards_MultiShot = 235,
	[SpritePath("cards/Options.png")]
	cards_Options = 236,
	[SpritePath("cards/Overclock.png")]
	cards_Overclock = 237,
	[SpritePath("cards/Overdrive.png")]
	cards_Overdrive = 238,
	[SpritePath("cards/OverflowingPower.png")]
	cards_OverflowingPower = 239,
	[SpritePath("cards/Overpower.png")]
	cards_Overpower = 240,
	[SpritePath("cards/OwnerMissing.png")]
	cards_OwnerMissing = 241,
	[SpritePath("cards/Panic.png")]
	cards_Panic = 242,
	[SpritePath("cards/Payback.png")]
	cards_Payback = 243,
	[SpritePath("cards/PerfectSpecimen.png")]
	cards_PerfectSpecimen = 244,
	[SpritePath("cards/peri.png")]
	cards_peri = 245,
	[SpritePath("cards/PowerPlay.png")]
	cards_PowerPlay = 246,
	[SpritePath("cards/Prepare.png")]
	cards_Prepare = 247,
	[SpritePath("cards/Prism.png")]
	cards_Prism = 248,
	[SpritePath("cards/QuickThinking.png")]
	cards_QuickThinking = 249,
	[SpritePath("cards/Release.png")]
	cards_Release = 250,
	[SpritePath("cards/Repairs.png")]
	cards_Repairs = 251,
	[SpritePath("cards/riggs.png")]
	cards_riggs = 252,
	[SpritePath("cards/Save.png")]
	cards_Save = 253,
	[SpritePath("cards/ScootLeft.png")]
	cards_ScootLeft = 254,
	[SpritePath("cards/ScootRight.png")]
	cards_ScootRight = 255,
	[SpritePath("cards/shard.png")]
	cards_shard = 256,
	[SpritePath("cards/Shield.png")]
	cards_Shield = 257,
	[SpritePath("cards/ShieldGun.png")]
	cards_ShieldGun = 258,
	[SpritePath("cards/ShieldSurge.png")]
	cards_ShieldSurge = 259,
	[SpritePath("cards/sportorb.png")]
	cards_sportorb = 260,
	[SpritePath("cards/Strafe.png")]
	cards_Strafe = 261,
	[SpritePath("cards/StunCharge.png")]
	cards_StunCharge = 262,
	/// <summary>
	/// SwizzleShift_Flipped (264) is its base card + 1, but the Adaptability and
	/// OverflowingPowerAlt pairs further down put the _Flipped sprite one below the base, so no
	/// single offset finds a card's flipped sprite.
	/// </summary>
	[SpritePath("cards/SwizzleShift.png")]
	cards_SwizzleShift = 263,
	[SpritePath("cards/SwizzleShift_Flipped.png")]
	cards_SwizzleShift_Flipped = 264,
	[SpritePath("cards/Terminal.png")]
	cards_Terminal = 265,
	[SpritePath("cards/TestCardV2.png")]
	cards_TestCardV2 = 266,
	[SpritePath("cards/ThinkTwice.png")]
	cards_ThinkTwice = 267,
	[SpritePath("cards/Trash.png")]
	cards_Trash = 268,
	[SpritePath("cards/TrashFumes.png")]
	cards_TrashFumes = 269,
	[SpritePath("cards/Vamoose.png")]
	cards_Vamoose = 270,
	[SpritePath("cards/WaveBeam.png")]
	cards_WaveBeam = 271,
	[SpritePath("cards/WeakenHull.png")]
	cards_WeakenHull = 272,
	[SpritePath("cards/Whip1.png")]
	cards_Whip1 = 273,
	[SpritePath("cards/Whip2.png")]
	cards_Whip2 = 274,
	[SpritePath("cards/ZeroDraw.png")]
	cards_ZeroDraw = 275,
	[SpritePath("cards/Zoom.png")]
	cards_Zoom = 276,
	/// <summary>
	/// The shard borders sort by spelling: border_shard 278, border_shard_rare 279,
	/// border_shard_uncommon 280. That is not Rarity's common-to-rare order, so 278 +
	/// (int)Rarity.uncommon = 279 gives the rare border, not the uncommon one.
	/// </summary>
	[SpritePath("cardShared/border_missing.png")]
	cardShared_border_missing = 277,
	[SpritePath("cardShared/border_shard.png")]
	cardShared_border_shard = 278,
	[SpritePath("cardShared/border_shard_rare.png")]
	cardShared_border_shard_rare = 279,
	[SpritePath("cardShared/border_shard_uncommon.png")]
	cardShared_border_shard_uncommon = 280,
	[SpritePath("cardShared/card_outline.png")]
	cardShared_card_outline = 281,
	[SpritePath("cardShared/outline.png")]
	cardShared_outline = 282,
	/// <summary>
	/// rare (283), rare_glow (284) and uncommon (285) follow the same spelling order as the
	/// borders.
	/// </summary>
	[SpritePath("cardShared/rare.png")]
	cardShared_rare = 283,
	[SpritePath("cardShared/rare_glow.png")]
	cardShared_rare_glow = 284,
	[SpritePath("cardShared/uncommon.png")]
	cardShared_uncommon = 285,
	[SpritePath("cardShared/unplayable.png")]
	cardShared_unplayable = 286,
	/// <summary>
	/// cat blink, dizzy and dizzy_dead hold 287 to 289; cards_dizzy at 214 is a separate member
	/// with its own path.
	/// </summary>
	[SpritePath("cat/blink.png")]
	cat_blink = 287,
	[SpritePath("cat/dizzy.png")]
	cat_dizzy = 288,
	[SpritePath("cat/dizzy_dead.png")]
	cat_dizzy_dead = 289,
	/// <summary>
	/// The path is three levels deep, which gives the doubled comp in
	/// characters_comp_comp_neutral_0.
	/// </summary>
	[SpritePath("characters/comp/comp_neutral_0.png")]
	characters_comp_comp_neutral_0 = 290,
	/// <summary>
	/// checkbox values pair off then on: big_off 291, big_on 292, normal_off 293, normal_on 294, so
	/// on = off + 1 and a normal box is its big counterpart + 2.
	/// </summary>
	[SpritePath("checkbox/big_off.png")]
	checkbox_big_off = 291,
	[SpritePath("checkbox/big_on.png")]
	checkbox_big_on = 292,
	[SpritePath("checkbox/normal_off.png")]
	checkbox_normal_off = 293,
	[SpritePath("checkbox/normal_on.png")]
	checkbox_normal_on = 294,
	[SpritePath("cockpit/boot.png")]
	cockpit_boot = 295,
	[SpritePath("cockpit/cobalt_core.png")]
	cockpit_cobalt_core = 296,
	[SpritePath("cockpit/cockpit.png")]
	cockpit_cockpit = 297,
	[SpritePath("cockpit/deletionChamber.png")]
	cockpit_deletionChamber = 298,
	[SpritePath("cockpit/engineeringDeck.png")]
	cockpit_engineeringDeck = 299,
	[SpritePath("cockpit/main_menu_bg.png")]
	cockpit_main_menu_bg = 300,
	[SpritePath("cockpit/new_run_mock.png")]
	cockpit_new_run_mock = 301,
	[SpritePath("cockpit/shield_overlay.png")]
	cockpit_shield_overlay = 302,
	/// <summary>
	/// combat_energy (303) is the only combat member below 659; the combat pile sprites are
	/// numbered from 1208 at the end.
	/// </summary>
	[SpritePath("combat/energy.png")]
	combat_energy = 303,
	/// <summary>
	/// Each corner pair puts the plain icon first and _hover at + 1: cards 304/305, main_menu
	/// 306/307, map 308/309.
	/// </summary>
	[SpritePath("corner/cards.png")]
	corner_cards = 304,
	[SpritePath("corner/cards_hover.png")]
	corner_cards_hover = 305,
	[SpritePath("corner/main_menu.png")]
	corner_main_menu = 306,
	[SpritePath("corner/main_menu_hover.png")]
	corner_main_menu_hover = 307,
	[SpritePath("corner/map.png")]
	corner_map = 308,
	[SpritePath("corner/map_hover.png")]
	corner_map_hover = 309,
	/// <summary>
	/// drones_asteroid (310) and drones_asteroidShard (311) are icons_asteroid and
	/// icons_asteroidShard minus 152, but that gap holds for these two only: for attackDrone, 312 +
	/// 152 = 464 is icons_attack, while icons_attackDrone is 465.
	/// </summary>
	[SpritePath("drones/asteroid.png")]
	drones_asteroid = 310,
	[SpritePath("drones/asteroidShard.png")]
	drones_asteroidShard = 311,
	[SpritePath("drones/attackDrone.png")]
	drones_attackDrone = 312,
	[SpritePath("drones/attackDroneMk2.png")]
	drones_attackDroneMk2 = 313,
	/// <summary>
	/// The containers do not follow their numbers: container_1 314, container_10 315, container_11
	/// 316, container_2 to container_4 at 317 to 319, then four buttons_eyeball members take 320 to
	/// 323, and container_5 to container_9 resume at 324 to 328. container_4 + 1 is
	/// buttons_eyeball, not container_5.
	/// </summary>
	[SpritePath("drones/container_1.png")]
	drones_container_1 = 314,
	[SpritePath("drones/container_10.png")]
	drones_container_10 = 315,
	[SpritePath("drones/container_11.png")]
	drones_container_11 = 316,
	[SpritePath("drones/container_2.png")]
	drones_container_2 = 317,
	[SpritePath("drones/container_3.png")]
	drones_container_3 = 318,
	[SpritePath("drones/container_4.png")]
	drones_container_4 = 319,
	/// <summary>
	/// These eyeball buttons sit among the drone containers rather than with the other buttons (160
	/// to 191). A member is identified by its value, not its place in the list, so moving these
	/// lines changes nothing as long as 320 to 323 stay with the same names.
	/// </summary>
	[SpritePath("buttons/eyeball.png")]
	buttons_eyeball = 320,
	[SpritePath("buttons/eyeball_on.png")]
	buttons_eyeball_on = 321,
	[SpritePath("buttons/eyeball_peek.png")]
	buttons_eyeball_peek = 322,
	[SpritePath("buttons/eyeball_peek_on.png")]
	buttons_eyeball_peek_on = 323,
	/// <summary>
	/// container_5 picks up at 324; for n from 5 to 9, container n is 319 + n, e.g. container_7 =
	/// 326.
	/// </summary>
	[SpritePath("drones/container_5.png")]
	drones_container_5 = 324,
	[SpritePath("drones/container_6.png")]
	drones_container_6 = 325,
	[SpritePath("drones/container_7.png")]
	drones_container_7 = 326,
	[SpritePath("drones/container_8.png")]
	drones_container_8 = 327,
	[SpritePath("drones/container_9.png")]
	drones_container_9 = 328,
	[SpritePath("drones/crystalDrone.png")]
	drones_crystalDrone = 329,
	[SpritePath("drones/energyDrone.png")]
	drones_energyDrone = 330,
	[SpritePath("drones/football.png")]
	drones_football = 331,
	[SpritePath("drones/footballGoal.png")]
	drones_footballGoal = 332,
	[SpritePath("drones/indestructibleDrone.png")]
	drones_indestructibleDrone = 333,
	[SpritePath("drones/jupiterDrone.png")]
	drones_jupiterDrone = 334,
	[SpritePath("drones/repairKit.png")]
	drones_repairKit = 335,
	[SpritePath("drones/sevenDrone.png")]
	drones_sevenDrone = 336,
	[SpritePath("drones/shield.png")]
	drones_shield = 337,
	[SpritePath("drones/shieldDrone.png")]
	drones_shieldDrone = 338,
	[SpritePath("drones/spaceMineBig.png")]
	drones_spaceMineBig = 339,
	[SpritePath("drones/spaceMineNarrow.png")]
	drones_spaceMineNarrow = 340,
	/// <summary>
	/// yehudi sprites: left 341, right 342, windup_left 343, windup_right 344. In both pairs right
	/// = left + 1, and a windup sprite is its plain side + 2.
	/// </summary>
	[SpritePath("drones/yehudi_left.png")]
	drones_yehudi_left = 341,
	[SpritePath("drones/yehudi_right.png")]
	drones_yehudi_right = 342,
	[SpritePath("drones/yehudi_windup_left.png")]
	drones_yehudi_windup_left = 343,
	[SpritePath("drones/yehudi_windup_right.png")]
	drones_yehudi_windup_right = 344,
	/// <summary>
	/// Frames 0 to 5 of asteroidExplosion take 345 to 350 in frame order, so frame n is
	/// asteroidExplosion_0 + n, e.g. frame 3 = 348. The droneExplosion, missileExhaust and
	/// shieldHit frames below keep the same step of one value per frame.
	/// </summary>
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_0.png")]
	effects_asteroidExplosion_asteroidExplosion_0 = 345,
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_1.png")]
	effects_asteroidExplosion_asteroidExplosion_1 = 346,
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_2.png")]
	effects_asteroidExplosion_asteroidExplosion_2 = 347,
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_3.png")]
	effects_asteroidExplosion_asteroidExplosion_3 = 348,
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_4.png")]
	effects_asteroidExplosion_asteroidExplosion_4 = 349,
	[SpritePath("effects/asteroidExplosion/asteroidExplosion_5.png")]
	effects_asteroidExplosion_asteroidExplosion_5 = 350,
	/// <summary>
	/// circle_128_edgeGlow (351) and circle_512_edgeGlow (352) sit outside the circles folder,
	/// whose three sprites follow at 353 to 355.
	/// </summary>
	[SpritePath("effects/circle_128_edgeGlow.png")]
	effects_circle_128_edgeGlow = 351,
	[SpritePath("effects/circle_512_edgeGlow.png")]
	effects_circle_512_edgeGlow = 352,
	[SpritePath("effects/circles/circle2_512.png")]
	effects_circles_circle2_512 = 353,
	[SpritePath("effects/circles/circle_128.png")]
	effects_circles_circle_128 = 354,
	[SpritePath("effects/circles/circle_512.png")]
	effects_circles_circle_512 = 355,
	[SpritePath("effects/clouds.png")]
	effects_clouds = 356,
	[SpritePath("effects/comp_board.png")]
	effects_comp_board = 357,
	[SpritePath("effects/comp_board_void.png")]
	effects_comp_board_void = 358,
	[SpritePath("effects/comp_board_void_2.png")]
	effects_comp_board_void_2 = 359,
	[SpritePath("effects/crystal_particle_1.png")]
	effects_crystal_particle_1 = 360,
	[SpritePath("effects/crystal_particle_2.png")]
	effects_crystal_particle_2 = 361,
	[SpritePath("effects/crystal_particle_3.png")]
	effects_crystal_particle_3 = 362,
	[SpritePath("effects/decay.png")]
	effects_decay = 363,
	/// <summary>
	/// droneExplosion_0 is 364, so frame n is 364 + n up to frame 5 at 369. effects_flower_bg (370)
	/// comes right after, so a frame index of 6 would land on it.
	/// </summary>
	[SpritePath("effects/droneExplosion/droneExplosion_0.png")]
	effects_droneExplosion_droneExplosion_0 = 364,
	[SpritePath("effects/droneExplosion/droneExplosion_1.png")]
	effects_droneExplosion_droneExplosion_1 = 365,
	[SpritePath("effects/droneExplosion/droneExplosion_2.png")]
	effects_droneExplosion_droneExplosion_2 = 366,
	[SpritePath("effects/droneExplosion/droneExplosion_3.png")]
	effects_droneExplosion_droneExplosion_3 = 367,
	[SpritePath("effects/droneExplosion/droneExplosion_4.png")]
	effects_droneExplosion_droneExplosion_4 = 368,
	[SpritePath("effects/droneExplosion/droneExplosion_5.png")]
	effects_droneExplosion_droneExplosion_5 = 369,
	[SpritePath("effects/flower_bg.png")]
	effects_flower_bg = 370,
	[SpritePath("effects/frozenFriend.png")]
	effects_frozenFriend = 371,
	[SpritePath("effects/glow_512.png")]
	effects_glow_512 = 372,
	[SpritePath("effects/glow_512_gain15.png")]
	effects_glow_512_gain15 = 373,
	[SpritePath("effects/icosphere.png")]
	effects_icosphere = 374,
	/// <summary>
	/// missileExhaust has four frames, 375 to 378; 375 + 4 = 379 is effects_nebula, not a fifth
	/// frame.
	/// </summary>
	[SpritePath("effects/missileExhaust/missileExhaust_0.png")]
	effects_missileExhaust_missileExhaust_0 = 375,
	[SpritePath("effects/missileExhaust/missileExhaust_1.png")]
	effects_missileExhaust_missileExhaust_1 = 376,
	[SpritePath("effects/missileExhaust/missileExhaust_2.png")]
	effects_missileExhaust_missileExhaust_2 = 377,
	[SpritePath("effects/missileExhaust/missileExhaust_3.png")]
	effects_missileExhaust_missileExhaust_3 = 378,
	[SpritePath("effects/nebula.png")]
	effects_nebula = 379,
	[SpritePath("effects/nebula_fg.png")]
	effects_nebula_fg = 380,
	[SpritePath("effects/px.png")]
	effects_px = 381,
	/// <summary>
	/// shieldHit frames 0 to 4 are 382 to 386; 382 + 5 = 387 is effects_ship_shadow.
	/// </summary>
	[SpritePath("effects/shieldHit/shieldHit_0.png")]
	effects_shieldHit_shieldHit_0 = 382,
	[SpritePath("effects/shieldHit/shieldHit_1.png")]
	effects_shieldHit_shieldHit_1 = 383,
	[SpritePath("effects/shieldHit/shieldHit_2.png")]
	effects_shieldHit_shieldHit_2 = 384,
	[SpritePath("effects/shieldHit/shieldHit_3.png")]
	effects_shieldHit_shieldHit_3 = 385,
	[SpritePath("effects/shieldHit/shieldHit_4.png")]
	effects_shieldHit_shieldHit_4 = 386,
	[SpritePath("effects/ship_shadow.png")]
	effects_ship_shadow = 387,
	[SpritePath("effects/spark_flash.png")]
	effects_spark_flash = 388,
	[SpritePath("effects/splode.png")]
	effects_splode = 389,
	[SpritePath("effects/star_map.png")]
	effects_star_map = 390,
	[SpritePath("effects/stars_blur_x.png")]
	effects_stars_blur_x = 391,
	[SpritePath("effects/stars_static.png")]
	effects_stars_static = 392,
	/// <summary>
	/// Adaptability_Flipped (393) is one below Adaptability (394), the reverse of the Swizzle pair.
	/// Both sit inside the effects run with values of their own, outside the cards run at 192 to
	/// 276.
	/// </summary>
	[SpritePath("cards/Adaptability_Flipped.png")]
	cards_Adaptability_Flipped = 393,
	[SpritePath("cards/Adaptability.png")]
	cards_Adaptability = 394,
	/// <summary>
	/// void_tri and its forms take 395 to 401 in spelling order: void_tri, dead, filled, final,
	/// full, fuller, fullest. Only full, fuller and fullest are adjacent in the order their names
	/// suggest; stepping up from void_tri passes dead, filled and final first.
	/// </summary>
	[SpritePath("effects/void_tri.png")]
	effects_void_tri = 395,
	[SpritePath("effects/void_tri_dead.png")]
	effects_void_tri_dead = 396,
	[SpritePath("effects/void_tri_filled.png")]
	effects_void_tri_filled = 397,
	[SpritePath("effects/void_tri_final.png")]
	effects_void_tri_final = 398,
	[SpritePath("effects/void_tri_full.png")]
	effects_void_tri_full = 399,
	[SpritePath("effects/void_tri_fuller.png")]
	effects_void_tri_fuller = 400,
	[SpritePath("effects/void_tri_fullest.png")]
	effects_void_tri_fullest = 401,
	[SpritePath("effects/warp.png")]
	effects_warp = 402,
	/// <summary>
	/// The file name _continue.png starts with an underscore, so joining folder and file gives the
	/// double underscore in folder__continue.
	/// </summary>
	[SpritePath("folder/_continue.png")]
	folder__continue = 403,
	/// <summary>
	/// The pinch, pinch_outline, stapler and thicket atlases take 404 to 407; the noto atlases are
	/// numbered from 1792 at the end.
	/// </summary>
	[SpritePath("fonts/pinch_atlas32.png")]
	fonts_pinch_atlas32 = 404,
	[SpritePath("fonts/pinch_outline_atlas32.png")]
	fonts_pinch_outline_atlas32 = 405,
	[SpritePath("fonts/stapler_atlas32.png")]
	fonts_stapler_atlas32 = 406,
	[SpritePath("fonts/thicket_atlas32.png")]
	fonts_thicket_atlas32 = 407,
	[SpritePath("fullchars/books.png")]
	fullchars_books = 408,
	/// <summary>
	/// Gamepad glyphs come in three blocks: nx 409 to 417, ps 418 to 426, xbox 427 to 435. nx and
	/// xbox list the same buttons in the same order (a, b, l, r, select, x, y, zl, zr), so an xbox
	/// glyph is its nx glyph + 18, e.g. nx_select 413 + 18 = 431 = xbox_select.
	/// </summary>
	[SpritePath("gamepad/nx_a.png")]
	gamepad_nx_a = 409,
	[SpritePath("gamepad/nx_b.png")]
	gamepad_nx_b = 410,
	[SpritePath("gamepad/nx_l.png")]
	gamepad_nx_l = 411,
	[SpritePath("gamepad/nx_r.png")]
	gamepad_nx_r = 412,
	[SpritePath("gamepad/nx_select.png")]
	gamepad_nx_select = 413,
	[SpritePath("gamepad/nx_x.png")]
	gamepad_nx_x = 414,
	[SpritePath("gamepad/nx_y.png")]
	gamepad_nx_y = 415,
	[SpritePath("gamepad/nx_zl.png")]
	gamepad_nx_zl = 416,
	[SpritePath("gamepad/nx_zr.png")]
	gamepad_nx_zr = 417,
	/// <summary>
	/// ps has circle, square and triangle in place of a, b and y, sorted by spelling: circle 418, l
	/// 419, r 420, select 421, square 422, triangle 423, x 424, zl 425, zr 426. The nx-to-xbox
	/// shift does not carry over: nx_l 411 to ps_l 419 is a step of 8, while nx_zl 416 to ps_zl 425
	/// is a step of 9.
	/// </summary>
	[SpritePath("gamepad/ps_circle.png")]
	gamepad_ps_circle = 418,
	[SpritePath("gamepad/ps_l.png")]
	gamepad_ps_l = 419,
	[SpritePath("gamepad/ps_r.png")]
	gamepad_ps_r = 420,
	[SpritePath("gamepad/ps_select.png")]
	gamepad_ps_select = 421,
	[SpritePath("gamepad/ps_square.png")]
	gamepad_ps_square = 422,
	[SpritePath("gamepad/ps_triangle.png")]
	gamepad_ps_triangle = 423,
	[SpritePath("gamepad/ps_x.png")]
	gamepad_ps_x = 424,
	[SpritePath("gamepad/ps_zl.png")]
	gamepad_ps_zl = 425,
	[SpritePath("gamepad/ps_zr.png")]
	gamepad_ps_zr = 426,
	/// <summary>
	/// xbox glyphs close the gamepad run. The blocks go nx, ps, xbox, while Platform numbers Xbox
	/// 1, NX 2 and PS 3, so the block order here does not follow Platform's numbering.
	/// </summary>
	[SpritePath("gamepad/xbox_a.png")]
	gamepad_xbox_a = 427,
	[SpritePath("gamepad/xbox_b.png")]
	gamepad_xbox_b = 428,
	[SpritePath("gamepad/xbox_l.png")]
	gamepad_xbox_l = 429,
	[SpritePath("gamepad/xbox_r.png")]
	gamepad_xbox_r = 430,
	[SpritePath("gamepad/xbox_select.png")]
	gamepad_xbox_select = 431,
	[SpritePath("gamepad/xbox_x.png")]
	gamepad_xbox_x = 432,
	[SpritePath("gamepad/xbox_y.png")]
	gamepad_xbox_y = 433,
	[SpritePath("gamepad/xbox_zl.png")]
	gamepad_xbox_zl = 434,
	[SpritePath("gamepad/xbox_zr.png")]
	gamepad_xbox_zr = 435,
	/// <summary>
	/// The hero sprites take 436 to 440; logo_with_post_flipped (440) is logo_with_post + 1.
	/// </summary>
	[SpritePath("hero/bitly_qr_small.png")]
	hero_bitly_qr_small = 436,
	[SpritePath("hero/hero_demo_overlay.png")]
	hero_hero_demo_overlay = 437,
	[SpritePath("hero/hero_static.png")]
	hero_hero_static = 438,
	[SpritePath("hero/logo_with_post.png")]
	hero_logo_with_post = 439,
	[SpritePath("hero/logo_with_post_flipped.png")]
	hero_logo_with_post_flipped = 440,
	/// <summary>
	/// The hints run is split: hint_card to hint_evade hold 441 to 444, the two OverflowingPowerAlt
	/// card sprites take 445 and 446, and hint_evade_shift_drone resumes at 447, so hint_evade + 1
	/// is a card sprite, not the next hint.
	/// </summary>
	[SpritePath("hints/hint_card.png")]
	hints_hint_card = 441,
	[SpritePath("hints/hint_card_global.png")]
	hints_hint_card_global = 442,
	[SpritePath("hints/hint_escape.png")]
	hints_hint_escape = 443,
	[SpritePath("hints/hint_evade.png")]
	hints_hint_evade = 444,
	/// <summary>
	/// OverflowingPowerAlt_Flipped (445) is one below OverflowingPowerAlt (446), as with
	/// Adaptability; this pair also sits outside the cards run.
	/// </summary>
	[SpritePath("cards/OverflowingPowerAlt_Flipped.png")]
	cards_OverflowingPowerAlt_Flipped = 445,
	[SpritePath("cards/OverflowingPowerAlt.png")]
	cards_OverflowingPowerAlt = 446,
	[SpritePath("hints/hint_evade_shift_drone.png")]
	hints_hint_evade_shift_drone = 447,
	[SpritePath("hints/hint_hazard.png")]
	hints_hint_hazard = 448,
	[SpritePath("hints/hint_missile.png")]
	hints_hint_missile = 449,
	[SpritePath("hints/hint_mystery.png")]
	hints_hint_mystery = 450,
	[SpritePath("hints/hint_shield.png")]
	hints_hint_shield = 451,
	[SpritePath("hints/hint_status.png")]
	hints_hint_status = 452,
	[SpritePath("hints/hint_tempshield.png")]
	hints_hint_tempshield = 453,
	/// <summary>
	/// The icons run goes from icons_ace (454) to icons_x_white (579), largely by spelling. Five
	/// more icon members, the three droneMove icons and the hullMax pair, are numbered above 1700
	/// at the end.
	/// </summary>
	[SpritePath("icons/ace.png")]
	icons_ace = 454,
	[SpritePath("icons/addCard.png")]
	icons_addCard = 455,
	[SpritePath("icons/applyExhaust.png")]
	icons_applyExhaust = 456,
	[SpritePath("icons/applyRecycle.png")]
	icons_applyRecycle = 457,
	[SpritePath("icons/applyRetain.png")]
	icons_applyRetain = 458,
	[SpritePath("icons/armor.png")]
	icons_armor = 459,
	[SpritePath("icons/armor_part.png")]
	icons_armor_part = 460,
	[SpritePath("icons/artifactOffering.png")]
	icons_artifactOffering = 461,
	[SpritePath("icons/asteroid.png")]
	icons_asteroid = 462,
	[SpritePath("icons/asteroidShard.png")]
	icons_asteroidShard = 463,
	[SpritePath("icons/attack.png")]
	icons_attack = 464,
	[SpritePath("icons/attackDrone.png")]
	icons_attackDrone = 465,
	[SpritePath("icons/attackDroneMk2.png")]
	icons_attackDroneMk2 = 466,
	[SpritePath("icons/brittle.png")]
	icons_brittle = 467,
	[SpritePath("icons/bubbleField.png")]
	icons_bubbleField = 468,
	[SpritePath("icons/bubbleShield.png")]
	icons_bubbleShield = 469,
	[SpritePath("icons/buoyant.png")]
	icons_buoyant = 470,
	[SpritePath("icons/bypass.png")]
	icons_bypass = 471,
	[SpritePath("icons/cannonDrone.png")]
	icons_cannonDrone = 472,
	[SpritePath("icons/cardOffering.png")]
	icons_cardOffering = 473,
	[SpritePath("icons/cardPeri.png")]
	icons_cardPeri = 474,
	[SpritePath("icons/catch.png")]
	icons_catch = 475,
	[SpritePath("icons/char_lock.png")]
	icons_char_lock = 476,
	[SpritePath("icons/char_lock_big.png")]
	icons_char_lock_big = 477,
	[SpritePath("icons/cheevo.png")]
	icons_cheevo = 478,
	/// <summary>
	/// Left/right icon pairs put left first and right at left + 1: conveyor 479/480, random_player
	/// 539/540, solarwind 558/559 and spawnOffset 563/564.
	/// </summary>
	[SpritePath("icons/conveyor_left.png")]
	icons_conveyor_left = 479,
	[SpritePath("icons/conveyor_right.png")]
	icons_conveyor_right = 480,
	/// <summary>
	/// crackedAttack (481) and crackedPiercingAttack (482) are far from attack (464) and
	/// piercingAttack (536), so no offset links a plain attack icon to its cracked form.
	/// </summary>
	[SpritePath("icons/crackedAttack.png")]
	icons_crackedAttack = 481,
	[SpritePath("icons/crackedPiercingAttack.png")]
	icons_crackedPiercingAttack = 482,
	[SpritePath("icons/crystalDrone.png")]
	icons_crystalDrone = 483,
	[SpritePath("icons/danger.png")]
	icons_danger = 484,
	[SpritePath("icons/dest_hand.png")]
	icons_dest_hand = 485,
	[SpritePath("icons/destroyCard.png")]
	icons_destroyCard = 486,
	[SpritePath("icons/discardCard.png")]
	icons_discardCard = 487,
	[SpritePath("icons/discardHand.png")]
	icons_discardHand = 488,
	[SpritePath("icons/discount.png")]
	icons_discount = 489,
	[SpritePath("icons/drawCard.png")]
	icons_drawCard = 490,
	[SpritePath("icons/droneFlip.png")]
	icons_droneFlip = 491,
	[SpritePath("icons/droneTurn.png")]
	icons_droneTurn = 492,
	[SpritePath("icons/endTurn.png")]
	icons_endTurn = 493,
	[SpritePath("icons/energy.png")]
	icons_energy = 494,
	[SpritePath("icons/energyDrone.png")]
	icons_energyDrone = 495,
	[SpritePath("icons/env_asteroid.png")]
	icons_env_asteroid = 496,
	[SpritePath("icons/env_binaryStar.png")]
	icons_env_binaryStar = 497,
	[SpritePath("icons/env_binaryStarBad.png")]
	icons_env_binaryStarBad = 498,
	[SpritePath("icons/env_mines.png")]
	icons_env_mines = 499,
	[SpritePath("icons/env_wall.png")]
	icons_env_wall = 500,
	[SpritePath("icons/envHazard.png")]
	icons_envHazard = 501,
	[SpritePath("icons/exhaust.png")]
	icons_exhaust = 502,
	[SpritePath("icons/exhaustHand.png")]
	icons_exhaustHand = 503,
	[SpritePath("icons/expensive.png")]
	icons_expensive = 504,
	[SpritePath("icons/flashFirmware.png")]
	icons_flashFirmware = 505,
	[SpritePath("icons/flipHand.png")]
	icons_flipHand = 506,
	[SpritePath("icons/flippable.png")]
	icons_flippable = 507,
	[SpritePath("icons/floppable.png")]
	icons_floppable = 508,
	[SpritePath("icons/football.png")]
	icons_football = 509,
	[SpritePath("icons/heal.png")]
	icons_heal = 510,
	[SpritePath("icons/heat_warning.png")]
	icons_heat_warning = 511,
	[SpritePath("icons/hurt.png")]
	icons_hurt = 512,
	[SpritePath("icons/indestructibleDrone.png")]
	icons_indestructibleDrone = 513,
	[SpritePath("icons/infinite.png")]
	icons_infinite = 514,
	[SpritePath("icons/invincible_part.png")]
	icons_invincible_part = 515,
	[SpritePath("icons/ionStorm.png")]
	icons_ionStorm = 516,
	[SpritePath("icons/loseArtifact.png")]
	icons_loseArtifact = 517,
	[SpritePath("icons/medusaField.png")]
	icons_medusaField = 518,
	[SpritePath("icons/minus.png")]
	icons_minus = 519,
	[SpritePath("icons/missile_breacher.png")]
	icons_missile_breacher = 520,
	[SpritePath("icons/missile_corrode.png")]
	icons_missile_corrode = 521,
	[SpritePath("icons/missile_heavy.png")]
	icons_missile_heavy = 522,
	[SpritePath("icons/missile_heavy_sword.png")]
	icons_missile_heavy_sword = 523,
	[SpritePath("icons/missile_normal.png")]
	icons_missile_normal = 524,
	[SpritePath("icons/missile_seeker.png")]
	icons_missile_seeker = 525,
	/// <summary>
	/// Two families of movement icons use different layouts: move_enemy_left 526, move_enemy_right
	/// 527, move_player_left 528, move_player_right 529, then moveLeft 530, moveLeftEnemy 531,
	/// moveRight 532, moveRightEnemy 533. In the first family right = left + 1; in the second right
	/// = left + 2, and each Enemy form is its plain icon + 1.
	/// </summary>
	[SpritePath("icons/move_enemy_left.png")]
	icons_move_enemy_left = 526,
	[SpritePath("icons/move_enemy_right.png")]
	icons_move_enemy_right = 527,
	[SpritePath("icons/move_player_left.png")]
	icons_move_player_left = 528,
	[SpritePath("icons/move_player_right.png")]
	icons_move_player_right = 529,
	[SpritePath("icons/moveLeft.png")]
	icons_moveLeft = 530,
	[SpritePath("icons/moveLeftEnemy.png")]
	icons_moveLeftEnemy = 531,
	[SpritePath("icons/moveRight.png")]
	icons_moveRight = 532,
	[SpritePath("icons/moveRightEnemy.png")]
	icons_moveRightEnemy = 533,
	[SpritePath("icons/outgoing.png")]
	icons_outgoing = 534,
	[SpritePath("icons/overheat.png")]
	icons_overheat = 535,
	[SpritePath("icons/piercingAttack.png")]
	icons_piercingAttack = 536,
	[SpritePath("icons/plus.png")]
	icons_plus = 537,
	[SpritePath("icons/questionMark.png")]
	icons_questionMark = 538,
	[SpritePath("icons/random_player_left.png")]
	icons_random_player_left = 539,
	[SpritePath("icons/random_player_right.png")]
	icons_random_player_right = 540,
	[SpritePath("icons/recycle.png")]
	icons_recycle = 541,
	[SpritePath("icons/removeCard.png")]
	icons_removeCard = 542,
	[SpritePath("icons/removeExhaust.png")]
	icons_removeExhaust = 543,
	[SpritePath("icons/repairKit.png")]
	icons_repairKit = 544,
	[SpritePath("icons/retain.png")]
	icons_retain = 545,
	[SpritePath("icons/reverseHand.png")]
	icons_reverseHand = 546,
	[SpritePath("icons/searchCard.png")]
	icons_searchCard = 547,
	[SpritePath("icons/setHealth.png")]
	icons_setHealth = 548,
	[SpritePath("icons/sevenDrone.png")]
	icons_sevenDrone = 549,
	[SpritePath("icons/shardcost.png")]
	icons_shardcost = 550,
	[SpritePath("icons/shardcostoff.png")]
	icons_shardcostoff = 551,
	/// <summary>
	/// shieldMaxNegative (554) is shieldMax (553) + 1.
	/// </summary>
	[SpritePath("icons/shieldDrone.png")]
	icons_shieldDrone = 552,
	[SpritePath("icons/shieldMax.png")]
	icons_shieldMax = 553,
	[SpritePath("icons/shieldMaxNegative.png")]
	icons_shieldMaxNegative = 554,
	[SpritePath("icons/shuffleHand.png")]
	icons_shuffleHand = 555,
	[SpritePath("icons/singleUse.png")]
	icons_singleUse = 556,
	[SpritePath("icons/solar_flare.png")]
	icons_solar_flare = 557,
	[SpritePath("icons/solarwind_left.png")]
	icons_solarwind_left = 558,
	[SpritePath("icons/solarwind_right.png")]
	icons_solarwind_right = 559,
	[SpritePath("icons/spaceMineBig.png")]
	icons_spaceMineBig = 560,
	[SpritePath("icons/spaceMineNarrow.png")]
	icons_spaceMineNarrow = 561,
	[SpritePath("icons/spawn.png")]
	icons_spawn = 562,
	[SpritePath("icons/spawnOffsetLeft.png")]
	icons_spawnOffsetLeft = 563,
	[SpritePath("icons/spawnOffsetRight.png")]
	icons_spawnOffsetRight = 564,
	[SpritePath("icons/sports.png")]
	icons_sports = 565,
	[SpritePath("icons/startCombat.png")]
	icons_startCombat = 566,
	[SpritePath("icons/status_border.png")]
	icons_status_border = 567,
	[SpritePath("icons/status_border_white.png")]
	icons_status_border_white = 568,
	[SpritePath("icons/stun.png")]
	icons_stun = 569,
	[SpritePath("icons/stunnable.png")]
	icons_stunnable = 570,
	[SpritePath("icons/stunShip.png")]
	icons_stunShip = 571,
	[SpritePath("icons/temporary.png")]
	icons_temporary = 572,
	[SpritePath("icons/upgradeCard.png")]
	icons_upgradeCard = 573,
	[SpritePath("icons/upgradeCardRandom.png")]
	icons_upgradeCardRandom = 574,
	[SpritePath("icons/wall.png")]
	icons_wall = 575,
	[SpritePath("icons/wallHurt.png")]
	icons_wallHurt = 576,
	[SpritePath("icons/weak.png")]
	icons_weak = 577,
	[SpritePath("icons/x.png")]
	icons_x = 578,
	[SpritePath("icons/x_white.png")]
	icons_x_white = 579,
	/// <summary>
	/// Map node icons take 580 to 591 by spelling, from map_artifact to map_you_are_here;
	/// map_reticle (588) is a different member from miscUI_reticle (616).
	/// </summary>
	[SpritePath("map/artifact.png")]
	map_artifact = 580,
	[SpritePath("map/battle.png")]
	map_battle = 581,
	[SpritePath("map/boss.png")]
	map_boss = 582,
	[SpritePath("map/elite.png")]
	map_elite = 583,
	[SpritePath("map/exit.png")]
	map_exit = 584,
	[SpritePath("map/map_label.png")]
	map_map_label = 585,
	[SpritePath("map/outline.png")]
	map_outline = 586,
	[SpritePath("map/question.png")]
	map_question = 587,
	[SpritePath("map/reticle.png")]
	map_reticle = 588,
	[SpritePath("map/shop.png")]
	map_shop = 589,
	[SpritePath("map/wormhole.png")]
	map_wormhole = 590,
	[SpritePath("map/you_are_here.png")]
	map_you_are_here = 591,
	[SpritePath("miscUI/check.png")]
	miscUI_check = 592,
	[SpritePath("miscUI/combo_bar.png")]
	miscUI_combo_bar = 593,
	/// <summary>
	/// miscUI_cursor (594) comes just before cursor_1x to cursor_8x at 595 to 602, so cursor_nx is
	/// 594 + n, e.g. cursor_3x = 597, and n = 0 gives the plain cursor.
	/// </summary>
	[SpritePath("miscUI/cursor.png")]
	miscUI_cursor = 594,
	[SpritePath("miscUI/cursor_1x.png")]
	miscUI_cursor_1x = 595,
	[SpritePath("miscUI/cursor_2x.png")]
	miscUI_cursor_2x = 596,
	[SpritePath("miscUI/cursor_3x.png")]
	miscUI_cursor_3x = 597,
	[SpritePath("miscUI/cursor_4x.png")]
	miscUI_cursor_4x = 598,
	[SpritePath("miscUI/cursor_5x.png")]
	miscUI_cursor_5x = 599,
	[SpritePath("miscUI/cursor_6x.png")]
	miscUI_cursor_6x = 600,
	[SpritePath("miscUI/cursor_7x.png")]
	miscUI_cursor_7x = 601,
	[SpritePath("miscUI/cursor_8x.png")]
	miscUI_cursor_8x = 602,
	/// <summary>
	/// demo_ending_zones (603) sits between the cursor and hand runs. hand_nx is 603 + n, e.g.
	/// hand_8x = 611, but n = 0 lands on this sprite, not on a plain hand.
	/// </summary>
	[SpritePath("miscUI/demo_ending_zones.png")]
	miscUI_demo_ending_zones = 603,
	[SpritePath("miscUI/hand_1x.png")]
	miscUI_hand_1x = 604,
	[SpritePath("miscUI/hand_2x.png")]
	miscUI_hand_2x = 605,
	[SpritePath("miscUI/hand_3x.png")]
	miscUI_hand_3x = 606,
	[SpritePath("miscUI/hand_4x.png")]
	miscUI_hand_4x = 607,
	[SpritePath("miscUI/hand_5x.png")]
	miscUI_hand_5x = 608,
	[SpritePath("miscUI/hand_6x.png")]
	miscUI_hand_6x = 609,
	[SpritePath("miscUI/hand_7x.png")]
	miscUI_hand_7x = 610,
	[SpritePath("miscUI/hand_8x.png")]
	miscUI_hand_8x = 611,
	[SpritePath("miscUI/loading_px.png")]
	miscUI_loading_px = 612,
	[SpritePath("miscUI/locked_movement.png")]
	miscUI_locked_movement = 613,
	[SpritePath("miscUI/locked_ship.png")]
	miscUI_locked_ship = 614,
	[SpritePath("miscUI/log_card.png")]
	miscUI_log_card = 615,
	[SpritePath("miscUI/reticle.png")]
	miscUI_reticle = 616,
	[SpritePath("miscUI/reticle_side.png")]
	miscUI_reticle_side = 617,
	[SpritePath("miscUI/thin_paren.png")]
	miscUI_thin_paren = 618,
	[SpritePath("miscUI/tutorial_focus.png")]
	miscUI_tutorial_focus = 619,
	/// <summary>
	/// Each missiontext sprite has a _ja companion one above it: garbo 620/621, grandma 622/623, so
	/// grandma is garbo + 2.
	/// </summary>
	[SpritePath("missiontext/garbo.png")]
	missiontext_garbo = 620,
	[SpritePath("missiontext/garbo_ja.png")]
	missiontext_garbo_ja = 621,
	[SpritePath("missiontext/grandma.png")]
	missiontext_grandma = 622,
	[SpritePath("missiontext/grandma_ja.png")]
	missiontext_grandma_ja = 623,
	/// <summary>
	/// noise1 to noise6 take 624 to 629, so noise n is 623 + n, e.g. noise4 = 627.
	/// </summary>
	[SpritePath("noise/noise1.png")]
	noise_noise1 = 624,
	[SpritePath("noise/noise2.png")]
	noise_noise2 = 625,
	[SpritePath("noise/noise3.png")]
	noise_noise3 = 626,
	[SpritePath("noise/noise4.png")]
	noise_noise4 = 627,
	[SpritePath("noise/noise5.png")]
	noise_noise5 = 628,
	[SpritePath("noise/noise6.png")]
	noise_noise6 = 629,
	[SpritePath("panels/blurb_stem.png")]
	panels_blurb_stem = 630,
	[SpritePath("panels/blurb_stem_vert.png")]
	panels_blurb_stem_vert = 631,
	/// <summary>
	/// The char panels sort as char 632, char_comp_mini 633, char_compOffline_mini 634, char_mini
	/// 635, so char_mini is char + 3, not char + 1.
	/// </summary>
	[SpritePath("panels/char.png")]
	panels_char = 632,
	[SpritePath("panels/char_comp_mini.png")]
	panels_char_comp_mini = 633,
	[SpritePath("panels/char_compOffline_mini.png")]
	panels_char_compOffline_mini = 634,
	[SpritePath("panels/char_mini.png")]
	panels_char_mini = 635,
	[SpritePath("panels/corner_menu.png")]
	panels_corner_menu = 636,
	[SpritePath("panels/enemy.png")]
	panels_enemy = 637,
	[SpritePath("panels/enemy_ship_name.png")]
	panels_enemy_ship_name = 638,
	[SpritePath("panels/env_hazard.png")]
	panels_env_hazard = 639,
	[SpritePath("panels/upgrade_arrow.png")]
	panels_upgrade_arrow = 640,
	/// <summary>
	/// cannon_drill (641) is followed by frames _0 to _3 at 642 to 645, so frame n is 642 + n, not
	/// cannon_drill + n: cannon_drill + 2 is frame 1 (643).
	/// </summary>
	[SpritePath("parts/cannon_drill.png")]
	parts_cannon_drill = 641,
	[SpritePath("parts/cannon_drill_0.png")]
	parts_cannon_drill_0 = 642,
	[SpritePath("parts/cannon_drill_1.png")]
	parts_cannon_drill_1 = 643,
	[SpritePath("parts/cannon_drill_2.png")]
	parts_cannon_drill_2 = 644,
	[SpritePath("parts/cannon_drill_3.png")]
	parts_cannon_drill_3 = 645,
	/// <summary>
	/// empty_crystal 1 to 3 take 646 to 648, so empty_crystal n is 645 + n.
	/// </summary>
	[SpritePath("parts/empty_crystal_1.png")]
	parts_empty_crystal_1 = 646,
	[SpritePath("parts/empty_crystal_2.png")]
	parts_empty_crystal_2 = 647,
	[SpritePath("parts/empty_crystal_3.png")]
	parts_empty_crystal_3 = 648,
	[SpritePath("parts/foot_stone.png")]
	parts_foot_stone = 649,
	/// <summary>
	/// hilight 650, hilight_endcap 651, hilight_toggle_off 652, hilight_toggle_on 653; toggle_on is
	/// toggle_off + 1.
	/// </summary>
	[SpritePath("parts/hilight.png")]
	parts_hilight = 650,
	[SpritePath("parts/hilight_endcap.png")]
	parts_hilight_endcap = 651,
	[SpritePath("parts/hilight_toggle_off.png")]
	parts_hilight_toggle_off = 652,
	[SpritePath("parts/hilight_toggle_on.png")]
	parts_hilight_toggle_on = 653,
	/// <summary>
	/// riggs_suit (654) and ship_parts_cockpit (655) come from one-file folders;
	/// vault_finale_enabled_on (657) is vault_finale_enabled (656) + 1.
	/// </summary>
	[SpritePath("riggs/suit.png")]
	riggs_suit = 654,
	[SpritePath("ship/parts_cockpit.png")]
	ship_parts_cockpit = 655,
	[SpritePath("vault/finale_enabled.png")]
	vault_finale_enabled = 656,
	[SpritePath("vault/finale_enabled_on.png")]
	vault_finale_enabled_on = 657,
	/// <summary>
	/// void_glitch (658) ends the unbroken run from 0. Every member after it has a value of 1208 or
	/// more, so casting any number from 659 to 1207 gives an Spr that matches no member here and
	/// carries no SpritePath.
	/// </summary>
	[SpritePath("void/glitch.png")]
	void_glitch = 658,
	/// <summary>
	/// Each combat pile group is base, _empty, _hover: pile 1208 to 1210, exhaustPile 1212 to 1214.
	/// An exhaust form is the matching pile form + 4, e.g. pile_hover 1210 + 4 = 1214 =
	/// exhaustPile_hover. 1211 has no member, so (Spr)1211 names no sprite here.
	/// </summary>
	[SpritePath("combat/pile.png")]
	combat_pile = 1208,
	[SpritePath("combat/pile_empty.png")]
	combat_pile_empty = 1209,
	[SpritePath("combat/pile_hover.png")]
	combat_pile_hover = 1210,
	[SpritePath("combat/exhaustPile.png")]
	combat_exhaustPile = 1212,
	[SpritePath("combat/exhaustPile_empty.png")]
	combat_exhaustPile_empty = 1213,
	[SpritePath("combat/exhaustPile_hover.png")]
	combat_exhaustPile_hover = 1214,
	/// <summary>
	/// tooltipReminder_on (1731) is tooltipReminder_off (1730) + 1, the same off-then-on spacing as
	/// the checkboxes.
	/// </summary>
	[SpritePath("miscUI/tooltipReminder_off.png")]
	miscUI_tooltipReminder_off = 1730,
	[SpritePath("miscUI/tooltipReminder_on.png")]
	miscUI_tooltipReminder_on = 1731,
	/// <summary>
	/// droneMoveLeft 1754, droneMoveRandom 1755, droneMoveRight 1756: Random sits between the two
	/// sides by spelling, so right is left + 2, not left + 1 as in the conveyor and solarwind
	/// pairs.
	/// </summary>
	[SpritePath("icons/droneMoveLeft.png")]
	icons_droneMoveLeft = 1754,
	[SpritePath("icons/droneMoveRandom.png")]
	icons_droneMoveRandom = 1755,
	[SpritePath("icons/droneMoveRight.png")]
	icons_droneMoveRight = 1756,
	/// <summary>
	/// hullMaxNegative (1791) is hullMax (1790) + 1, the same spacing as shieldMax and
	/// shieldMaxNegative at 553 and 554.
	/// </summary>
	[SpritePath("icons/hullMax.png")]
	icons_hullMax = 1790,
	[SpritePath("icons/hullMaxNegative.png")]
	icons_hullMaxNegative = 1791,
	/// <summary>
	/// Five noto font atlases take 1792 to 1796 in the order main, jp, kr, sc, tc, directly after
	/// the hullMax pair.
	/// </summary>
	[SpritePath("fonts/noto_main_atlas32.png")]
	fonts_noto_main_atlas32 = 1792,
	[SpritePath("fonts/noto_jp_atlas32.png")]
	fonts_noto_jp_atlas32 = 1793,
	[SpritePath("fonts/noto_kr_atlas32.png")]
	fonts_noto_kr_atlas32 = 1794,
	[SpritePath("fonts/noto_sc_atlas32.png")]
	fonts_noto_sc_atlas32 = 1795,
	[SpritePath("fonts/noto_tc_atlas32.png")]
	fonts_noto_tc_atlas32 = 1796,
	/// <summary>
	/// drones_sword (1797) is a drone sprite numbered far from the drones run at 310 to 344.
	/// </summary>
	[SpritePath("drones/sword.png")]
	drones_sword = 1797,
	/// <summary>
	/// spaceThings 0 to 2 take 1798 to 1800, so spaceThings n is 1798 + n; 1800 is the largest
	/// value in the enum.
	/// </summary>
	[SpritePath("bg/spaceThings/0.png")]
	bg_spaceThings_0 = 1798,
	[SpritePath("bg/spaceThings/1.png")]
	bg_spaceThings_1 = 1799,
	/// <summary>
	/// spaceThings_2 ends the enum. A new member needs a value above 1800 unless it takes an
	/// unnamed gap, and taking a gap gives a name to a number that casts already produce.
	/// </summary>
	[SpritePath("bg/spaceThings/2.png")]
	bg_spaceThings_2 = 1800
}
