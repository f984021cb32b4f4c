/*
 * Plays sound effects once: Awake sets the static instanse and adds an AudioSource, which LoadSE
 * uses for se/<name>.wav.
 */
using UnityEngine;

public class CreateSeScript : MonoBehaviour {

	public static CreateSeScript instanse;

	private AudioSource source;

	void Awake () {
		instanse = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	// SEの読み込み 一回だけ再生
	public void LoadSE(string name)
	{
		WWW www = new WWW("file://" + Application.dataPath + "/../../GameMaterial/se/" + name + ".wav");
		source.PlayOneShot(www.GetAudioClip(false));
	}
}
