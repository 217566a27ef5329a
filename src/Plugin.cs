/*
 * Records each player's position when Player.Initialize runs and, just before
 * Player.SpawnRecoveryItem runs, passes a chosen position to that player's
 * SetRecoveryPositionOverride. Load binds the two config entries and applies both patches; the
 * prefix rereads the config on every call. With SceneSpawnPoint, it tries the scene's first spawn
 * point and falls back to the recorded Initialize position. If neither yields a position, no
 * override is set, and errors are only logged.
 */
using HarmonyLib;
using BepInEx;
using BepInEx.Unity.IL2CPP;
using BepInEx.Logging;
using Riverboat.Players;
using UnityEngine;
using BepInEx.Configuration;

namespace CalmeBex.DeathRelocate
{
    [BepInPlugin(Guid, "Death Relocate", "0.1.0")]
    public class Plugin : BasePlugin
    {
        public const string Guid = "calmebex.deathrelocate";
        internal static ConfigEntry<bool> CfgEnabled;
        internal static ConfigEntry<string> CfgSource;
        internal static ManualLogSource Logger;

        public override void Load()
        {
            // Stored statically so the static patch classes can log.
            Logger = Log;
            CfgEnabled = Config.Bind("General", "Enabled", true,
                "死亡时把渔具放到重生点，而不是死亡地点。");
            CfgSource = Config.Bind("General", "PositionSource", "PlayerSpawn",
                new ConfigDescription(
                    "重生点坐标怎么取。PlayerSpawn = 记录玩家 Initialize 时的位置（默认，离线/联机都适用）；" +
                    "SceneSpawnPoint = 直接找场景里的 SpawnPoint 组件（联机多人时可能取错人，仅作备用）。",
                    new AcceptableValueList<string>("PlayerSpawn", "SceneSpawnPoint")));

            var harmony = new Harmony(Guid);
            harmony.PatchAll(typeof(Player_Initialize_Patch));
            harmony.PatchAll(typeof(Player_SpawnRecoveryItem_Patch));
            Log.LogInfo($"Death Relocate loaded (source={CfgSource.Value}).");
        }
    }

    // 记录每个玩家最近一次 Initialize 的位置（作为重生点）
    [HarmonyPatch(typeof(Player), nameof(Player.Initialize))]
    internal static class Player_Initialize_Patch
    {
        /// <summary>
        /// Keyed by Unity instance ID; a later Initialize of the same player overwrites its entry.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<int, Vector3> Homes =
            new System.Collections.Generic.Dictionary<int, Vector3>();

        [HarmonyPostfix]
        static void Postfix(Player __instance)
        {
            if (__instance == null) return;
            // Exceptions are swallowed so a failed position read cannot disturb Initialize.
            try { Homes[__instance.GetInstanceID()] = __instance.transform.position; } catch { }
        }

        internal static bool TryGetHome(Player player, out Vector3 pos)
        {
            pos = default;
            if (player == null) return false;
            // False for a player whose Initialize ran before the patch was applied.
            return Homes.TryGetValue(player.GetInstanceID(), out pos);
        }
    }

    // 在 SpawnRecoveryItem 执行前覆盖"回收物放置位置"
    [HarmonyPatch(typeof(Player), nameof(Player.SpawnRecoveryItem))]
    internal static class Player_SpawnRecoveryItem_Patch
    {
        [HarmonyPrefix]
        static void Prefix(Player __instance)
        {
            // A void prefix, so the original SpawnRecoveryItem always runs afterwards, overridden
            // or not.
            if (!Plugin.CfgEnabled.Value || __instance == null) return;
            try
            {
                Vector3 target = default;
                bool have = false;

                // Any value other than SceneSpawnPoint goes straight to the recorded position.
                if (Plugin.CfgSource.Value == "SceneSpawnPoint")
                {
                    var sp = Object.FindObjectOfType<PlayerSpawnPoints>();
                    // Index 0 is taken regardless of which player died.
                    var first = sp != null ? sp.GetSpawnPointAtIndex(0) : null;
                    if (first != null) { target = first.GetPosition(); have = true; }
                }

                if (!have)
                {
                    have = Player_Initialize_Patch.TryGetHome(__instance, out target);
                }

                // With have still false, the game keeps its own recovery position.
                if (have) __instance.SetRecoveryPositionOverride(target);
            }
            catch (System.Exception e)
            {
                Plugin.Logger?.LogWarning($"定位重生点失败，回收物将落在死亡地点: {e.Message}");
            }
        }
    }
}
