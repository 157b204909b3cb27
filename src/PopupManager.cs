/*
 * Holds the fixed popup message texts and a single popup panel that other screens use to ask or
 * inform the player. Callers pass body text, a title id, a target object and a method name; the
 * manager shows the fitting buttons, keeps that callback, and on Yes, No or Done hides everything
 * and sends a PopUpResponse to the method by name. The first instance survives scene loads and
 * later ones destroy themselves, and Start must wire the buttons before any Show call. A separate
 * locked marker can be shown and moved apart from the dialog.
 */
using UnityEngine;

/// <summary>
/// Static fields rather than constants, so each text can be reassigned at runtime; the \n breaks
/// set where the popup body wraps.
/// </summary>
public struct PopUpBodyText
{
	//=========================================================================//
	//////////////////////// POSITION BASED TEXT ////////////////////////////////
	public static string PositionFail 		= "Sorry! You did not finish\n" +
											  "in the Top 3. Would you\n" +
											  "like to try again?";
	
	public static string RaceNotFinished 	= "You did not finished\n" +
											  "the race. Try again?";
	//=========================================================================//
	
	
	//=========================================================================//
	//////////////////////// RACE COMPLETION ////////////////////////////////
	public static string FirstPlace 		= "Congratulations!\n" +
											  "You finished in first place.";
	
	public static string SecondPlace 		= "Congratulations!\n" +
											  "You finished in second place.";
	
	public static string ThirdPlace 		= "Congratulations!\n" +
											  "You finished in third place.";
	//=========================================================================//
	
	
	//=========================================================================//
	//////////////////////// UNLOCK MESSAGE <CAR> ////////////////////////////////
	public static string UnlockedCar		= "Congratulations!\n" +
											  "You unlocked a new car.";
	
	public static string UnlockedBonusCar 	= "Congratulation!\n" + 
											  "You unlocked the Drift\n" + 
											  "Mania champion bonus car.";
	
	public static string UnlockedTrack		= "Congratulations!\n" +
											  "You unlocked a new track.";
	//=========================================================================//
	
	
	//=========================================================================//
	//////////////////////// LOCKED MESSAGE <CAR> ////////////////////////////////
	public static string LockedCar02 		= "Finish 1st\n" +
											  "in the Beginner Circuit\n" +
											  "to unlock this vehicle.";
	
	public static string LockedCar03 		= "Finish 1st\n" +
											  "in the Amateur Circuit\n" +
											  "to unlock this vehicle.";
	
	public static string LockedCar04 		= "Finish 1st\n" +
											  "in the Pro Circuit\n" +
											  "to unlock this vehicle.";
	
	public static string LockedCar05 		= "Finish 1st\n" +
											  "in the Expert Circuit\n" +
											  "to unlock this vehicle.";
	
	public static string LockedCar06 		= "Finish 1st\n" +
											  "in the Master Circuit\n" +
											  "to unlock this vehicle.";
	
	public static string LockedCar07 		= "Finish 1st in all\n" +
											  "Circuits to unlock this\n" +
											  "vehicle. ";
	//=========================================================================//
	
	//=========================================================================//
	//////////////////////// LOCKED MESSAGE <TRACKS> ////////////////////////////
	public static string LockedTrack02 		= "Finish in the Top 3\n" +
											  "in the Beginner Circuit\n" +
											  "to unlock this track. ";
	
	public static string LockedTrack03 		= "Finish in the Top 3\n" +
											  "in the Amateur Circuit\n" +
											  "to unlock this track. ";
	
	public static string LockedTrack04 		= "Finish in the Top 3\n" +
											  "in the Pro Circuit to unlock\n" +
											  "this track.";
	
	public static string LockedTrack05 		= "Finish in the Top 3\n" +
											  "in the Expert Circuit to\n" +
											  "unlock this track.";
	//=========================================================================//
	
	public static string SubmitScore 		= "Submit your score\n" +
											  "to the leaderboard?";
	
	public static string SubmitBestCombo	= "Submit your Best Combo\n" +
											  "to the leaderboard?";
	
	public static string CancelOpt 			= "Leave without saving\n" +
											  "your current settings?";
	
	public static string EraseOpt 			= "Current progress will be\n" +
											  "lost. Are you sure?";
	
