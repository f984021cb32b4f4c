/*
 * Plays looping background music: Awake sets the static instanse and adds one AudioSource, whose
 * clip LoadSound replaces with bgm/<name>.wav.
 */
using UnityEngine;

public class CreateSoundScript : MonoBehaviour {

	public static CreateSoundScript instanse;

	private AudioSource source;

	void Awake () {
		instanse = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	// BGMの読み込み 再生中のBGMと入れ替えてループ再生
	public void LoadSound(string name)
	{
		WWW www = new WWW("file://" + Application.dataPath + "/../../GameMaterial/bgm/" + name + ".wav");
		source.clip = www.GetAudioClip(false);
		source.loop = true;
		source.Play();
	}
}
