/*
 * Creates the 4-character PIN from two inputs that must match. On a match, it stores the encrypted
 * PIN and resets the attempt count. If a "question" key is already saved, it marks login as
 * verified and loads Background; otherwise it opens question creation. A mismatch or wrong length
 * shows the error prompt with a message. The change callbacks drop focus once 4 characters are
 * typed, and the first field also moves focus to the confirmation field.
 */
using UnityEngine;
using System.Security.Cryptography;

public class LoginScreenPinCreation : MonoBehaviour
{

    [SerializeField]
    private tk2dUITextInput pinTextInput;

    [SerializeField]
    private tk2dUITextInput validationTextInput;

    [SerializeField]
    private tk2dTextMesh errorText;

    [SerializeField]
    private GameObject errorPrompt;

    [SerializeField]
    private GameObject questionScreen;

    [SerializeField]
    tk2dUITextInput otherTextInput;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTextChangeFirstPin(tk2dUITextInput textInput)
    {
        Debug.Log("Callback");
        if (textInput.Text.Length == 4)
        {
            Debug.Log("Trying to change focus");
            textInput.SetFocus(false);
            Debug.Log("Removed Focus from first text input");
            // ShiftFocus runs one second later and focuses otherTextInput.
            Invoke("ShiftFocus", 1);
        }
    }

    void OnTextChangeSecondPin(tk2dUITextInput textInput)
    {
        if (textInput.Text.Length == 4)
        {
            textInput.SetFocus(false);
        }
    }

    void ShiftFocus()
    {
        Debug.Log("Shifting Focus");
        otherTextInput.SetFocus(true);
    }

    void OnConfirmPressed()
    {
        // Only the length is checked, so any 4 characters pass.
        if (pinTextInput.Text.Length == 4)
        {            
            if (pinTextInput.Text == validationTextInput.Text)
            {
                // Encrypted with the same password string that LoginScreenPinEntry uses to decrypt
                // it.
                string pin = Common.Cryptography.AES.Encrypt(pinTextInput.Text, "loginPassword", null, null);
                
                PlayerPrefs.SetString("pinText", pin);
                PlayerPrefs.SetInt("pinAttempts", 0);
               
                // With a saved "question" key, the user goes straight into the app; without it,
                // security questions are created next.
                if(PlayerPrefs.HasKey("question"))
                {
                    // The verified flag is set here only on this path; otherwise the second
                    // question page sets it.
                    PlayerPrefs.SetInt("AccessCodeVerified", 1);
                    PlayerPrefs.Save();
                    Application.LoadLevel("Background");
                }
                else
                {
                    questionScreen.SetActive(true);
                    this.gameObject.SetActive(false);
                }
       
            }
            else
            {
                errorText.text = "They do not match, please try again";
                errorText.Commit();
                errorPrompt.SetActive(true);
            }
        }
        else
        {
            errorText.text = "PIN must be 4 numbers";
            errorText.Commit();
            errorPrompt.SetActive(true);
        }
    }

}