	public static string ExitApp 			= "Are you sure you want to\n" +
											  "quit the game and\n" +
											  "launch the browser?";
	
	public static string ConnectError		= "Sorry, your device\n" +
											  "is offline. Submit your score\n" +
											  "locally instead?";
	
	public static string SwitchToLocal		= "Unable to connect.\n" +
											  "Switch to Local?";
	
	public static string EventWarning 		= "This option is only for\n" +
											  "scheduled live events.\n" +
											  "Visit the Drift Mania\n" +
											  "website for more details.";

	public static string INVALID_APP			= "Licensing Failed\n" + 
										  			"Make sure you are connected\n" + 
										  			"and launch the game again.";	
	
}

public class PopUpManager : UIController
{
	private const string ASSETS_PATH = "Images/popups/";
	
	/// <summary>
	/// Set by the first Awake and returned by GetInstance; it stays null until some PopUpManager
	/// has woken.
	/// </summary>
	private static PopUpManager instance = null;
	
	private GameObject itemsRoot = null;
	
	public GameObject titleGO = null;
	public GameObject bodyTextGO = null;
	public GameObject yesBtnGO = null;
	public GameObject noBtnGO = null;
	public GameObject closeBtnGO = null;
	public GameObject yesNoDivGO = null;
	public GameObject lockedGO = null;	
	public GameObject overlayGO = null;
	/// <summary>
	/// Only one pending callback is held; a second Show call before an answer replaces the first
	/// caller's target and method.
	/// </summary>
	private GameObject callBackRef = null;
	private string callBackFunc = "";
	private SpriteText spText = null;
	private UIButton yesBTN = null, noBTN = null;
	private UIStateToggleBtn titles = null;
	/// <summary>
	/// OnDone checks this, so the overlay and close button answer only for info popups.
	/// </summary>
	private PopUpType currentType = PopUpType.PopUp_Type_None;
	private Vector3 _lockedPos = Vector3.zero;
		
	/// <summary>
	/// Set by both Show methods and cleared by HidePopUp; ShowLockedPopUp leaves it unchanged.
	/// </summary>
	bool isShowing = false;
	
	/// <summary>
	/// playUIMusic is set before base.Awake runs; a duplicate from a later scene destroys its own
	/// GameObject, so the first instance and its wiring stay.
	/// </summary>
	public override void Awake()
	{
		playUIMusic = false;
		base.Awake();
		if(instance==null)
		{
			instance = this;
			DontDestroyOnLoad( gameObject );
		}		
		else
		{
			Destroy(gameObject);
		}
	}
	
	public static PopUpManager GetInstance()
	{
		return instance;
	}
	
	public override void Start() 
	{		
		base.Start();
		UIButton tempButton = null;
		itemsRoot = gameObject;
		
		yesBTN = yesBtnGO.GetComponent<UIButton>();
		noBTN = noBtnGO.GetComponent<UIButton>();
		spText = bodyTextGO.GetComponent<SpriteText>();
		titles = titleGO.GetComponent<UIStateToggleBtn>();
		
		bodyTextGO.transform.localScale = new Vector3(CONST.DELTA_RATIO, 1, 1);
		
		// The buttons call back by method name on this script, so renaming OnYes, OnNo or OnDone
		// needs these strings changed too.
		yesBTN.scriptWithMethodToInvoke = this;
		yesBTN.methodToInvoke = "OnYes";
		noBTN.scriptWithMethodToInvoke = this;
		noBTN.methodToInvoke = "OnNo";
		
		
		// The overlay and the close button share OnDone, so both dismiss an info popup the same
		// way.
		tempButton = overlayGO.GetComponent<UIButton>();
		tempButton.scriptWithMethodToInvoke = this;
		tempButton.methodToInvoke = "OnDone";
		
		tempButton = closeBtnGO.GetComponent<UIButton>();
		tempButton.scriptWithMethodToInvoke = this;
		tempButton.methodToInvoke = "OnDone";
		
		titles.controlIsEnabled = false;
		
		// The locked marker's starting position is remembered here. HideLockedPopUp can then put
		// it back after a caller has moved it.
		_lockedPos = lockedGO.transform.position;
		transform.localScale = new Vector3(CONST.DELTA_RATIO, 1, 1);
		// Starts hidden, which also sets isShowing to false.
		HidePopUp();
	}
	
