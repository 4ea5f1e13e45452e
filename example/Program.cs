using System;
using System.Linq;
using EntityStates.Missions.BrotherEncounter;
using EntityStates.Missions.Moon;
using RoR2;
using UnityEngine;

namespace Prototype.Example;

// Plays the mod loader's and the game's part
public static class Host
{
    public static T Wake<T>(T component) where T : Component
    {

        // The engine wakes a component on its GameObject
        new GameObject(component).SendMessage("Awake");
        return component;

    }

    public static void LoadPlugin() => Wake(new QuickPillars());

    public static void EnterStage(string name) => SceneCatalog.SetMostRecentSceneDef(new SceneDef { cachedName = name });

    public static CharacterBody StartBody(bool isPlayerControlled)
    {

        // A player's body comes with its master controller; the engine wakes, then starts them
        CharacterBody body = new() { isPlayerControlled = isPlayerControlled };
        GameObject gameObject = new(isPlayerControlled ? [new PlayerCharacterMasterController { body = body }, body] : [body]);
        gameObject.SendMessage("Awake");
        gameObject.SendMessage("Start");
        return body;

    }

    public static MoonBatteryMissionController StartPillars(params float[] chargeDurations)
    {

        // Batteries with credit and a discharging zone, and the mission over them
        return Wake(new MoonBatteryMissionController { moonBatteries = [.. chargeDurations.Select(duration => new GameObject(new CombatDirector { monsterCredit = 100 }, new HoldoutZoneController { baseChargeDuration = duration, dischargeRate = 0.05f }))] });

    }

    static void Main()
    {

        // Load the plugin, enter commencement and start a player
        LoadPlugin();
        EnterStage("moon2");
        BuffDef speed = JunkContent.Buffs.EnrageAncientWisp;
        CharacterBody player = StartBody(true);
        Console.WriteLine($"Player buffed: {player.HasBuff(speed)}");

        // Wake two pillars and a blood siphon, then make a pillar active
        MoonBatteryMissionController mission = StartPillars(30, 10);
        foreach (HoldoutZoneController zone in mission.batteryHoldoutZones)
            Console.WriteLine($"Pillar: charge {zone.baseChargeDuration} s, discharge {zone.dischargeRate}/s");
        MoonBatteryActive active = new();
        active.OnEnter();
        Console.WriteLine($"Pillar flashing: {active.chargeIndicatorController.flashWhenNotCharging}; siphon max: {Wake(new BloodSiphonNearbyController { maxHealthFractionCoefficient = 1f }).maxHealthFractionCoefficient}");

        // Begin the boss encounter
        new PreEncounter().OnEnter();
        Console.WriteLine($"Boss start: buffed: {player.HasBuff(speed)}, charged: {string.Join(", ", mission.batteryHoldoutZones.Select(zone => zone.charge))}");

    }
}
