/*
 * First security-question page. On OK it removes its chosen question from the second page's
 * options, saves its question and answer through the base class, then swaps to the second page.
 */
using UnityEngine;

public class LoginScreenCreationFirstPage : LoginScreenQuestionCreation
{

    [SerializeField]
    private LoginQuestionCreationSecondPage nextPage;

    [SerializeField]
    private tk2dUIDropDownMenuCustom dropDown;

    protected override void OnOkButtonClicked()
    {

        // Runs before the second page is shown, so that page never lists this question.
        nextPage.RemoveOption(dropDown.selectedTextMesh.text);

        base.OnOkButtonClicked();
        this.gameObject.SetActive(false);
        nextPage.gameObject.SetActive(true);
    }

}
