/*
 * Lets a user who forgot their PIN answer the saved security questions. Start decrypts each
 * question and answer from keys named by the creation screens and shows the questions. Answers are
 * compared in order, ignoring case, and checking stops at the first mismatch. All correct resets
 * the attempt count and opens PIN reset. Each failure saves the count, and reaching the maximum
 * deletes the stored access code, PIN and question keys, clears the verified flag and opens the
 * new-access-code screen.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

using System;

public class LoginScreenQuestionEntry : MonoBehaviour
{

    string[] questionAnswers;
    
    [SerializeField]
    tk2dTextMesh[] questionTextMeshs;

    [SerializeField]
    tk2dUITextInput[] answerTextInputs;

    [SerializeField]
    GameObject incorrectAnswerPrompt;

    [SerializeField]
    GameObject newAccessCodeRequiredScreen;

    int questionAnswerAttempts;

    [SerializeField]
    int maximumAttempts = 3;

    [SerializeField]
    GameObject pinResetScreen;

    [SerializeField]
    LoginScreenQuestionCreation[] questionCreationScreens;

    void Start()
    {
        // Fixed at two, matching the two security-question pages.
        questionAnswers = new string[2];
        for (int i = 0; i < questionCreationScreens.Length;i++ )
        {
            string encryptedQuestion = PlayerPrefs.GetString(questionCreationScreens[i].playerPrefQuestionSaveKey);
            string question = Common.Cryptography.AES.Decrypt(encryptedQuestion, "loginPassword", null, null);

            string encryptedAnswer = PlayerPrefs.GetString(questionCreationScreens[i].playerPrefQuestionAnswerKey);
            questionAnswers[i] = Common.Cryptography.AES.Decrypt(encryptedAnswer, "loginPassword", null, null);

            questionTextMeshs[i].text = question;
            questionTextMeshs[i].Commit();
        }

        questionAnswerAttempts = PlayerPrefs.GetInt("questionAttempts",0);
    }




    void OnButtonPress()
    {
        bool answerCorrect = true;
        for (int i = 0; i < answerTextInputs.Length; i++)
        {
            // CurrentCultureIgnoreCase makes "Paris" match "paris".
            if (String.Equals(answerTextInputs[i].Text, questionAnswers[i], StringComparison.CurrentCultureIgnoreCase))
            {
                continue;
            }
            else
            {
                answerCorrect = false;
                break;
            }
        }

        if (answerCorrect)
        {
            PlayerPrefs.SetInt("questionAttempts", 0);
            pinResetScreen.SetActive(true);
            this.gameObject.SetActive(false);
        }
        else
        {    
            questionAnswerAttempts ++;
            incorrectAnswerPrompt.SetActive(true);
            PlayerPrefs.SetInt("questionAttempts",questionAnswerAttempts);
            // With the default maximum of 3 and two earlier failures saved, the third wrong answer
            // triggers the reset.
            if (questionAnswerAttempts >= maximumAttempts)
            {
                this.gameObject.SetActive(false);
                PlayerPrefs.DeleteKey("AccessCode");
                newAccessCodeRequiredScreen.SetActive(true);
                // With the flag at 0, LoginManager opens access-code setup on the next start.
                PlayerPrefs.SetInt("AccessCodeVerified", 0);
                PlayerPrefs.DeleteKey("pinText");
                for (int i = 0; i < answerTextInputs.Length; i++)
                {
                    PlayerPrefs.DeleteKey(questionCreationScreens[i].playerPrefQuestionSaveKey);
                    PlayerPrefs.DeleteKey(questionCreationScreens[i].playerPrefQuestionAnswerKey);
                }
                    
            }
        }
    }

}
