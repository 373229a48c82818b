// Stands in for Unity's engine: the built-in components the game touches. There is no physics, sound or rendering.
namespace UnityEngine
{
	[System.Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionZ = 8 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		public RigidbodyConstraints constraints;
		public float drag;
	}

	public class Animation : Component
	{
		public string playing;
		public void Play(string clip) { playing = clip; }
		public void Stop(string clip) { if (playing == clip) playing = null; }
		public bool IsPlaying(string clip) { return playing == clip; }
		// There are no frames to rewind to or sample.
		public void Rewind(string clip) { }
		public void Sample() { }
	}

	public class Animator : Component { }

	public class AudioSource : Component
	{
		public bool loop, isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class LensFlare : Component { public float brightness; }
	public class EllipsoidParticleEmitter : Component { public float minSize, maxSize; }
	public class Material { public Color color = new Color(1, 1, 1, 1); }
	public class Renderer : Component { public Material material = new Material(); }
	public class Camera : Component { }
}

namespace UnityEngine.UI
{
	public class Text : Component { public string text = ""; }
}
