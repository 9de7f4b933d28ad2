/*
 * Runs a purchase screen for three consumable defenses plus one defense that is unlocked by
 * opening a store page. clickBot swaps the preview prefab, fills the four pack labels and sets
 * purchasePrefix. clickBuy sets postfix, and Buy joins the two into a product ID and shows a
 * loading overlay. The billing callbacks map that ID back to a PlayerPrefs counter and a pack
 * size, add the pack to the counter and show a result popup. Update closes the popup 120 frames
 * later through closeCount.
 */
using UnityEngine;

public class LevelUp : MonoBehaviour {

	public UILabel number1;
	public UILabel number2;
	public UILabel number3;
	public UILabel number4;
	public UILabel cost1;
	public UILabel cost2;
	public UILabel cost3;
	public UILabel cost4;

	public UILabel count;

	public UISprite botCheck;

	public UILabel selsarexText;

	public GameObject btns;

	public Transform unlock;
	public Transform selsarex;
	public Transform buyBtn;

	/// <summary>
	/// Start records the unlock panel's original local position here. The unlock, selsarex and
	/// buyBtn panels are shown by moving them to this position and hidden by moving them to
	/// (1000,1000,1000).
	/// </summary>
	Vector3 rootLocalPosition;

	/// <summary>
	/// Stays false until the billing plugin raises billingSupportedEvent, and Buy refuses to start
	/// a purchase while it is false.
	/// </summary>
	bool billingSupported = false;

	public GameObject cur_bot;
	public GameObject cur_btn;
	/// <summary>
	/// The pack button that currently shows the checked sprite; clickBuy unchecks it before
	/// checking a new one.
	/// </summary>
	private GameObject cur_buy;

	private string purchasedIdentifier;
	private string purchasedName;
	private int purchasedNumber;

	public static string DISINFECTION = "DISINFECTION";
	public static string PORT_BLOCKING = "PORT BLOCKING";
	public static string PING = "PING";

	public static string SELSAREX_TEXT1 = "Download the Selsarex Mobile Security Lite app on Google Play to unlock the Sonar defense.";
	public static string SELSAREX_TEXT2 = "Congratulations! You've unlocked this defense. Look for the yellow Sonar icon next time you play a level.";

	/// <summary>
	/// These are the two halves of the product ID. For example, prefix "ping" with postfix "299"
	/// gives "android_ping299".
	/// </summary>
	private string purchasePrefix;
	private string postfix;

	public GameObject[] bots;
	public GameObject[] buys;

	public GameObject foreground;
	public GameObject popup;
	public GameObject loading;
	public GameObject popupNonPurchase;

	public UILabel purchasedTitle;
	public UILabel purchasedText;

	/// <summary>
	/// Frames left before closePopup runs; 0 means no close is pending.
	/// </summary>
	private int closeCount;

	// Use this for initialization
	void Start () {
		// This must be read before clickBot runs below, because clickBot moves unlock off-screen.
		rootLocalPosition = unlock.transform.localPosition;
		foreach(GameObject go in bots){
			UIEventListener.Get(go).onClick += clickBot;	
		}

		foreach(GameObject go in buys){
			UIEventListener.Get(go).onClick += clickBuy;	
		}

		string key = @"YOUR_GOOGLE_PLAY_PUBLIC_KEY";	
		IABAndroid.init (key);
		
		// Selects the default bot. clickBot compares names with cur_bot, so cur_bot is expected to
		// be set already.
		clickBot(cur_btn);
		// Starts with every overlay hidden.
		closePopup();
	}

	/// <summary>
	/// These subscriptions mirror the removals in OnDisable, so a disabled screen gets no billing
	/// callbacks. Failure and cancellation share one handler.
	/// </summary>
	void OnEnable() {
		// Listen to all billing-related events
		IABAndroidManager.purchaseSucceededEvent += receiptValidationSuccessful;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
		IABAndroidManager.purchaseCancelledEvent += purchaseFailed;
		IABAndroidManager.billingSupportedEvent+=billingSupportedEvent;
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY");
	}
	
	
	void OnDisable() {
		// Remove all delegates
		IABAndroidManager.purchaseSucceededEvent -= receiptValidationSuccessful;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailed;
		IABAndroidManager.purchaseCancelledEvent -= purchaseFailed;
		IABAndroidManager.billingSupportedEvent-=billingSupportedEvent;
		FlurryAndroid.onEndSession();
	}
	void OnApplicationPause(){
		FlurryAndroid.onEndSession();
	}
	
