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
        // Destroy is deferred to the end of the frame, so the next line still runs and hands
        // control to the player on the first GUI pass.
        Destroy (this.gameObject);
        playere.SetActive (true);
    }
}
