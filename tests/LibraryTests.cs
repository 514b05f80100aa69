// The code's own libraries called as their callers call them (PlayerPrefsManager, audio, small
// components); then PlayerPrefsManager's entry lists.
using System;
using System.Collections.Generic;
using RALNEDEX.Audio;
using UnityEngine;
using Xunit;
using static Example.Kit;
using static Harness;
using Activity = PlayerPrefKeys.ACTIVITY_ENUM;
using Progress = PlayerPrefsManager.gnatTrappingProgress;

/// <summary>
/// Calls the app's own libraries directly inside a started "Background" scene and checks what they
/// return and store. PlayerPrefsManager is exercised for entries, progress, responses and plans,
/// then for how its comma-separated entry lists merge across activities. SoundManager, MusicManager
/// and AudioManager are played and their sources inspected, and small behaviours are attached at
/// run time with Add and name, value pairs. Host.RunFrame and Host.Run move the engine forward so
/// that fades, timers and callbacks advance between checks.
/// </summary>
public class LibraryTests
{
    [Fact]
    public void PlayerPrefsManagerKeepsEntriesProgressResponsesAndPlans()
    {
        Start("Background");
        // The entry is stored under a key that starts with the activity name, and the raw pref
        // under that key lacks the saved JSON text, yet GetStringDataFromKey returns the JSON, so
        // it is stored in another form and turned back on read.
        PlayerPrefsManager.CreateSave(Activity.GNAT_SPOTTING);
        PlayerPrefsManager.SaveProgress("{\"Activity\":[]}");
        PlayerPrefsManager.AddNewEntry(Activity.GNAT_SPOTTING, true);
        string key = PlayerPrefsManager.GetRecentEntryKey(Activity.GNAT_SPOTTING);
        Assert.True(key.StartsWith("GNAT_SPOTTING") && !PlayerPrefs.GetString(key).Contains("Activity"));
        Assert.Equal("{\"Activity\":[]}", PlayerPrefsManager.GetStringDataFromKey(key));
        Assert.Equal(new[] { key }, PlayerPrefsManager.LoadPreviousEntries(new[] { Activity.GNAT_SPOTTING }));

        PlayerPrefsManager.UpdateGnatTrappingProgress(Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);
        // Passing INVALID after a real step leaves the earlier progress in place.
        PlayerPrefsManager.UpdateGnatTrappingProgress(Progress.INVALID);
        Assert.Equal(Progress.TRAP_A_GNAT_COMPLETED_5_GNATS, PlayerPrefsManager.GetGnatTrappingCurrentProgress());

        var responses = new List<object>();
        foreach (Gnat_Response r in Enum.GetValues(typeof(Gnat_Response)))
            responses.Add(new Dictionary<string, object> { { DictionaryKeys.GNAT, "Gnat" + (int)r }, { DictionaryKeys.GNAT_RESPONSE, (int)r } });
        PlayerPrefsManager.SavePreviousGnatSpottingResponses(responses);
        List<string> yes = new List<string>(), no = new List<string>(), maybe = new List<string>();
        PlayerPrefsManager.LoadPreviousGnatSpottingResponses(yes, no, maybe);
        Assert.True(yes[0] == "Gnat0" && no[0] == "Gnat1" && maybe[0] == "Gnat2" && yes.Count + no.Count + maybe.Count == 3);

        // The result is null before any plan is saved; the saved JSON is parsed back with whole
        // numbers as long, hence 3L.
        Assert.Null(PlayerPrefsManager.GetPreviousLifePlannerData());
        PlayerPrefsManager.SavePreviousLifePlannerData("[\"Walk\",3]");
        Assert.Equal(new List<object> { "Walk", 3L }, PlayerPrefsManager.GetPreviousLifePlannerData());
    }

