// Stand-in for the game's player classes: a player that drops its fishing gear on death, and spawn points.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Riverboat.Players
{
    public class Player : MonoBehaviour
    {
        private Vector3? recoveryPositionOverride;
        public Vector3 RecoveryItemPosition { get; private set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Initialize() { }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SpawnRecoveryItem()
        {
            RecoveryItemPosition = recoveryPositionOverride ?? transform.position;
            recoveryPositionOverride = null;
        }

        public void SetRecoveryPositionOverride(Vector3 position) => recoveryPositionOverride = position;
    }

    public class PlayerSpawnPoints : MonoBehaviour
    {
        public List<SpawnPoint> SpawnPoints = new();
        public SpawnPoint GetSpawnPointAtIndex(int index) => index < SpawnPoints.Count ? SpawnPoints[index] : null;
    }

    public class SpawnPoint : MonoBehaviour
    {
        public Vector3 GetPosition() => transform.position;
    }
}
