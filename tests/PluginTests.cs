/*
 * Loads the plugin once for the whole class, keeping its console output, and checks where a dead
 * player's recovery gear lands under each config choice. GearAfterDeath drives every case: it puts
 * a player at Home, calls Initialize, moves it to DeathSpot and spawns the gear. The tests share
 * the static scene and Plugin's static config entries, so the tests that change them put them back
 * at the end.
 */
using System.IO;
using Riverboat.Players;
using UnityEngine;
using Xunit;

namespace CalmeBex.DeathRelocate
{
    public class PluginTests
    {
        private static readonly StringWriter LoadLog = new();
        private static readonly Vector3 Home = new(1, 2, 3), DeathSpot = new(7, 8, 9), Spawn0 = new(0, 5, 0);

        /// <summary>
        /// LoadLog is swapped in only around Load, so the log line checked in
        /// LoadBindsDefaultsAndLogs is captured and later console output is not.
        /// </summary>
        static PluginTests()
        {
            var console = System.Console.Out;
            System.Console.SetOut(LoadLog);
            new Plugin().Load();
            System.Console.SetOut(console);
        }

        /// <summary>
        /// With initialized false, Initialize is skipped; Destroy takes the player out of the scene
        /// so later calls don't find it.
        /// </summary>
        private static Vector3 GearAfterDeath(bool initialized = true)
        {
            var player = new Player();
            player.transform.position = Home;
            if (initialized) player.Initialize();
            player.transform.position = DeathSpot;
            player.SpawnRecoveryItem();
            Object.Destroy(player);
            return player.RecoveryItemPosition;
        }

        [Fact]
        public void LoadBindsDefaultsAndLogs()
        {
            Assert.Contains("Death Relocate loaded (source=PlayerSpawn).", LoadLog.ToString());
            Assert.True(Plugin.CfgEnabled.Value);
        }

        [Fact]
        public void PlayerSpawnPutsGearAtHomeElseAtDeathSpot()
        {
            Assert.Equal(Home, GearAfterDeath());
            Assert.Equal(DeathSpot, GearAfterDeath(initialized: false));
        }

        [Fact]
        public void SceneSpawnPointPutsGearAtSpawnPointZeroElseAtHome()
        {
            Plugin.CfgSource.Value = "SceneSpawnPoint";
            Assert.Equal(Home, GearAfterDeath());
            // A PlayerSpawnPoints with an empty list still leaves the gear at Home.
            var spawnPoints = new PlayerSpawnPoints();
            Assert.Equal(Home, GearAfterDeath());
            var point = new SpawnPoint();
            point.transform.position = Spawn0;
            spawnPoints.SpawnPoints.Add(point);
            Assert.Equal(Spawn0, GearAfterDeath());
            Object.Destroy(spawnPoints);
            Object.Destroy(point);
            Plugin.CfgSource.Value = "PlayerSpawn";
        }

        [Fact]
        public void DisabledLeavesGearAtDeathSpot()
        {
            Plugin.CfgEnabled.Value = false;
            Assert.Equal(DeathSpot, GearAfterDeath());
            Plugin.CfgEnabled.Value = true;
        }
    }
}
