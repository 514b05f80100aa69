// The gnat scenes: "Gallery" (the gnats open by gnat trapping progress, their info window, swipes) and
// "GnatTrapping" (home page, 5- and 10-gnat spotting activities, trapping sub-menu, previous entries);
// and the audio prefabs that SoundManager and MusicManager load.
using System.Collections.Generic;
using System.Linq;
using RALNEDEX.Audio;
using UnityEngine;
using static Example.Kit;
using Progress = PlayerPrefsManager.gnatTrappingProgress;

namespace Example.Scenes
{
    public static class Gnats
    {
        // Object, title and sprite name of each gnat: the first five open with the 5-gnat spotting, the rest with the 10.
        public static readonly string[] Names = Enumerable.Range(1, 10).Select(i => "Gnat" + i).ToArray();

        // The screen that a spotting task opens (one per UserInputScreenBase subclass, built in Activities.cs).
        public const string InfoScreen = "GnatTrappingGnatInfoScreen";

        /// <summary>
        /// Register only hands Host delegates, so each scene and prefab below is built when Host
        /// runs its delegate, not at registration.
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("Gallery", Gallery);
            Host.RegisterScene("GnatTrapping", Trapping);
            // Clips sets the clips on the newly added events component by reflection, so a new
            // AudioClip field added to AudioEvents or MusicEvents gets a clip without any change
            // here.
            Host.RegisterPrefab("_AudioEvents", () => Clips(Go("_AudioEvents").AddComponent<AudioEvents>()));
            Host.RegisterPrefab("_MusicEvents", () => Clips(Go("_MusicEvents").AddComponent<MusicEvents>()));
            // These two prefabs get no fields set. Each returns the GameObject that owns the new
            // component, which is what RegisterPrefab is given in every case here.
            Host.RegisterPrefab("_AudioEventLists", () => Go("_AudioEventLists").AddComponent<AudioEventLists>().gameObject);
            Host.RegisterPrefab("3DAudioSource", () => Go("3DAudioSource").AddComponent<AudioSource>().gameObject);
        }

        // A sprite collection (an asset) holding the gnats' sprites.
        public static tk2dSpriteCollectionData Collection()
        {
            // The object is passed to Host.AsPrefab before the component is added. Each call makes
            // a new collection, so the gallery window and the info screen each hold their own.
            var collection = Host.AsPrefab(new GameObject("GnatSprites")).AddComponent<tk2dSpriteCollectionData>();
            // Sprite names are added in Names order, so sprite index i is "Gnat" + (i + 1): index
            // 0 is "Gnat1" and index 9 is "Gnat10".
            collection.spriteNames.AddRange(Names);
            return collection;
        }

        // Every clip field of the events component gets a silent one-second clip named after it.
        static GameObject Clips(Component events)
        {
            // GetFields() with no flags returns public fields only, and the filter matches the
            // declared type AudioClip exactly, so arrays or lists of clips are left alone.
            foreach (var f in events.GetType().GetFields().Where(f => f.FieldType == typeof(AudioClip)))
                f.SetValue(events, Clip(f.Name, 1));
            return events.gameObject;
        }

        /// <summary>
        /// Builds the gallery. It creates the gnat table and the info window first, because the
        /// Gallery component needs both and the gnat definitions, split into two sets, when it is
        /// added last.
        /// </summary>
        static void Gallery()
        {
            var root = Go("GalleryScreen");
            Add<ScreenComponent>(root, "screenTitle", "Gallery");
            var table = Go("Table", root);
            // One definition per name, in Names order, so gnats[0..4] are Gnat1 to Gnat5 and
            // gnats[5..9] are Gnat6 to Gnat10.
            var gnats = Names.Select(n => Gnat(table, n)).ToArray();
            // The info window is created inactive. Listen, the sprite and the animation parent sit
            // under it, so they are hidden with it.
            var window = Go("GnatInfo", root, false);
            var listen = Go("Listen", window);
            listen.AddComponent<tk2dUIItem>();
            // The Listen object carries both the tk2dUIItem for taps and the PlayAudioButton that
            // becomes the window's audioButton.
            var info = Add<GnatInfoWindow>(window, "gnatBoldDescription", Text(window, "Bold"), "gnatLongDescription", Text(window, "Long"),
                "sprite", Set(Sprite(window, "Image"), "Collection", Collection()), "animationTransformParent", Go("Animation", window).transform,
                "audioButton", listen.AddComponent<PlayAudioButton>());
            // Take(5) and Skip(5) split the ten gnats into the sets that the Names comment
            // describes. Each set gets a one-element padlock array, and tapTolerance is 0.5.
            Add<Gallery>(root, "table", table.AddComponent<Table>(), "gnatInfoWindow", info, "tapTolerance", 0.5f,
                "firstSet", gnats.Take(5).ToArray(), "secondSet", gnats.Skip(5).ToArray(),
                "firstPadLocks", new[] { Sprite(root, "Padlock1").gameObject }, "secondPadLocks", new[] { Sprite(root, "Padlock2").gameObject });
        }

