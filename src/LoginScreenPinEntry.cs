/*
 * Checks the PIN at login. Start decrypts the stored PIN and loads the saved attempt count, and
 * jumps to the failure screen if the limit is already reached. A correct PIN shows the loading
 * screen, resets the count and validates the stored access code with the server. Success or a
 * network error loads Background, while a rejected code only hides the loading screen. A wrong PIN
 * increases and saves the count, and at the limit it hides the enter button and shows the
 * out-of-attempts prompt.
 */
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using System.Collections;

public class LoginScreenPinEntry : MonoBehaviour
{

    [SerializeField]
    tk2dUITextInput pinTextInput;

    /// <summary>
    /// Mirrors the pinAttempts preference, so a restart does not reset the count.
    /// </summary>
    int numberOfAttempts;

    [SerializeField]
    GameObject incorrectCodeRetry;

    [SerializeField]
    GameObject incorrectCodeOutOfAttempts;

    [SerializeField]
    GameObject enterButton;

    [SerializeField]
    int maximumPinAttempts = 6;

    [SerializeField]
    private string interventionTypeShortName = "NAT";

    string pinText;


    [SerializeField]
    GameObject failedScreenToLoad;

    [SerializeField]
    GameObject logo;

    void Start()
    {
        // Decrypted once here; OnEnterButton compares the typed text against this plain value.
        pinText = Common.Cryptography.AES.Decrypt(PlayerPrefs.GetString("pinText", string.Empty),"loginPassword", null, null);

        numberOfAttempts = PlayerPrefs.GetInt("pinAttempts", 0);
        // Reopening the app after using every attempt goes straight to the failure screen.
        if(numberOfAttempts >= maximumPinAttempts)
        {
            OnForgottenPinButtonPressed();
        }
    }

	void OnEnterButton()
	{
		// Exact, case-sensitive comparison.
		if (pinTextInput.Text == pinText)
		{
			StartCoroutine(
				validateCodeAgainstServer(Common.Cryptography.AES.Decrypt(PlayerPrefs.GetString("AccessCode"), 
				                                                          "loginPassword", null, null), 
				                          true)
				);
			// StartCoroutine runs until the request yield, so the loading screen is shown before
			// any reply can hide it.
			AppManager.ShowLoadingScreen();
			numberOfAttempts = 0;
		}
		else
		{
			numberOfAttempts++;
			if (numberOfAttempts >= maximumPinAttempts)
			{
				incorrectCodeRetry.SetActive(false);
				incorrectCodeOutOfAttempts.SetActive(true);
				enterButton.SetActive(false);
			}
			else
			{
				incorrectCodeRetry.SetActive(true);
			}
		}
		
		// Saved on every press, including the reset to 0 after a correct PIN.
		PlayerPrefs.SetInt("pinAttempts", numberOfAttempts);
	}

   

    void OnForgottenPinButtonPressed()
    {
        this.gameObject.SetActive(false);
        failedScreenToLoad.gameObject.SetActive(true);
    }

    void OnEnable()
    {
        logo.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        if (logo != null)
        {
            logo.gameObject.SetActive(false);
        }

    }

    void validUnlockCodeFound()
    {
        StartCoroutine(LoadBackground());
    }

    void unableToAccessServerContinue()
    {
        StartCoroutine(LoadBackground());
    }

    /// <summary>
    /// Polls each frame until the scene finishes loading, with the loading screen up.
    /// </summary>
    IEnumerator LoadBackground()
    {
    	AppManager.ShowLoadingScreen();
        var background = Application.LoadLevelAsync("Background");

        while (!background.isDone)
        {
            yield return 0;
        }
    }

    /// <summary>
    /// Uses the same signing as registration against the validate endpoint, with the code exactly
    /// as stored. If continueIfNoConnection is true, a network error still lets the user in; if
    /// false, the coroutine just ends.
    /// </summary>
    private IEnumerator validateCodeAgainstServer(string accessCode, bool continueIfNoConnection)
    {
        string key = "YOUR_HMAC_KEY";

        string hashStringPlainText = accessCode + interventionTypeShortName;

        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        byte[] keyByte = encoding.GetBytes(key);
        HMACSHA256 hmacsha256 = new HMACSHA256(keyByte);
        byte[] messageBytes = encoding.GetBytes(hashStringPlainText);
        byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
        string hashMessageString = byteToString(hashmessage);
        string webURL = "https://api.access-codes.example/api/do_validate_code/?code=" + accessCode
        + "&intervention_type=" + interventionTypeShortName + "&key=" + hashMessageString;

        WWW webRequest = new WWW(webURL);
        yield return webRequest;

        if (!string.IsNullOrEmpty(webRequest.error))
        {
            if (continueIfNoConnection)
            {
                unableToAccessServerContinue();
                yield break;
            }
            else
            {
                yield break;
            }
        }

        Hashtable requestHash = (Hashtable)JSON.JsonDecode(webRequest.text);
        bool success = (bool)requestHash["success"];
        string message = (string)requestHash["message"];

        if (success)
        {
            validUnlockCodeFound();
        }
        else
        {
            // A rejected code leaves the user on the PIN screen with the attempt counter already
            // reset.
            Debug.LogError("Unsuccessful Validation");
            AppManager.HideLoadingScreen();
        }
    }

    /// <summary>
    /// Same hex encoding as the registration screen: two uppercase digits per byte, so 32 bytes
    /// give 64 characters.
    /// </summary>
    public static string byteToString(byte[] buff)
    {
        string sbinary = "";

        for (int i = 0; i < buff.Length; i++)
        {
            sbinary += buff[i].ToString("X2"); // hex format
        }
        return (sbinary);
    }

    void OnTextChangePin(tk2dUITextInput textInput)
    {
        if (textInput.Text.Length == 4)
        {
            Debug.Log("Trying to change focus");
            textInput.SetFocus(false);
        }
    }

}
