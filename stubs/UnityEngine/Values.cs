// Stand-in for the engine's vectors, maths and saved settings, which can't be had here.
using System.Collections.Generic;
using System.IO;
using System.Linq;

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

		public void Set(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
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

		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
	}

	public static class Mathf
	{
		/// <summary>The shortest turn from current to target, in degrees from -180 to 180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			float delta = (target - current) % 360;
			return delta > 180 ? delta - 360 : delta < -180 ? delta + 360 : delta;
		}

		public static float Abs(float f) => System.Math.Abs(f);
	}

	/// <summary>
	/// Saved settings: kept in memory, read at first use from PlayerPrefs.txt in the working folder
	/// (key=value lines) and written back there by Save.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> saved;

		static Dictionary<string, string> values => saved ??= File.Exists(path)
			? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
			: new Dictionary<string, string>();

		public static int GetInt(string key) => values.TryGetValue(key, out string value) && int.TryParse(value, out int i) ? i : 0;

		public static void SetInt(string key, int value) => values[key] = value.ToString();

		public static void SetString(string key, string value) => values[key] = value;

		public static void Save() => File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));

		public static void DeleteAll() => saved = new Dictionary<string, string>();
	}
}
