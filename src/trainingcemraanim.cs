using UnityEngine;

public class trainingcemraanim : MonoBehaviour {
    public GameObject playere;
    public GUIStyle skiptexture;

    /// <summary>
    /// The player stays inactive while this intro object exists.
    /// </summary>
    void Start()
    {
        playere.SetActive (false);
    }

    void Update()
    {

    }

    void trainingend()
    {
        playere.SetActive (true);
        Destroy (this.gameObject);
    }

    void OnGUI()
    {
        // The skip button ends the intro early. Destroy is deferred to the end of the frame, so
        // the next line still runs and hands control to the player.
        if (GUI.Button (new Rect(Screen.width * 0.85f, Screen.height * 0.85f, Screen.width * 0.12f, Screen.height * 0.1f), string.Empty, skiptexture)) {
            Destroy (this.gameObject);
            playere.SetActive (true);
        }
    }
}
