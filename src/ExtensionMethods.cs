using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Transform と SpriteRenderer の拡張メソッド。
/// </summary>
public static class ExtensionMethods
{
	/// <summary>
	/// 直下の子だけの T を子の順に返す（孫は含めない）。子一つにつき一つ。
	/// </summary>
	public static List<T> GetChildrenWithoutGrandchildren<T>(this Transform self) where T : Component
	{
		List<T> children = new List<T>();
		for (int i = 0; i < self.childCount; i++)
		{
			children.Add(self.GetChild(i).GetComponent<T>());
		}
		return children;
	}

	/// <summary>
	/// 色（RGB）はそのままでアルファ値だけを変える。
	/// </summary>
	public static void SetColor(this SpriteRenderer self, float alpha)
	{
		Color color = self.color;
		self.color = new Color(color.r, color.g, color.b, alpha);
	}
}
