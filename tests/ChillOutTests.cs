// The chill-out zone and its notes, reached from the hub's ChillOut button; then the breathing ranges and
// the note name clashes.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

/// <summary>
/// Walks the chill-out zone through Harness commands: its two-page menu, the Options screen of each
/// activity, each exercise from start to its notes screen, and the notes saved per activity under
/// the persistent data path. Open and Has wrap the common steps, and Has searches the text printed
/// by the show command, where entries read as a name followed by quoted values. Several checks
/// count seconds of game time through wait, so changing an exercise's length or timing moves them.
/// </summary>
public class ChillOutTests
{
    // The hub, the chill-out menu, and the "Options" of that activity (on either page).
    static void Open(string activity)
    {
        // playerNotes starts empty for each opened activity.
        Start("Background");
        PlayerPrefKeys.playerNotes.Clear();
        // Activities listed on the second page need the right arrow first: Relaxation, on Page2,
        // gets the tap and Breathing does not.
        string arrow = Example.Scenes.ChillOut.Pages[1].Contains(activity) ? "\ntap RightArrow" : "";
        Run("tap ChillOut\nwait 0.1" + arrow + "\ntap " + activity + "\nwait 0.1");
    }

    static bool Has(string shown)
    {
        // Matches against the whole printed listing, so a value such as PageNumber "2/2" must
        // appear exactly as printed.
        return Run("show").Contains(shown);
    }

    [Fact]
    public void ChillOutMenu()
    {
        Start("Background");
        Run("tap ChillOut\nwait 0.1");
        Assert.True(Shown("IntroOverlay") && Shown("Page1/Breathing") && !Shown("Page2"));
        // A second right tap on the last page changes nothing: the page stays 2/2, the right
        // arrow's collider is off and its sprite is half transparent.
        Run("tap RightArrow\ntap RightArrow");
        GameObject left = GameObject.Find("LeftArrow"), right = GameObject.Find("RightArrow");
        Assert.True(Has("PageNumber \"2/2\"") && Shown("Page2/Relaxation") && !Shown("Page1") && left.collider.enabled
            && !right.collider.enabled && right.GetComponentInChildren<tk2dSprite>().color.a == 0.5f);
        Run("tap LeftArrow\ntap Breathing\nwait 0.1");
        // Choosing an activity records it in GameManager and counts a play; the page arrows are
        // turned off while Options is up.
        Assert.True(Shown("Options/Start") && !Shown("ChillOut") && GameManager.instance.activity == "Breathing"
            && PlayerPrefs.GetInt("Play Count") == 1 && !left.collider.enabled);
        Run("tap BackButton\nwait 0.1");
        Assert.True(Has("PageNumber \"1/2\"") && Shown("ChillOut/Page1") && !Shown("IntroOverlay") && !Shown("Options"));

        Start("Background");
        Run("tap ChillOut\nwait 0.1\ntap Settings");
        Assert.True(Shown("SettingsScreen/FX") && !Shown("ChillOut/Page1"));
        Run("tap BackButton\ntap About\ntap BackButton");
        Assert.True(Shown("ChillOut/Page1") && !Shown("AboutScreen") && !Shown("SettingsScreen"));
        Run("tap BackButton");
        Assert.True(Shown("MainMenu/Home") && !Shown("ChillOut/Page1"));
    }

    [Fact]
    public void OptionsStartsWritesAndListsNotes()
    {
        Start("Background");
        // A note saved under the activity's folder name is listed in Options by its file name.
        ES2.Save("Calm", "Breathing/old");
        Run("tap ChillOut\nwait 0.1\ntap Breathing\nwait 0.1");
        Assert.True(Has("TitleBar \"Breathing\"") && Shown("Options/Notes/old"));
        Run("tap old\nwait 0.1");
        Assert.True(Has("Note \"Calm\" \"Calm\"") && !Shown("Options"));
        Run("tap Save\nwait 0.1\ntap WriteNote\nwait 0.1");
        Assert.True(Shown("EndNotes/Note") && !Shown("Options"));
        Run("tap Save\nwait 0.1\ntap Start\nwait 0.1");
        Assert.True(Shown("Breathing/BreathingScreen/LengthMenu") && !Shown("Options") && !Shown("EndNotes"));
        Open("Relaxation");
        Assert.True(Has("TitleBar \"Relaxation\""));
    }

