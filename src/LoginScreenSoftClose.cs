/*
 * Guards the app with a stored PIN. The entered PIN is compared with a decrypted copy from
 * PlayerPrefs, and a match starts server validation of the stored access code. Misses are counted
 * and persisted until the limit swaps the input for a failure screen. Validation signs the code
 * with HMAC-SHA256 and, on success, hides the parent object; if the server can't be reached the
 * Background scene is loaded instead.
 */
using UnityEngine;
using System.Collections;

public class LoginScreenSoftClose : MonoBehaviour {

	[SerializeField] private tk2dUITextInput pinTextInput;

	private int numberOfAttempts = 0;
	[SerializeField] private GameObject parentObject;
	[SerializeField] private GameObject incorrectCodeRetry;
	[SerializeField] private int maximumPinAttempts = 6;
	[SerializeField] private string interventionTypeShortName = "NAT";
	private string pinText;
	[SerializeField] private GameObject enterButton;
	[SerializeField] private GameObject failedScreenToLoad;
	[SerializeField] private GameObject descriptionText;

	// Use this for initialization
	void Start () 
	{
		// PIN and attempt count are read once here, so a count saved in an earlier session carries
		// over.
		pinText = Common.Cryptography.AES.Decrypt( PlayerPrefs.GetString( "pinText", string.Empty ), "loginPassword", null, null );
		numberOfAttempts = PlayerPrefs.GetInt( "pinAttempts", 0 );
	}
	
	void OnEnterButton()
	{
		if( pinTextInput.Text == pinText )
		{
			StartCoroutine( validateCodeAgainstServer( Common.Cryptography.AES.Decrypt( PlayerPrefs.GetString( "AccessCode"), "loginPassword", null, null ), true ) );
			pinTextInput.Text = string.Empty;
			AppManager.ShowLoadingScreen();
			numberOfAttempts = 0;
		}
		else
		{
			numberOfAttempts++;
			// With the default limit of 6, the sixth wrong PIN in a row shows the failure screen
			// instead of the retry prompt; a correct PIN resets the count.
			if( numberOfAttempts >= maximumPinAttempts )
			{
				OnForgottenPinButtonPressed();
			}
			else
			{
				incorrectCodeRetry.SetActive( true );
			}
		}

		// Saved after every press, so restarting the app does not clear failed attempts.
		PlayerPrefs.SetInt( "pinAttempts", numberOfAttempts );
	}

	private void OnForgottenPinButtonPressed()
	{
		pinTextInput.gameObject.SetActive( false );
		enterButton.SetActive( false );
		descriptionText.SetActive( false );

		failedScreenToLoad.gameObject.SetActive( true );
	}

	void validUnlockCodeFound()
	{
		parentObject.SetActive( false );
		AppManager.HideLoadingScreen();
	}

	void unableToAccessServerContinue()
	{
		StartCoroutine( LoadBackground() );
	}

	IEnumerator LoadBackground()
	{
		AppManager.ShowLoadingScreen();
		AsyncOperation background = Application.LoadLevelAsync( "Background" );
		while( !background.isDone )
			yield return 0;
	}

	IEnumerator validateCodeAgainstServer( string accessCode, bool continueIfNoConnection )
	{
		string key = "YOUR_HMAC_KEY";

		// The signature covers the access code followed by the intervention short name, e.g. code
		// ABC with NAT signs ABCNAT.
		string hashStringPlainText = accessCode + interventionTypeShortName;

		System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
		byte[] keyByte = encoding.GetBytes( key );
		var hmacsha256 = new System.Security.Cryptography.HMACSHA256( keyByte );

		byte[] messageBytes = encoding.GetBytes( hashStringPlainText );
		var hashmessage = hmacsha256.ComputeHash( messageBytes );
		string hashMessageString = byteToString( hashmessage );

		string webURL = "https://api.access-codes.example/api/do_validate_code/?code=" + accessCode + "&intervention_type=" + interventionTypeShortName + "&key=" + hashMessageString;
		WWW webRequest = new WWW( webURL );

		yield return webRequest;

		if( !string.IsNullOrEmpty( webRequest.error ) )
		{
			// A network error ends validation here; the Background scene loads only when
			// continueIfNoConnection is true, and otherwise the loading screen stays shown.
			if( continueIfNoConnection )
				unableToAccessServerContinue();
			yield break;
		}

		var requestHash = (Hashtable)JSON.JsonDecode( webRequest.text );

		// Expects a JSON object with a boolean success field. On false the loading screen is
		// hidden, but the login overlay stays active.
		bool success = (bool)requestHash[ "success" ];
		string message = (string)requestHash[ "message" ];

		if( success )
		{
			validUnlockCodeFound();
		}
		else
		{
			Debug.LogError( "Unsuccessful Validation" );
			AppManager.HideLoadingScreen();
		}
	}

	public static string byteToString( byte[] buff )
	{
		// Each byte becomes two uppercase hex digits, e.g. {0x0A, 0xFF} gives "0AFF", so a 32-byte
		// HMAC yields 64 characters.
		string sbinary = "";

		for( int i = 0; i < buff.Length; i++ )
		{
			sbinary += buff[ i ].ToString( "X2" ); /* hex format */
		}
		return sbinary;
	}

	void OnTextChangePin( tk2dUITextInput textInput )
	{
		// Drops focus once four characters are typed, which ends input without a separate step.
		if( textInput.Text.Length == 4 )
		{
			Debug.Log( "Trying to change focus" );
			textInput.SetFocus( false );
		}
	}
}
