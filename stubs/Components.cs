// Stand-in for the engine's assets and built-in components (Texture, Texture2D, AudioClip,
// AudioSource, Renderer, Material, ParticleEmitter, TextMesh, Camera): they keep their state;
// nothing is shown or heard.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);

		// Both colour names the scripts use tint the whole material.
		public void SetColor(string propertyName, Color color)
		{
			this.color = color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material own_material;

		public Material material
		{
			get
			{
				if (own_material == null)
					own_material = new Material();
				return own_material;
			}
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// Orthographic, looking down the z axis.
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			float aspect = (float)Screen.width / Screen.height;
			return new Vector3(0.5f + (position.x - at.x) / (2 * orthographicSize * aspect), 0.5f + (position.y - at.y) / (2 * orthographicSize), position.z - at.z);
		}
	}
}
