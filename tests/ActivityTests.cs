// The "ThinkingStraight" activity and its screens, its example, a gnat info screen and a healthy life
// planner sub-screen, run by typed commands from "Background"; then ActivityManager's previous button across task sets.
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Drives the ThinkingStraight activity, and a few others, through Harness. Start opens a scene,
/// Run plays newline-separated commands such as load, tap, type and wait, and the assertions read
/// titles, typed text and what PlayerPrefs and PlayerPrefsManager hold. FirstSet, Typed and Begin
/// are shared by several tests, so a change to the first set's screen order or input names must be
/// mirrored in FirstSet.
/// </summary>
public class ActivityTests
{
    // The first set's answers: a situation, two thoughts (the third box left empty), a feeling with its smiley.
    const string FirstSet = "type Input1 Late for work\ntap Next\ntype Input1 I am useless\ntype Input2 Everyone saw\ntap Next\n"
        + "type Input1 Ashamed\ntap Smiley\ntap Sad\ntap Next";

    /// <summary>
    /// GetComponent gives null when the object has no custom text input, so reading Text then
    /// throws.
    /// </summary>
    static string Typed(string path)
    {
        return Get(path).GetComponent<tk2dUITextInputCustom>().Text;
    }

    // The hub, the activity loaded and started: its first screen shown.
    static void Begin()
    {
        Start("Background");
        // Without the one-second wait the loading screen is still up and the first task screen is
        // not yet shown, as the first test checks.
        Run("load ThinkingStraight\nwait 0.5\ntap Start\nwait 1");
    }

    [Fact]
    public void AnActivityRunSavesItsAnswersEncryptedAndEndsWithItsEntryListed()
    {
        Start("Background");
        Run("load ThinkingStraight\nwait 0.5");
        Assert.True(Shown("ThinkingStraightActivity/Help") && !Shown("ThinkingStraight/Text"));
        Run("tap Help\ntap Start");
        Assert.True(Shown("AppManager/Loading") && !Shown("Start"));
        Run("wait 1");
        Assert.True(!Shown("AppManager/Loading") && Shown("ThinkingStraightActivity/TextEntryScreenWithImages") && Shown("Background/SITUATION"));
        Assert.Equal("Describe The Situation", Text("TitleBar"));
        // A first answer, changed after Previous, is saved once as changed.
        Run("type Input1 Missed the bus\ntap Next\ntap Previous\n" + FirstSet + "\ntap Next\nwait 1\ntap Next\ntap Next\ntype Input1 One late day\ntap Next");
        Assert.True(Shown("ThinkingStraight/End") && !Shown("ThinkingStraightActivity") && Shown("Background/NORMAL"));
        Assert.Equal(1, PlayerPrefs.GetInt("ACHIEVEMENT_THINKING_STRAIGHT_COMPLETE"));
        // Single requires exactly one saved entry for this activity; none or two would throw.
        string entry = PlayerPrefsManager.LoadPreviousEntries(new[] { PlayerPrefKeys.ACTIVITY_ENUM.THINKING_STRAIGHT }).Single();
        string saved = PlayerPrefsManager.GetStringDataFromKey(entry);
        // The raw PlayerPrefs value must not hold the answer in plain text, while
        // GetStringDataFromKey gives the readable JSON back.
        Assert.DoesNotContain("Late", PlayerPrefs.GetString(entry));
        // Pages are saved under their set's name, Negative here, with the title, the screen type
        // and each box's text keyed by its index.
        Assert.StartsWith("{\"Activity\":[{\"Negative\":[{\"PageTitle\":\"Describe The Situation\",\"ScreenType\":\"TextEntryScreenWithImages\",\"0\":\"Late for work\"}", saved);
        Assert.Contains("{\"Balanced\":[{\"PageTitle\":\"Sam\\u0027s Balanced Thought\",\"ScreenType\":\"TextEntryScreen\",\"0\":\"Being late once", saved);
        var thoughts = ThoughtManager.Instance.NegativeThoughts;
        // Only the negative set's thought boxes feed ThoughtManager; the later answer and the
        // empty third box stay out.
        Assert.True(thoughts.Contains("I am useless") && thoughts.Contains("Everyone saw") && !thoughts.Contains("One late day") && !thoughts.Contains(""));
        Run("load ThinkingStraight\nwait 0.5");
        Assert.True(Shown("ThinkingStraightActivity/Start") && !Shown("Help"));
    }

