/*
 * Reads tab-separated dialogue tables from Resources "serifu/<name>" on first use and caches them
 * in a static dictionary shared by every instance. SelectEvent chooses a key's list of lines by
 * searching the tables in an order set by the requested kind. TextChange displays one line by
 * index, and the accessor methods read fields from that same current line through Now. A line's
 * close flag marks where the close button appears.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// セリフ（テキスト）を管理するクラス。
/// テキストは data の serifu 表（ステージ別 "stNN"、アイテム "item"、共通 "cmn"）からキーで読む。
/// 表の一行：キー、話者、立ち位置、テキスト位置、イベント、テキスト（タブ区切り）。
/// "キー	EXIT" の行で区切り、その前の行で閉じるボタンを出す。
/// </summary>
public class SerifuManager : MonoBehaviour
{
	public GameObject text_frame;				// テキストフレーム
	public GameObject text_label;				// テキストラベル

	/// <summary>区切りの最後の行を表示中なら true（閉じるボタンを出す）</summary>
	public bool text_close { get; set; }

	/// <summary>表示中のテキストのキー</summary>
	public string text_data { get; private set; }

	/// <summary>表示中の行</summary>
	public int text_cnt { get; set; }

	/// <summary>一行分のデータ</summary>
	private class Line
	{
		public string who;
		public string where;
		public string pos;
		public string eve;
		public string text;
		public bool close;
	}

	/// <summary>読み込んだ表（表名 → キー → 行）</summary>
	private static Dictionary<string, Dictionary<string, List<Line>>> tables = new Dictionary<string, Dictionary<string, List<Line>>>();

	/// <summary>
	/// This one empty closing line lets Now and TextChange work before SelectEvent has been called.
	/// </summary>
	private List<Line> lines = new List<Line> { new Line { text = string.Empty, close = true } };

	/// <summary>
	/// 表示するテキストを選ぶ
	/// </summary>
	/// <param name="key">テキストのキー</param>
	/// <param name="eve">表の種類（stage、item、cmn）</param>
	public void SelectEvent(string key, string eve)
	{
		text_data = key;
		string stage = "st" + GameManager.stage_num.ToString("00");
		// For stage 3, kind "item" searches item, st03 and then cmn, kind "cmn" searches cmn, st03
		// and then item, and any other kind starts with st03.
		string[] order = eve == "item" ? new string[] { "item", stage, "cmn" }
			: eve == "cmn" ? new string[] { "cmn", stage, "item" }
			: new string[] { stage, "item", "cmn" };

		foreach (string table in order)
		{
			if (Table(table).ContainsKey(key))
			{
				lines = Table(table)[key];
				return;
			}
		}
		Debug.LogWarning("Serifu: " + key + " is not.");
		// A missing key shows blank text with the close button, not an error.
		lines = new List<Line> { new Line { text = string.Empty, close = true } };
	}

	/// <summary>
	/// ステージの表にそのキーのテキストがあるか
	/// </summary>
	public bool Has(string key)
	{
		return Table("st" + GameManager.stage_num.ToString("00")).ContainsKey(key);
	}

	/// <summary>
	/// 話者（who）または立ち位置（where）を返す
	/// </summary>
	public string TextCharacter(string target)
	{
		return target == "who" ? Now().who : Now().where;
	}

	/// <summary>
	/// 表示中の行のイベントを返す（無い場合は空）
	/// </summary>
	public string SetTextAction()
	{
		return Now().eve;
	}

	/// <summary>
	/// テキスト位置（left、right、center）を返す
	/// </summary>
	public string TextPosition()
	{
		return Now().pos;
	}

	/// <summary>
	/// テキストを表示する（テキストフレームも表示する）
	/// </summary>
	/// <param name="num">表示する行（-1 の場合は text_cnt のまま）</param>
	public void TextChange(int num)
	{
		if (num >= 0)
		{
			text_cnt = num;
		}
		text_frame.SetActive(true);
		text_label.GetComponent<UILabel>().text = Now().text;
		text_close = Now().close;
	}

	/// <summary>
	/// 表示中の行（範囲外の場合は最後の行）
	/// </summary>
	private Line Now()
	{
		// The index is clamped to the last line. With 3 lines and text_cnt 5, line index 2 is
		// returned.
		return lines[Mathf.Min(text_cnt, lines.Count - 1)];
	}

	/// <summary>
	/// 表を読み込む（一度だけ）
	/// </summary>
	private static Dictionary<string, List<Line>> Table(string name)
	{
		if (tables.ContainsKey(name))
		{
			return tables[name];
		}

		Dictionary<string, List<Line>> table = new Dictionary<string, List<Line>>();
		TextAsset asset = Resources.Load<TextAsset>("serifu/" + name);
		if (asset != null)
		{
			foreach (string row in asset.text.Split('\n'))
			{
				// TrimEnd removes the carriage return from files saved with CRLF line endings.
				// Rows with an empty first column or one starting with "#" are skipped.
				string[] col = row.TrimEnd('\r').Split('\t');
				if (col[0] == string.Empty || col[0].StartsWith("#"))
				{
					continue;
				}
				if (!table.ContainsKey(col[0]))
				{
					table[col[0]] = new List<Line>();
				}
				List<Line> key_lines = table[col[0]];

				// 区切り：前の行で閉じる
				if (col.Length < 6)
				{
					if (col[1] == "EXIT" && key_lines.Count > 0)
					{
						key_lines[key_lines.Count - 1].close = true;
					}
					continue;
				}
				key_lines.Add(new Line { who = col[1], where = col[2], pos = col[3], eve = col[4], text = col[5] });
			}
			foreach (List<Line> key_lines in table.Values)
			{
				key_lines[key_lines.Count - 1].close = true;
			}
		}
		// A missing asset is cached as an empty table, so it is not loaded again and every lookup
		// in it misses.
		tables[name] = table;
		return table;
	}
}
