/*
 * Shows a yes/no confirmation dialog and routes Escape to the open screen. The Log methods set the
 * message and caller tag. OnGUI draws the dialog and hands the answer to LoadScript. The "from"
 * PlayerPrefs string picks the screen.
 */
using UnityEngine;

public class InformationScript : MonoBehaviour {

	public static InformationScript instanse;

	public bool showDaialog;	// ダイアログ表示中

	private string message = string.Empty;
	private string logfrom = string.Empty;	// "doload"=ロード確認、それ以外=タイトル確認の呼び出し元

	void Awake () {
		instanse = this;
	}

	void Update () {
		// エスケープキーで開いている画面のPushEscを呼ぶ（ダイアログ表示中は無効）
		if (!showDaialog && Input.GetKeyDown(KeyCode.Escape)) {
			string from = PlayerPrefs.GetString("from");
			if (from == "SceneMode") {
				SceneModeScript.instanse.PushEsc();
			} else if (from == "LoadScene") {
				LoadScript.instanse.PushEsc();
			}
		}
	}

	// ロード確認
	public void LogDoLoad () {
		message = "このデータをロードしますか？";
		logfrom = "doload";
		showDaialog = true;
	}

	// タイトルに戻る確認
	public void LogBaclTitle (string from) {
		message = "タイトルに戻りますか？";
		logfrom = from;
		showDaialog = true;
	}

	void OnGUI () {
		if (!showDaialog) {
			return;
		}
		float x = Screen.width / 2f;
		float y = Screen.height / 2f;
		GUI.Label(new Rect(x - 200f, y - 60f, 400f, 40f), message);
		if (GUI.Button(new Rect(x - 140f, y + 20f, 120f, 40f), "はい")) {
			showDaialog = false;
			if (logfrom == "doload") {
				LoadScript.instanse.InfoDoLoad();
			} else if (logfrom == "load") {
				// A yes from the "load" caller only sets acmv to 5; any other non-"doload" caller
				// just closes.
				LoadScript.acmv = 5;
			}
		}
		if (GUI.Button(new Rect(x + 20f, y + 20f, 120f, 40f), "いいえ")) {
			showDaialog = false;
			// No always calls InfoReset, whichever caller opened the dialog.
			LoadScript.instanse.InfoReset();
		}
	}
}