    [Fact]
    public void TextEntryScreensShowNextOnceFilledAndSaveTheChosenSmiley()
    {
        Begin();
        Assert.False(Shown("Next"));
        Assert.Equal("Situation", Get("TextEntryScreenWithImages/Image").GetComponent<tk2dSprite>().CurrentSprite.name);
        Run("type Input1 Late for work");
        Assert.True(Shown("TextEntryScreenWithImages/Next"));
        Run("tap Next\ntype Input3 Everyone saw\ntap Next");
        var picture = Get("TextEntryWithSmileysScreen/Image");
        // On this screen the picture is expected at scale 2 by 2 by 1 and at y 10.
        Assert.True(picture.GetComponent<tk2dSprite>().scale.Equals(new Vector3(2, 2, 1)) && picture.transform.position.Equals(new Vector3(0, 10, 0)));
        Run("tap Smiley");
        // The smiley button opens only the negative set and hides Next until a face is chosen.
        Assert.True(Shown("NegativeSmileys") && !Shown("PositiveSmileys") && !Shown("Next"));
        Run("tap Worried");
        Assert.True(!Shown("NegativeSmileys") && Shown("Smiley/Chosen") && Shown("TextEntryWithSmileysScreen/Next"));
        Run("tap Next");
        string saved = PlayerPrefsManager.GetCurrentData();
        // Untouched boxes are saved as empty strings, so the text typed in the third box lands at
        // index 2.
        Assert.Contains("\"0\":\"\",\"1\":\"\",\"2\":\"Everyone saw\"", saved);
        Assert.Contains("\"0\":\"\",\"Smiley\":[{\"SpriteId\":\"Worried\",\"SpriteCollectionName\":\"NegativeSmileys\"}]", saved);
    }

    [Fact]
    public void SummaryShowsEachEarlierAnswerInItsBoxWithItsSmiley()
    {
        Begin();
        Run(FirstSet);
        string nl = System.Environment.NewLine;
        Assert.Equal("Your Answers", Text("TitleBar"));
        // Each answer is followed by a newline, so Box2, with two thoughts and the empty third
        // box, ends with two newlines.
        Assert.True(Typed("Box1") == "Late for work" + nl && Typed("Box2") == "I am useless" + nl + "Everyone saw" + nl + nl
            && Typed("Box3") == "Ashamed" + nl);
        var smiley = Get("SummaryScreenWithJar/Smiley1").GetComponent<tk2dSprite>();
        Assert.True(smiley.CurrentSprite.name == "Sad" && smiley.Collection.name == "NegativeSmileys" && !Shown("Smiley2"));
        // Each answer's smileys take the next slots; a smiley saved without its sprite is passed over.
        Get("SummaryScreenWithJar").GetComponent<SummaryScreen>().Enabled((System.Collections.Generic.List<object>)MiniJSON.Json.Deserialize(
            "[{\"PageTitle\":\"A\",\"0\":\"a\",\"Smiley\":[{\"SpriteId\":\"Happy\",\"SpriteCollectionName\":\"PositiveSmileys\"}]},"
            + "{\"PageTitle\":\"B\",\"0\":\"b\",\"Smiley\":[{\"SpriteId\":null,\"SpriteCollectionName\":\"PositiveSmileys\"},{\"SpriteId\":\"Angry\",\"SpriteCollectionName\":\"NegativeSmileys\"}]}]"));
        // The component fetched before is reused: the first slot now shows Happy from page A and
        // the second shows Angry from page B.
        Assert.True(smiley.CurrentSprite.name == "Happy" && Get("Smiley2").GetComponent<tk2dSprite>().CurrentSprite.name == "Angry" && !Shown("Smiley3"));
        Run("tap Next");
        Assert.Contains("{\"PageTitle\":\"Your Answers\",\"ScreenType\":\"SummaryScreenWithJar\",\"Gnat\":null}", PlayerPrefsManager.GetCurrentData());
    }

    [Fact]
    public void TextWithImageShowsItsTaskAndPlaysItsClip()
    {
        Begin();
        // After the summary, Next and a one-second wait reach the next set's first screen, where
        // Listen plays its clip.
        Run(FirstSet + "\ntap Next\nwait 1\ntap Listen");
        Assert.True(Text("TitleBar") == "Thoughts Are Not Facts" && Text("TextWithImageScreen/Text") == "A thought is a guess: look for the evidence");
        Assert.True(Get("Picture").GetComponent<tk2dSpriteFromTexture>().texture.width == 4 && Get("Picture").GetComponent<tk2dSprite>() != null);
        AudioSource help = tk2dUIAudioManager.Instance.audio;
        Assert.True(help.isPlaying && help.clip.name == "Advice" && Shown("Background/BEHAVIOUR"));
        Run("tap Next");
        // The text-with-image page is not written to the saved data.
        Assert.True(Shown("TextEntryScreen") && !PlayerPrefsManager.GetCurrentData().Contains("TextWithImageScreen"));
    }

