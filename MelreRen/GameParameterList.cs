/*
 * Declares the game's tunable values as public GameParameter fields on the singleton returned by
 * GameParameterList.Get(), grouped into player, zombie, upgrade, barricade, ally and coin
 * settings. Each field is built with a default value and a quoted label. GameParameterListBase and
 * GameParametersManager find these fields by reflection over public fields, use each field's own
 * name as its key and cache the parameter under it, and a GameParameterReference resolves by that
 * name. Renaming a field therefore changes its key and breaks any reference still storing the old
 * name. A new public field whose type implements IGameParameter is registered automatically, while
 * non-public fields are never seen.
 */
using System;
using UnityEngine;

namespace MelreRen
{
    public class GameParameterList : GameParameterListBase
    {
        /// <summary>
        /// Header only groups the following fields under a caption in the Unity Inspector; it
        /// changes neither keys nor values.
        /// </summary>
        [Header("General PC")]
        public GameParameter<float> ShootRange = new GameParameter<float>(15, "Shoot Range");

        /// <summary>
        /// Label and field name differ here, so a reference must store InvicibilityCooldown, not
        /// the label text.
        /// </summary>
        public GameParameter<float> InvicibilityCooldown = new GameParameter<float>(1, "Invicibility");

        [Header("General Zombie")]
        public GameParameter<float> MaxZombieSpeed = new GameParameter<float>(20, "Max Zombie Speed");

        /// <summary>
        /// String parameters carry formula source text rather than numbers; every formula default
        /// in this class is a single abort(...) call whose message names that formula, not a usable
        /// expression.
        /// </summary>
        public GameParameter<string> LevelDifficultyFormula = new GameParameter<string>("abort(\"No LevelDifficultyFormula set, using default value!\");", "Level Difficulty Formula");

        public GameParameter<string> ZombieLevelFormula = new GameParameter<string>("abort(\"No ZombieLevelFormula set, using default value!\");", "Zombie Level Formula");

        public GameParameter<string> ZombieHealthFormula = new GameParameter<string>("abort(\"No ZombieHealthFormula set, using default value!\");", "Zombie Health Formula");

        public GameParameter<string> ZombieCoinFormula = new GameParameter<string>("abort(\"No ZombieCoinFormula set, using default value!\");", "Zombie Coin Formula");

        /// <summary>
        /// The label says Corpse Lifetime but the key is the field name RagdollLifetime, and
        /// references must use that name.
        /// </summary>
        public GameParameter<float> RagdollLifetime = new GameParameter<float>(5f, "Corpse Lifetime");

        /// <summary>
        /// The three-argument Color constructor leaves alpha at 1, so the default is opaque red at
        /// 0.7 strength.
        /// </summary>
        public GameParameter<Color> ZombieBloodColor = new GameParameter<Color>(new Color(0.7f, 0, 0), "Blood Color");

        /// <summary>
        /// The radius is a plain float, while the damage comes from the formula below.
        /// </summary>
        public GameParameter<float> KamikazeExplosionRadius = new GameParameter<float>(5, "Kamikaze Explosion Radius");

        public GameParameter<string> KamikazeDamageFormula = new GameParameter<string>("abort(\"No KamikazeDamageFormula set, using default value!\");", "Kamikaze Damage Formula");

        /// <summary>
        /// Every per-type health, speed and coin default below is 10 and every color is Color.red,
        /// so the normal, fast, fat, boss and kamikaze types start identical until the asset or an
        /// override changes them.
        /// </summary>
        [Header("Zombie Health")]
        public GameParameter<float> NormalZombieHealth = new GameParameter<float>(10, "Normal Zombie Health");

        public GameParameter<float> FastZombieHealth = new GameParameter<float>(10, "Fast Zombie Health");

        public GameParameter<float> FatZombieHealth = new GameParameter<float>(10, "Fat Zombie Health");

        public GameParameter<float> BossZombieHealth = new GameParameter<float>(10, "Boss Zombie Health");

        public GameParameter<float> KamikazeZombieHealth = new GameParameter<float>(10, "Kamikaze Zombie Health");

        public GameParameter<float> NormalZombieSpeed = new GameParameter<float>(10, "Normal Zombie Speed");

        public GameParameter<float> FastZombieSpeed = new GameParameter<float>(10, "Fast Zombie Speed");

        public GameParameter<float> FatZombieSpeed = new GameParameter<float>(10, "Fat Zombie Speed");

        public GameParameter<float> BossZombieSpeed = new GameParameter<float>(10, "Boss Zombie Speed");

        public GameParameter<float> KamikazeZombieSpeed = new GameParameter<float>(10, "Kamikaze Zombie Speed");

        public GameParameter<float> NormalZombieCoin = new GameParameter<float>(10, "Normal Zombie Coin");

        public GameParameter<float> FastZombieCoin = new GameParameter<float>(10, "Fast Zombie Coin");

        public GameParameter<float> FatZombieCoin = new GameParameter<float>(10, "Fat Zombie Coin");

        public GameParameter<float> BossZombieCoin = new GameParameter<float>(10, "Boss Zombie Coin");

        public GameParameter<float> KamikazeZombieCoin = new GameParameter<float>(10, "Kamikaze Zombie Coin");

        public GameParameter<Color> NormalZombieColor = new GameParameter<Color>(Color.red, "Normal Zombie Color");

        public GameParameter<Color> FastZombieColor = new GameParameter<Color>(Color.red, "Fast Zombie Color");

