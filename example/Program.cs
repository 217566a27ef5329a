using CalmeBex.DeathRelocate;
using Riverboat.Players;
using UnityEngine;

// The loader, then the game: spawn point 0, and a player that spawns elsewhere and dies.
new Plugin().Load();
var spawnPoint = new SpawnPoint();
spawnPoint.transform.position = new Vector3(0, 1, 0);
new PlayerSpawnPoints().SpawnPoints.Add(spawnPoint);
var player = new Player();
player.transform.position = new Vector3(10, 1, 5);
player.Initialize();
player.transform.position = new Vector3(42, -3, 17);
player.SpawnRecoveryItem();
System.Console.WriteLine($"Died at {player.transform.position}; gear landed at {player.RecoveryItemPosition}");
