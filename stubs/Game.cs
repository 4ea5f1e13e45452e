// Plain stand-in for the game's classes and entity states that the plugin uses.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace RoR2
{
    public class SceneDef : Object { public string cachedName; }

    public static class SceneCatalog
    {
        public static event System.Action<SceneDef> onMostRecentSceneDefChanged;
        public static void SetMostRecentSceneDef(SceneDef sceneDef) => onMostRecentSceneDefChanged?.Invoke(sceneDef);
    }

    public class BuffDef : Object { public Sprite iconSprite; }

    public static class JunkContent { public static class Buffs { public static BuffDef EnrageAncientWisp = new(); } }

    public static class RoR2Content { public static class Buffs { public static BuffDef WhipBoost = new() { iconSprite = new() }; } }

    public class CharacterBody : MonoBehaviour
    {
        public static event System.Action<CharacterBody> onBodyStartGlobal;
        public bool isPlayerControlled;
        readonly List<BuffDef> buffs = [];

        void Start() => onBodyStartGlobal?.Invoke(this);
        public void AddBuff(BuffDef buffDef) => buffs.Add(buffDef);
        public bool HasBuff(BuffDef buffDef) => buffs.Contains(buffDef);
        public void RemoveBuff(BuffDef buffDef) => buffs.Remove(buffDef);
    }

    public class PlayerCharacterMasterController : MonoBehaviour
    {
        public static List<PlayerCharacterMasterController> instances = [];
        public CharacterBody body;

        void Awake() => instances.Add(this);
    }

    public class CombatDirector : MonoBehaviour { public float monsterCredit; }

    public class HoldoutZoneController : MonoBehaviour
    {
        public float baseChargeDuration, dischargeRate, charge;
        public void FullyChargeHoldoutZone() => charge = 1f;
    }

    public class MoonBatteryMissionController : MonoBehaviour
    {
        public static MoonBatteryMissionController instance;
        public GameObject[] moonBatteries;
        public HoldoutZoneController[] batteryHoldoutZones;

        void Awake()
        {

            // Become the active mission and take each battery's holdout zone
            instance = this;
            batteryHoldoutZones = [.. moonBatteries.Select(battery => battery.GetComponent<HoldoutZoneController>())];

        }
    }

    public class BloodSiphonNearbyController : MonoBehaviour
    {
        public float minHealthFractionCoefficient, maxHealthFractionCoefficient;
        void Awake() { }
    }

    public class ChargeIndicatorController : MonoBehaviour { public bool flashWhenNotCharging = true; }
}

namespace RoR2.CharacterAI
{
    class NamespaceHolder { }
}

namespace EntityStates
{
    public class EntityState { public virtual void OnEnter() { } }
}

namespace EntityStates.Missions.Moon
{
    public class MoonBatteryActive : EntityState
    {
        public RoR2.ChargeIndicatorController chargeIndicatorController;

        // Sets up the pillar's charge indicator
        public override void OnEnter() => chargeIndicatorController = new();
    }
}

namespace EntityStates.Missions.BrotherEncounter
{
    public class PreEncounter : EntityState { public override void OnEnter() => base.OnEnter(); }
}