	private void HidePopUp()
	{
		isShowing = false;
		
		// DontRequireReceiver lets children without a Hide method be skipped instead of raising an
		// error.
		itemsRoot.BroadcastMessage("Hide", true, SendMessageOptions.DontRequireReceiver);
	}
	
	public bool IsPopupVisible()
	{
		return isShowing;
	}
	
	/// <summary>
	/// Unhides the whole tree, then hides what an info popup lacks: Yes, No, the locked marker and
	/// the divider, leaving close and overlay to answer through OnDone. The title toggle is set by
	/// the enum name, so each PopUpTitleId name must match a state on that toggle.
	/// </summary>
	public void ShowInfoPopUp(string bodyText, GameObject callBackRef, string callBackFunc, PopUpTitleId iconId)
	{
		isShowing = true;
		itemsRoot.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		yesBTN.Hide(true);
		noBTN.Hide(true);
		lockedGO.SendMessage("Hide", true);
		yesNoDivGO.SendMessage("Hide", true);
		this.callBackRef = callBackRef;
		this.callBackFunc = callBackFunc;
		titles.SetToggleState(iconId.ToString());
		spText.Text = bodyText;
		currentType = PopUpType.PopUp_Type_Info;
	}
	
	/// <summary>
	/// Like the info popup but hides close and the locked marker, keeping Yes, No and the divider.
	/// The overlay stays visible, but OnDone ignores it for this type.
	/// </summary>
	public void ShowYesNoPopUp(string bodyText, GameObject callBackRef, string callBackFunc, PopUpTitleId iconId)
	{
		isShowing = true;
		itemsRoot.BroadcastMessage("Hide", false, SendMessageOptions.DontRequireReceiver);
		
		closeBtnGO.SendMessage("Hide", true);
		lockedGO.SendMessage("Hide", true);
		this.callBackRef = callBackRef;
		this.callBackFunc = callBackFunc;
		titles.SetToggleState(iconId.ToString());
		spText.Text = bodyText;
		currentType = PopUpType.PopUp_Type_Yes_No;
	}
	
	/// <summary>
	/// With overridePos the marker takes the given x and y but keeps the z saved in Start.
	/// </summary>
	public void ShowLockedPopUp(Vector3 posToSet, bool overridePos)
	{
		lockedGO.SendMessage("Hide", false);
		if(overridePos)
		{
			lockedGO.transform.position = new Vector3(posToSet.x, posToSet.y, _lockedPos.z);
		}
	}
	
	/// <summary>
	/// Moves the marker back to the position saved in Start, undoing any move by ShowLockedPopUp.
	/// </summary>
	public void HideLockedPopUp()
	{
		lockedGO.transform.position = _lockedPos;
		lockedGO.SendMessage("Hide", true);
	}
	
	#region Private Methods
	private Texture LoadTexture(string fileName)
	{
		// Names are relative to Images/popups/; Resources.Load returns null when nothing is there.
		string filePath = ASSETS_PATH + fileName;
		
		Texture temObj = (Texture)Resources.Load(filePath, typeof(Texture));
		return temObj;
	}
	#endregion
	
	#region UI Commands
	/// <summary>
	/// HidePopUp runs before the callback, so a callback that opens another popup leaves that new
	/// popup shown.
	/// </summary>
	private void OnDone()
	{
		if(currentType == PopUpType.PopUp_Type_Info)
		{
			PlaySoundById(UISound.POPUP_CLOSE);
			print("OnDone");
			HidePopUp();
			callBackRef.SendMessage(callBackFunc, PopUpResponse.PopUp_Done);
		}
	}
	
	private void OnYes()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		print ("OnYes");
		HidePopUp();
		// Without SendMessageOptions, Unity logs an error if the target object has no method with
		// that name.
		callBackRef.SendMessage(callBackFunc, PopUpResponse.PopUp_Yes);
	}
	
	private void OnNo()
	{
		PlaySoundById(UISound.SELECT_SOUND);
		print ("OnNo");
		HidePopUp();
		callBackRef.SendMessage(callBackFunc, PopUpResponse.PopUp_No);
	}
	#endregion
}
