// Stand-in for the Particle Playground runtime: a particle system that keeps where its particles were
// emitted, its snapshots and the one loaded, its manipulators, and the demo scenes' particle label.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ParticlePlayground
{
	public enum BRUSHDETAILC { Perfect, HighDetail, MediumDetail, LowDetail }

	[System.Serializable]
	public class ManipulatorObjectC
	{
		public float strength = 1f;
	}

	public class PlaygroundSave : MonoBehaviour { }

	public class PlaygroundParticlesC : MonoBehaviour
	{
		public List<PlaygroundSave> snapshots = new List<PlaygroundSave>();
		public List<ManipulatorObjectC> manipulators = new List<ManipulatorObjectC>();
		public int loadFrom;
		public PlaygroundSave loadedSnapshot;
		public List<Vector3> particlePositions = new List<Vector3>();
		public int particleCount { get { return particlePositions.Count; } }

		/// <summary>
		/// This stub only records random positions in the given box, and it ignores velocities and
		/// colour. The recorded particles never move or expire, unlike Particle Playground, which
		/// emits moving, coloured particles.
		/// </summary>
		public void Emit(int quantity, Vector3 minPosition, Vector3 maxPosition, Vector3 minVelocity, Vector3 maxVelocity, Color color)
		{
			for (int i = 0; i < quantity; i++)
				particlePositions.Add(new Vector3(Random.Range(minPosition.x, maxPosition.x), Random.Range(minPosition.y, maxPosition.y), Random.Range(minPosition.z, maxPosition.z)));
		}

		public void Load(int snapshotIndex)
		{
			if (snapshots.Count == 0) return;
			loadedSnapshot = snapshots[snapshotIndex % snapshots.Count];
		}
	}

	public static class PlaygroundC
	{
		public static ManipulatorObjectC GetManipulator(int index, PlaygroundParticlesC particles)
		{
			return particles != null && index >= 0 && index < particles.manipulators.Count ? particles.manipulators[index] : null;
		}
	}

	public class PlaygroundScenes : MonoBehaviour
	{
		public string particlesLabel = "";

		public void UpdateParticlesLabel()
		{
			PlaygroundParticlesC[] systems = FindObjectsOfType<PlaygroundParticlesC>();
			particlesLabel = string.Join(", ", systems.Select(p => p.name + ": " + (p.loadedSnapshot != null ? p.loadedSnapshot.name : "-")).ToArray());
		}
	}
}