    [Fact]
    public void GnatInfoScreenShowsTheTasksGnat()
    {
        Start("Background");
        Run("load GnatTrapping\nwait 0.5\ntap SpotAGnat\nwait 1\ntap Next\ntap Listen");
        // The first Next moves on from the first gnat, so the info screen shows Gnat2's title, its
        // short text and its long text.
        Assert.True(Text("GnatTrappingGnatInfoScreen/Title") == "Gnat2" && Text("Bold") == "Gnat2 in one line" && Text("Long") == "Gnat2 at length");
        Assert.True(Get("GnatTrappingGnatInfoScreen/Image").GetComponent<tk2dSprite>().CurrentSprite.name == "Gnat2"
            && Get("GnatTrappingGnatInfoScreen/Animation").transform.GetChild(0).name == "Gnat2Animation(Clone)");
        Assert.Equal("Gnat2", tk2dUIAudioManager.Instance.audio.clip.name);
        Run("tap Previous");
        Assert.Equal("Gnat1", Text("GnatTrappingGnatInfoScreen/Title"));
    }

    [Fact]
    public void AnExampleShowsItsPagesOneAfterAnother()
    {
        Start("Background");
        Run("load ThinkingStraight\nwait 0.5\ntap Example\nwait 0.5");
        string nl = System.Environment.NewLine;
        Assert.True(Text("TitleBar") == "Sam's Answers" && Typed("Box2") == "I am useless" + nl + "Everyone noticed" + nl);
        Assert.True(Shown("SummaryScreenExample/Smiley1") && !Shown("ThinkingStraightActivity"));
        Run("tap Next\nwait 0.5");
        Assert.True(Text("TitleBar") == "Sam's Balanced Thought" && Typed("Box1") == "Being late once does not make me useless" + nl);
        Assert.Equal(2, Host.Roots().Count(r => r.name == "SummaryScreenExample"));
    }

    [Fact]
    public void LifePlannerSubScreenGivesItsAchievementOnlyWhenFilled()
    {
        Start("Background");
        Run("load HealthyLifePlanner\nwait 0.2\ntap OK");
        // OK with the answer left empty returns to Home without setting ACHIEVEMENT_FUN.
        Assert.True(!Shown("Fun") && Shown("MainMenu/Home") && !PlayerPrefs.HasKey("ACHIEVEMENT_FUN"));
        Run("load HealthyLifePlanner\nwait 0.2");
        Assert.Equal("Fun", Text("TitleBar"));
        Run("type Answer Dancing\ntap OK");
        // With an answer, OK sets ACHIEVEMENT_FUN to 1 and the title bar returns to Home.
        Assert.True(!Shown("Fun") && PlayerPrefs.GetInt("ACHIEVEMENT_FUN") == 1 && Text("TitleBar") == "Home");
    }

    [Fact]
    public void PreviousCrossesTaskSetsAndBeforeTheFirstScreenShowsTheHome()
    {
        Begin();
        // Previous on the next set's first screen goes back across the set boundary to the
        // summary.
        Run(FirstSet + "\ntap Next\nwait 1\ntap Previous");
        Assert.True(Text("TitleBar") == "Your Answers" && Shown("SummaryScreenWithJar") && !Shown("TextWithImageScreen"));
        Run("tap Next");
        Assert.True(Text("TitleBar") == "Thoughts Are Not Facts" && !Shown("AppManager/Loading"));
        // From the text-with-image screen the four steps back reach the summary, the smiley page,
        // the thoughts page, then the situation page.
        Run("tap Previous\ntap Previous\ntap Previous\ntap Previous");
        Assert.True(Text("TitleBar") == "Describe The Situation" && Typed("Input1") == "Late for work");
        Run("tap Previous");
        // Previous before the first screen leaves the activity for its intro, titled Thinking
        // Straight.
        Assert.True(Shown("ThinkingStraight/Text") && !Shown("ThinkingStraightActivity") && Text("TitleBar") == "Thinking Straight");
        // A set begun by a task without a screen (moved on by its own content) shows no earlier screen, and Previous returns to it.
        Begin();
        var manager = Get("ThinkingStraightActivity").GetComponent<ActivityManager>();
        // An ActivityTask with no screen is put first in the second task set.
        manager.taskSets[1].Tasks.Insert(0, new GameObject("Intro").AddComponent<ActivityTask>());
        Run(FirstSet + "\ntap Next\nwait 1");
        Assert.True(!Shown("TextEntryScreenWithImages") && !Shown("SummaryScreenWithJar") && !Shown("AppManager/Loading"));
        // OnScreenComplete plays the part of the intro task's own content finishing, moving on to
        // the text-with-image task.
        manager.OnScreenComplete();
        Assert.True(Text("TitleBar") == "Thoughts Are Not Facts" && !Run("tap Previous").Contains("Exception") && !Shown("TextWithImageScreen"));
        manager.OnScreenComplete();
        Assert.True(Shown("TextWithImageScreen") && Text("TitleBar") == "Thoughts Are Not Facts");
    }
}
