/*
 * Inspector attribute that only stores a float min and max for a property drawer to read.
 */
using UnityEngine;

/// <summary>
/// インスペクターで値の範囲を指定する属性（min ～ max）。
/// </summary>
public class MyRangeAttribute : PropertyAttribute
{
	public float min;
	public float max;

	public MyRangeAttribute(float min, float max)
	{
		this.min = min;
		this.max = max;
	}
}
