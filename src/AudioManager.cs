/*
 * Plays sound effects on one source and music on two sources that trade roles: a fade moves the
 * playing music source into the fading slot, Update lowers it while raising the new one, and
 * StartBgm reuses the freed source. Sound effect and music calls return early when Config has that
 * sound type off, and clips are looked up through per-kind caches keyed by name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays sound effects and music for every scene. No scene places it: the first access to Instance
/// creates it, and it is kept across scene loads. Clips are loaded from Resources on first use and
/// kept.
/// </summary>
public class AudioManager : MonoBehaviour {

	// フェードにかける秒数
	const float BGM_FADE_TIME = 0.5f;

	static AudioManager instance;

	public static AudioManager Instance {
		get {
			if (instance == null) {
				GameObject obj = new GameObject("AudioManager");
				instance = obj.AddComponent<AudioManager>();
			}
			return instance;
		}
	}

	private AudioSource seSource;
	// 再生中のBGM
	private AudioSource bgmSource;
	// フェードアウト中のBGM
	private AudioSource fadeOutSource;

	private Dictionary<string, AudioClip> seClipCache = new Dictionary<string, AudioClip>();
	private Dictionary<string, AudioClip> bgmClipCache = new Dictionary<string, AudioClip>();

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);

		seSource = gameObject.AddComponent<AudioSource>();
		bgmSource = gameObject.AddComponent<AudioSource>();
		bgmSource.loop = true;
		fadeOutSource = gameObject.AddComponent<AudioSource>();
		fadeOutSource.loop = true;
	}

	void Update () {
		// 前の曲を下げ、今の曲を上げる
		if (fadeOutSource.isPlaying) {
			// At BGM_FADE_TIME 0.5 a full-volume track falls by 2 per second: with 0.05 s frames
			// it loses 0.1 a frame and stops after 10 frames.
			fadeOutSource.volume -= Time.deltaTime / BGM_FADE_TIME;
			if (fadeOutSource.volume <= 0) {
				fadeOutSource.Stop();
			}
		}
		// A crossfaded track starts at volume 0 and climbs at the same rate, capped at 1; PlayBgm
		// starts at 1, so this step is skipped.
		if (bgmSource.isPlaying && bgmSource.volume < 1) {
			bgmSource.volume = Mathf.Min(1, bgmSource.volume + Time.deltaTime / BGM_FADE_TIME);
		}
	}

	/**
	 * 効果音を再生する（SE設定がオフなら鳴らさない）
	 */
	public void PlaySe(string name, float volume = 1) {
		if (!Config.GetConfigValueFromCache(Config.CONFIG_TYPE.SE)) {
			return;
		}
		seSource.PlayOneShot(GetClip(seClipCache, "Sound/SE/", name), volume);
	}

	/**
	 * BGMを再生する（今の曲は止めて差し替える）
	 */
	public void PlayBgm(string name) {
		if (!Config.GetConfigValueFromCache(Config.CONFIG_TYPE.BGM)) {
			return;
		}
		// Cuts any track still fading so the new one plays alone at full volume.
		fadeOutSource.Stop();
		StartBgm(name, 1);
	}

	/**
	 * BGMをフェードアウトして止める
	 */
	public void StopBgm() {
		if (!bgmSource.isPlaying) {
			return;
		}
		FadeOutBgm();
		Debug.Log("BGM stop");
	}

	public void StopBgmImmediately() {
		bool isPlaying = bgmSource.isPlaying || fadeOutSource.isPlaying;
		bgmSource.Stop();
		fadeOutSource.Stop();
		if (isPlaying) {
			Debug.Log("BGM stop");
		}
	}

	/**
	 * 今の曲をフェードアウトしながら次の曲をフェードインする
	 */
	public void PlayBgmCrossFade(string name) {
		if (!Config.GetConfigValueFromCache(Config.CONFIG_TYPE.BGM)) {
			return;
		}
		if (bgmSource.isPlaying) {
			FadeOutBgm();
		}
		StartBgm(name, 0);
	}

	public void LoadSe(string name) {
		GetClip(seClipCache, "Sound/SE/", name);
	}

	public void LoadBgm(string name) {
		GetClip(bgmClipCache, "Sound/BGM/", name);
	}

	void StartBgm(string name, float volume) {
		bgmSource.Stop();
		bgmSource.clip = GetClip(bgmClipCache, "Sound/BGM/", name);
		bgmSource.volume = volume;
		bgmSource.Play();
		Debug.Log("BGM play: " + name);
	}

	// The playing source becomes the fading one, and Update lowers it to silence.
	void FadeOutBgm() {
		// Stopping first means a second fade cuts the track that was still fading out, so only one
		// track fades at a time.
		fadeOutSource.Stop();
		AudioSource source = fadeOutSource;
		fadeOutSource = bgmSource;
		bgmSource = source;
	}

	AudioClip GetClip(Dictionary<string, AudioClip> cache, string path, string name) {
		// A failed load is cached as null too, so it is not retried.
		if (!cache.ContainsKey(name)) {
			cache.Add(name, Resources.Load<AudioClip>(path + name));
		}
		return cache[name];
	}
}