        // A gallery gnat: its picture (a button), blinking eyes, texts, animation and help clip.
        static GnatGalleryDefinition Gnat(GameObject table, string name)
        {
            // The gnat's own object is its picture. It gets a renderer, a sprite, a collider and a
            // UI item, and GalleryBlinker's "image" points back at it while "eyes" is a child
            // sprite.
            var gnat = Go(name, table);
            gnat.AddComponent<Renderer>();
            gnat.AddComponent<tk2dSprite>();
            gnat.AddComponent<Collider>();
            gnat.AddComponent<tk2dUIItem>();
            Add<GalleryBlinker>(gnat, "image", gnat, "eyes", Sprite(gnat, "Eyes").gameObject);
            // gnatName and gNatImageName are both the plain name, so the image name matches a
            // sprite name in Collection. The help clip is 2 seconds long, against the 1-second
            // event clips.
            return Add<GnatGalleryDefinition>(gnat, "gnatName", name, "gNatImageName", name, "helpClip", Clip(name, 2),
                "topDescriptionText", Text(gnat, "Top", name + " in one line", false), "descriptionText", Text(gnat, "Long", name + " at length", false),
                "animationPrefab", Host.AsPrefab(new GameObject(name + "Animation")));
        }

        /// <summary>
        /// Builds the trapping scene. The home page component is added first but wired last, after
        /// the overlay, sub-menu, entries screen and both spotting activities it refers to exist.
        /// </summary>
        static void Trapping()
        {
            var root = Go("GnatTrappingScreen");
            Add<ScreenComponent>(root, "screenTitle", "Gnat Trapping");
            var page = root.AddComponent<gNATTrappingHomePage>();
            var home = Go("Home", root);
            // The SpotAGnat button's minimum progress is NO_PROGRESS. Lockable also gives it a
            // label and a star.
            var spot = Lockable<GnatTrappingLockableButton>(Button(home, "SpotAGnat", page, "OnSpotAGnatbuttonClicked"), Progress.NO_PROGRESS);
            // Trap a gnat is a plain button, not a lockable one, so it gets its label here instead
            // of from Lockable.
            var trap = Button(home, "TrapAGnat", page, "GnatTrappingButtonPressed");
            Text(trap.gameObject, "Label", "Trap a gnat");
            // PreviousEntries needs TRAP_A_GNAT_COMPLETED_5_GNATS. Its result is not kept, because
            // the home page is never given this button.
            Lockable<GnatTrappingLockableButton>(Button(home, "PreviousEntries", page, "OnPreviousEntriesButtonPressed"), Progress.TRAP_A_GNAT_COMPLETED_5_GNATS);
            var help = Go("TrapHelp", root, false);
            Text(help, "Text", "Now trap the gnats you spotted");
            // The help overlay's controller is added disabled. It reaches the page only through
            // the one-element overlayControllers array at the end.
            var helpController = Add<OverlayController>(root, "overlay", help.AddComponent<tk2dUIItem>());
            helpController.enabled = false;
            // SpottingDone is created inactive. It is the shared endScreen of both spotting
            // activities.
            var done = Go("SpottingDone", root, false);
            Add<TrappingMonkeyOverlay>(root, "trappingMonkeyOverlay1", Sprite(root, "MonkeyOverlay1", false).gameObject,
                "trappingMonkeyOverlay2", Sprite(root, "MonkeyOverlay2", false).gameObject);
            Text(done, "Text", "Well done, you spotted your gnats");

            // Hub.Screen with a null parent makes the sub-menu an inactive top-level screen that
            // is hidden, not destroyed, on back.
            var menu = Hub.Screen(null, "TrapMenu", "Trap a Gnat");
            // The Trap button has no click target. Its lock needs SPOT_A_GNAT_COMPLETED_5_GNATS,
            // and the extra pair sets minimumProgressToUse10Gnats to
            // SPOT_A_GNAT_COMPLETED_10_GNATS after the lock fields.
            Lockable<GnatTrappingSubMenuLockableButton>(Button(menu, "Trap", null, ""), Progress.SPOT_A_GNAT_COMPLETED_5_GNATS,
                "minimumProgressToUse10Gnats", Progress.SPOT_A_GNAT_COMPLETED_10_GNATS);

            var entries = Hub.Screen(null, "EntriesScreen", "Previous Entries");
            // The entry prefab is an asset holding one text child, and the list screen receives it
            // as entryPrefab.
            var entry = Host.AsPrefab(new GameObject("Entry"));
            Text(entry, "Text");
            // The scrollable area goes on the entries screen itself, while its content is the
            // child "Content".
            var list = Add<GnatTrappingPreviousEntryScreen>(entries, "entryPrefab", entry, "scrollableAreaContent", Go("Content", entries).transform,
                "scrollableArea", entries.AddComponent<tk2dUIScrollableArea>());

            // Each spotting activity is built here as its own screen. Both return to this root and
            // end on SpottingDone, and only their gnat count and completion progress differ.
            Set(page, "spotAGnatButton", spot, "trapAGnatButton", trap, "overlayControllers", new[] { helpController }, "overlayGameObject", home,
                "gnatTrappingSubMenu", menu, "previousEntryScreen", list,
                "gnatSpottingManager5Gnats", Spotting("SpotAGnat5", 5, root, done, Progress.SPOT_A_GNAT_COMPLETED_5_GNATS),
                "gnatSpottingManager10Gnats", Spotting("SpotAGnat10", 10, root, done, Progress.SPOT_A_GNAT_COMPLETED_10_GNATS));
        }

