// Replacement for Easy Save 2 (ES2): each id ("currentMoney", "matchStick/hasManager", ...) is a
// plain-text file at that path under Application.persistentDataPath, holding the value in
// invariant culture.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2
{
	static string PathOf(string id)
	{
		return Path.Combine(Application.persistentDataPath, id);
	}

	public static void Save<T>(T value, string id)
	{
		string path = PathOf(id);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, Convert.ToString(value, CultureInfo.InvariantCulture));
	}

	public static T Load<T>(string id)
	{
		return (T)Convert.ChangeType(File.ReadAllText(PathOf(id)), typeof(T), CultureInfo.InvariantCulture);
	}

	public static bool Exists(string id)
	{
		return File.Exists(PathOf(id));
	}

	public static void DeleteDefaultFolder()
	{
		if (Directory.Exists(Application.persistentDataPath))
		{
			Directory.Delete(Application.persistentDataPath, true);
		}
	}
}
