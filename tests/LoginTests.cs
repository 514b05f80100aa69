// The start and the login screens, run by typed commands; those past the access check from a passed check's state.
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Drives the app's start screens through Harness: the Android download screen, then the Login
/// scene's access code, PIN creation, security questions, PIN entry, login-fail and soft-close
/// flows. Most tests start from Verified(), the prefs of a finished setup, and vary pinAttempts or
/// the server. By default the server is NoServer, so requests fail at once; tests pass Refusing
/// where a request must reach a server and be turned down. Checks read active objects, the log
/// returned by Run and decrypted prefs, and Restart checks what survives a quit on the same data
/// folder.
/// </summary>
public class LoginTests
{
    /// <summary>
    /// Tests pick questions by index, and Verified saves Q[0] and Q[1] as the two chosen questions.
    /// </summary>
    static readonly string[] Q = Example.Scenes.Login.Questions;

    [Fact]
    public void AndroidWaitsForTheObbThenReachesLogin()
    {
        // On Android the app opens at the download screen, and after 2 s it shows the offline
        // prompt with Download.
        Start("ObbDownloader", platform: "Android");
        Run("wait 2");
        Assert.True(Shown("ObbDownloader/Offline/Download"));
        string log = Run("tap Download\nwait 2");
        Assert.Contains("MYLOG downloading file://", log);
        Assert.True(Shown("LoginManager") && Shown("AccessCode"));

        Start("ObbDownloader", platform: "Android");
        // Tapping OK on a fresh download screen quits the app.
        Assert.Contains("(the app quit)", Run("tap OK"));
    }

    [Fact]
    public void RoutesByAccessCodeVerified()
    {
        // Without saved state, Login opens at the access code; with Verified prefs it goes
        // straight to PIN entry.
        Start("Login");
        Assert.True(Shown("AccessCode") && !Shown("PinEntry"));
        Start("Login", Verified());
        Assert.True(Shown("PinEntry") && !Shown("AccessCode"));
    }

    [Fact]
    public void AccessCodeScreen()
    {
        Start("Login");
        Run("tap OK");
        Assert.True(Shown("AccessCode/Retry"));
        Start("Login");
        Run("type Code abc123\ntap OK\nwait 1");
        Assert.True(Shown("AccessCode/Offline") && !Shown("PinCreation"));
        Start("Login", server: Refusing);
        // The logged request upper-cases the code (abc123 becomes ABC123); a refused code brings
        // Retry rather than Offline and saves nothing.
        Assert.Contains("do_register_code/?code=ABC123&intervention_type=NAT&key=", Run("type Code abc123\ntap OK\nwait 1"));
        Assert.True(Shown("AccessCode/Retry") && !Shown("AccessCode/Offline") && !PlayerPrefs.HasKey("AccessCode"));
        Run("tap Skip\nwait 1");
        Assert.True(Shown("MainMenu/Home"));
        // A saved access code alone sends Login to PIN creation.
        Start("Login", new object[] { "AccessCode", Encrypt("CODE42") });
        Assert.True(Shown("PinCreation") && !Shown("AccessCode"));
    }

    [Fact]
    public void PinCreation()
    {
        Start("Login", new object[] { "AccessCode", Encrypt("CODE42") });
        Assert.Contains("Shifting Focus", Run("type Pin 1234\nwait 1.1"));
        // A two-digit PIN is rejected with this error text.
        Assert.Contains("Error \"PIN must be 4 numbers\"", Run("type Pin 12\ntap OK\nshow"));
        Run("type Pin 1234\ntype Confirm 4321\ntap OK");
        Assert.Contains("\"They do not match, please try again\"", Run("show"));
        Run("type Confirm 1234\ntap OK");
        // The default of 9 in GetInt shows that pinAttempts was written as 0, not just left
        // missing.
        Assert.True(Shown("QuestionPage1") && Decrypt("pinText") == "1234" && PlayerPrefs.GetInt("pinAttempts", 9) == 0);

        // With a question already saved, PIN creation skips the question pages and goes straight
        // to the main menu, marking the access code verified.
        Start("Login", new object[] { "AccessCode", Encrypt("CODE42"), "question", Encrypt(Q[0]) });
        Run("type Pin 4321\ntype Confirm 4321\ntap OK\nwait 1");
        Assert.True(Shown("MainMenu") && PlayerPrefs.GetInt("AccessCodeVerified") == 1);
    }

    [Fact]
    public void SecurityQuestionCreation()
    {
        Start("Login", new object[] { "AccessCode", Encrypt("CODE42") });
        Run($"type Pin 1234\ntype Confirm 1234\ntap OK\npick Question {Q[2]}\ntype Answer Rex\ntap OK");
        Assert.True(Shown("QuestionPage2") && Decrypt("question") == Q[2] && Decrypt("answer") == "Rex");
        // The second page's drop-down leaves out the question chosen on the first page.
        Assert.DoesNotContain(Q[2], GameObject.Find("QuestionPage2/Question").GetComponent<tk2dUIDropDownMenuCustom>().startingItemList);
        // OK with no answer typed keeps page 2 and saves no second question.
        Run($"pick Question {Q[0]}\ntap OK");
        Assert.True(Shown("QuestionPage2") && !PlayerPrefs.HasKey("question2"));
        Run("type Answer Leeds\ntap OK\nwait 1");
        Assert.True(Shown("MainMenu") && Decrypt("question2") == Q[0] && Decrypt("answer2") == "Leeds");
        Assert.True(PlayerPrefs.GetInt("AccessCodeVerified") == 1 && PlayerPrefs.GetInt("questionAttempts", 9) == 0);
    }

