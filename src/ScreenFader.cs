using UnityEngine;
using System; 

/// <summary>
/// FadeTo puts a fader into the scene that covers the screen in black over half a second, then
/// loads the level.
/// </summary>
[Serializable]
public class ScreenFader : MonoBehaviour {
	private string levelName;
	private float fadeLength = 0.5f;
	private float time;

	public static void FadeTo (string levelName)
	{
		GameObject fader = new GameObject ("ScreenFader");
		fader.AddComponent<GUITexture> ().texture = new Texture2D (1, 1);
		fader.AddComponent<ScreenFader> ().levelName = levelName;
	}

	public virtual void Update ()
	{
		time += Time.deltaTime;
		GetComponent<GUITexture> ().color = new Color (0, 0, 0, Mathf.Clamp (time / fadeLength, 0, 1));
		if (time >= fadeLength)
			Application.LoadLevel (levelName);
	}
}
