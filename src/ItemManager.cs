using UnityEngine;

/// <summary>
/// アイテム欄（6 枠）を管理するクラス。
/// 枠 n（1 から）を選ぶと "Itemn_use"、もう一度で拡大表示 "Itemn_up"、さらにもう一度で選択解除。
/// </summary>
public class ItemManager : MonoBehaviour
{
	public GameObject[] item_obj;				// アイテム枠（Use_Item0 ～ Use_Item5）
	public GameObject item_dummy;				// ツールバーに出す選択中アイテム

	private string _state;

	/// <summary>選択状態（"Item1_use"、"Item1_up"、空）。空にすると直前の枠も解除する</summary>
	public string state
	{
		get { return _state; }
		set
		{
			_state = value;
			if (value == string.Empty)
			{
				pre_state = 0;
				item_dummy.GetComponent<UISprite>().spriteName = string.Empty;
			}
		}
	}

	/// <summary>直前にタップした枠（1 から、0:なし）</summary>
	public int pre_state { get; set; }

	/// <summary>
	/// すべての枠を隠し、選択状態を空にする
	/// </summary>
	public void InitSetting()
	{
		for (int i = 0; i < item_obj.Length; i++)
		{
			item_obj[i].SetActive(false);
		}
		state = string.Empty;
	}

	/// <summary>
	/// 枠 num にアイテム name を表示する
	/// </summary>
	public void ItemEnable(int num, string name)
	{
		item_obj[num - 1].SetActive(true);
		item_obj[num - 1].GetComponent<UISprite>().spriteName = name;
	}

	/// <summary>
	/// 枠 num を隠す。選択中の枠なら選択も解除する
	/// </summary>
	public void ItemDisable(int num)
	{
		item_obj[num - 1].SetActive(false);
		if (pre_state == num)
		{
			state = string.Empty;
		}
	}

	/// <summary>
	/// 枠 num の選択状態を進める（選択 → 拡大 → 解除）
	/// </summary>
	public void SingleItemSelect(int num)
	{
		// 別の枠：選択
		if (pre_state != num)
		{
			state = "Item" + num + "_use";
			pre_state = num;
			item_dummy.GetComponent<UISprite>().spriteName = item_obj[num - 1].GetComponent<UISprite>().spriteName;
		}
		// 選択中：拡大表示
		else if (state.Contains("_use"))
		{
			state = "Item" + num + "_up";
		}
		// 拡大表示中：選択状態を解除
		else
		{
			state = string.Empty;
		}
	}
}