        public GameParameter<Color> FatZombieColor = new GameParameter<Color>(Color.red, "Fat Zombie Color");

        public GameParameter<Color> BossZombieColor = new GameParameter<Color>(Color.red, "Boss Zombie Color");

        public GameParameter<Color> KamikazeZombieColor = new GameParameter<Color>(Color.red, "Kamikaze Zombie Color");

        /// <summary>
        /// Each upgrade uses a value formula, a price formula and an int max level defaulting to 5;
        /// BarricadeRepairAllPriceFormula ends the group without a max level.
        /// </summary>
        [Header("Upgrades Formulas")]
        public GameParameter<string> DamageUpgradeValueFormula = new GameParameter<string>("abort(\"No Damage Upgrade Value Formula set, using default value!\");", "Damage Upgrade Value Formula");

        public GameParameter<string> DamageUpgradePriceFormula = new GameParameter<string>("abort(\"No Damage Upgrade Price Formula set, using default value!\");", "Damage Upgrade Price Formula");

        public GameParameter<int> DamageUpgradeMaxLevel = new GameParameter<int>(5, "Damage Upgrade Max Level");

        public GameParameter<string> FireRateUpgradeValueFormula = new GameParameter<string>("abort(\"No Fire Rate Upgrade Value Formula set, using default value!\");", "Fire Rate Upgrade Value Formula");

        public GameParameter<string> FireRateUpgradePriceFormula = new GameParameter<string>("abort(\"No Fire Rate Upgrade Price Formula set, using default value!\");", "Fire Rate Upgrade Price Formula");

        public GameParameter<int> FireRateUpgradeMaxLevel = new GameParameter<int>(5, "Fire Rate Upgrade Max Level");

        public GameParameter<string> HealthUpgradeValueFormula = new GameParameter<string>("abort(\"No Health Upgrade Value Formula set, using default value!\");", "Health Upgrade Value Formula");

        /// <summary>
        /// Keyed as HealtUpgradePriceFormula, the field name as spelled, not by its label.
        /// </summary>
        public GameParameter<string> HealtUpgradePriceFormula = new GameParameter<string>("abort(\"No Health Upgrade Price Formula set, using default value!\");", "Health Upgrade Price Formula");

        public GameParameter<int> HealthUpgradeMaxLevel = new GameParameter<int>(5, "Health Upgrade Max Level");

        public GameParameter<string> SpeedUpgradeValueFormula = new GameParameter<string>("abort(\"No Speed Upgrade Value Formula set, using default value!\");", "Speed Upgrade Value Formula");

        public GameParameter<string> SpeedUpgradePriceFormula = new GameParameter<string>("abort(\"No Speed Upgrade Price Formula set, using default value!\");", "Speed Upgrade Price Formula");

        public GameParameter<int> SpeedUpgradeMaxLevel = new GameParameter<int>(5, "Speed Upgrade Max Level");

        public GameParameter<string> BarricadeHealthUpgradeValueFormula = new GameParameter<string>("abort(\"No Barricade Health Upgrade Value Formula, using default value!\");", "Barricade Health Upgrade Value Formula");

        public GameParameter<string> BarricadeHealthUpgradePriceFormula = new GameParameter<string>("abort(\"No Barricade Health Upgrade Price Formula, using default value!\");", "Barricade Health Upgrade Price Formula");

        public GameParameter<int> BarricadeHealthUpgradeMaxLevel = new GameParameter<int>(5, "Barricade Health Upgrade Max Level");

        public GameParameter<string> BarricadeRepairAllPriceFormula = new GameParameter<string>("abort(\"No Barricade Health Upgrade Price Formula, using default value!\");", "Barricade Health Upgrade Price Formula");

        /// <summary>
        /// The single repair price is a fixed int, unlike the formula-based repair-all price above.
        /// </summary>
        [Header("Barricade Repair")]
        public GameParameter<int> BarricadeRepairPrice = new GameParameter<int>(100, "Single Barricade Repair Price");

        public GameParameter<bool> EnableBarricadeHealthBar = new GameParameter<bool>(true, "Enable Barricade Health Bar");

        /// <summary>
        /// Ally settings: a fixed float range of 15 and formulas for fire rate, damage and level
        /// price, with the level capped at 5 by default.
        /// </summary>
        [Header("Ally Formulas")]
        public GameParameter<float> NPCShootRange = new GameParameter<float>(15, "NPC Shoot Range");

        public GameParameter<string> NPCFireRateFormula = new GameParameter<string>("abort(\"No NPCFireRateFormula set, using default value!\");", "NPC Fire Rate Formula");
        
        public GameParameter<string> NPCDamageFormula = new GameParameter<string>("abort(\"No NPCDamageFormula set, using default value!\");", "NPC Damage Formula");

        public GameParameter<string> NPCLevelUpgradePriceFormula = new GameParameter<string>("abort(\"No NPCLevelUpgradePriceFormula set, using default value!\");", "NPC Level Upgrade Price Formula");

        public GameParameter<int> NPCLevelUpgradeMaxLevel = new GameParameter<int>(5, "NPC Level Upgrade Max Level");

        [Header("Coins")]
        public GameParameter<float> TimeBeforeCoinCanBePickedUp = new GameParameter<float>(0.5f, "Time Before Coin Can Be Picked Up");

        public GameParameter<float> TimeBeforeCoinDisappears = new GameParameter<float>(10f, "Time Before Coin Disappears");

        public GameParameter<float> CoinMagnetDistance = new GameParameter<float>(1.5f, "Coin Magnet Distance");
    }
}
