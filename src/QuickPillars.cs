using BepInEx;
using HarmonyLib;
using RoR2;
using UnityEngine;
using EntityStates.Missions.BrotherEncounter;
using EntityStates.Missions.Moon;
using RoR2.CharacterAI;

namespace Prototype
{
    [BepInPlugin(identifier, "QuickPillars", version)]
    public class QuickPillars : BaseUnityPlugin
    {
        /// <summary>
        /// Must match the version given in the BepInPlugin attribute.
        /// </summary>
        public const string version = "0.1.0";

        public const string identifier = "prototype.pillar.adjustments";

        static BuffDef speed;

        protected void Awake()
        {

            // Patches every attributed static method in this class; the two Awake and two OnEnter
            // overloads are told apart by their Harmony targets.
            new Harmony(identifier).CreateClassProcessor(GetType()).Patch();

            // Any stage other than moon2 clears the buff, so players only get it on that stage.
            SceneCatalog.onMostRecentSceneDefChanged += stage =>
            {

                // If we are at commencement ...
                if (stage.cachedName == "moon2")
                {

                    // Find what the game uses, and reference its sprite
                    speed = JunkContent.Buffs.EnrageAncientWisp;
                    // Changes the shared buff definition's icon for the rest of the session, not
                    // just for this stage.
                    speed.iconSprite = RoR2Content.Buffs.WhipBoost.iconSprite;

                    return;

                }

                // Reset reference
                speed = null;

            };

            // Only bodies that start while speed is set get the buff, which includes players
            // respawning on that stage.
            CharacterBody.onBodyStartGlobal += body =>
            {

                // Give all players a speed buff at commencement
                if (speed && body.isPlayerControlled)
                    body.AddBuff(speed);

            };

        }

        /// <summary>
        /// Postfix so the battery list and holdout zones set up by the original Awake exist before
        /// they are edited.
        /// </summary>
        [HarmonyPatch(typeof(MoonBatteryMissionController), "Awake")]
        [HarmonyPostfix]
        static void Awake(MoonBatteryMissionController __instance)
        {

            // Remove their credit dump
            foreach (GameObject obj in __instance.moonBatteries)
                obj.GetComponent<CombatDirector>().monsterCredit = 0;

            // For all pillars ...
            foreach (HoldoutZoneController zone in __instance.batteryHoldoutZones)
            {

                // Tie the discharge rate to the charge duration
                if (zone.dischargeRate > 0f)
                    zone.dischargeRate = 1f / zone.baseChargeDuration;

                // Halve long charge durations, aim for just charging during gameplay, not as you walk to them
                if (zone.baseChargeDuration > 15)
                    zone.baseChargeDuration /= 2;

            }

        }

        /// <summary>
        /// Prefix so the halved coefficients are already in place when the original Awake runs.
        /// </summary>
        [HarmonyPatch(typeof(BloodSiphonNearbyController), "Awake")]
        [HarmonyPrefix]
        static void Awake(BloodSiphonNearbyController __instance)
        {

            // Also consider constant regen since we make offering it and charging frequent
            __instance.minHealthFractionCoefficient /= 2;
            __instance.maxHealthFractionCoefficient /= 2;

        }

        /// <summary>
        /// Postfix so the charge indicator controller that OnEnter sets up is available before it
        /// is changed.
        /// </summary>
        [HarmonyPatch(typeof(MoonBatteryActive), "OnEnter")]
        [HarmonyPostfix]
        static void OnEnter(MoonBatteryActive __instance)
        {

            // Stop the flash effect once charging stops, rendering isn't entirely accurate, but works as intended
            __instance.chargeIndicatorController.flashWhenNotCharging = false;

        }

        /// <summary>
        /// Runs as a prefix when the boss encounter begins, so the buff is stripped and the
        /// reference cleared before later bodies spawn; onBodyStartGlobal skips the buff once speed
        /// is null.
        /// </summary>
        [HarmonyPatch(typeof(PreEncounter), "OnEnter")]
        [HarmonyPrefix]
        static void OnEnter()
        {

            // Once the boss timer starts ...
            foreach (PlayerCharacterMasterController controller in PlayerCharacterMasterController.instances)
            {

                // Remove the buff once its starts / at the end of the commencement
                if (controller.body && controller.body.HasBuff(speed))
                    controller.body.RemoveBuff(speed);
            
            }

            // And clear the reference
            speed = null;

            // Get active controller
            MoonBatteryMissionController mission = MoonBatteryMissionController.instance;

            // No controller? Exit
            if (!mission) return;

            // Otherwise, disable the battery mission logic to be safe
            mission.enabled = false;

            // And mark pillars as fully charged, when counting we normally forced players to dive them all until all were charged
            foreach(HoldoutZoneController zone in mission.batteryHoldoutZones)
            {

                // Ignore disabled pillars
                if (!zone.enabled) continue;

                // Enabled ones get forced to fully charged states
                zone.FullyChargeHoldoutZone();

            }

        }

    }
}