    [Fact]
    public void Breathing()
    {
        Open("Breathing");
        Run("tap Start\nwait 0.1\ntap Next");
        // Next swaps the length menu for the pace menu and the first heading for the second.
        Assert.True(Shown("PaceMenu") && !Shown("LengthMenu") && Shown("Head1") && !Shown("Head0"));
        // The leading newline lets \n8\n match a line holding just 8 even when that is the first
        // line of the log.
        string log = "\n" + Run("tap PaceMenu/Start\nwait 1");
        float scale = GameObject.Find("Circle").transform.localScale.x;
        // After one second the breathing circle is expected between 0.4 and 0.6 of its size.
        Assert.True(log.Contains("\n8\n") && Shown("Exercise/Timer") && !Shown("PaceMenu") && scale > 0.4f && scale < 0.6f);
        Run("wait 62");
        Assert.True(Shown("Exercise") && !Shown("EndNotes"));
        // Waits of 1 then 62 seconds leave the exercise running; 3 more, 66 in all, end it with
        // the hub's finish sound.
        Run("wait 3");
        AudioSource fx = GameObject.Find("AudioManager").audio;
        Assert.True(Shown("EndNotes") && !Shown("Breathing") && fx.clip.name == Example.Scenes.Hub.FinishSound);
        Run("tap Save\nwait 0.1");
        Assert.True(Shown("Breathing/EndScreen") && !Shown("BreathingScreen"));
        Run("tap Close\nwait 0.1");
        Assert.True(Shown("Options") && !Shown("Breathing"));
        Run("tap BackButton\nwait 0.1\ntap BackButton");
        Assert.True(Shown("MainMenu/Home") && !Shown("ChillOut/Page1"));
    }