    [Fact]
    public void EntryListsAreCommaSeparatedAndTrapAGnatDropsCompletedEntries()
    {
        Start("Background");
        Assert.False(PlayerPrefsManager.HasPreviousEntry(Activity.TRAP_A_GNAT));
        // GetNumberOfResponses creates the entry: HasPreviousEntry is false before the call and
        // true after it.
        Assert.Equal(0, PlayerPrefsManager.GetNumberOfResponses(Activity.TRAP_A_GNAT));
        Assert.True(PlayerPrefsManager.HasPreviousEntry(Activity.TRAP_A_GNAT));

        // Empty items are skipped, so "A,C," gives A, C and "A,B,,A" gives A, B, A; lists are
        // joined in the order the activities are passed, and duplicates are kept.
        PlayerPrefsManager.SaveKey("GNAT_TFBPREVIOUSENTRIES", "A,C,");
        PlayerPrefsManager.SaveKey("TRAP_A_GNATPREVIOUSENTRIES", "A,B,,A");
        var both = new[] { Activity.GNAT_TFB, Activity.TRAP_A_GNAT };
        Assert.Equal(new[] { "A", "C", "A", "B", "A" }, PlayerPrefsManager.LoadPreviousEntries(both));
        // Once A is marked completed, every A is gone from the result of the same call: C from
        // GNAT_TFB, then B.
        PlayerPrefsManager.SetTFBEntriesWhichHaveBeenCompletedThroughGnatTrapping("A");
        Assert.Equal(new[] { "C", "B" }, PlayerPrefsManager.LoadPreviousEntries(both));
        // With the order reversed the result is B, A, C: TRAP_A_GNAT's list now holds only B, and
        // GNAT_TFB's A is listed again.
        Assert.Equal(new[] { "B", "A", "C" }, PlayerPrefsManager.LoadPreviousEntries(new[] { Activity.TRAP_A_GNAT, Activity.GNAT_TFB }));

        PlayerPrefsManager.CreateSave(Activity.TRAP_A_GNAT);
        PlayerPrefsManager.AddNewEntry(Activity.TRAP_A_GNAT, false);
        string added = PlayerPrefsManager.LoadPreviousEntries(new[] { Activity.TRAP_A_GNAT })[1];
        // The stored list is "B," followed by the new key and a trailing comma, so each item is
        // written with a comma after it.
        Assert.Equal("B," + added + ",", PlayerPrefsManager.GetStringDataFromKey("TRAP_A_GNATPREVIOUSENTRIES"));
        // Unlike the earlier call with true, adding with false leaves no recent-entry key.
        Assert.Null(PlayerPrefsManager.GetRecentEntryKey(Activity.TRAP_A_GNAT));
    }