        // Makes button lockable from progress on (and sets more fields), with a label and a new star.
        static tk2dUIItem Lockable<T>(tk2dUIItem button, Progress progress, params object[] more) where T : LockableButton
        {
            // The label text is the button's object name, for example "PreviousEntries".
            Text(button.gameObject, "Label", button.name);
            // The lock component is added first with the shared fields, and then Set applies the
            // extra name and value pairs in more. With no extra pairs, nothing further is set.
            Set(Add<T>(button.gameObject, "item", button, "starUnlock", Sprite(button.gameObject, "Star").gameObject,
                "minimumProgressRequiredToUseButton", progress), more);
            // The button is returned rather than the lock component, which is why callers can pass
            // it on as a tk2dUIItem.
            return button;
        }

        // A spotting activity (its own screen): one task set with a gnat info task for each of the first count gnats.
        static GnatSpottingActivityManager Spotting(string name, int count, GameObject home, GameObject end, Progress progress)
        {
            // The manager component lives on the screen object that Hub.Screen returns, so the
            // screen and the activity are the same object.
            var manager = Hub.Screen(null, name, "Spot a Gnat");
            var set = Go("Spotting", manager);
            var tasks = new List<ActivityTask>();
            // Take(count) picks the gnats in Names order: 5 gives Gnat1 to Gnat5 and 10 gives all
            // ten. Each task is an inactive child of "Spotting", and its texts match the gallery's
            // texts for the same gnat.
            foreach (var gnat in Names.Take(count))
                tasks.Add(Add<StungByGnatResponseTask>(Go(gnat, set, false), "sceneNameToOpen", InfoScreen, "screenTitle", "Spot a Gnat",
                    "gNatName", gnat, "gNatDescriptionParagraphOne", gnat + " in one line", "gNatDescriptionParagraphTwo", gnat + " at length",
                    "gnatPrefab", Host.AsPrefab(new GameObject(gnat + "Animation")), "gNatAudio", Clip(gnat, 2)));
            // All tasks go into one saved task set. The list object itself is handed over as
            // Tasks.
            var taskSet = Add<ActivityTaskSet>(set, "taskSetName", "Spotting", "Tasks", tasks, "shouldSave", true);
            // homeScreen is the trapping root and endScreen is the shared done object. Both
            // activities report GNAT_SPOTTING_COMPLETE, and only progressOnCompletion tells them
            // apart.
            return Add<GnatSpottingActivityManager>(manager, "activityTitle", PlayerPrefKeys.ACTIVITY_ENUM.GNAT_SPOTTING,
                "taskSets", new List<ActivityTaskSet> { taskSet }, "homeScreen", home, "endScreen", end,
                "screenTransform", manager.transform, "overlayControllers", new List<OverlayController>(),
                "achievementCompletionTaskIDs", new[] { TaskID.GNAT_SPOTTING_COMPLETE }, "progressOnCompletion", progress);
        }
    }
}
