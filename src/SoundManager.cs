/*
 * Loads one clip per SOUND_TYPE value from Resources under "Sound/<name>" shortly after start,
 * then plays sound effects by matching clip names to the enum name. Ordinary effects rotate
 * through a pool of audio sources, so a new effect takes over the oldest-used source. Special
 * effects use one dedicated source. Volume is multiplied by the saved se setting as a percentage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {

  public enum SOUND_TYPE{
    AxAttack = 0,
    AxGesture,
    Buzzer,
    Speed,
    damage,
    button5,
    ori_gameover,
    point,
    coin05,
    Lightning,
    warning,
    Impact,
    ground,
    bomBig,
    bomSmale,
    treasureFall,
    treasureOpen1,
    congratulations,
    victory,
    select,
    lvUp,
    frostimpact,
    move,
    statusup,
    earthimpact,
    stageIn,
    comment,
    katanaSp,
    katanaSp2,
    KatanaSlash, //刀を抜くSE
    KatanaSwing,
    Wind,
    FrameHit,
    Jump,
    Eat,
    Ora,
    kuziraVoice,
    Stick,
    OriHarai,
    MukuroVoice,
    Maou,
    Zisin,
    Dragon,
    Num
  }

  [SerializeField]
  private AudioSource[] audioSources;

  /// <summary>
  /// 特別大事SE
  /// </summary>
  [SerializeField]
  private AudioSource SP_audioSources;

  int audioIndex;

  AudioClip[] audioClips;

  public static SoundManager main;

  // Use this for initialization
  void Start () {
    main = this;
    StartCoroutine(SoundCreater());
	}

  IEnumerator SoundCreater()
  {
    // Loading waits 0.1 s, so a Play call before then finds audioClips null; the exception is
    // caught and both errors are logged.
    yield return new WaitForSeconds(0.1f);
    audioClips = new AudioClip[(int)SOUND_TYPE.Num];
    for (int i = 0; i < (int)SOUND_TYPE.Num; i++)
    {
      // Parsing the index string gives the member with that numeric value; this works because the
      // members run from 0 to Num-1 with no gaps.
      SOUND_TYPE enumSound = ((SOUND_TYPE)System.Enum.Parse(typeof(SOUND_TYPE), i.ToString()));
      string soundNameProject = "Sound/" + enumSound.ToString();
      audioClips[i] = (AudioClip)Resources.Load(soundNameProject);
    }
    yield return new WaitForSeconds(0.01f);
  }

  // Update is called once per frame
  void Update () {
	
	}
  /// <summary>
  /// サウンドを再生する
  /// </summary>
  /// <param name="sound"></param>
  /// <param name="special"></param>
  /// <param name="pitch"></param>
  /// <param name="volume"></param>
  public void Play(SoundManager.SOUND_TYPE sound, bool special = false, float pitch = 1f, float volume = 0.8f)
  {
    bool playOn = false;
    // E.g. volume 0.8 with the se setting at 50 becomes 0.4.
    volume = volume * (SaveLoad.MySystemData.getse() / 100f);
    try{
      for (int i = 0; i < audioClips.Length; i++)
      {
        // Clips that failed to load are null and are skipped.
        if (audioClips[i] != null && audioClips[i].name == sound.ToString())
        {
          if (special)
          {
            SP_audioSources.clip = audioClips[i];
            SP_audioSources.volume = volume;
            SP_audioSources.pitch = pitch;
            SP_audioSources.Play();
          }
          else
          {
            audioSources[audioIndex].clip = audioClips[i];
            audioSources[audioIndex].volume = volume;
            audioSources[audioIndex].pitch = pitch;
            audioSources[audioIndex].Play();

            // The index advances only for non-special sounds and wraps to 0 after the last source,
            // e.g. with 4 sources the order is 0,1,2,3,0.
            audioIndex++;
            if (audioIndex >= audioSources.Length)
            {
              audioIndex = 0;
            }
          }
          playOn = true;
          break;
        }
      }
      }
      catch
      {
          Debug.LogError("Sound Play Errorr!!!" + sound.ToString());
      }


    if (!playOn)
    {
      Debug.LogError("NOTSOUND!!!" + sound.ToString());
    }
  }

  /// <summary>
  /// Stops only the pooled sources; the special source keeps playing.
  /// </summary>
  public void allStop()
  {
    for(int i = 0; i < audioSources.Length;i++)
    {
      audioSources[i].Stop();
    }
  }
}
