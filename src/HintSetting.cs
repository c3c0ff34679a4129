using UnityEngine;

/// <summary>
/// ヒントの設定データ。data[] の name（"Hint_010_7" など）でヒントを選び、
/// param を順に表示して chara が EXIT のところで閉じる。
/// </summary>
public class HintSetting : ScriptableObject
{
	/// <summary>表示キャラ（EXIT でヒント終了）</summary>
	public enum Chara
	{
		NORMAL,
		EXIT,
	}

	/// <summary>ヒント一行分</summary>
	[System.Serializable]
	public class Param
	{
		public string text;
		public Chara chara;
	}

	/// <summary>ヒント一つ分</summary>
	[System.Serializable]
	public class Data
	{
		public string name;
		public Param[] param;
	}

	public Data[] data;
}
