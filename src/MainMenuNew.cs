/*
 * Draws the main menu with immediate-mode GUI and switches between three screens: the about panel,
 * a quit dialog and the button menu. OnGUI picks the screen each frame from the showAbout and
 * isQuit flags. The buttons and the Escape key toggle these flags. Each toggle of isQuit copies
 * its new value to CallUnityAd.isShowunityAd and to the active state of UnityAdGameObj. The quit
 * dialog places itself with GetWidth and GetHeight, which scale an 800 by 480 reference layout to
 * the screen, while the other screens use the Rect fields as given.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System; 

[Serializable]
public class MainMenuNew : MonoBehaviour 
{
	
	/// <summary>
	/// Static, so one sound setting is shared by all instances of this menu; every button checks it
	/// before playing btnClickSound.
	/// </summary>
	[NonSerialized]
	public static bool IsSound = true;
	public AudioClip btnClickSound;
	public AudioSource audioSrc;
	public Texture2D backgroundScreen1;
	public Texture2D backgroundScreen2;
	public Texture2D backgroundScreen3;
	public Texture2D logo;
	public Texture2D logo1;
	public Texture2D options;
	public Texture2D bottomLine;
	public Texture2D aboutUs;
	public GUIStyle playStyle;
	public GUIStyle rateStyle;
	public GUIStyle moreStyle;
	public GUIStyle aboutStyle;
	public GUIStyle exitStyle;
	public GUIStyle backStyle;
	public GUIStyle soundon;
	public GUIStyle soundoff;
	public GUIStyle infobutton;
	public GUIStyle yes;
	public GUIStyle no;
	public Rect backgroundScreenPos1  ;
	public Rect backgroundScreenPos2  ;
	public Rect backgroundScreenPos3  ;
	public Rect logoPos;
	public Rect logoPos1;
	public Rect bottomLinePos ;
	public Rect menuPos;
	public Rect playPos;
	public Rect ratePos;
	public Rect morePos;
	public Rect aboutCPos;
	public Rect exitPos;
	public Rect aboutPos;
	public Rect backPos;
	public Rect soundpos;
	public Texture2D dialogframe;
	public bool showAbout = false;
	bool isQuit = false;
	public GameObject UnityAdGameObj;
	public bool isOptions=false;

	public virtual void  OnEnable()
	{
		
		print("script was enabled");
	}
	// Update is called once per frame
	public virtual void  Update (){
		// Escape toggles both ways, so pressing it again while the quit dialog is open closes it
		// and deactivates UnityAdGameObj.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			isQuit =! isQuit;
			if(isQuit)
			{
				print("escape");
				CallUnityAd.isShowunityAd = true;
				UnityAdGameObj.SetActive(true);	
			}else
			{
				CallUnityAd.isShowunityAd = false;
				UnityAdGameObj.SetActive(false);
			}	
		}
	}
	/// <summary>
	/// The about panel takes priority: while showAbout is true the quit dialog is not drawn even if
	/// isQuit is set.
	/// </summary>
	public virtual void  OnGUI (){
		if(showAbout)
			showAboutWindow();
		else if(isQuit)
			quitdialog () ;
			
		else
			StartCoroutine(showGUI());
	}
	/// <summary>
	/// Both dialog buttons take their width from GetHeight as well, so they stay square whatever
	/// the screen's aspect ratio.
	/// </summary>
	public virtual void  quitdialog (){
		GUI.DrawTexture(new Rect(GetWidth(0),GetHeight(0),GetWidth(800),GetHeight(480)),backgroundScreen1);
		GUI.DrawTexture(new Rect(GetWidth(0),GetHeight(-35),GetWidth(800),GetHeight(480)),dialogframe);
		// quit dialog
		if(GUI.Button(new Rect(GetWidth(220),GetHeight(350),GetHeight(70),GetHeight(70)), string.Empty, yes)) {
			if(IsSound)
				audioSrc.PlayOneShot(btnClickSound);
			Application.Quit();
		}
		// Closing toggles isQuit back to false and copies that value to the ad flag and object,
		// mirroring how the exit button opens the dialog.
		if(GUI.Button (new Rect(GetWidth(500),GetHeight(350),GetHeight(70),GetHeight(70)), string.Empty, no))
		{		if(IsSound)
				audioSrc.PlayOneShot(btnClickSound);
			isQuit =! isQuit;
			CallUnityAd.isShowunityAd = isQuit;
			UnityAdGameObj.SetActive(isQuit);
		}
		
		
		//rate dialog
		if(GUI.Button(new Rect( GetWidth(50), GetHeight(80), GetWidth(680), GetHeight(250)), string.Empty , ""))
		{
			// Reached by clicking the wide unstyled button over the upper part of the dialog; the
			// dialog stays open afterwards.
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.commando.shooting.spy.missions");
			if(IsSound)
				audioSrc.PlayOneShot(btnClickSound);
		}
	}
	/// <summary>
	/// StartCoroutine runs this body at once up to the yield, so the menu is drawn inside the OnGUI
	/// call that started it.
	/// </summary>
	public virtual IEnumerator showGUI (){
			GUI.DrawTexture(backgroundScreenPos1,backgroundScreen1);		
			GUI.DrawTexture(logoPos,logo);
			if(GUI.Button(playPos,string.Empty, playStyle))
			{
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				ScreenFader.FadeTo("HomePage");
			}
	
			
			
			if(GUI.Button(ratePos,string.Empty, rateStyle))
			{
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				Application.OpenURL("market://details?id=com.example.androidgames.commando.spy.missions");
			}
			if(GUI.Button(morePos,string.Empty, moreStyle))
			{
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				Application.OpenURL("market://search?q=ExampleStudio");
			}
			if(GUI.Button(aboutPos,string.Empty,aboutStyle))
			{
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				// Once set, OnGUI shows only the about panel, so this flag is cleared again only
				// by the back button in showAboutWindow.
				showAbout =! showAbout;
			}
			if(GUI.Button(exitPos,string.Empty,exitStyle))
			{
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				isQuit =! isQuit;
				CallUnityAd.isShowunityAd = isQuit;
				UnityAdGameObj.SetActive(isQuit);
			}
			GUI.DrawTexture(bottomLinePos,bottomLine);
			yield return new WaitForSeconds(0.0f);
	}
	public virtual void  showAboutWindow (){
			
			GUI.DrawTexture(aboutCPos,aboutUs);
			if(GUI.Button(backPos,string.Empty,backStyle))
			{	
				if(IsSound)
					audioSrc.PlayOneShot(btnClickSound);
				showAbout = false;
			}
	}
	
	/// <summary>
	/// Scales a y value from a 480-high reference: on a 1080-pixel screen, GetHeight(350) gives
	/// 350*100/480 = 72.92 percent, and 1080*72.92/100 = 787.5, before parseInt converts it to an
	/// int.
	/// </summary>
	public virtual int GetHeight (float value){
		float percent = value *100 /480;
		return UnityScript.Lang.UnityBuiltins.parseInt(Screen.height * percent/100);
	}
	
	/// <summary>
	/// Same scaling across an 800-wide reference: on a 1920-pixel screen, GetWidth(220) gives 27.5
	/// percent, which is 528 pixels.
	/// </summary>
	public virtual int GetWidth (float value){
		float percent = value *100 /800;
		return UnityScript.Lang.UnityBuiltins.parseInt(Screen.width * percent/100);
	}
	/// <summary>
	/// Acts on the AudioSource found on this GameObject, which need not be the audioSrc field used
	/// for clicks.
	/// </summary>
	public virtual void  auduisourceenable (){
		AudioSource audioSource = gameObject.GetComponent<AudioSource>();
		audioSource.volume = 1f;
	}
}
