/*
 * A persistent singleton audio player. Awake creates one looping BGM source and se_source_num SE
 * sources, and clips are looked up by name in the inspector lists. Update reapplies the mute flags
 * and per-clip volumes every frame. The play methods never set volume, so a changed list volume or
 * mute flag takes effect on the next frame.
 */
using UnityEngine;

/// <summary>音量調節可能なBGMクラス</summary>
[System.Serializable]
public class BGM{
	
	///<summary>BGM用AudioClip</summary>
	[SerializeField]
	AudioClip clip;
	public AudioClip Clip{get{ return clip != null ? clip : null;}}
	
	///<summary>音量</summary>
	[MyRange(0.0f, 1.0f)]
	public float volume = 1.0f;
}

/// <summary>音量調節可能なSEクラス</summary>
[System.Serializable]
public class SE{
	/// <summary>SE</summary>
	[SerializeField]
	AudioClip clip;
	public AudioClip Clip{get{ return clip != null ? clip : null;}}
	
	///<summary>音量</summary>
	[MyRange(0.0f, 1.0f)]
	public float volume = 1.0f;
}

/// <summary>サウンドマネージャ</summary>
public class SoundManager : Singleton<SoundManager>{
	
	/// <summary>BGM無音設定</summary>
	public bool	bgm_mute;
	/// <summary>SE無音設定</summary>
	public bool	se_mute;
	
	[SerializeField]
	BGM[] bgm_list;
	[SerializeField]
	SE[] se_list;
	
	
	AudioSource bgm_source;
	
	//1番のSEとは別に効果音として流す
	AudioSource[] se_source;
	//効果音として流す数
	public int se_source_num = 5;
	
	//シングルトンのためのインスタンス設定
	void Awake(){
		//２つ目のインスタンスなら消す
		if(this != Singleton<SoundManager>.Instance){
			Destroy(gameObject);
			return;
		}
		
		//シーンを跨いで使いまわす用設定
		//これ設定し無いと別のシーンワークで使えない
		DontDestroyOnLoad(gameObject);
		
		//AudioSource設定
		bgm_source = gameObject.AddComponent<AudioSource>();
		bgm_source.loop = true;
		
		// The SE pool size is read once here; changing se_source_num afterwards does not resize
		// it.
		se_source = new AudioSource[se_source_num];
		for(int i = 0; i < se_source.Length; i++){
			se_source[i] = gameObject.AddComponent<AudioSource>();
		}
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(bgm_mute){
			bgm_source.volume = 0;
		}
		else{
			//今のBGMの音量調節
			foreach(BGM bgm in bgm_list){
				// Volume comes from the first bgm_list entry whose clip is the current clip; with
				// no match, the last volume stays.
				if(bgm_source.clip == bgm.Clip){
					bgm_source.volume = bgm.volume;
					break;
				}
			}
		}
		
		//SEの音量
		if(se_mute){
			foreach(AudioSource source in se_source){
				source.volume = 0;
			}
		}
		else{
			//SE調整
			foreach(SE se in se_list){
				// Every source holding a listed clip gets that entry's volume; if a clip is listed
				// twice, the later entry wins.
				foreach(AudioSource source in se_source){
					if(source.clip == se.Clip){
						source.volume = se.volume;
					}
				}
			}
		}
	}
	
	
	/// <summary>BGM再生</summary>
	/// <param name="arg_name">再生するBGM名</param>
	/// <param name="arg_loop">ループ再生するかのフラグ</param>
	public void PlayBGM(string arg_name, bool arg_loop = true){
		//既に再生している場合は、再生しない
		if(bgm_source.clip != null && bgm_source.clip.name == arg_name && bgm_source.isPlaying){
			// A BGM with the same name that is already playing is left untouched; a paused one
			// fails isPlaying, so it is stopped and restarted from the beginning.
			return;
		}
		
		//BGMListから検索
		foreach(BGM bgm in bgm_list){
			// A BGM entry with no clip is passed over.
			if(bgm.Clip != null && bgm.Clip.name == arg_name){
				//一旦止める
				bgm_source.Stop();
				//ループ設定
				bgm_source.loop = arg_loop;
				//クリップ設定
				bgm_source.clip = bgm.Clip;
				//再生
				bgm_source.Play();
				return;
			}
		}
		
		//見つからなかったらエラー出す
		Debug.LogWarning("BGMName \"" + arg_name + "\" Not Found");
	}
	
	/// <summary>BGM一時停止</summary>
	public void PauseBGM(){
		bgm_source.Pause();
	}
	
	/// <summary>BGM停止</summary>
	public void StopBGM(){
		bgm_source.Stop();
	}
	
	
	/// <summary>SE再生</summary>
	/// <param name="arg_name">再生するSE名</param>
	public void PlaySE(string arg_name){
		//AudioSourceにSEが設定されている物を検索
		//もしAudioSourceに設定されていたら再生しなおす
		//(PlayOneShot使えって話だけど、Loopという事で一応)
		foreach(AudioSource source in se_source){
			// A source already holding this clip name is restarted even while playing, so this
			// method never puts one name into two sources.
			if(source.clip != null && source.clip.name == arg_name){
				source.Play();
				return;
			}
		}
		
		//再生していないAudioSourceに設定して再生する
		foreach(AudioSource source in se_source){
			// Otherwise the first idle source takes the clip; if all sources are busy or the name
			// is not listed, only the warning below is logged.
			if(!source.isPlaying){
				//SE検索「何O(n^2)やねん」と昔怒られた
				//まぁ、数少ないので良いですかね
				foreach(SE se in se_list){
					if(se.Clip != null && se.Clip.name == arg_name){
						source.clip = se.Clip;
						//再生
						source.Play();
						return;
					}
				}
			}
		}
		
		//見つからなかったらエラー出す
		Debug.LogWarning("SEName \"" + arg_name + "\" Not Found");
	}
	
    /// <summary>SE再生状態を取得</summary>
    /// <param name="arg_name">調べるSE名</param>
    public bool IsPlaySE(string arg_name)
    {
        //AudioSourceにSEが設定されている物を検索
        foreach (AudioSource source in se_source)
        {
            if (source.clip != null && source.clip.name == arg_name)
            {
                // Only the first source holding the name is checked, and sources keep their clip
                // after finishing.
                return source.isPlaying;
            }
        }
        return false;
    }
	
	/// <summary>SE停止</summary>
	/// <param name="arg_name">停止する名前</param>
	public void StopSE(string arg_name){
		//指定したSE再生しているものを停止
		foreach(AudioSource source in se_source){
			if(source.clip != null && source.clip.name == arg_name){
				source.Stop();
			}
		}
	}
	
	/// <summary>すべてのSEを停止</summary>
	public void StopAllSE(){
		//SE再生しているもの停止
		foreach(AudioSource source in se_source){
			source.Stop();
		}
	}
}
