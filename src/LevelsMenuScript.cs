/*
 * Draws a level-select screen with immediate-mode GUI, scaling each rectangle from an 800x480
 * design layout to the real screen. Start loads button textures and styles from Resources and
 * marks levels 1 and 2 unlocked in PlayerPrefs. OnGUI then draws the background and frame and
 * starts MapMenu, which starts one createLevelItem per level on the current Page. Each item reads
 * that level's saved score and lock flag, draws a button or a locked overlay plus three stars, and
 * on click shows a loading image and loads the scene by build index. Escape or the back button
 * returns to the main menu scene.
 */
using UnityEngine;
using System.Collections;

public class LevelsMenuScript : MonoBehaviour
{

		public GUISkin newSkin;

		public Texture2D MenuBackgroundTexture = null;


		public Rect levelFramePos;
		public Rect menuPos;

		public Texture2D levelFrame;

 

		public GUITexture gui_Texture;
		public AudioClip btnClickSound;
		public AudioSource audioSrc = null;
		public GUIStyle level2Texture;
		public GUIStyle level3Texture;
		public GUIStyle level4Texture;
		public GUIStyle level5Texture;
		public GUIStyle level6Texture;
		public GUIStyle level7Texture;
		public GUIStyle level8Texture;
		public GUIStyle level9Texture;
		public GUIStyle level10Texture;
		public GUIStyle level11Texture;
		public GUIStyle level12Texture;
		public GUIStyle level13Texture;
		public GUIStyle level14Texture;
		public GUIStyle level15Texture;
		public GUIStyle level16Texture;
		public GUIStyle level17Texture;
		public GUIStyle level18Texture;
		public GUIStyle level19Texture;
		public GUIStyle level20Texture;


		/// <summary>
		/// Screen size read in Start after the orientation request; createLevelItem's w and h
		/// parameters hide these inside that method.
		/// </summary>
		private float w, h;





		public Rect backgroundScreenPos1;





		public GUIStyle buttonStyle;
		public GUIStyle backButtonStyle;
		public GUIStyle backgroundTexture;

		public Texture StarTexture;
		public Texture StarActiveTexture;
		public Texture LevelLockedTexture;
		public Texture LoadingLevelTexture;
		public Texture2D backgroundScreen1;

		AsyncOperation asyncOperation;
		/// <summary>
		/// Set once an unlocked level is clicked and not cleared here; while true, OnGUI draws the
		/// loading texture each pass.
		/// </summary>
		bool isLoadingLevel = false;

		/// <summary>
		/// Chooses the MapMenu layout: 1 shows levels 2 to 6, 2 shows levels 5 to 8, and any other
		/// value draws only the back button.
		/// </summary>
		public int Page=1;
		public static int levelNumber;
		public GUIStyle NextStyle;
		public GUIStyle BackStyle;
		public GUIStyle labels;

		public virtual void Start ()
		{
				// Cached so Update, MapMenu and createLevelItem can play the click clip with
				// PlayOneShot.
				audioSrc = GetComponent<AudioSource> ();
				btnClickSound = (AudioClip)Resources.Load ("Reload");
				AdsManager.ShowHeyzapInterstitial ();
				backgroundScreen1 = (Texture2D)Resources.Load ("LevelsMenu/bg");
				NextStyle.normal.background = (Texture2D)Resources.Load ("LevelsMenu/back arrow");
				NextStyle.hover.background = (Texture2D)Resources.Load ("LevelsMenu/back arrow");
				NextStyle.active.background = (Texture2D)Resources.Load ("LevelsMenu/fback arrow");
				
				BackStyle.normal.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");
				BackStyle.hover.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");
				BackStyle.active.background = (Texture2D)Resources.Load ("LevelsMenu/forword arrow");

				backButtonStyle.normal.background = (Texture2D)Resources.Load ("LevelsMenu/back");

				backButtonStyle.hover.background = (Texture2D)Resources.Load ("LevelsMenu/back");

				backButtonStyle.active.background = (Texture2D)Resources.Load ("LevelsMenu/back");


				level2Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level2");
				level2Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level2-ON");
				level2Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level2-ON");

				level3Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level3");
				level3Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level3-ON");
				level3Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level3-ON");

				level4Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level4");
				level4Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level4-ON");
				level4Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level4-ON");

				level5Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level5");
				level5Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level5-ON");
				level5Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level5-ON");

				level6Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level6");
				level6Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level6-ON");
				level6Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level6-ON");

				level7Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level7");
				level7Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level7-ON");
				level7Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level7-ON");

				level8Texture.normal.background = (Texture2D)Resources.Load ("LevelsMenu/level8");
				level8Texture.hover.background = (Texture2D)Resources.Load ("LevelsMenu/level8-ON");
				level8Texture.active.background = (Texture2D)Resources.Load ("LevelsMenu/level8-ON");

				LoadingLevelTexture = (Texture)Resources.Load ("loading");
				LevelLockedTexture = (Texture)Resources.Load ("LevelsMenu/locked");
				levelFrame = (Texture2D)Resources.Load ("bg-frame");

				StarTexture = (Texture)Resources.Load ("off-stars");
				StarActiveTexture = (Texture)Resources.Load ("on-stars");
				labels.normal.textColor = Color.yellow;
				labels.fontSize = GetFontSize (15);
				labels.alignment = TextAnchor.MiddleCenter;
				labels.font = (Font)Resources.Load ("28 Days Later_0");
				// 800 and 480 are the full design size, so these three rectangles cover the whole
				// screen.
				menuPos = new Rect (0, 0, GetWidth (800), GetHeight (480));
				levelFramePos = new Rect (0, 0, GetWidth (800), GetHeight (480));
				backgroundScreenPos1 = new Rect (0, 0, GetWidth (800), GetHeight (480));
				Screen.orientation = ScreenOrientation.Landscape;
				w = Screen.width;
				h = Screen.height;
				// Rewritten on every Start, so levels 1 and 2 always count as unlocked; any other
				// level stays locked until its LockedLevelN key holds a non-zero value, because
				// createLevelItem reads 0 as locked.
				PlayerPrefs.SetInt ("LockedLevel1", 1);
				PlayerPrefs.SetInt ("LockedLevel2", 2);
				
				PlayerPrefs.Save ();

				// Background music on this object follows the shared MainMenuNew.IsSound flag.
				if (MainMenuNew.IsSound)
						GetComponent<AudioSource> ().Play ();
				else
						GetComponent<AudioSource> ().Stop ();
			
		}

