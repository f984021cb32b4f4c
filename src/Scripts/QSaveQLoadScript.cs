/*
 * Restores a save slot into PlayerPrefs by reading savedataNNd as UTF-8 lines of key and value.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;

public class QSaveQLoadScript : MonoBehaviour {

	public static QSaveQLoadScript instanse;

	void Awake () {
		instanse = this;
	}

	// セーブデータ savedataNNd の「キー 値」の各行をGameMainに引き渡す
	public void LoadPageLoad(int num)
	{
		string[] texts;
		// The slot is zero-padded to two digits, so slot 3 reads savedata03d.
		FileInfo fi = new FileInfo(Application.dataPath + "/../../GameMaterial/SaveData/savedata" + num.ToString("00") + "d");
		try {
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8)) {
				texts = sr.ReadToEnd().Split(new char[]{'\r', '\n'}, StringSplitOptions.RemoveEmptyEntries);
			}
		}
		catch (FileNotFoundException) {
			Debug.Log("シナリオファイルが見つかりません。");
			return;
		}
		for (int i = 0; i < texts.Length; i++) {
			// Only the first space splits, so the value keeps its spaces; a line without one
			// stores an empty string.
			string[] str = texts[i].Split(new char[]{' '}, 2);
			PlayerPrefs.SetString(str[0], str.Length > 1 ? str[1] : string.Empty);
		}
	}
}
