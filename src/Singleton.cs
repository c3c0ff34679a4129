using UnityEngine;

/// <summary>
/// シーン内に一つだけ置くコンポーネントの基底クラス。
/// Instance は最初に参照された時にシーンから探してキャッシュする。見つからない場合は null。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>シーン内のインスタンス（無い場合は null）</summary>
	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
