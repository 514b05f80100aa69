// The chill-out zone: its menu, "Options" for the chosen activity, the activities, and the notes scenes.
using System.Linq;
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    /// <summary>
    /// Each scene builder creates its objects under one root and wires components to them by field
    /// name through Kit.Set. Button messages name methods on the scene's own components.
    /// </summary>
    public static class ChillOut
    {
        // Activity buttons by page: a button's name is the activity, its notes folder and the scene that starts it.
        public static readonly string[][] Pages =
        {
            new[] { "Breathing", "Body ScanLong", "Body ScanShort", "MindWandering" },
            new[] { "MindfulSeeing", "Relaxation", "SensoryExploration" }
        };

        /// <summary>
        /// "Body ScanLong" and "Body ScanShort" both use Scan, so they build the same objects, with
        /// the same root name, "BodyScan".
        /// </summary>
        public static void Register()
        {
            Host.RegisterScene("ChillOut", Menu);
            Host.RegisterScene("Options", Options);
            Host.RegisterScene("Breathing", Breath);
            Host.RegisterScene("Body ScanLong", Scan);
            Host.RegisterScene("Body ScanShort", Scan);
            Host.RegisterScene("MindWandering", Wander);
            Host.RegisterScene("MindfulSeeing", Seeing);
            Host.RegisterScene("Relaxation", Relax);
            Host.RegisterScene("SensoryExploration", Senses);
            Host.RegisterScene("EndNotes", EndNotes);
            Host.RegisterScene("ReviewNotes", ReviewNotes);
        }

        /// <summary>
        /// Every scene here starts from a root like this, carrying a ScreenComponent with its
        /// title.
        /// </summary>
        static GameObject Root(string name, string title)
        {
            var root = Go(name);
            Add<ScreenComponent>(root, "screenTitle", title);
            return root;
        }

        // The closing message of an activity, with its close button.
        // An Animator playing one clip of that length, with events given as time, method name pairs.
        static Animator Animation(GameObject go, float length, params object[] events)
        {
            // Events come as pairs: (10f, "A", 20f, "B") gives two events. Times must be boxed
            // floats such as 10f, because the cast unboxes and a boxed int 10 throws
            // InvalidCastException. An odd count makes the last pair's name index run past the
            // array.
            var animator = go.AddComponent<Animator>();
            var clip = new AnimationClip { length = length, events = new AnimationEvent[events.Length / 2] };
            for (int i = 0; i < events.Length; i += 2)
                clip.events[i / 2] = new AnimationEvent { time = (float)events[i], functionName = (string)events[i + 1] };
            animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { clip } };
            return animator;
        }

        /// <summary>
        /// Each activity builds its own inactive EndScreen, and its Close button sends that
        /// activity's own closing method.
        /// </summary>
        static GameObject End(GameObject root, Component target, string method)
        {
            var end = Go("EndScreen", root, false);
            Text(end, "Text", "Well done!");
            Button(end, "Close", target, method);
            return end;
        }

        // An arrow: a disabled one has its collider off and its image at half alpha.
        static GameObject Arrow(GameObject root, string name, ChillOutManager manager, bool on)
        {
            // The message name comes from the arrow's name: "LeftArrow" sends "LeftArrowPressed".
            // The left arrow is built off because Page1 is the page shown first.
            var arrow = Button(root, name, manager, name + "Pressed").gameObject;
            arrow.AddComponent<Collider>().enabled = on;
            Sprite(arrow, "Image").color = new Color(1, 1, 1, on ? 1 : 0.5f);
            return arrow;
        }

        static void Menu()
        {
            var root = Root("ChillOut", "Chill-out Zone");
            var manager = root.AddComponent<ChillOutManager>();
            var intro = Go("Intro", root);
            var overlay = Go("IntroOverlay", intro, false);
            Text(overlay, "Text", "Welcome to the chill-out zone! Pick an activity.");
            // Only Page1 starts active. Every activity button sends the same OnSceneButtonPressed,
            // and the button's name is what tells the activities apart.
            var pages = new GameObject[2];
            for (int p = 0; p < 2; p++)
            {
                pages[p] = Go("Page" + (p + 1), root, p == 0);
                foreach (string activity in Pages[p])
                    Button(pages[p], activity, manager, "OnSceneButtonPressed");
            }
            Button(root, "Settings", manager, "SettingsButtonPressed");
            Button(root, "About", manager, "AboutButtonPressed");
            // Settings and about are kept screens on the stack, as in the hub, so back closes them.
            var about = Hub.Screen(null, "AboutScreen", "About");
            Text(about, "Text", "About the chill-out zone");
            // The intro overlay controller closes through a tk2dUIItem on the inactive
            // IntroOverlay. PageNumber starts at "1/2", matching the two pages.
            Set(manager, "beachDudeIntro", Add<OverlayController>(intro, "overlay", overlay.AddComponent<tk2dUIItem>()),
                "page1", pages[0], "page2", pages[1], "PageNumber", Text(root, "PageNumber", "1/2"),
                "leftArrow", Arrow(root, "LeftArrow", manager, false), "rightArrow", Arrow(root, "RightArrow", manager, true),
                "settingsScreen", Menus.SettingsScreen(Hub.Screen(null, "SettingsScreen", "Settings")), "aboutScreen", about);
        }

        // Start and WriteNote load through the hub's main menu; ChillOutOptions points Start and the title at the chosen
        // activity; NoteManager lists the activity's notes as buttons.
        static void Options()
        {
            var root = Root("Options", "Options");
            // The buttons' target is whatever MainMenu object exists at the moment this scene is
            // built.
            var menu = Object.FindObjectOfType<MainMenu>();
            // The Start button's SceneToLoad gets no scene name here. WriteNote's is fixed to
            // "EndNotes".
            Add<ChillOutOptions>(root, "startButton", Add<SceneToLoad>(Button(root, "Start", menu, "OnSceneButtonPressedUseLoader").gameObject));
            Add<SceneToLoad>(Button(root, "WriteNote", menu, "OnSceneButtonPressedUseLoader").gameObject, "sceneToLoad", "EndNotes");
            // The note template becomes a prefab through Host.AsPrefab. Clicking it sends
            // OnRetrieveNotes to its own NotesToDisplay, and NoteManager gets that component plus
            // the Notes transform as the list's parent.
            var note = Host.AsPrefab(Go("Note"));
            Text(note, "Name");
            Click(note, Add<NotesToDisplay>(note), "OnRetrieveNotes");
            Add<NoteManager>(root, "noteButtonPrefab", note.GetComponent<NotesToDisplay>(), "noteList", Go("Notes", root).transform);
        }

        static void Breath()
        {
            var root = Root("Breathing", "Breathing");
            var exercise = root.AddComponent<BreathingExercise>();
            var screen = Go("BreathingScreen", root);
            // Three heads are built, and only Head0 starts active.
            var heads = new GameObject[3];
            for (int i = 0; i < heads.Length; i++)
                heads[i] = Sprite(screen, "Head" + i, i == 0).gameObject;
            var lengthMenu = Go("LengthMenu", screen);
            // Only the length menu starts active. Its Next button sends OnExcersiseLengthSelect,
            // the pace menu's Start sends StartBreathing, and the exercise menu stays inactive
            // until the exercise code shows it.
            Scrollbar(lengthMenu, "Length", exercise, "OnExcersiseScrollbarChange");
            var length = Text(lengthMenu, "LengthText", "1 Minute");
            Button(lengthMenu, "Next", exercise, "OnExcersiseLengthSelect");
            var paceMenu = Go("PaceMenu", screen, false);
            Scrollbar(paceMenu, "Pace", exercise, "OnBreathingScrollbarChange");
            var pace = Text(paceMenu, "PaceText", "2 Seconds");
            Button(paceMenu, "Start", exercise, "StartBreathing");
            var menu = Go("Exercise", screen, false);
            // The timer text starts inactive, and the ChilloutPage carries the hub's finish sound.
            Set(exercise, "heads", heads, "lengthOfExerciseMenu", lengthMenu, "lengthOfBreathingMenu", paceMenu,
                "exerciseMenu", menu, "breathingCircle", Sprite(menu, "Circle").gameObject, "timerTextMesh", Text(menu, "Timer", "", false),
                "lengthTextMesh", length, "paceTextMesh", pace, "chilloutPage", Add<ChilloutPage>(root, "soundToPlayWhenFinished", Hub.FinishSound),
                "BreathingScreen", screen, "EndScreen", End(root, exercise, "EndActivity"));
        }

        static void Scan()
        {
            var root = Root("BodyScan", "Body Scan");
            var start = root.AddComponent<BodyScanStartScreen>();
            var intro = Go("Intro", root);
            Text(intro, "Text", "Lie down and get comfortable.");
            Button(intro, "Begin", start, "StartBodyScan");
            var ready = Go("StartScreen", root, false);
            Text(ready, "Text", "Close your eyes.");
            var activity = Go("Activity", root, false);
            var scan = activity.AddComponent<BodyScan>();
            Sprite(activity, "Body");
            Button(activity, "Finish", scan, "OnFinishButtonPressed");
            // Three 8-second clips. The 30-long animation fires NewItemFocused at 10 and 20 and
            // OnEndOfAnimation at 30. The start screen waits 3 before moving on.
            Set(scan, "audioSource", activity.AddComponent<AudioSource>(), "audioList", new[] { Clip("Feet", 8), Clip("Legs", 8), Clip("Chest", 8) },
                "bodyScanAnimation", Animation(activity, 30, 10f, "NewItemFocused", 20f, "NewItemFocused", 30f, "OnEndOfAnimation"), "bodyScanScreen", start, "chillOutPage", root.AddComponent<ChilloutPage>());
            Set(start, "introScreen", intro, "startScreen", ready, "activityScreen", activity, "timeToWait", 3f,
                "endScreen", End(root, start, "CloseEndMessage"));
        }

        static void Wander()
        {
            var root = Root("MindWandering", "Mind Wandering");
            var wandering = root.AddComponent<MindWandering>();
            var start = Go("StartScreen", root);
            Scrollbar(start, "Timer", wandering, "OnTimerScrollbarMovement");
            Button(start, "Start", wandering, "StartActivity");
            var activity = Go("ActivityScreen", root, false);
            var results = Go("ResultScreen", root, false);
            var title = Text(activity, "Title", "Let your mind wonder!");
            var description = Text(activity, "Description", "When you notice something, tap it!");
            // FloatEffect gets equal MaxDistance and MinDistance of 10. Each item's
            // ButtonContainer pairs its button with a count text on the result screen that starts
            // at "0". Add is called on buttonContainer as AddComponent leaves it, since no list is
            // assigned here.
            var items = new[] { "Thoughts", "Feelings", "Sounds" }.Select(name =>
            {
                var item = Button(activity, name, wandering, "OnSelectedItem");
                Add<FloatEffect>(item.gameObject, "MaxDistance", 10f, "MinDistance", 10f, "speed", 5f);
                Add<ThoughtBubbleFade>(item.gameObject, "alphaFade", 1f, "bubble", Sprite(item.gameObject, "Bubble"),
                    "sprite", Sprite(item.gameObject, "Icon"), "bubbleText", Text(item.gameObject, "Label", name), "button", item);
                wandering.buttonContainer.Add(new ButtonContainer { tk2dItem = item, displayOutput = Text(results, name + "Count", "0") });
                return item.gameObject;
            }).ToArray();
            // Stop gets a tk2dUIItem with no message target and is handed over as
            // StopActivityButton.
            var stop = Go("Stop", activity);
            Text(stop, "Label", "Stop");
            Button(results, "Finish", wandering, "Finish");
            Set(wandering, "buttonGameObjects", items, "startScreen", start, "activityScreen", activity, "resultScreen", results,
                "StopActivityButton", stop.AddComponent<tk2dUIItem>(), "titleTextMesh", title, "descriptionTextMesh", description,
                "EndScreen", End(root, wandering, "CloseEndMessage"));
        }

        static void Seeing()
        {
            var root = Root("MindfulSeeing", "Mindful Seeing");
            var seeing = root.AddComponent<MindfulSeeing>();
            var main = Go("MainScreen", root);
            Text(main, "Text", "Look closely at one thing around you.");
            // One event at time 10 calls DisplayFinishButton on the root. The finish button starts
            // inactive until then.
            Animation(root, 10, 10f, "DisplayFinishButton");
            Set(seeing, "mainScreen", main, "finishButton", Button(root, "Finish", seeing, "OnFinishPress", false).gameObject,
                "endScreen", End(root, seeing, "OnEndMessageClose"));
        }

        static void Relax()
        {
            var root = Root("Relaxation", "Relaxation");
            var relax = root.AddComponent<Relaxation>();
            var main = Go("MainScreen", root);
            Text(main, "Text", "Listen and relax.");
            Sprite(main, "Spiral").gameObject.AddComponent<SprialRotator>();
            // A 20-second clip, with the finish button starting inactive.
            Set(relax, "clipToPlay", Clip("Relaxation", 20), "mainScreen", main,
                "finishButton", Button(main, "Finish", relax, "OnFinishPress", false).gameObject, "endScreen", End(root, relax, "OnEndMessageClose"));
        }

        static void Senses()
        {
            var root = Root("SensoryExploration", "Sensory Exploration");
            var senses = root.AddComponent<SensoryExploration>();
            var start = Go("StartScreen", root);
            Button(start, "ChooseItem", senses, "OnSelectItemPressStartScreen");
            Button(start, "OwnItem", senses, "OnSlectOwnItemPress");
            var select = Go("SelectScreen", root, false);
            var selectItem = select.AddComponent<SelectItemScreen>();
            var items = Go("Items", select);
            // The index sets sprite ids from 1: Raisin 1, Shell 2, Leaf 3. ToArray forces the
            // buttons to be built now.
            var choices = new[] { "Raisin", "Shell", "Leaf" }.Select((name, i) =>
            {
                var item = Button(items, name, selectItem, "OnItemSelected");
                Sprite(item.gameObject, "Image").spriteId = i + 1;
                Text(item.gameObject, "Label", name);
                return item;
            }).ToArray();
            var confirm = Go("Confirm", select, false);
            Button(confirm, "Yes", senses, "OnBeginSensoryScreens");
            Button(confirm, "No", selectItem, "OnNoButtonPressed");
            // Only choices[0], the Raisin, is listed in isFoodOptions.
            Set(selectItem, "itemSelectionScreen", items, "confirmChoiceScreen", confirm, "confirmChoiceSelectedSprite", Sprite(confirm, "Chosen"),
                "confirmChoiceSelectedText", Text(confirm, "ChosenText"), "isFoodOptions", new[] { choices[0] }, "sensortExploration", senses);
            var foodScreen = Go("FoodScreen", root, false);
            Text(foodScreen, "Text", "Can you eat it?");
            Button(foodScreen, "Yes", senses, "OnFoodItemYes");
            // No on the food screen sends OnBeginSensoryScreens, the same method as Yes on the
            // confirm screen.
            Button(foodScreen, "No", senses, "OnBeginSensoryScreens");
            var parent = Go("Senses", root, false);
            // All five screens start inactive under an inactive parent. TasteScreen is screens[4],
            // so it only stays "Taste" while that name is fifth in the list.
            var screens = new[] { "Look", "Touch", "Smell", "Listen", "Taste" }.Select(name =>
            {
                var screen = Go(name, parent, false);
                Button(screen, "Next", senses, "ChangeScreen");
                return new SensoryScreenDefinition { screen = screen };
            }).ToArray();
            Set(senses, "sensoryScreenDefinitions", screens, "selectScreen", select, "startScreen", start, "FoodScreen", foodScreen,
                "sensoryScreenParent", parent, "TasteScreen", screens[4].screen, "endScreen", End(root, senses, "OnEndPressed"));
        }

        // The note's input shows its text on its own text mesh, which NotePad saves.
        static tk2dUITextInputCustom Note(GameObject root)
        {
            var note = Go("Note", root);
            // The input's label is a text mesh on the input's own object.
            return Add<tk2dUITextInputCustom>(note, "inputLabel", note.AddComponent<tk2dTextMesh>());
        }

        static void EndNotes()
        {
            var root = Root("EndNotes", "Notes");
            var pad = root.AddComponent<NotePad>();
            // textRemove must be set first, because textInput is read from its inputLabel.
            pad.textRemove = Note(root);
            pad.textInput = pad.textRemove.inputLabel;
            Button(root, "Save", pad, "OnSaveNotes");
        }

        static void ReviewNotes()
        {
            var root = Root("ReviewNotes", "Notes");
            var display = root.AddComponent<DisplayPreviousNotes>();
            // This scene hands DisplayPreviousNotes the input itself, not its label.
            display.textInput = Note(root);
            Button(root, "Save", display, "OnSaveNote");
            Button(root, "Delete", display, "OnDeleteNote");
        }
    }
}
