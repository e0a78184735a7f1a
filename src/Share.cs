using UnityEngine;

public class Share : MonoBehaviour {

	/// <summary>
	/// Hands the platform a short text that names the stage and the game's store page.
	/// </summary>
	public void ShareGame(int level){
		string text = "I just played level " + level.ToString() + " of this candy game! https://play.google.com/store/apps/details?id=com.example.candygame";
		Application.OpenURL ("mailto:?subject=" + System.Uri.EscapeDataString("Candy game") + "&body=" + System.Uri.EscapeDataString(text));
	}
}
