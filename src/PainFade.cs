using System.Collections;
using UnityEngine;

/// <summary>
/// A screen overlay that appears in the given colour and fades out, then removes its object.
/// </summary>
public class PainFade : MonoBehaviour
{
    public void FadeIn(Color color, Texture2D fadeTexture, float fadeLength)
    {
        GUITexture guiTex = GetComponent<GUITexture>();
        guiTex.texture = fadeTexture;
        StartCoroutine(DoFade(guiTex, color, fadeLength));
    }

    IEnumerator DoFade(GUITexture guiTex, Color color, float fadeLength)
    {
        float startAlpha = color.a;
        for (float time = 0; time < fadeLength; time += Time.deltaTime) {
            color.a = startAlpha * (1 - time / fadeLength);
            guiTex.color = color;
            yield return null;
        }
        Destroy(gameObject);
    }
}