		public virtual void Update ()
		{
				if (Input.GetKeyDown (KeyCode.Escape)) {
						if (MainMenuNew.IsSound)
								audioSrc.PlayOneShot (btnClickSound);
						// Unlike the back button, Escape switches scenes at once, so the click
						// sound may be cut off.
						Application.LoadLevel ("main manu");
				}
		}

		public virtual void soundPlayToMenu ()
		{
        
		}

		public virtual IEnumerator MapMenu ()
		{

				if (Page == 1) {
						// Coordinates are in 800x480 design units: three items across the top row
						// at x 50, 290 and 530, and two centred below them at y 300.
						StartCoroutine (createLevelItem (2, GetWidth (50), GetHeight (130), GetWidth (230), GetHeight (140), level2Texture));
						StartCoroutine (createLevelItem (3, GetWidth (290), GetHeight (130), GetWidth (230), GetHeight (140), level3Texture));
						StartCoroutine (createLevelItem (4, GetWidth (530), GetHeight (130), GetWidth (230), GetHeight (140), level4Texture));
						StartCoroutine (createLevelItem (5, GetWidth (170), GetHeight (300), GetWidth (230), GetHeight (140), level5Texture));
						StartCoroutine (createLevelItem (6, GetWidth (410), GetHeight (300), GetWidth (230), GetHeight (140), level6Texture));
				}


				if (Page == 2) {
						// Page 2 uses a 2x2 grid with smaller 220x120 items.
						StartCoroutine (createLevelItem (5, GetWidth (130), GetHeight (130), GetWidth (220), GetHeight (120), level5Texture));
						StartCoroutine (createLevelItem (6, GetWidth (430), GetHeight (130), GetWidth (220), GetHeight (120), level6Texture));
						StartCoroutine (createLevelItem (7, GetWidth (130), GetHeight (300), GetWidth (220), GetHeight (120), level7Texture));
						StartCoroutine (createLevelItem (8, GetWidth (430), GetHeight (300), GetWidth (220), GetHeight (120), level8Texture));

				}

		

				// The 0.8 second wait lets the click sound play before the scene changes; the load
				// runs in a later frame, after OnGUI has returned.
				if (GUI.Button (new Rect (GetWidth (25), GetHeight (25), GetWidth (110), GetHeight (40)), string.Empty, backButtonStyle)) {
						if (MainMenuNew.IsSound)
								audioSrc.PlayOneShot (btnClickSound);
						yield return new WaitForSeconds (0.8f);
						Application.LoadLevel ("main manu");
				}
		}

