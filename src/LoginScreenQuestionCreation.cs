/*
 * Base class for security-question setup pages. OK encrypts the selected question text and the
 * typed answer with the shared password string and saves them under keys set in the inspector.
 * LoginScreenQuestionEntry reads them back through the same fields.
 */
using UnityEngine;

public class LoginScreenQuestionCreation : MonoBehaviour
{

    [SerializeField]
    protected tk2dUIDropDownMenuCustom dropDownMenu;

    [SerializeField]
    protected tk2dUITextInput answerTextInput;

    /// <summary>
    /// These key names must be the same ones that LoginScreenQuestionEntry reaches through its
    /// questionCreationScreens.
    /// </summary>
    [SerializeField]
    public string playerPrefQuestionSaveKey;

    [SerializeField]
    public string playerPrefQuestionAnswerKey;

    protected virtual void OnOkButtonClicked()
    {
        PlayerPrefs.SetString(playerPrefQuestionSaveKey, Common.Cryptography.AES.Encrypt(dropDownMenu.selectedTextMesh.text,
            "loginPassword", null, null));
        PlayerPrefs.SetString(playerPrefQuestionAnswerKey, Common.Cryptography.AES.Encrypt(answerTextInput.Text,
            "loginPassword", null, null));
        PlayerPrefs.Save();
    }

}
