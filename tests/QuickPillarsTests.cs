using System.Linq;
using EntityStates.Missions.BrotherEncounter;
using EntityStates.Missions.Moon;
using Prototype.Example;
using RoR2;
using Xunit;

namespace Prototype.Tests;

// Loads the plugin once; each test enters its stage
public class QuickPillarsTests
{
    static readonly BuffDef speed = JunkContent.Buffs.EnrageAncientWisp;

    static QuickPillarsTests() => Host.LoadPlugin();

    [Fact]
    public void SpeedBuffGoesToPlayersAtCommencementOnly()
    {

        // At commencement the buff, with the whip's icon, goes to players alone
        Host.EnterStage("moon2");
        Assert.Same(RoR2Content.Buffs.WhipBoost.iconSprite, speed.iconSprite);
        Assert.True(Host.StartBody(true).HasBuff(speed));
        Assert.False(Host.StartBody(false).HasBuff(speed));

        // Another stage clears it
        Host.EnterStage("moon");
        Assert.False(Host.StartBody(true).HasBuff(speed));

    }

    [Fact]
    public void PillarsChargeQuickerAndStopFlashing()
    {

        // No credit, discharge by the charge time, long ones halved
        MoonBatteryMissionController mission = Host.StartPillars(30, 10);
        Assert.Equal(0, mission.moonBatteries[0].GetComponent<CombatDirector>().monsterCredit);
        Assert.Equal([1 / 30f, 1 / 10f], mission.batteryHoldoutZones.Select(zone => zone.dischargeRate));
        Assert.Equal([15f, 10f], mission.batteryHoldoutZones.Select(zone => zone.baseChargeDuration));

        // An active pillar stops flashing
        MoonBatteryActive active = new();
        active.OnEnter();
        Assert.False(active.chargeIndicatorController.flashWhenNotCharging);

    }

    [Fact]
    public void BloodSiphonHalvesItsCoefficients()
    {

        // Both coefficients are halved as it wakes
        BloodSiphonNearbyController siphon = Host.Wake(new BloodSiphonNearbyController { minHealthFractionCoefficient = 0.5f, maxHealthFractionCoefficient = 1f });
        Assert.Equal((0.25f, 0.5f), (siphon.minHealthFractionCoefficient, siphon.maxHealthFractionCoefficient));

    }

    [Fact]
    public void BossStartTakesTheBuffAndChargesEnabledPillars()
    {

        // With no mission and a player with no body, only the buff goes, for later bodies too
        Host.EnterStage("moon2");
        CharacterBody player = Host.StartBody(true);
        Host.Wake(new PlayerCharacterMasterController());
        MoonBatteryMissionController.instance = null;
        new PreEncounter().OnEnter();
        Assert.False(player.HasBuff(speed));
        Assert.False(Host.StartBody(true).HasBuff(speed));

        // A mission is disabled and its enabled pillars charged
        MoonBatteryMissionController mission = Host.StartPillars(30, 10);
        mission.batteryHoldoutZones[1].enabled = false;
        new PreEncounter().OnEnter();
        Assert.False(mission.enabled);
        Assert.Equal([1f, 0f], mission.batteryHoldoutZones.Select(zone => zone.charge));

    }
}