		public virtual IEnumerator createLevelItem (int level, float x, float y, float w, float h, GUIStyle levelStyle)
		{

				// A missing key reads as 0, which gives an unplayed level no lit stars.
				int score = PlayerPrefs.GetInt ("level" + level);
				bool isLocked;
				if (PlayerPrefs.GetInt ("LockedLevel" + level) == 0)
						isLocked = true;
				else 
						isLocked = false;
				Rect buttonRect = new Rect (x, y, w, h);


				// The button is drawn and can be clicked even when locked; the isLocked test only
				// stops the load.
				if (GUI.Button (buttonRect, string.Empty, levelStyle) && isLocked == false) {
						isLoadingLevel = true;
						StartCoroutine (Load ());
						if (MainMenuNew.IsSound)
								audioSrc.PlayOneShot (btnClickSound);
						yield return new WaitForSeconds (0.8f);
						// Loads by build index, so the level number must equal the scene's index
						// in the build settings.
						Application.LoadLevel (level);
				}

				// Stars sit 150 design units below the item's top, 30 apart from x+3. Score 50 or
				// more lights three, 30 to 49 lights two, 10 to 29 lights one, and below 10 lights
				// none; for example a score of 35 draws two lit stars and one unlit.
				if (isLocked == false) {
						if (score >= 50) {
								GUI.DrawTexture (new Rect (x + GetWidth (3), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (33), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (63), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
						}
			
						if (score >= 30 && score < 50) {
								GUI.DrawTexture (new Rect (x + GetWidth (3), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (33), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (63), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
						}
			
						if (score >= 10 && score < 30) {
								GUI.DrawTexture (new Rect (x + GetWidth (3), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarActiveTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (33), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (63), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
						}
			
						if (score < 10) {
								GUI.DrawTexture (new Rect (x + GetWidth (3), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (33), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
								GUI.DrawTexture (new Rect (x + GetWidth (63), y + GetHeight (150), GetWidth (30), GetHeight (30)), StarTexture);
						}
				

				}

				if (isLocked == true) {
						// The overlay is always 230x140 design units at the item's corner,
						// whatever size the item beneath it was given.
						buttonStyle.normal.background = (Texture2D)LevelLockedTexture;
		
						if (GUI.Button (new Rect (x + GetWidth (0), y + GetHeight (0), GetWidth (230), GetHeight (140)), string.Empty, buttonStyle)) {
				
						}
				}

		}

		/// <summary>
		/// Loads the level in the background and, after each frame's yield, looks up the object
		/// named ProgressBar and passes the load progress to its material's _Progress value.
		/// </summary>
		public virtual IEnumerator startLevel (int level)
		{
				asyncOperation = Application.LoadLevelAsync (level);
				while (!asyncOperation.isDone) {
						yield return null;
						GameObject progressBar = GameObject.Find ("ProgressBar");
						progressBar.GetComponent<Renderer> ().material.SetFloat ("_Progress", asyncOperation.progress);
				}
		}

		/// <summary>
		/// OnGUI can run several times per frame (layout, repaint, input), and each run starts a
		/// new MapMenu. The background is drawn first and the frame over it.
		/// </summary>
		public virtual void OnGUI ()
		{
				GUI.DrawTexture (backgroundScreenPos1, backgroundScreen1);
				GUI.DrawTexture (levelFramePos, levelFrame);
				GUI.skin = newSkin;
				if (isLoadingLevel)
						GUI.DrawTexture (new Rect (GetWidth (600), GetHeight (410), GetWidth (150), GetHeight (33)), LoadingLevelTexture);
				// A coroutine runs at once up to its first yield, so MapMenu's GUI.Button and
				// DrawTexture calls still happen inside this OnGUI event.
				StartCoroutine (MapMenu ());
				
		}

		public virtual int GetFontSize (float Ratio)
		{
				// Scales by the shorter screen side; for example, a 1280x720 screen with ratio 15
				// gives 720 / 15 = 48.
				return (int)(Mathf.Min (Screen.width, Screen.height) / Ratio);
		}

		/// <summary>
		/// Float math keeps fractional percents. For example, 130 gives 27.08%, which is 195 px on a
		/// 720 px tall screen.
		/// </summary>
		public virtual int GetHeight (int  value)
		{
				int realHeight = 480;
				float percentHeight = value * 100f / realHeight;
				return (int)(Screen.height * percentHeight / 100);
		}

		public virtual int GetWidth (float  value)
		{
				// Maps a design x to pixels. For example, 50 is 6.25% of 800, which is 80 px on a
				// 1280 px wide screen; the int cast truncates any fraction.
				int realWidth = 800;
				float percentWidth = value * 100 / realWidth;
				return (int)(Screen.width * percentWidth / 100);
		}

		public virtual IEnumerator Load ()
		{
				// Starts the large native activity indicator on handheld devices. The zero-second
				// wait only makes the coroutine finish a frame later.
				Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
				Handheld.StartActivityIndicator ();
				yield return new WaitForSeconds (0);
		}
}
