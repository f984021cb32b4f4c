/*
 * On startup, this prepares the save folder and its default files under GameMaterial/SaveData
 * beside the data folder, sets the window or full-screen resolution and draws a background image,
 * then switches to the title scene. Start runs its checks in order, so the SaveData directory
 * exists before SystemData, DidCG, DidScene and BackLog are written into it. Update is driven by a
 * small counter, and the counter's default of zero sends it to the title on the first frame.
 */
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// Keeps the object it is attached to alive when a new scene loads.
/// </summary>
public class Dontdestroy : MonoBehaviour {
  void Awake() {
    DontDestroyOnLoad(transform.gameObject);
  }
}

public class FirstScript : MonoBehaviour {
	private string[] texts;
	private string url;

	/// <summary>
	/// Set once in Start and drawn every OnGUI pass, so OnGUI relies on Start having run first.
	/// </summary>
	private static Texture2D t2d;

	/// <summary>
	/// Frame-state counter for Update: 0 loads the title, 1 switches to 1280x720 windowed, 2 fits
	/// full screen to the display's aspect ratio, and 11 resets to 0.
	/// </summary>
	private int cfwcnt;

	// Use this for initialization
	void Start () {
		t2d = LoadTexture2D("bgimage", "black");
		ChackSaveData();
		ChackSystemDatas();
		ChackCg ();
		ChackScene();
		CreateBackLog();
		PlayerPrefs.SetString("from","First");
		PlayerPrefs.SetString("base","First");
		PlayerPrefs.SetInt("SLPageN",1);
	}

	void Update()
	{
		if (cfwcnt == 0)
			Application.LoadLevel ("GameTitle");
		else if (cfwcnt == 11)
			cfwcnt = 0;
		else if (cfwcnt == 1) {
			Screen.SetResolution (1280, 720, false);
			cfwcnt = 2;
		}
		else if (cfwcnt == 2) {
			cfwcnt = 0;
			// A display taller than 16:9 keeps width 1280 and scales the height. For 1280x1024:
			// 1024*16 = 16384 > 1280*9 = 11520, so b = 1280*1024/1280 = 1024.
			if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9) {
				float a = 1280 * Screen.currentResolution.height;
				float b = a / Screen.currentResolution.width;
				Screen.SetResolution (1280, (int)b, true);
			}
			else {
				// A wider display keeps height 720 and scales the width. For 2560x1080:
				// 720*2560/1080 = 1706.67, which truncates to 1706.
				float a = 720 * Screen.currentResolution.width;
				float b = a / Screen.currentResolution.height;
				Screen.SetResolution ((int)b, 720, true);
			}
		}
	}

	void OnGUI () {
		GUI.DrawTexture (new Rect (0, 0, t2d.width, t2d.height), t2d);
	}

	static byte[] LoadBytes(string path)
	{
		FileStream fs = new FileStream(path, FileMode.Open);
		BinaryReader br = new BinaryReader(fs);
		// Reads the whole file in one call, with its length narrowed to int.
		byte[] data_img = br.ReadBytes((int)br.BaseStream.Length);
		br.Close();
		return data_img;
	}

	static Texture2D LoadTexture2D(string folder_name, string file_name){
		// The 0x0 size is a placeholder; LoadImage resizes the texture to the decoded PNG.
		Texture2D t = new Texture2D(0, 0);
		t.LoadImage(LoadBytes(Application.dataPath+"/../../GameMaterial/" + folder_name +"/" + file_name + ".png"));
		return t;
	}

	private void ChackSaveData()
	{
		url = Application.dataPath+"/../../GameMaterial/SaveData";
		// BackLog is seeded only when the directory is newly created. CreateBackLog rewrites it
		// later in Start regardless.
		if (!Directory.Exists (url)) {
			DirectoryInfo di = new DirectoryInfo (url);
			di.Create ();
			StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/BackLog", false, Encoding.UTF8);
			sw.WriteLine (string.Empty);
			sw.Flush ();
			sw.Close ();
		}
	}

	private void ChackSystemDatas()
	{
		if (!Screen.fullScreen) {
			Screen.SetResolution(1280,720,false);
		}

		if (Screen.fullScreen) {
			if (Screen.currentResolution.height * 16 > Screen.currentResolution.width * 9) {
				// Switches to 1280x720 windowed before re-entering full screen at the scaled size.
				float a = Screen.width * Screen.currentResolution.height;
				float b = a / Screen.currentResolution.width;
				Screen.SetResolution (1280, 720, false);
				Screen.SetResolution (1280, (int)b, true);
			}
			else {
				float a = Screen.height * Screen.currentResolution.width;
				float b = a / Screen.currentResolution.height;
				Screen.SetResolution (1280, 720, false);
				Screen.SetResolution ((int)b, 720, true);
			}
		}

		FileInfo fi = new FileInfo (Application.dataPath+"/../../GameMaterial/SaveData/SystemData");
		try
		{
			// Splits on CR and LF and drops empty entries, so each nonblank line becomes one entry
			// in texts.
			using (StreamReader sr = new StreamReader(fi.OpenRead(), Encoding.UTF8))
			{
				char[] delimiterChars = {'\r', '\n'};
				texts = sr.ReadToEnd().Split(delimiterChars, System.StringSplitOptions.RemoveEmptyEntries);
			}
		}
		// 指定したファイルが見あたらなかった場合。
		catch (System.IO.FileNotFoundException)
		{
			//例外個別対応
			Debug.Log ("シナリオファイルが見つかりません。");
			StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/SystemData", false, Encoding.UTF8);
			// Writes ten default lines when the file is missing. In that case texts stays
			// unassigned for this run.
			sw.WriteLine ("True");
			sw.WriteLine ("True");
			sw.WriteLine ("2");
			sw.WriteLine ("2");
			sw.WriteLine ("True");
			sw.WriteLine ("False");
			sw.WriteLine ("True");
			sw.WriteLine ("0.7");
			sw.WriteLine ("1");
			sw.WriteLine ("1");
			sw.Flush();
			sw.Close ();
		}
	}

	private void ChackRead()
	{
		url = Application.dataPath+"/../../GameMaterial/SaveData/Didread";
		if (!File.Exists (url)) {
			StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/BackLog", false, Encoding.UTF8);
			sw.WriteLine (string.Empty);
			sw.Flush ();
			sw.Close ();
		}
	}

	private void ChackCg()
	{
		url = Application.dataPath+"/../../GameMaterial/SaveData/DidCG";
		if (!File.Exists (url)) {
			StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/DidCG", false, Encoding.UTF8);
			sw.WriteLine (string.Empty);
			sw.Flush ();
			sw.Close ();
		}
	}

	private void ChackScene()
	{
		url = Application.dataPath+"/../../GameMaterial/SaveData/DidScene";
		if (!File.Exists (url)) {
			StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/DidScene", false, Encoding.UTF8);
			// Writes twenty lines, each initialised to 0.
			for(int i=0; i<20; i++)
				sw.WriteLine ("0");
			sw.Flush ();
			sw.Close ();
		}
	}

	private void CreateBackLog()
	{
		StreamWriter sw =
				new StreamWriter (Application.dataPath+"/../../GameMaterial/SaveData/BackLog", false, Encoding.UTF8);
		// Runs on every start and replaces any existing log with 100 "0 empty empty" entries
		// followed by a final 1.
		for (int i = 0; i < 100; i ++)
			sw.WriteLine ("0 empty empty");
		sw.WriteLine ("1");
		sw.Flush ();
		sw.Close ();
	}
}