	void OnApplicationQuit() {
		FlurryAndroid.onEndSession();
		// stop any current billing requests and clean up resources
		IABAndroid.stopBillingService();
	}

	/// <summary>
	/// A popup sets closeCount to 120. It reaches 0 on the 120th Update after that, and closePopup
	/// runs once; while closeCount is 0 nothing happens.
	/// </summary>
	void Update(){
		if(closeCount > 0){
			print(closeCount);
			closeCount--;
			if(closeCount == 0){
				closePopup();
			}
		}
	}

	/// <summary>
	/// When billing is unsupported, shows the non-purchase popup over the foreground, hides the
	/// result and loading overlays and starts the auto-close.
	/// </summary>
	void billingSupportedEvent( bool isSupported ){
		billingSupported = isSupported;
		if(!isSupported){
			popupNonPurchase.active = true;
			popupNonPurchase.transform.localPosition = new Vector3(0, 0, -100);
			foreground.SetActiveRecursively(true);
			foreground.transform.localPosition = new Vector3(0, 0, -100);
			popup.SetActiveRecursively(false);
			popup.transform.localPosition = new Vector3(0, 0, -100);
			loading.SetActiveRecursively(false);
			
			closeCount = 120;
		}
	}

	/// <summary>
	/// The preview prefab is re-created only when a different bot is picked. It loads from
	/// GUI/Prefabs/ plus the clicked button's name, so button names must match prefab names.
	/// </summary>
	public void clickBot(GameObject go){
		botCheck.transform.position = go.transform.position;
			if(cur_bot.name != go.name){
			SendMessageUpwards("PlaySfx", "CG_Btn_Click");
			if(cur_bot){
				Destroy(cur_bot);
			}
			cur_bot = (GameObject)Instantiate(Resources.Load("GUI/Prefabs/"+go.name));
			cur_bot.transform.parent = transform;
			cur_bot.transform.localScale = Vector3.one;
		}

		// All three panels are hidden first, and each case below moves back only the panel it
		// needs.
		unlock.localPosition = new Vector3(1000, 1000, 1000);
		selsarex.localPosition = new Vector3(1000, 1000, 1000);
		buyBtn.localPosition = new Vector3(1000, 1000, 1000);
		selsarexText.gameObject.active = false;
		count.gameObject.active = true;
		// In each case, pack sizes are 1, 4, 14 and 49 times a base amount. For example, 40 gives
		// 160, 560 and 1960, and receiptValidationSuccessful credits the same numbers.
		switch (go.name) {
			case "Bot_Sonar":
				FlurryAndroid.logEvent ("1 Sonar: Page Open", false);
				number1.text = "x60";
				number2.text = "x240";
				number3.text = "x840";
				number4.text = "x2940";
				cost1.text = "$0.99";
				cost2.text = "$2.99";
				cost3.text = "$7.99";
				cost4.text = "$19.99";
				selsarexText.gameObject.active = true;
				btns.SetActiveRecursively(false);
				count.gameObject.active = false;
				// GetInt returns 0 for a missing key, so the unlock panel shows until Unlock
				// stores 1.
				if(PlayerPrefs.GetInt("sonar") == 0){
					unlock.localPosition = rootLocalPosition;
					selsarexText.text = SELSAREX_TEXT1;
				}
				else{
					selsarex.localPosition = rootLocalPosition;
					selsarexText.text = SELSAREX_TEXT2;
				}
				break;
			case "Bot_Disinfection":
				number1.text = "x40";
				number2.text = "x160";
				number3.text = "x560";
				number4.text = "x1960";
				cost1.text = "$0.99";
				cost2.text = "$2.99";
				cost3.text = "$7.99";
				cost4.text = "$19.99";
			if((btns.active) == false)
				btns.SetActiveRecursively(true);
			buyBtn.localPosition = rootLocalPosition;
			// Every bot switch resets the selection to the first pack, so postfix becomes "99".
			// getCount then shows the stored count under the bot's name, which is the key the
			// purchase handler adds to.
			clickBuy(GameObject.Find("buy1"));
			getCount(go.name);
			purchasePrefix = "disinfection";
			break;
		case "Bot_PortBlocking":
			number1.text = "x50";
			number2.text = "x200";
			number3.text = "x700";
			number4.text = "x2450";
			cost1.text = "$0.99";
			cost2.text = "$2.99";
			cost3.text = "$7.99";
			cost4.text = "$19.99";
			if((btns.active) == false)
				btns.SetActiveRecursively(true);
			buyBtn.localPosition = rootLocalPosition;
			clickBuy(GameObject.Find("buy1"));
			getCount(go.name);
			purchasePrefix = "portblocking";
			break;
		case "Bot_Ping":
			number1.text = "x100";
			number2.text = "x400";
			number3.text = "x1400";
			number4.text = "x4900";
			cost1.text = "$0.99";
			cost2.text = "$2.99";
			cost3.text = "$7.99";
			cost4.text = "$19.99";
			if((btns.active) == false)
				btns.SetActiveRecursively(true);
			buyBtn.localPosition = rootLocalPosition;
			clickBuy(GameObject.Find("buy1"));
			getCount(go.name);
			purchasePrefix = "ping";
			break;
		}
	}