    [Fact]
    public void BodyScan()
    {
        Open("Body ScanLong");
        Run("tap Start\nwait 0.1\ntap Begin");
        Assert.True(Shown("BodyScan/StartScreen") && !Shown("BodyScan/Intro"));
        Run("wait 3");
        AudioSource voice = GameObject.Find("BodyScan/Activity").audio;
        Assert.True(!Shown("StartScreen") && voice.isPlaying && voice.clip.name == "Feet");
        Run("tap Activity/Finish\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("BodyScan"));

        // The body animation focuses a part at 10 s and 20 s of its 30 s, pausing for each part's clip.
        Open("Body ScanLong");
        Run("tap Start\nwait 0.1\ntap Begin\nwait 3\nwait 12");
        Animator body = GameObject.Find("BodyScan/Activity").GetComponent<Animator>();
        voice = body.audio;
        // After 3 and then 12 seconds the animation has passed its 10 s mark, so the Legs clip
        // plays while the Animator is disabled.
        Assert.True(voice.isPlaying && voice.clip.name == "Legs" && !body.enabled);
        Run("wait 34");
        // 34 more seconds take in the 20 s part, whose clip is Chest, and reach the end screen.
        Assert.True(Shown("BodyScan/EndScreen") && !Shown("BodyScan/Activity") && voice.clip.name == "Chest");
        Run("tap Close\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("BodyScan"));
    }

    [Fact]
    public void MindfulSeeing()
    {
        Open("MindfulSeeing");
        Run("tap Start\nwait 5");
        // Finish is not yet shown after 5 seconds; 6 more bring it.
        Assert.True(Shown("MindfulSeeing/MainScreen") && !Shown("MindfulSeeing/Finish"));
        Run("wait 6\ntap MindfulSeeing/Finish");
        Assert.True(Shown("MindfulSeeing/EndScreen") && !Shown("MindfulSeeing/MainScreen") && !Shown("MindfulSeeing/Finish"));
        Run("tap Close\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("MindfulSeeing"));
    }

    [Fact]
    public void MindWandering()
    {
        Open("MindWandering");
        Run("tap Start\nwait 0.1\ntap StartScreen/Start");
        // The category buttons start dimmed to 0.7 alpha on both icon and label.
        Assert.True(Shown("ActivityScreen") && !Shown("StartScreen")
            && GameObject.Find("Sounds/Icon").GetComponent<tk2dSprite>().color.a == 0.7f && GameObject.Find("Sounds/Label").GetComponent<tk2dTextMesh>().color.a == 0.7f);
        Run("tap Thoughts\nwait 2\ntap Thoughts\ntap Feelings\ntap Stop");
        Assert.True(Has("Label \"Results\"") && Shown("ActivityScreen"));
        Run("wait 2\ntap Sounds\ntap Stop");
        // Thoughts tapped twice and Feelings once give 2 and 1; the Sounds tap after the first
        // Stop is not counted, and the second Stop leaves the activity screen.
        Assert.True(Has("ThoughtsCount \"2\"") && Has("FeelingsCount \"1\"") && Has("SoundsCount \"0\"") && !Shown("ActivityScreen"));
        Run("tap Finish\ntap Close\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("MindWandering"));
    }

    [Fact]
    public void Relaxation()
    {
        Open("Relaxation");
        Run("tap Start\nwait 5");
        AudioSource voice = tk2dUIAudioManager.Instance.audio;
        Assert.True(voice.isPlaying && voice.clip.name == "Relaxation" && !Shown("Finish"));
        Run("tap BackButton\nwait 0.1");
        Assert.True(!voice.isPlaying && Shown("Options"));
        Run("tap Start\nwait 21");
        // After 21 seconds the clip has ended and Finish appears.
        Assert.True(!voice.isPlaying && Shown("MainScreen/Finish"));
        Run("tap Finish\nwait 0.1");
        Assert.True(Shown("Relaxation/EndScreen") && !Shown("Relaxation/MainScreen") && !Shown("Finish"));
        Run("tap Close\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("Relaxation"));
    }

    [Fact]
    public void SensoryExploration()
    {
        Open("SensoryExploration");
        Run("tap Start\nwait 0.1\ntap ChooseItem\ntap Raisin");
        Assert.True(Has("ChosenText \"Raisin\"") && GameObject.Find("Chosen").GetComponent<tk2dSprite>().spriteId == 1 && !Shown("Items"));
        Run("tap Confirm/Yes");
        // The senses come one screen each, in this order, and each is moved on by its own Next.
        foreach (string sense in new[] { "Look", "Touch", "Smell", "Listen", "Taste" })
        {
            Assert.True(Shown("Senses/" + sense) && !Shown("SelectScreen"));
            Run("tap " + sense + "/Next");
        }
        Assert.True(Shown("SensoryExploration/EndScreen") && !Shown("Senses"));
        Run("tap Close\nwait 0.1");
        Assert.True(Shown("EndNotes") && !Shown("SensoryExploration"));

        Open("SensoryExploration");
        // Answering No on the food screen skips Taste, so four senses reach the end screen.
        Run("tap Start\nwait 0.1\ntap OwnItem\ntap FoodScreen/No\ntap Look/Next\ntap Touch/Next\ntap Smell/Next\ntap Listen/Next");
        Assert.True(Shown("SensoryExploration/EndScreen") && !Shown("Senses"));
    }

    [Fact]
    public void Notes()
    {
        Open("Relaxation");
        string folder = Path.Combine(Application.persistentDataPath, "Relaxation");
        Run("tap WriteNote\nwait 0.1\ntype Note Felt calm\ntap Save\nwait 0.1");
        // Single requires exactly one file in the activity's folder after one save.
        string name = Path.GetFileName(Directory.GetFiles(folder).Single());
        Assert.True(ES2.Load<string>("Relaxation/" + name) == "Felt calm" && PlayerPrefKeys.playerNotes.Contains(name)
            && Shown("Options/Notes/" + name) && !Shown("EndNotes"));
        Run("tap " + name + "\nwait 0.1");
        Assert.True(Has("Note \"Felt calm\""));
        // Editing saves the new text, but saving the note after emptying it leaves the file as
        // Felt calmer.
        Run("type Note Felt calmer\ntap Save\nwait 0.1\ntap " + name + "\nwait 0.1\ntype Note\ntap Save\nwait 0.1");
        Assert.True(ES2.Load<string>("Relaxation/" + name) == "Felt calmer" && Shown("Options"));
        Run("tap " + name + "\nwait 0.1\ntap Delete\nwait 0.1");
        Assert.True(!File.Exists(Path.Combine(folder, name)) && !PlayerPrefKeys.playerNotes.Contains(name) && Shown("Options") && !Shown(name));
    }

    [Fact]
    public void BreathingRanges()
    {
        Open("Breathing");
        Run("tap Start\nwait 0.1\nscroll Length 0.05");
        // The length scrollbar at 0.05 reads 1 minute and at its end 9 minutes; the pace scrollbar
        // at 0.06 reads 2 seconds.
        Assert.True(Has("LengthText \"1 Minute\""));
        Run("scroll Length 1");
        Assert.True(Has("LengthText \"9 Minutes\""));
        Run("tap Next\nscroll Pace 0.06");
        Assert.True(Has("PaceText \"2 Seconds\""));
    }

    [Fact]
    public void NoteNameClashesGetSuffixes()
    {
        Open("Relaxation");
        for (int i = 0; i < 6; i++)
            Run("tap WriteNote\nwait 0.1\ntype Note note" + i + "\ntap Save\nwait 0.1");
        string[] notes = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Relaxation")).Select(Path.GetFileName).ToArray();
        // Six notes saved in a row give six distinct files, and at least one name clashed and took
        // the _1 suffix.
        Assert.True(notes.Select(n => ES2.Load<string>("Relaxation/" + n)).Distinct().Count() == 6 && notes.Any(n => n.EndsWith("_1")));
    }
}
