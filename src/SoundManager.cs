/*
 * Loads every audio clip labelled "bgm" and "se" through Addressables into dictionaries keyed by
 * name, then plays them on one looping BGM source and a pool of SE sources on a single persistent
 * object. Callers pass SoundData, whose sName picks the clip and whose volume is the default
 * playback level. isLoadedBgm and isLoadedSe turn true only inside the load callbacks, so play
 * calls made earlier find no clip and just log. BGM changes go through a fade: PlayBGM or
 * FadeOutBGM sets a flag, and Update lowers the volume each frame, then stops the track and starts
 * any queued one once it is silent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.AddressableAssets;

/// <summary>
/// サウンドマネージャー
/// </summary>
public class SoundManager : SingletonMonoBehaviour<SoundManager>
{
    #region 定数
    private const string BGM_PATH = "Sound/Bgm";
    private const string SE_PATH = "Sound/Se";

    //音量キー
    private const string BGM_VOLUME_KEY = "BGM_VOLUME_KEY";
    private const string SE_VOLUME_KEY = "SE_VOLUME_KEY";

    //ボリューム初期値
    private const float BGM_VOLUME_DEFAULT = 0.6f;
    private const float SE_VOLUME_DEFAULT = 0.75f;

    /// <summary>
    /// Both rates remove 2 volume units per second: a full-volume track fades in 0.5 s, one at the
    /// 0.6 default in 0.3 s.
    /// </summary>
    public const float BGM_FADE_SPEED_RATE_HIGH = 2f;
    public const float BGM_FADE_SPEED_RATE_LOW = 2f;
    #endregion

    #region BGM&SEファイル名
    #region BGM
    private float _bgmFadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH;
    private string _nextBGMName;
    private string _nextSEName;

    /// <summary>
    /// Track queued to start once the current fade reaches silence; null means the fade only stops
    /// playback.
    /// </summary>
    private SoundData _nextBgmSd;
    private SoundData _nextSeSd;

    private bool _isFadeOut = false;
    #endregion
    #endregion

    #region サウンドパラメーター
    private AudioSource _bgmSource;
    private List<AudioSource> _seSourceList;
    private const int SE_SOURCE_NUM = 10;
    #endregion

    #region サウンドデータ格納用のハッシュ
    private Dictionary<string, AudioClip> _bgmDic;
    private Dictionary<string, AudioClip> _seDic;
    #endregion

    /// <summary>
    /// 音声ファイルの読み込みに成功しているか
    /// </summary>
    public bool isLoadedBgm = false;
    public bool isLoadedSe = false;

    void Awake()
    {
        // Only the object that Instance resolves to keeps this component; any other copy removes
        // it and skips setup, so the sources are added once.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }

        // Keeps the sources and loaded clips alive across scene changes.
        DontDestroyOnLoad(this.gameObject);

        //このゲームオブジェクトのコンポーネントにAudioListenerを追加
        this.gameObject.AddComponent<AudioListener>();

        //ソースの数だけ追加
        for (int i = 0; i < SE_SOURCE_NUM + 1; i++)
        {
            this.gameObject.AddComponent<AudioSource>();
        }

        // After the loop, index 0 is the looping BGM source and the remaining ten are the SE pool,
        // which is why one more source than SE_SOURCE_NUM is added.
        AudioSource[] sources = this.GetComponents<AudioSource>();

        //SE用のリスト
        _seSourceList = new List<AudioSource>();

        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].playOnAwake = false;

            if (i == 0)//BGMの場合
            {
                sources[i].loop = true;
                _bgmSource = sources[i];
                _bgmSource.volume = BGM_VOLUME_DEFAULT;
            }
            else
            {
                _seSourceList.Add(sources[i]);
                sources[i].volume = SE_VOLUME_DEFAULT;
            }
        }

        //サウンドデータ格納用ディクショナリ
        _bgmDic = new Dictionary<string, AudioClip>();
        _seDic = new Dictionary<string, AudioClip>();

        LoadAudio();
    }

    // Addressabreで音楽をロード
    public void LoadAudio()
    {
        // Clips are keyed by asset name, so a later clip with the same name replaces an earlier
        // one.
        Addressables.LoadAssetsAsync<AudioClip>("bgm", null).Completed += (AsyncOperationHandle<IList<AudioClip>> opBgm) =>
        {
            // ロードが完了したら、AudioCliplistに格納する
            foreach (AudioClip audioClipResult in opBgm.Result)
            {
                _bgmDic[audioClipResult.name] = audioClipResult;
            }
            this.isLoadedBgm = true;
        };
        Addressables.LoadAssetsAsync<AudioClip>("se", null).Completed += (AsyncOperationHandle<IList<AudioClip>> opSe) =>
        {
            // ロードが完了したら、AudioCliplistに格納する
            foreach (AudioClip audioClipResult in opSe.Result)
            {
                _seDic[audioClipResult.name] = audioClipResult;
            }
            this.isLoadedSe = true;
        };
    }

    #region SEを再生
    /// <summary>
    /// A volume of 0 or below keeps soundData.volume; for example PlaySE(sd, 0.2f) plays at 0.2.
    /// The first idle source in the pool takes the clip, and if all ten are busy the effect is
    /// dropped without a message.
    /// </summary>
    public void PlaySE(SoundData soundData, float sVolume = 0)
    {
        if (!_seDic.ContainsKey(soundData.sName))
        {
            Debug.Log(soundData.sName + "という名前のSEがありません");
            return;
        }

        _nextSeSd = soundData;

        foreach (AudioSource source in _seSourceList)
        {
            if (!source.isPlaying)
            {
                //サウンドデータのボリュームを再生ソースに設定
                if (sVolume <= 0)
                {
                    source.volume = soundData.volume;
                }
                //ソースにボリュームを設定
                else
                {
                    source.volume = sVolume;
                }

                source.PlayOneShot(_seDic[_nextSeSd.sName]);

                return;
            }
        }
    }
    #endregion

    #region BGMを再生
    public void PlayBGM(SoundData soundData, float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH)
    {
        if (!_bgmDic.ContainsKey(soundData.sName))
        {
            Debug.Log(soundData.sName + "という名前のBGMがありません");
            return;
        }

        // When nothing is playing the clip starts at once; otherwise a different clip is queued
        // and the current one fades out first. Asking for the same clip does nothing, unless it
        // is fading out: then it is queued to start again.
        if (!_bgmSource.isPlaying)
        {
            // Clearing the queue here also clears it when Update restarts a queued track after its
            // fade.
            _nextBgmSd = null;
            _bgmSource.clip = _bgmDic[soundData.sName];
            _bgmSource.volume = soundData.volume;
            _bgmSource.Play();
        }
        else
        {
            //再生中なら
            if (_bgmSource.clip.name != soundData.sName || _isFadeOut)
            {
                _nextBgmSd = soundData;
                FadeOutBGM(fadeSpeedRate);
            }
        }
    }
    #endregion

    #region BGMを停止
    public void StopBGM()
    {
        _bgmSource.Stop();
    }
    #endregion

    #region 次に流すBGMのフェードスピードをセット
    /// <summary>
    /// Only sets the rate and the flag; the fade itself runs in Update, and without a queued track
    /// it ends with the BGM stopped.
    /// </summary>
    public void FadeOutBGM(float fadeSpeedRate = BGM_FADE_SPEED_RATE_HIGH)
    {
        _bgmFadeSpeedRate = fadeSpeedRate;
        _isFadeOut = true;
    }
    #endregion

    void Update()
    {
        #region BGMのフェードアウト
        if (_isFadeOut)
        {
            // Example: at 60 fps and rate 2 each frame removes about 0.033, so a volume of 0.6
            // reaches zero after about 18 frames.
            _bgmSource.volume -= Time.deltaTime * _bgmFadeSpeedRate;

            if (_bgmSource.volume <= 0)
            {
                _bgmSource.Stop();
                // The volume is reset because the next track, if any, is started from a stopped
                // source.
                _bgmSource.volume = BGM_VOLUME_DEFAULT;
                _isFadeOut = false;

                //止めた後に新しいBGMを再生する場合
                if (_nextBgmSd != null)
                {
                    // The source is stopped now, so this call takes the start-at-once branch and
                    // sets the queued track's own volume instead of queuing again.
                    PlayBGM(_nextBgmSd, BGM_FADE_SPEED_RATE_LOW);
                }
            }
        }
        #endregion
    }

    #region ボリュームを変更する音量は0～音量1
    public void ChangeVolume(float BGMVolume, float SEVolume)
    {
        _bgmSource.volume = BGMVolume;

        foreach (AudioSource source in _seSourceList)
        {
            source.volume = SEVolume;
        }
    }
    #endregion

    #region BGM・SEのミュート切り替え
    /// <summary>
    /// Muting leaves the volume untouched, so unmuting brings back the earlier level;
    /// TitleController passes true when the saved bgm setting is 0.
    /// </summary>
    public void ChangeBgmVolume(bool isMute)
    {
        _bgmSource.mute = isMute;
    }

    public void ChangeSeVolume(bool isMute)
    {
        foreach (AudioSource source in _seSourceList)
        {
            source.mute = isMute;
        }
    }
    #endregion
}