    [Fact]
    public void SoundsMusicOcclusionAndEffectsPlay()
    {
        Start("Background");
        var sounds = Singleton<SoundManager>.Instance;
        sounds.FXVolume = 0.5f;
        var menu = (AudioSource)sounds.PlaySound(EAudioEvent.AE_MenuSelect);
        Assert.True(menu.isPlaying && menu.clip.name == "AE_MenuSelect" && menu.volume == 0.5f);
        Assert.Equal(0.25f, ((AudioSource)sounds.PlaySound(EAudioEvent.AE_MenuBack, 0.5f)).volume);
        var back = new List<EAudioEvent> { EAudioEvent.AE_MenuBack, EAudioEvent.AE_MenuBack };
        // With only AE_MenuBack to choose from, the event to avoid is returned anyway.
        Assert.Equal(EAudioEvent.AE_MenuBack, sounds.GetRandomAudioEventAndPreventRepeat(back, EAudioEvent.AE_MenuBack));
        sounds.EnableAudio(false);
        // With audio disabled the 3D loop returns null, and stopping whatever PlayLoopingSound
        // returned goes through without an exception.
        Assert.Null(sounds.PlayLoopingSound3D(EAudioEvent.AE_HUD_GoalCount, Vector3.zero));
        sounds.StopLoopingSound(sounds.PlayLoopingSound(EAudioEvent.AE_HUD_GoalCount));
        sounds.EnableAudio(true);
        // Once audio is enabled again, stereo playback of AE_HUD_GoalCount and a 3D loop of
        // AE_MenuBack still return null, while the GoalCount 3D loop on the next line returns a
        // source.
        Assert.Null(sounds.PlaySoundStereo(EAudioEvent.AE_HUD_GoalCount));
        Assert.Null(sounds.PlayLoopingSound3D(EAudioEvent.AE_MenuBack, Vector3.zero));
        var loop = (AudioSource)sounds.PlayLoopingSound3D(EAudioEvent.AE_HUD_GoalCount, new Vector3(1, 2, 3));
        bool called = false;
        sounds.PlaySoundWithCallback(EAudioEvent.AE_MenuClick, () => called = true);
        Host.Run(1.2f);
        // After 1.2 s the one-shot menu sound has ended, the loop is still playing at its given
        // position, and the callback has run.
        Assert.True(!menu.isPlaying && loop.isPlaying && loop.transform.position.z == 3 && called);

        var music = Singleton<MusicManager>.Instance;
        music.PlayMusic(EMusicId.InGame_01);
        Host.RunFrame();
        var track = GameObject.Find("MusicAudioSource").GetComponent<AudioSource>();
        // Music plays on the MusicAudioSource object at 0.6 times MusicVolume.
        Assert.True(track.isPlaying && track.clip.name == "InGame_01" && track.volume == 0.6f * music.MusicVolume);
        music.StopMusicWithFade(1);
        Host.Run(1.2f);
        Assert.True(!track.isPlaying && music.CurrentMusicId == EMusicId.None);
        music.PlayMusic(EMusicId.InGame_01);
        // The same fade is requested twice; the loop waits up to 40 frames for the clip to change,
        // and the new track then plays at the same 0.6 times MusicVolume.
        music.PlayMusicWithFadeOut(EMusicId.InGame_02, 1);
        music.PlayMusicWithFadeOut(EMusicId.InGame_02, 1);
        for (int frame = 0; frame < 40 && track.clip.name != "InGame_02"; frame++)
            Host.RunFrame();
        Assert.True(track.isPlaying && track.clip.name == "InGame_02" && track.volume == 0.6f * music.MusicVolume);
        music.PlayMusicWithFadeOut(EMusicId.InGame_03, 1);
        // A stop issued during a fade to InGame_03 still ends silent with CurrentMusicId None.
        music.StopMusicWithFade(1);
        Host.Run(1.2f);
        Assert.True(!track.isPlaying && music.CurrentMusicId == EMusicId.None);

        var source = new GameObject("Source");
        var listener = new GameObject("Listener");
        listener.transform.position = new Vector3(0, 100, 0);
        source.transform.position = new Vector3(10, 100, 0);
        source.AddComponent<AudioSource>();
        var wall = new GameObject("Wall");
        wall.AddComponent<Collider>();
        wall.transform.position = new Vector3(5, 100, 0);
        // Source and listener are 10 units apart at y 100 with a collider halfway between them;
        // after 1 s maxDistance is about 490, and after the wall is destroyed it returns to 500.
        Add<AudioSourceOcclusion>(source, "mListener", listener.transform, "mMask", (LayerMask)1);
        Host.Run(1);
        Assert.InRange(source.audio.maxDistance, 489, 491);
        UnityEngine.Object.Destroy(wall);
        Host.Run(2);
        Assert.Equal(500, source.audio.maxDistance);

        var fx = AudioManager.sharedManager;
        // The first clip of AudioManager's fxClips is played by name, and the source takes
        // fxVolume 0.4.
        var clip = ((AudioClip[])Get(fx, "fxClips"))[0];
        fx.fxVolume = 0.4f;
        fx.playFX(clip.name);
        Assert.True(fx.audio.isPlaying && fx.audio.clip == clip && fx.audio.volume == 0.4f);
    }

