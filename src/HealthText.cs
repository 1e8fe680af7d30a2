using UnityEngine;

/// <summary>
/// Shows healthGui in this object's GUIText. FPSPlayer writes healthGui and the text colour.
/// </summary>
public class HealthText : MonoBehaviour
{
    public float healthGui;
    public Color textColor;

    void Update()
    {
        GetComponent<GUIText>().text = healthGui.ToString();
    }
}
