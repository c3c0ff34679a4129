using UnityEngine;
using System.Collections.Generic;

public class SpriteController : MonoBehaviour
{
	//親が格納しているスプライトを格納する
    public List<Sprite>	sprite;
	
	// 自身
	private SpriteRenderer myself;

	//スプライトを変更する為の名前リスト
	private List<string> sprite_names = new List<string>();
    
	void Awake ()
	{
		// sprite_names is filled once here and indexed by sprite's positions, so sprite must not
		// change after Awake.
		myself = GetComponent<SpriteRenderer>();
		for( int i = 0; i < sprite.Count; ++i ) 
		{
			//スプライトを登録しておく
			sprite_names.Add( sprite[ i ].name );
		}
	}

	//スプライトを変更する
	public void Change (string spritename)
	{
		for( int i = 0; i < sprite.Count; ++i )
		{
			// When names repeat, the first matching sprite wins.
			if( sprite_names[ i ] == spritename )
			{
				myself.sprite = sprite[ i ];
				return;
			}
		}
		Debug.Log("Error: " + spritename + " is not.");
	}

	//スプライトを変更する
	public void ChangeNum( int num )
	{
		// num must be a valid index into sprite.
		myself.sprite = sprite[ num ];
	}
	
	//現在のスプライト名取得
	public string GetNowSprite()
	{
		return this.myself.sprite.name;
	}


	public int GetNowSpriteNum()
	{
		for( int i = 0; i < sprite.Count; ++i )
		{
			if( sprite_names[ i ] == myself.sprite.name )
			{
				return i;
			}
		}
		// -1 means the shown sprite is not in the list.
		return -1;
	}
}
