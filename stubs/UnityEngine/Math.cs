// Stand-in for the Unity engine (not Unity's code): the vector, colour and geometry types that the
// scripts in src/ use, with the math of the members they call.
using System;

namespace UnityEngine {
	/// <summary>
	/// Unity's Vector3.ToString pads each part to a fixed count of decimals. The "0.##" format here
	/// drops trailing zeros, so the zero vector prints as (0, 0, 0).
	/// </summary>
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static float Distance(Vector2 a, Vector2 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
		}

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0, 0, 0);

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static float Dot(Vector3 a, Vector3 b) {
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(Dot(d, d));
		}

		public override string ToString() {
			return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	public struct Quaternion {
		/// <summary>
		/// Unity's identity holds the components (0, 0, 0, 1). This stub's Quaternion has no
		/// fields, so identity is only the struct's default value.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color(1, 1, 1, 1);
		public static Color red => new Color(1, 0, 0, 1);

		public override string ToString() {
			// Unity's Color.ToString prints three fixed decimals. Here "0.###" drops trailing
			// zeros, so white prints as RGBA(1, 1, 1, 1).
			return string.Format("RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}

		public static float Clamp(float value, float min, float max) {
			return value < min ? min : value > max ? max : value;
		}

		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}

		public Vector3 GetPoint(float distance) {
			return origin + direction * distance;
		}
	}

	public struct Plane {
		Vector3 normal;
		float distance;

		public Plane(Vector3 inNormal, Vector3 inPoint) {
			normal = inNormal;
			distance = -Vector3.Dot(inNormal, inPoint);
		}

		/// <summary>
		/// The distance along the ray to the plane; false when the ray runs parallel to it or away.
		/// </summary>
		public bool Raycast(Ray ray, out float enter) {
			float along = Vector3.Dot(ray.direction, normal);
			enter = along == 0 ? 0 : (-Vector3.Dot(ray.origin, normal) - distance) / along;
			return along != 0 && enter > 0;
		}
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}
	}
}
