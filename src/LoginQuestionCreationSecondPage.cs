using UnityEngine;

/// <summary>
/// Second security-question page. OK saves only when a question is selected and an answer typed,
/// then resets the question attempts, marks login as verified and loads the Background scene.
/// </summary>
public class LoginQuestionCreationSecondPage : LoginScreenQuestionCreation
{
    /// <summary>
    /// Drops the question chosen on the first page from this page's list, so the same question is
    /// not offered twice.
    /// </summary>
    public void RemoveOption(string option)
    {
        for (int i = 0; i < dropDownMenu.startingItemList.Count; i++)
        {
            if (dropDownMenu.startingItemList[i] == option)
            {
                dropDownMenu.startingItemList.RemoveAt(i);
            }
        }
    }

    protected override void OnOkButtonClicked()
    {
        if (dropDownMenu.selectedTextMesh != null && answerTextInput.Text != string.Empty)
        {
            base.OnOkButtonClicked();
            // Both values are saved before the scene load, so they persist into the next launch.
            PlayerPrefs.SetInt("questionAttempts",0);
            PlayerPrefs.SetInt("AccessCodeVerified",1);
            PlayerPrefs.Save();
            Application.LoadLevel("Background");
        }
    }
}
