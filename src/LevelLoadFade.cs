using System.Collections;
using UnityEngine;

/// <summary>
/// Fading into view starts with the screen covered in the colour and clears it over fadeLength,
/// then removes this object. Otherwise the screen is covered over fadeLength and the current
/// level loads again.
/// </summary>
public class LevelLoadFade : MonoBehaviour
{
    public void FadeAndLoadLevel(Color color, float fadeLength, bool fadeIntoView)
    {
        GUITexture guiTex = GetComponent<GUITexture>();
        guiTex.texture = new Texture2D(1, 1);
        StartCoroutine(DoFade(guiTex, color, fadeLength, fadeIntoView));
    }

    IEnumerator DoFade(GUITexture guiTex, Color color, float fadeLength, bool fadeIntoView)
    {
        for (float time = 0; time < fadeLength; time += Time.deltaTime) {
            color.a = fadeIntoView ? 1 - time / fadeLength : time / fadeLength;
            guiTex.color = color;
            yield return null;
        }
        if (fadeIntoView) {
            Destroy(gameObject);
        } else {
            Application.LoadLevel(Application.loadedLevel);
        }
    }
}
