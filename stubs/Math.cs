// Stand-in for the engine's value types and maths (Vector2, Vector3, Quaternion, Color, Rect,
// Matrix4x4, Mathf, Random): the members the scripts call. A Quaternion only holds Euler angles.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
		}
	}

	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(float x, float y, float z)
		{
			Quaternion rotation;
			rotation.eulerAngles = new Vector3(x, y, z);
			return rotation;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	// The plane part of the GUI matrix: m03 and m13 translate.
	public struct Matrix4x4
	{
		public float m00;
		public float m01;
		public float m03;
		public float m10;
		public float m11;
		public float m13;

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1;
				m.m11 = 1;
				return m;
			}
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			Matrix4x4 m = new Matrix4x4();
			m.m00 = a.m00 * b.m00 + a.m01 * b.m10;
			m.m01 = a.m00 * b.m01 + a.m01 * b.m11;
			m.m03 = a.m00 * b.m03 + a.m01 * b.m13 + a.m03;
			m.m10 = a.m10 * b.m00 + a.m11 * b.m10;
			m.m11 = a.m10 * b.m01 + a.m11 * b.m11;
			m.m13 = a.m10 * b.m03 + a.m11 * b.m13 + a.m13;
			return m;
		}
	}

	public static class Mathf
	{
		public const float PI = (float)System.Math.PI;
		public const float Deg2Rad = PI * 2 / 360;

		public static float Abs(float f)
		{
			return System.Math.Abs(f);
		}

		public static float Cos(float f)
		{
			return (float)System.Math.Cos(f);
		}

		public static float Sin(float f)
		{
			return (float)System.Math.Sin(f);
		}

		public static float Ceil(float f)
		{
			return (float)System.Math.Ceiling(f);
		}

		public static float Max(float a, float b)
		{
			return System.Math.Max(a, b);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		// Setting the seed makes the sequence repeatable.
		public static int seed
		{
			// Set-only here; Unity's Random.seed can also be read.
			set { generator = new System.Random(value); }
		}

		public static float value
		{
			// NextDouble never returns 1, so this gives 0 up to but excluding 1; Unity's
			// Random.value can also return 1.
			get { return (float)generator.NextDouble(); }
		}
	}
}
