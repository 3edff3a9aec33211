/*
 * Path constants for particle and pooled-graphic prefabs. Because they are const strings, their
 * values are compiled into every caller.
 */
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.UI
{
    public class PrefabPaths
    {
        public const string ParticlesLeft = "Prefabs/ParticlesLeft";
        public const string ParticlesRight = "Prefabs/ParticlesRight";
        public const string CirclingPathParticles = "Prefabs/CirclingPathParticles";
        public const string PointsPathParticles = "Prefabs/PointsPathParticles";

        /// <summary>
        /// The path text must match the asset's name; the constant's name does not matter.
        /// </summary>
        public const string StarsParticles = "Prefabs/StarsEfect";

        public const string PoolablePointGraphic = "Prefabs/PoolablePointGraphic";
        public const string PoolableStageGraphic = "Prefabs/PoolableStageGraphic";
        

    }
}
