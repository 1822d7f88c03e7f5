/*
 * Plays looping background music through two audio sources that take turns. When the active source
 * reaches its track's loop end time, or stops, it is stopped and the other source starts from the
 * loop start time. Per-track tables indexed by the SOUND_TYPE_BGM value hold loop start, loop end
 * and base volume, and the saved bgm setting scales volume as a percentage. stop() stores the
 * playback position per track so that a later non-first playBgm resumes there. A fade-out lowers
 * both sources each frame until the volume reaches zero, then stops.
 */
using UnityEngine;

public class SoundBgm : MonoBehaviour {
	//BGM

	//audio
	public AudioSource[] audios;
  public static SoundBgm main;

  public AudioClip[] clips;

	private float[] oldTimer;
	private float feadval;
	void Awake(){
    main = this;
		// Sized from loopStartTimer, which gives one saved position per track value.
		oldTimer = new float[loopStartTimer.Length];
  }

	int _nowSoundIndex = 0;
	GameEnum.SOUND_TYPE_BGM _nowBgm = GameEnum.SOUND_TYPE_BGM.none;

	float[] loopStartTimer = new float[(int)GameEnum.SOUND_TYPE_BGM.Max]{ 0f, 14.6f, 3.294f, 3.959f, 0.366f, 0.025f, 5.843f, 0f , 8.025f };
	float[] loopEndTimer = new float[(int)GameEnum.SOUND_TYPE_BGM.Max]{ 0f, 66.511f, 52.525f, 66.910f, 54.911f, 40.006f, 40.754f, 80.000f,64.025f };

	float[] AudioVal = new float[(int)GameEnum.SOUND_TYPE_BGM.Max]{ 0.0f, 0.7f, 0.8f, 0.4f, 0.7f, 0.7f, 0.7f , 0.6f , 0.8f};
	bool play;
	bool end;
	// Update is called once per frame
	void Update () {
		#region
		if (play)
		{
			//フェードアウト
			if (end)
			{
				// Each Update removes fixedDeltaTime/5; with a 0.02 fixed step that is 0.004 per
				// frame, so a starting volume of 0.7 reaches zero after 175 frames.
				feadval -= (Time.fixedDeltaTime / 5f);
				audios[0].volume = feadval;
				audios[1].volume = feadval;

				if (feadval <= 0f)
				{
					stop ();
					return;
				}
			}

			float maxlength = audios [_nowSoundIndex].clip.length;//BGMの長さ
			float t = audios [_nowSoundIndex].time;//BGMの再生時間

			//再生時間がエンドタイマー以上なら
			if (t >= loopEndTimer [(int)_nowBgm] || !audios [_nowSoundIndex].isPlaying)
			{ 
				if (_nowSoundIndex == 0)
				{
					audios [0].Stop ();
					_nowSoundIndex = 1;
				}
				else
				{
					audios [1].Stop ();
					_nowSoundIndex = 0;
				}
				float loopstart = loopStartTimer[(int)_nowBgm];
				audios [_nowSoundIndex].time = loopstart;
				audios [_nowSoundIndex].Play ();

			}
		}
		#endregion
	}

  /// <summary>
  /// BGMを再生
  /// </summary>
  /// <param name="sound"></param>
  /// <param name="first"></param>
  public void playBgm(GameEnum.SOUND_TYPE_BGM sound, bool first = false)
  {
		// Asking for the track already playing does nothing, so its position is not reset.
		if (sound == _nowBgm)
    {
			return;
    }
        
		end = false;
		// play is switched on 0.1 s later by playOn, and only if a track is still selected; a
		// stop() in between keeps the loop logic off.
		Invoke ("playOn", 0.1f);
		_nowSoundIndex = 0;
		_nowBgm = sound;
		//リストを検索する
		try
    {
			for (int i = 0; i < clips.Length; i++)
			{
				if (clips [i].name == sound.ToString())
				{
					audios [0].clip = clips [i];
					audios [1].clip = clips [i];
					UpdateVoluem ();
					if (first)
					{
						audios [0].time = 0f;
						audios [1].time = 0f;
					}
					else
					{
						// Only source 0 resumes from the position stop() saved. Source 1 starts at
						// 0, but Update moves it to the loop start before it plays.
						audios [0].time = oldTimer [(int)sound];
						audios [1].time = 0f;
					}
					audios [0].Play();
					return;
				
				}
			}

		}
    catch
    {
			#region
			//素材がなかったら
      Library.LogError("PlayBGMERR" + sound.ToString());
      #endregion
    }
    // Reached only when no clip name matches the enum name or an exception was thrown, because a
    // match returns early.
    Library.LogError("2PlayBGMERR" + sound.ToString());
    stop();
    
  }

	void playOn()
  {
		play = _nowBgm != GameEnum.SOUND_TYPE_BGM.none;
	}
  /// <summary>
  /// BGMをフェードアウトで消す
  /// </summary>
  public void FeadOutBGM()
  {
		feadval = AudioVal [(int)_nowBgm] * (SaveLoad.MySystemData.getbgm () / 100f);
		end = true;
	}
  /// <summary>
  /// BGMを一瞬で消す
  /// </summary>
  public void StopFirst()
  {
		stop ();
	}

  void stop()
  {
    end = false;

    // The position is saved before _nowBgm is cleared, because the current track is the index into
    // oldTimer.
    oldTimer[(int)_nowBgm] = audios[_nowSoundIndex].time;
    _nowBgm = GameEnum.SOUND_TYPE_BGM.none;
    audios[0].Stop();
    audios[1].Stop();
    play = false;
  }
  
  public void UpdateVoluem()
  {
		audios [0].volume = AudioVal [(int)_nowBgm] * (SaveLoad.MySystemData.getbgm () / 100f);
		audios [1].volume = AudioVal [(int)_nowBgm] * (SaveLoad.MySystemData.getbgm () / 100f);
  }

}