    [Fact]
    public void FloatSpinBlinkAndFade()
    {
        Start("Background");
        // With MaxDistance and MinDistance both 1, the bob's y over 300 frames reaches about -1
        // and 1 and stays within 1.3 of zero.
        var bob = Add<FloatEffect>(new GameObject("Bob"), "MaxDistance", 1f, "MinDistance", 1f, "speed", 2f);
        var spiral = Add<SprialRotator>(new GameObject("Spiral"), "speed", 90f);
        float low = 0, high = 0;
        for (int i = 0; i < 300; i++)
        {
            Host.RunFrame();
            low = Math.Min(low, bob.transform.position.y);
            high = Math.Max(high, bob.transform.position.y);
        }
        Assert.True(low <= -1 && low > -1.3f && high >= 1 && high < 1.3f);
        // Transform's non-public angles field is read by reflection; z near -900 is 90 degrees a
        // second over the 300 frames, which at this step add up to about 10 s.
        var angles = (Vector3)typeof(Transform).GetField("angles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(spiral.transform);
        Assert.InRange(angles.z, -901, -899);

        var eyes = Sprite(null, "Eyes");
        var image = Sprite(null, "Image");
        image.color = new Color(1, 1, 1, 0.5f);
        // There is no start delay, a 0.3 s blink and exactly 1 s between blinks; after two frames
        // the eyes are shown with the image's 0.5 alpha, they are hidden 0.4 s later, and they are
        // back after another 1 s.
        Add<GalleryBlinker>(new GameObject("Blinker"), "eyes", eyes.gameObject, "image", image.gameObject,
            "startBlinkingDelayMax", 0f, "blinkTime", 0.3f, "minTimeBetweenBlinks", 1f, "maxTimeBetweenBlinks", 1f);
        Host.RunFrame();
        Host.RunFrame();
        Assert.True(eyes.gameObject.activeSelf && eyes.color.a == 0.5f);
        Host.Run(0.4f);
        Assert.False(eyes.gameObject.activeSelf);
        Host.Run(1);
        Assert.True(eyes.gameObject.activeSelf);

        var bubble = Sprite(null, "Bubble");
        bubble.color = new Color(1, 1, 1, 0.2f);
        var button = new GameObject("Thought").AddComponent<tk2dUIItem>();
        // While fading, the button is disabled and the bubble rises from 0.2 to about alphaFade
        // 0.6; two seconds later the button is enabled again and the alpha is back below 0.2.
        var fade = Add<ThoughtBubbleFade>(button.gameObject, "alphaFade", 0.6f, "bubble", bubble, "sprite", Sprite(null, "Picture"), "button", button);
        Host.RunFrame();
        fade.BeginFade();
        Host.Run(0.75f);
        Assert.True(!button.enabled && bubble.color.a >= 0.59f);
        Host.Run(2);
        Assert.True(button.enabled && bubble.color.a < 0.2f);
    }

    [Fact]
    public void ImagePlannedTaskNewActivityOverlaysAndBackground()
    {
        Start("Background");
        var photo = Add<ImageInfo>(new GameObject("Photo"), "spriteFromTexture", new GameObject("Picture").AddComponent<tk2dSpriteFromTexture>(), "maxSize", new Vector2(200, 100));
        photo.SetImage(new Texture2D(400, 50), 0);
        // A 400 by 50 texture in a 200 by 100 box is scaled per axis: 200 / 400 gives 0.5 wide and
        // 100 / 50 gives 2 high.
        Assert.Equal(new Vector3(0.5f, 2, 1), photo.spriteFromTexture.GetComponent<tk2dSprite>().scale);

        var row = new GameObject("Row");
        var delete = Add<tk2dUIToggleButton>(new GameObject("Delete"), "sendMessageTarget", row, "SendMessageOnToggleMethodName", "DeletePressed");
        var planned = Add<PlannedTaskControl>(row, "timeTextMesh", Text(row, "Time"), "activityTextMesh", Text(row, "Activity"), "deleteToggleButton", delete);
        Task ticked = null;
        // The callback keeps the task while its box is ticked and clears it to null when unticked.
        planned.onDeleteCheckboxToggled = (task, on) => ticked = on ? task : null;
        planned.Initialize(new Task { time = "09:00", activity = "Walk" });
        planned.DisplayDeleteCheckboxes(true);
        delete.IsOn = true;
        Assert.True(ticked.activity == "Walk" && Shown("Delete"));
        Assert.Contains("Time \"09:00\"", Run("show"));

        var input = new GameObject("Input").AddComponent<tk2dUITextInput>();
        input.gameObject.AddComponent<TextEntryFinishedListener>();
        var time = DropDown(null, "Hour", "09:00", "10:00");
        var creator = Add<NewActivityCreator>(new GameObject("Creator"), "timeDropDownMenu", time, "activityTextInput", input);
        Task made = null;
        creator.OnNewActivityCreated = task => made = task;
        // Picking 10:00 and then typing Swim gives, after 0.1 s, a task that holds both values.
        Run("pick Hour 10:00\ntype Input Swim\nwait 0.1");
        Assert.True(made.activity == "Swim" && made.time == "10:00");
        made = null;
        // Finishing with empty text creates no task.
        input.Type("");
        Host.RunFrame();
        Assert.Null(made);

        // At TFBHiveTrapped progress, activating the parent shows both trapping overlays and keeps
        // the splat overlay hidden.
        PlayerPrefs.SetInt("GAMEPROGRESS", (int)GameUnlockController.GameProgress.TFBHiveTrapped);
        var monkeys = new GameObject("Monkeys");
        monkeys.SetActive(false);
        GameObject one = Go("One", null, false), two = Go("Two", null, false), splat = Go("Splat", null, false);
        Add<TrappingMonkeyOverlay>(monkeys, "trappingMonkeyOverlay1", one, "trappingMonkeyOverlay2", two);
        Add<SplatMonkeyOverlay>(monkeys, "splatMonkeyOverlay", splat);
        monkeys.SetActive(true);
        Assert.True(one.activeSelf && two.activeSelf && !splat.activeSelf);

        SceneSingleton<Background>.Instance.SetBackground(ActivityScreenTypes.THOUGHTS);
        Assert.True(Shown("Background/THOUGHTS") && !Shown("Background/NORMAL"));
    }
}
