/*
 * Runs a training sequence. Touching a tagged trigger volume destroys it and pauses the game with
 * Time.timeScale 0, and OnGUI then shows the matching message with a button that clears the flag
 * and resumes at scale 1. OnGUI keeps running while the game is paused, which is what lets the
 * player dismiss a panel. Static count and zoombicount are reset in Start and watched in Update.
 * When count is 7 and zoombicount is set, FPSPlayer.levelCompleted is raised three seconds later.
 */
using UnityEngine;

public class target : MonoBehaviour {
    public static bool     zoombicount;

    public static int       count = 0;

    bool                    ISbarrier;
    bool                    IShealth;
    bool                    ISshortgun;
    bool                    ISsniper;
    /// <summary>
    /// ISzoombi is public and static, and its panel is the only one not opened by OnTriggerEnter.
    /// OnGUI shows it whenever the flag is true.
    /// </summary>
    public static bool      ISzoombi;
    bool                    ISsmgtriger;

    public Texture2D        firstmsg;
    public Texture2D        AKsmgweapon;
    public Texture2D        healthtexture;
    public Texture2D        shortguntexture;
    public Texture2D        sniperguntexture;
    public Texture2D        zoombitexture;

    public GUIStyle tapharebtn;

    void Start()
    {
        // Statics outlive scene reloads, so Start puts them back to their starting values.
        count = 0;

        zoombicount = false;

        // All three button states share one image, so the button looks the same when hovered or
        // pressed. The loads below replace any textures assigned in the inspector.
        tapharebtn.normal.background = Resources.Load("messages/TapHere") as Texture2D;
        tapharebtn.hover.background = Resources.Load("messages/TapHere") as Texture2D;
        tapharebtn.active.background = Resources.Load("messages/TapHere") as Texture2D;

        firstmsg = Resources.Load ("messages/1st_Dialog_ins") as Texture2D;
        AKsmgweapon = Resources.Load ("messages/mes1") as Texture2D;
        healthtexture = Resources.Load ("messages/mes3") as Texture2D;
        shortguntexture = Resources.Load ("messages/mes2") as Texture2D;
        sniperguntexture = Resources.Load ("messages/mes4") as Texture2D;
        zoombitexture = Resources.Load ("messages/mes5") as Texture2D;
    }

    void Update()
    {
        if (count == 7 && zoombicount == true)
        {
            print("training mode completed");
            // Nothing here clears the condition, so every frame it holds schedules another call.
            // Each of those calls only sets the same flag.
            Invoke ("trainingcomplete", 3.0f);
        }
    }

    void trainingcomplete()
    {
        FPSPlayer.levelCompleted = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "barrier")
        {
           // Destroying the trigger object means each trigger can open its message only once.
           Destroy (other.gameObject);
           ISbarrier = true;
           Time.timeScale = 0;
        }

        if (other.tag == "smgtriger")
        {
            Destroy (other.gameObject);
            ISsmgtriger = true;
            Time.timeScale = 0;
        }

        if (other.tag == "healthtriger")
        {
            Destroy (other.gameObject);
            IShealth = true;
            Time.timeScale = 0;
        }

        if (other.tag == "shortguntriger")
        {
            Destroy (other.gameObject);
            ISshortgun = true;
            Time.timeScale = 0;
        }

        if (other.tag == "snipertriger")
        {
            Destroy (other.gameObject);
            ISsniper = true;
            Time.timeScale= 0;
        }
    }

    void OnGUI()
    {
        if (ISbarrier)
        {
            // This first panel covers the whole screen, and its small button reuses firstmsg as
            // its content instead of the tap-here style.
            GUI.DrawTexture (new Rect(Screen.width * 0.0f, Screen.height * 0.0f, Screen.width * 1, Screen.height * 1), firstmsg);
            if (GUI.Button (new Rect(Screen.width * 0.2f, Screen.height * 0.4f, Screen.width * 0.05f, Screen.height * 0.05f), firstmsg)) {
                ISbarrier = false;
                Time.timeScale = 1;
            }
        }

        if (ISsmgtriger) {
            // On a 1920 by 1080 screen the panel is 1248 by 540 at (326.4, 324), and the button is
            // 864 by 108 at (518.4, 756), along the bottom edge of the panel.
            GUI.DrawTexture (new Rect (Screen.width * 0.17f, Screen.height * 0.3f, Screen.width * 0.65f, Screen.height * 0.5f), AKsmgweapon);
            if (GUI.Button (new Rect (Screen.width * 0.27f, Screen.height * 0.7f, Screen.width * 0.45f, Screen.height * 0.1f), string.Empty, tapharebtn)) {
                ISsmgtriger = false;
                Time.timeScale = 1;
            }
        }

        if (IShealth)
        {
            GUI.DrawTexture (new Rect(Screen.width * 0.17f, Screen.height * 0.3f, Screen.width * 0.65f, Screen.height * 0.5f), healthtexture);
            if (GUI.Button (new Rect(Screen.width * 0.27f, Screen.height * 0.7f, Screen.width * 0.45f, Screen.height * 0.1f), string.Empty, tapharebtn)) {
                IShealth = false;
                Time.timeScale = 1;
            }
        }

        if (ISshortgun)
        {
            GUI.DrawTexture (new Rect(Screen.width * 0.17f, Screen.height * 0.3f, Screen.width * 0.65f, Screen.height * 0.5f), shortguntexture);
            if (GUI.Button (new Rect(Screen.width * 0.27f, Screen.height * 0.7f, Screen.width * 0.45f, Screen.height * 0.1f), string.Empty, tapharebtn)) {
                ISshortgun = false;
                Time.timeScale = 1;
            }
        }

        if (ISsniper)
        {
            GUI.DrawTexture (new Rect(Screen.width * 0.17f, Screen.height * 0.3f, Screen.width * 0.65f, Screen.height * 0.5f), sniperguntexture);
            if (GUI.Button (new Rect(Screen.width * 0.27f, Screen.height * 0.7f, Screen.width * 0.45f, Screen.height * 0.1f), string.Empty, tapharebtn)) {
                ISsniper = false;
                Time.timeScale = 1;
            }
        }

        if (ISzoombi)
        {
            // The pause is set again on every GUI pass, so time stays stopped until the button
            // below is pressed.
            Time.timeScale = 0;

            GUI.DrawTexture (new Rect(Screen.width * 0.17f, Screen.height * 0.3f, Screen.width * 0.65f, Screen.height * 0.5f), zoombitexture);
            if (GUI.Button (new Rect(Screen.width * 0.27f, Screen.height * 0.7f, Screen.width * 0.45f, Screen.height * 0.1f), string.Empty, tapharebtn)) {
                ISzoombi = false;
                Time.timeScale = 1;
            }
        }
    }
}