    [Fact]
    public void PinEntry()
    {
        Start("Login", Verified());
        Run("type Pin 1111\ntap Enter");
        // A wrong PIN shows Retry and counts one attempt; the correct PIN on the next line resets
        // the count to 0.
        Assert.True(Shown("PinEntry/Retry") && PlayerPrefs.GetInt("pinAttempts") == 1);
        Run("type Pin 1234\ntap Enter\nwait 1");
        Assert.True(Shown("MainMenu/Home") && PlayerPrefs.GetInt("pinAttempts") == 0);

        Start("Login", Verified(), server: Refusing);
        // With the Refusing server even the correct PIN is logged as an unsuccessful validation,
        // and the app stays at PIN entry with the loader closed.
        Assert.Contains("Unsuccessful Validation", Run("type Pin 1234\ntap Enter\nwait 1"));
        Assert.True(!Shown("AppManager/Loading") && Shown("PinEntry") && !Shown("MainMenu"));

        Start("Login", Verified("pinAttempts", 4));
        Run("type Pin 1111\ntap Enter\ntap Enter");
        // Starting from 4 attempts, two Enters with the wrong PIN make 6: the out-of-attempts
        // message replaces Enter, and after a restart the login-fail screen opens instead of PIN
        // entry.
        Assert.True(Shown("PinEntry/OutOfAttempts") && !Shown("PinEntry/Enter") && PlayerPrefs.GetInt("pinAttempts") == 6);
        Restart("Login");
        Assert.True(Shown("LoginFail") && !Shown("PinEntry"));
        Start("Login", Verified());
        Run("tap Forgot");
        Assert.True(Shown("LoginFail"));
    }

    [Fact]
    public void SecurityQuestionEntry()
    {
        Start("Login", Verified("pinAttempts", 6));
        Run("tap OK");
        Assert.Contains($"Question1 \"{Q[0]}\"", Run("show"));
        // The answers match regardless of case (REX, leeds) and lead on to creating a new PIN.
        Run("type Answer1 REX\ntype Answer2 leeds\ntap OK");
        Assert.True(Shown("PinCreation") && !Shown("QuestionEntry"));

        Start("Login", Verified("pinAttempts", 6));
        Run("tap OK\ntype Answer1 Rex\ntap OK");
        Assert.True(Shown("QuestionEntry/Wrong") && PlayerPrefs.GetInt("questionAttempts") == 1);
        Run("tap OK\ntap OK");
        // After the wrong answer is dismissed, one more OK ends the check: the app returns to the
        // access code with AccessCodeVerified 0, and the restart shows the code, PIN and questions
        // have been deleted.
        Assert.True(!Shown("QuestionEntry") && Shown("AccessCode") && !Shown("PinCreation") && PlayerPrefs.GetInt("AccessCodeVerified") == 0);
        Restart("Login");
        Assert.True(Shown("AccessCode") && !Shown("PinCreation"));
        Assert.False(PlayerPrefs.HasKey("AccessCode") || PlayerPrefs.HasKey("pinText") || PlayerPrefs.HasKey("question") || PlayerPrefs.HasKey("answer2"));
    }

    [Fact]
    public void LoginFailed()
    {
        Start("Login", Verified("pinAttempts", 6));
        Run("tap LoginFail/OK");
        Assert.True(Shown("QuestionEntry") && !Shown("LoginFail"));
        Start("Background", Verified("pinAttempts", 5));
        // In the hub at 5 attempts, one wrong soft-close PIN reaches the soft login fail, whose OK
        // returns to the login manager with the main menu gone.
        Run("pause\ntype SoftClose/Pin 1111\ntap SoftClose/Enter\ntap SoftLoginFail/OK\nwait 1");
        Assert.True(Shown("LoginManager") && !Shown("MainMenu"));
    }

    [Fact]
    public void SoftClose()
    {
        Start("Login", Verified(), server: Refusing);
        string key = Run("type Pin 1234\ntap Enter\nwait 1").Split("key=")[1].Split(' ')[0];
        Start("Background", Verified(), server: Refusing);
        Run("pause\nresume\ntype SoftClose/Pin 1111\ntap SoftClose/Enter");
        Assert.True(Shown("SoftClose/Retry") && PlayerPrefs.GetInt("pinAttempts") == 1);
        string log = Run("type SoftClose/Pin 1234\ntap SoftClose/Enter\nwait 1");
        Assert.True(log.Contains("Unsuccessful Validation") && log.Contains("key=" + key));
        // After a refused validation the soft close stays up and the attempt count is reset to 0.
        Assert.True(Shown("SoftClose") && !Shown("AppManager/Loading") && PlayerPrefs.GetInt("pinAttempts") == 0);
        Start("Background", Verified("pinAttempts", 5));
        Run("pause\ntype SoftClose/Pin 1111\ntap SoftClose/Enter");
        // At 5 attempts one wrong PIN shows the soft login fail and hides the PIN field and Enter.
        Assert.True(Shown("SoftLoginFail") && !Shown("SoftClose/Pin") && !Shown("SoftClose/Enter"));
    }
}