	/// <summary>
	/// Moves the check mark to the clicked pack and picks the postfix from its name. A name other
	/// than buy1 to buy4 leaves postfix unchanged.
	/// </summary>
	public void clickBuy(GameObject go){
		SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		if(cur_buy){
			cur_buy.GetComponent<UISprite>().spriteName = "Btn_uncheck";
		}
		cur_buy = go;
		cur_buy.GetComponent<UISprite>().spriteName = "Btn_check";
		switch (go.name) {
		case "buy1":
			postfix = "99";
			break;
		case "buy2":
			postfix = "299";
			break;
		case "buy3":
			postfix = "799";
			break;
		case "buy4":
			postfix = "1999";
			break;
		}
	}

	/// <summary>
	/// With billing unsupported, shows the same popup as billingSupportedEvent and starts no
	/// purchase.
	/// </summary>
	public void Buy(){
		if(!billingSupported){
			popupNonPurchase.active = true;
			popupNonPurchase.transform.localPosition = new Vector3(0, 0, -100);
			foreground.SetActiveRecursively(true);
			foreground.transform.localPosition = new Vector3(0, 0, -100);
			popup.SetActiveRecursively(false);
			popup.transform.localPosition = new Vector3(0, 0, -100);
			loading.SetActiveRecursively(false);
			
			closeCount = 120;
			return;
		}

		SendMessageUpwards("PlaySfx", "CG_Btn_BUY_option3");
		
		// For example, the disinfection bot with the third pack gives "android_disinfection799".
		// The amount to credit is decided only when the success callback arrives.
		IABAndroid.purchaseProduct("android_" + purchasePrefix + postfix );
		// The loading overlay stays up until a billing callback hides it.
		foreground.SetActiveRecursively(true);
		foreground.transform.localPosition = new Vector3(0, 0, -100);
		loading.SetActiveRecursively(true);
		loading.transform.localPosition = new Vector3(0, 0, -100);
	}
	
	
	/// <summary>
	/// Maps a product ID back to a counter key and a pack size, which must agree with the labels
	/// clickBot shows. For example, "android_portblocking299" maps to Bot_PortBlocking and 200.
	/// </summary>
	private void receiptValidationSuccessful( string code1 )
	{
		string identifier = "";
		switch (code1)
		{
		case "android_disinfection99":
			identifier = "Bot_Disinfection";
			purchasedName = DISINFECTION;
			purchasedNumber = 40;
			break;
		case "android_disinfection299":
			identifier = "Bot_Disinfection";
			purchasedName = DISINFECTION;
			purchasedNumber = 160;
			break;
		case "android_disinfection799":
			identifier = "Bot_Disinfection";
			purchasedName = DISINFECTION;
			purchasedNumber = 560;
			break;
		case "android_disinfection1999":
			identifier = "Bot_Disinfection";
			purchasedName = DISINFECTION;
			purchasedNumber = 1960;
			break;
		case "android_portblocking99":
			identifier = "Bot_PortBlocking";
			purchasedName = PORT_BLOCKING;
			purchasedNumber = 50;
			break;
		case "android_portblocking299":
			identifier = "Bot_PortBlocking";
			purchasedName = PORT_BLOCKING;
			purchasedNumber = 200;
			break;
		case "android_portblocking799":
			identifier = "Bot_PortBlocking";
			purchasedName = PORT_BLOCKING;
			purchasedNumber = 700;
			break;
		case "android_portblocking1999":
			identifier = "Bot_PortBlocking";
			purchasedName = PORT_BLOCKING;
			purchasedNumber = 2450;
			break;
		case "android_ping99":
			identifier = "Bot_Ping";
			purchasedName = PING;
			purchasedNumber = 100;
			break;
		case "android_ping299":
			identifier = "Bot_Ping";
			purchasedName = PING;
			purchasedNumber = 400;
			break;
		case "android_ping799":
			identifier = "Bot_Ping";
			purchasedName = PING;
			purchasedNumber = 1400;
			break;
		case "android_ping1999":
			identifier = "Bot_Ping";
			purchasedName = PING;
			purchasedNumber = 4900;
			break;
		}
		// Adds the pack to the stored total. With 40 stored, a 160 pack stores 200.
		PlayerPrefs.SetInt(identifier, PlayerPrefs.GetInt(identifier) + purchasedNumber);
		count.text = PlayerPrefs.GetInt(identifier).ToString() ;
		GLOBAL.ResetAirplaneSuperButton(identifier);
		
		purchasedTitle.text = "You have successfully purchased";
		// The bracketed hex and [-] are NGUI color markup, which colors only the pack size.
		purchasedText.text = "[db2816]x" + purchasedNumber + "[-] " + purchasedName;
		popup.SetActiveRecursively(true);
		popup.transform.localPosition = new Vector3(0, 0, -100);
		loading.SetActiveRecursively(false);
		
		closeCount = 120;
	}
	
