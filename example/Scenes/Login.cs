// The start and login scenes: "ObbDownloader", "MainScene", "Login".
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    public static class Login
    {
        /// <summary>
        /// Both question creation pages offer this same list in their drop-downs.
        /// </summary>
        public static readonly string[] Questions =
        {
            "What was the name of your first pet?", "What town were you born in?",
            "What was your first school called?", "What is your favourite food?"
        };

        public static void Register()
        {
            Host.RegisterScene("ObbDownloader", ObbDownloader);
            // MainScene holds nothing but the initializer object.
            Host.RegisterScene("MainScene", () => Add<MainScreenInitializer>(Go("MainScreenInitializer")));
            Host.RegisterScene("Login", LoginScene);
        }

        static void ObbDownloader()
        {
            var root = Go("ObbDownloader");
            var checking = Text(root, "Checking", "Checking for the app data");
            var offline = Go("Offline", root);
            Text(offline, "Message", "Download the app data to continue");
            // isAPK is false. The Download and OK buttons are wired to this component after it
            // exists and sit inside the Offline object.
            var obb = Add<ObbDownloader>(root, "isAPK", false, "checkingGameObject", checking.gameObject, "offlinelightBox", offline);
            Button(offline, "Download", obb, "ClickToDownload");
            Button(offline, "OK", obb, "OKButtonClicked");
        }

        static void LoginScene()
        {
            var app = Go("AppManager");
            // The login scene builds its own AppManager, separate from the hub's.
            Add<AppManager>(app, "titleBar", Text(app, "TitleBar"), "loadingScreen", Text(app, "Loading", "Loading", false).gameObject);
            // The logo is one inactive object shared by the access code screen and PIN entry.
            var logo = Sprite(null, "Logo", false).gameObject;

            // All seven login screens are created inactive before any wiring, because they refer
            // to each other in a loop. For example, the access screen leads to PIN creation and
            // question entry leads back to both.
            var access = Go("AccessCode", null, false);
            var pinCreation = Go("PinCreation", null, false);
            var page1 = Go("QuestionPage1", null, false);
            var page2 = Go("QuestionPage2", null, false);
            var pinEntry = Go("PinEntry", null, false);
            var fail = Go("LoginFail", null, false);
            var questionEntry = Go("QuestionEntry", null, false);

            // The LoginManager is given the three screens the flow can start on: PIN entry,
            // question entry and access code creation.
            Add<LoginManager>(Go("LoginManager"), "pinLoginScreen", pinEntry, "questionScreen", questionEntry,
                "accessCodeCreationScreen", access);

            Text(access, "Title", "Enter your access code");
            var accessScreen = Add<LoginScreenAccessCodeScreen>(access, "pinCreationScreen", pinCreation,
                "textInput", Input(access, "Code"), "logo", logo,
                "retryPrompt", Text(access, "Retry", "That code did not work, please try again", false).gameObject,
                "retryPromptIfOffline", Text(access, "Offline", "No connection, please check it and try again", false).gameObject);
            Button(access, "OK", accessScreen, "OnButtonPress");
            Button(access, "Skip", accessScreen, "OnSkipButtonPressed");

            Text(pinCreation, "Title", "Choose a 4 number PIN");
            // The component is added empty so that the input callbacks built below can target it
            // before its fields are set.
            var creation = pinCreation.AddComponent<LoginScreenPinCreation>();
            var error = Text(pinCreation, "Error", "", false);
            var confirm = Input(pinCreation, "Confirm", creation, "OnTextChangeSecondPin");
            // The confirm input fills both validationTextInput and otherTextInput, and the empty
            // error text mesh fills errorText while its object fills errorPrompt.
            Set(creation, "pinTextInput", Input(pinCreation, "Pin", creation, "OnTextChangeFirstPin"),
                "validationTextInput", confirm, "otherTextInput", confirm, "errorText", error, "errorPrompt", error.gameObject,
                "questionScreen", page1);
            Button(pinCreation, "OK", creation, "OnConfirmPressed");

            // The second page is built first so that the first page's nextPage can refer to it.
            var second = QuestionPage<LoginQuestionCreationSecondPage>(page2, "question2", "answer2");
            var first = QuestionPage<LoginScreenCreationFirstPage>(page1, "question", "answer");
            // dropDown is copied from the first page's own dropDownMenu, read back with Kit.Get
            // after QuestionPage set it.
            Set(first, "nextPage", second, "dropDown", Kit.Get(first, "dropDownMenu"));

            Text(pinEntry, "Title", "Enter your PIN");
            var entry = pinEntry.AddComponent<LoginScreenPinEntry>();
            Set(entry, "pinTextInput", Input(pinEntry, "Pin", entry, "OnTextChangePin"),
                "enterButton", Button(pinEntry, "Enter", entry, "OnEnterButton").gameObject,
                "incorrectCodeRetry", Text(pinEntry, "Retry", "Wrong PIN, please try again", false).gameObject,
                "incorrectCodeOutOfAttempts", Text(pinEntry, "OutOfAttempts", "You have no attempts left", false).gameObject,
                "failedScreenToLoad", fail, "logo", logo);
            Button(pinEntry, "Forgot", entry, "OnForgottenPinButtonPressed");

            Text(fail, "Message", "You cannot log in with a PIN; answer your security questions");
            // Running out of PIN attempts leads, through this failure screen, to the security
            // question entry.
            Button(fail, "OK", Add<LoginFailedScreen>(fail, "accessScreen", questionEntry), "OnOkPressed");

            var asked = new tk2dTextMesh[2];
            var answers = new tk2dUITextInput[2];
            // Two pairs are built, named Question1 and Answer1, then Question2 and Answer2.
            for (int i = 0; i < 2; i++)
            {
                asked[i] = Text(questionEntry, "Question" + (i + 1));
                answers[i] = Input(questionEntry, "Answer" + (i + 1));
            }
            // Wrong answers show the Wrong prompt. The screen refers back to the access and PIN
            // creation screens and to both question pages, first then second.
            var questions = Add<LoginScreenQuestionEntry>(questionEntry, "questionTextMeshs", asked, "answerTextInputs", answers,
                "incorrectAnswerPrompt", Text(questionEntry, "Wrong", "Wrong answer, please try again", false).gameObject,
                "newAccessCodeRequiredScreen", access, "pinResetScreen", pinCreation,
                "questionCreationScreens", new LoginScreenQuestionCreation[] { first, second });
            Button(questionEntry, "OK", questions, "OnButtonPress");
        }

        /// <summary>
        /// The save keys are what separate the two pages: the first stores under "question" and
        /// "answer", and the second under "question2" and "answer2".
        /// </summary>
        static T QuestionPage<T>(GameObject page, string questionKey, string answerKey) where T : LoginScreenQuestionCreation
        {
            Text(page, "Title", "Choose a security question and answer it");
            var screen = Add<T>(page, "dropDownMenu", DropDown(page, "Question", Questions), "answerTextInput", Input(page, "Answer"),
                "playerPrefQuestionSaveKey", questionKey, "playerPrefQuestionAnswerKey", answerKey);
            Button(page, "OK", screen, "OnOkButtonClicked");
            return screen;
        }
    }
}
