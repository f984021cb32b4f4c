/*
 * Draws a full-screen color overlay whose alpha ramps over time. StartAlphaFade creates one kept
 * object on first use, then resets its settings and clock. Update adds each frame's time, and
 * OnGUI turns the elapsed time into an alpha.
 */
using UnityEngine;

public class FadeInOutScript : MonoBehaviour {

	private static FadeInOutScript instanse;

	private Color fadecolor;
	private bool fadein;
	private float fadetime;
	private float delaytime;
	private float timecount;

	// フェード開始 isFadeIn=trueで不透明から透明へ、falseで透明から不透明へ（delay秒待ってからtime秒かけて）
	public static void StartAlphaFade(Color color, bool isFadeIn, float time, float delay)
	{
		if (instanse == null) {
			GameObject obj = new GameObject("FadeInOut");
			DontDestroyOnLoad(obj);
			instanse = obj.AddComponent<FadeInOutScript>();
		}
		instanse.fadecolor = color;
		instanse.fadein = isFadeIn;
		instanse.fadetime = time;
		instanse.delaytime = delay;
		instanse.timecount = 0f;
	}

	void Update () {
		timecount += Time.deltaTime;
	}

	void OnGUI () {
		GUI.depth = -1;	// 一番手前に表示
		// With delay 1 and time 2, timecount 2 gives rate 0.5; before the delay the rate clamps to
		// 0.
		float rate = Mathf.Clamp01((timecount - delaytime) / fadetime);
		float alpha = fadein ? 1f - rate : rate;
		if (alpha <= 0f) {
			return;
		}
		GUI.color = new Color(fadecolor.r, fadecolor.g, fadecolor.b, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Texture2D.whiteTexture);
		GUI.color = Color.white;
	}
}