	/// <summary>
	/// Handles both failed and cancelled purchases, showing a connection message that closes after
	/// 120 frames.
	/// </summary>
	private void purchaseFailed (string code)
	{
		purchasedTitle.text = "Please check your connection";
		purchasedText.text = "PURCHASE FAILED";
		popup.SetActiveRecursively(true);
		popup.transform.localPosition = new Vector3(0, 0, -100);
		loading.SetActiveRecursively(false);
		
		closeCount = 120;
	}
	
	/// <summary>
	/// Hides every overlay, whichever path opened it.
	/// </summary>
	void closePopup(){
		popupNonPurchase.active = false;
		foreground.SetActiveRecursively(false);
		popup.SetActiveRecursively(false);
		loading.SetActiveRecursively(false);
	}

	/// <summary>
	/// Shows 0 when no purchase has been stored under this key.
	/// </summary>
	private void getCount(string identifier){
		count.text = PlayerPrefs.GetInt(identifier).ToString();
	}

	/// <summary>
	/// Stores the unlock flag as soon as the store page is opened, then shows the same panel and
	/// text that clickBot shows for a stored 1.
	/// </summary>
	public void Unlock(){
		FlurryAndroid.logEvent ("2 Sonar: Unlocked", false);
		SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.securityvendor.mobilesecurity&hl=en");
		PlayerPrefs.SetInt("sonar", 1);
		selsarex.localPosition = rootLocalPosition;
		unlock.localPosition = new Vector3(1000, 1000, 1000);
		selsarexText.text = SELSAREX_TEXT2;
		GLOBAL.ResetAirplaneSuperButton("sonar");
	}
	
	/// <summary>
	/// Logs the analytics event, plays a click and opens the vendor website.
	/// </summary>
	public void Selsarex(){
		FlurryAndroid.logEvent ("3 Sonar: Visit Website", false);
		SendMessageUpwards("PlaySfx", "CG_Btn_Click");
		Application.OpenURL("http://www.securityvendor.example/");
	}
}
