/*
 * Registers an access code with a remote service before PIN creation. If a stored code decrypts to
 * non-empty text, Awake skips straight to PIN creation. Otherwise the button starts a coroutine
 * that signs the upper-cased code plus the intervention short name with HMAC-SHA256, sends both in
 * a GET request and reads a JSON reply. Success stores the encrypted code and opens PIN creation,
 * a failure reply shows the retry prompt, and a network error shows the offline prompt.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Collections;


using System.Collections.Generic;
using System;

public class LoginScreenAccessCodeScreen : MonoBehaviour
{
    [SerializeField]
    GameObject pinCreationScreen;

    [SerializeField]
    tk2dUITextInput textInput;

    [SerializeField]
    GameObject retryPrompt;

    [SerializeField]
    GameObject retryPromptIfOffline;

    [SerializeField]
    GameObject logo;

    /// <summary>
    /// Appended to the code before signing and also sent as intervention_type, so the request
    /// carries the same value that was hashed.
    /// </summary>
    [SerializeField]
    private string interventionTypeShortName = "NAT";

    void Awake()
    {

        if (PlayerPrefs.HasKey("AccessCode"))
        {
            string accessCode = Common.Cryptography.AES.Decrypt(PlayerPrefs.GetString("AccessCode"), 
                "loginPassword", null, null);
            // An empty decrypted string counts as no stored code.
            if ( accessCode != string.Empty )       
            {
                this.gameObject.SetActive(false);
                pinCreationScreen.SetActive(true);
            }
        }
    }

    void OnButtonPress()
    {
        // Clears any earlier offline message before each attempt.
        retryPromptIfOffline.SetActive(false);
        if (textInput.Text != string.Empty)
        {           
            // Passes the raw text; upper-casing happens inside the coroutine.
            StartCoroutine(activateAccessCode(textInput.Text));
        }
        else
        {
            retryPrompt.SetActive(true);
        }
    }

    void OnEnable()
    {
       logo.gameObject.SetActive(true);
    }

    void OnDisable()
    { 
        if(logo != null)
        {
            logo.gameObject.SetActive(false);
        }
        
    }

    void unableToAccessServerAskUserToCheckConnection()
    {
        retryPromptIfOffline.SetActive(true);
    }

    

    void validUnlockCodeFound()
    {
        // Re-reads the input field, so it stores the text as currently typed, without the
        // upper-casing used for the request.
        PlayerPrefs.SetString("AccessCode",Common.Cryptography.AES.Encrypt(textInput.Text, 
            "loginPassword", null, null));
        this.gameObject.SetActive(false);
        pinCreationScreen.SetActive(true);
        
    }

    void unlockCodeIsInvalid()
    {
        retryPrompt.SetActive(true);
    }

    private IEnumerator activateAccessCode(string accessCode)
    {
        String key = "YOUR_HMAC_KEY"; 
        // Upper-casing makes "abc" and "ABC" register as the same code and produce the same hash.
        accessCode = accessCode.ToUpper();

        string hashStringPlainText = accessCode + interventionTypeShortName;

        System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
        byte[] keyByte = encoding.GetBytes(key);
        HMACSHA256 hmacsha256 = new HMACSHA256(keyByte);
        byte[] messageBytes = encoding.GetBytes(hashStringPlainText);
        byte[] hashmessage = hmacsha256.ComputeHash(messageBytes);
        // The 32-byte HMAC becomes a 64-character uppercase hex string for the key parameter.
        string hashMessageString = byteToString(hashmessage);
        
        string webURL = "https://api.access-codes.example/api/do_register_code/?code=" + accessCode
        + "&intervention_type=" + interventionTypeShortName + "&key=" + hashMessageString;

        WWW webRequest = new WWW(webURL);
        // The coroutine pauses here until the request completes or fails.
        yield return webRequest;

        if (!string.IsNullOrEmpty(webRequest.error))
        {
            Debug.LogError(webRequest.error);
            unableToAccessServerAskUserToCheckConnection();
            yield break;
        }

        // The casts assume the reply is a JSON object with a boolean "success" and a string
        // "message".
        Hashtable requestHash = (Hashtable)JSON.JsonDecode(webRequest.text);
        bool success = (bool)requestHash["success"];
        string message = (string)requestHash["message"];
        Debug.Log(message);

        if (success)
        {
            validUnlockCodeFound();
        }
        else
        {
            unlockCodeIsInvalid();
        }

    }

    /// <summary>
    /// Each byte becomes two uppercase hex digits; for example, bytes {10, 255} give "0AFF".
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

    /// <summary>
    /// Enters the app without registering a code.
    /// </summary>
    void OnSkipButtonPressed()
    {
        Application.LoadLevel("Background");
    }

}
