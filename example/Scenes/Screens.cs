// The task screens: one scene per UserInputScreenBase subclass, named (as is its root) after the class, which an
// activity's task loads by sceneNameToOpen. Each has its "Next" and "Previous" buttons unless said.
using UnityEngine;
using static Example.Kit;

namespace Example.Scenes
{
    public static class Screens
    {
        // Smiley collections (object name = collection name, as SummaryScreen looks them up) and their smileys.
        public static readonly string[] PositiveSmileys = { "Happy", "Calm", "Proud" };
        public static readonly string[] NegativeSmileys = { "Sad", "Angry", "Worried" };

        // The core belief table's items: object name and text.
        public static readonly string[] Beliefs = { "Useless", "Unlovable", "Failure" };

        public static void Register()
        {
            Host.RegisterScene("TextEntryScreen", () => TextEntry<TextEntryScreen>(3));
            Host.RegisterScene("TextEntryScreenWithImages", () => TextEntry<TextEntryScreenWithImages>(1));
            Host.RegisterScene("TextEntryWithSmileysScreen", () => TextEntry<TextEntryWithSmileysScreen>(1));
            Host.RegisterScene("SummaryScreen", () => Summary<SummaryScreen>("SummaryScreen"));
            Host.RegisterScene("SummaryScreenWithJar", () =>
            {
                var screen = Summary<SummaryScreenWithJar>("SummaryScreenWithJar");
                Set(screen, "jarOverlay", Go("Jar", screen.gameObject, false).AddComponent<JarOverlay>());
            });
            Host.RegisterScene("TextWithImageScreen", TextWithImage);
            Host.RegisterScene("GnatTrappingGnatInfoScreen", GnatInfo);
            Host.RegisterScene("SliderScreen", Slider);
            Host.RegisterScene("SplatAHiveChooseACoreBeliefScreen", ChooseBelief);
            Host.RegisterScene("SplatThatHiveEvidenceScreen", Evidence);
            Host.RegisterScene("ThoughtScrollerScreen", ThoughtScroller);
            Host.RegisterScene("ThoughtScrollerAndCoreBeliefSelectionScreen", () => BeliefSelection<ThoughtScrollerAndCoreBeliefSelectionScreen>());
            Host.RegisterScene("ThoughtsScrollerAndCoreBeliefPreviousEntryScreen", () =>
            {
                var screen = BeliefSelection<ThoughtsScrollerAndCoreBeliefPreviousEntryScreen>();
                Set(screen, "textMesh", Text(screen.gameObject, "ChosenBelief"));
            });
        }

        // The screen's root named name, with its buttons; a title makes it a screen of its own (kept on the screen
        // stack, registered before the screen arrives), as an example's pages are.
        public static T Root<T>(string name, out GameObject next, bool hasNext = true, string title = null) where T : UserInputScreenBase
        {
            var root = Go(name);
            if (title != null)
                Add<ScreenComponent>(root, "screenTitle", title);
            var screen = root.AddComponent<T>();
            next = hasNext ? Button(root, "Next", screen, "OnNextButtonPressed").gameObject : null;
            Button(root, "Previous", screen, "OnPreviousButtonPressed");
            return screen;
        }

        public static tk2dUITextInputCustom Field(GameObject parent, string name)
        {
            return Go(name, parent).AddComponent<tk2dUITextInputCustom>();
        }

        // A sprite collection (an asset) whose object is named as the collection.
        public static tk2dSpriteCollectionData Collection(string name, params string[] sprites)
        {
            var collection = Host.AsPrefab(new GameObject(name)).AddComponent<tk2dSpriteCollectionData>();
            collection.spriteCollectionName = name;
            collection.spriteNames.AddRange(sprites);
            return collection;
        }

        // Inputs "Input1".., shown Next only with text (or a chosen smiley); the image kinds show the task's picture.
        static void TextEntry<T>(int inputs) where T : TextEntryScreen
        {
            var screen = Root<T>(typeof(T).Name, out GameObject next);
            var root = screen.gameObject;
            var fields = new System.Collections.Generic.List<GameObject>();
            var texts = new tk2dUITextInputCustom[inputs];
            for (int i = 0; i < inputs; i++)
                fields.Add((texts[i] = Field(root, "Input" + (i + 1))).gameObject);
            Set(screen, "textInputs", texts);
            if (screen is TextEntryScreenWithImages images)
                images.sprite = Sprite(root, "Image");
            if (screen is TextEntryWithSmileysScreen)
            {
                var holder = Go("Smiley", root);
                holder.AddComponent<tk2dUIItem>();
                Set(screen, "smileyControls", new[] { Add<SmileyValueHolder>(holder, "chosenSmiley", Sprite(holder, "Chosen", false),
                    "positiveSmileys", Offer(root, "PositiveSmileys", PositiveSmileys), "negativeSmileys", Offer(root, "NegativeSmileys", NegativeSmileys)) });
                fields.Add(holder);
            }
            Add<ActivateNextButtonOnTextEntry>(root, "nextButton", next, "textFieldsToWatch", fields.ToArray());
        }

        // The smileys offered by a tap on the smiley holder, each a button showing its sprite.
        static GameObject Offer(GameObject root, string name, string[] smileys)
        {
            var offer = Go(name, root, false);
            var collection = Collection(name, smileys);
            for (int i = 0; i < smileys.Length; i++)
            {
                var smiley = Go(smileys[i], offer);
                smiley.AddComponent<tk2dUIItem>();
                Add<tk2dSprite>(smiley, "Collection", collection, "spriteId", i);
            }
            return offer;
        }

        // Boxes "Box1".."Box3" for the earlier answers, each scrolling its content (reaching 1 down), and "Smiley1".. for their smileys.
        public static T Summary<T>(string name, string title = null) where T : SummaryScreen
        {
            var screen = Root<T>(name, out _, title: title);
            var root = screen.gameObject;
            var boxes = new tk2dUITextInputCustom[3];
            var areas = new tk2dUIScrollableArea[3];
            var smileys = new tk2dSprite[3];
            for (int i = 0; i < 3; i++)
            {
                boxes[i] = Field(root, "Box" + (i + 1));
                var content = Go("Content", boxes[i].gameObject);
                Go("End", content).transform.localPosition = new Vector3(0, -1, 0);
                areas[i] = Add<tk2dUIScrollableArea>(boxes[i].gameObject, "contentContainer", content);
                smileys[i] = Sprite(root, "Smiley" + (i + 1), false);
            }
            return Set(screen, "textInputs", boxes, "scrollableAreas", areas, "smileySprites", smileys, "smileySpriteCollectionData",
                new[] { Collection("PositiveSmileys", PositiveSmileys), Collection("NegativeSmileys", NegativeSmileys) });
        }

        // A button "Listen" playing its clip.
        static PlayAudioButton Listen(GameObject root)
        {
            var listen = Go("Listen", root);
            listen.AddComponent<tk2dUIItem>();
            return listen.AddComponent<PlayAudioButton>();
        }

        static void TextWithImage()
        {
            var screen = Root<TextWithImageScreen>("TextWithImageScreen", out _);
            var root = screen.gameObject;
            Set(screen, "spriteFromTexture", Go("Picture", root).AddComponent<tk2dSpriteFromTexture>(), "textMesh", Text(root, "Text"),
                "audioButton", Listen(root));
        }

        static void GnatInfo()
        {
            var screen = Root<GnatTrappingGnatInfoScreen>("GnatTrappingGnatInfoScreen", out _);
            var root = screen.gameObject;
            Set(screen, "gnatTitle", Text(root, "Title"), "gnatBoldDescription", Text(root, "Bold"), "gnatLongDescription", Text(root, "Long"),
                "sprite", Set(Sprite(root, "Image"), "Collection", Gnats.Collection()), "animationTransformParent", Go("Animation", root).transform,
                "audioButton", Listen(root));
        }

        // Sliders "Slider1".."Slider3", each with its "Header" and its before ("Negative") and after ("Positive") tabs.
        static void Slider()
        {
            var screen = Root<SliderScreen>("SliderScreen", out _);
            var sliders = new GnatSwattingSlider[3];
            var headers = new tk2dTextMesh[3];
            for (int i = 0; i < 3; i++)
            {
                var bar = Scrollbar(screen.gameObject, "Slider" + (i + 1));
                Set(bar, "sendMessageTarget", bar.gameObject, "SendMessageOnScrollMethodName", "OnScroll");
                headers[i] = Text(bar.gameObject, "Header");
                sliders[i] = Add<GnatSwattingSlider>(bar.gameObject, "positiveTab", Tab(bar.gameObject, "Positive"), "negativeTab", Tab(bar.gameObject, "Negative"));
            }
            Set(screen, "scrollbars", sliders, "scrollbarHeaders", headers, "gnatSwattingSliders", sliders);
        }

        static GameObject Tab(GameObject bar, string name)
        {
            var tab = Go(name, bar, false);
            Text(tab, "Percent");
            return tab;
        }

        // An asset "name" holding a text mesh (and T, when given) on itself.
        static GameObject Item<T>(string name) where T : Component
        {
            var item = new GameObject(name);
            item.AddComponent<tk2dTextMesh>();
            if (typeof(T) != typeof(tk2dTextMesh))
                item.AddComponent<T>();
            return Host.AsPrefab(item);
        }

        // The list content "Content" in its scrollable area.
        static object[] List(GameObject root)
        {
            return new object[] { "scrollableAreaContent", Go("Content", root).transform, "scrollableArea", root.AddComponent<tk2dUIScrollableArea>() };
        }

        // No Next: a tap on a listed core belief ("CoreBelief(Clone)") chooses it.
        static void ChooseBelief()
        {
            var screen = Root<SplatAHiveChooseACoreBeliefScreen>("SplatAHiveChooseACoreBeliefScreen", out _, false);
            Set(Set(screen, List(screen.gameObject)), "coreBeliefPrefab", Item<tk2dUIItem>("CoreBelief"));
        }

        // The evidence ("For", "Against", "Splat", "NotSure", "StillTrue") and its responses; the therapist response
        // (from "StillTrueResponse/Therapist"), a screen of its own over the activity, holds "BackToActivities".
        static void Evidence()
        {
            var screen = Root<SplatThatHiveEvidenceScreen>("SplatThatHiveEvidenceScreen", out _, false);
            var root = screen.gameObject;
            var evidence = Go("Evidence", root);
            var forInput = Field(evidence, "For");
            var against = Field(evidence, "Against");
            Button(evidence, "Splat", screen, "OnSplatThatHiveButtonPressed");
            Button(evidence, "NotSure", screen, "NotSureButton");
            Button(evidence, "StillTrue", screen, "StillTrue");
            var notSure = Go("NotSureResponse", root, false);
            Text(notSure, "Text", "Take your time and look at the evidence again");
            Button(notSure, "OK", screen, "OnOkButtonPressed");
            var still = Go("StillTrueResponse", root, false);
            Text(still, "Text", "It can help to talk this through");
            Button(still, "OK", screen, "OnOkButtonPressed");
            Button(still, "Therapist", screen, "SpeakToTherapistButton");
            var therapist = Hub.Screen(root, "TherapistResponse", "Speak To Your Therapist");
            Text(therapist, "Text", "Speak to your therapist about this belief");
            var back = Go("BackToActivities", therapist).AddComponent<tk2dUIItem>();
            Set(screen, "positiveTextInput", forInput, "negativeTextInput", against, "evidenceScreen", evidence, "negativeResponseScreen", therapist,
                "stillResponseScreen", still, "notSureResponseScreen", notSure, "backToActivitiesButton", back);
        }

        // The kept thoughts as toggles ("Thought(Clone)") under "Content".
        static void ThoughtScroller()
        {
            var screen = Root<ThoughtScrollerScreen>("ThoughtScrollerScreen", out GameObject next);
            Set(Set(screen, List(screen.gameObject)), "thoughtPrefab", Item<tk2dUIToggleButton>("Thought"), "nextButton", next);
        }

        // The chosen thoughts listed, the belief in "CoreBelief", chosen from the table screen that "ChooseBelief" opens.
        static T BeliefSelection<T>() where T : ThoughtScrollerAndCoreBeliefSelectionScreen
        {
            var screen = Root<T>(typeof(T).Name, out GameObject next);
            var root = screen.gameObject;
            var table = new GameObject("Beliefs");
            foreach (string belief in Beliefs)
                Text(Button(table, belief, null, "").gameObject, "Text", belief);
            var tableScreen = Hub.Screen(root, "CoreBeliefTable", "Core Beliefs");
            Button(root, "ChooseBelief", screen, "OpenCoreBeliefsTable");
            return Set(Set(screen, List(root)), "thoughtPrefabWithoutCheckbox", Item<tk2dTextMesh>("Thought"), "nextButton", next,
                "textInput", Field(root, "CoreBelief"), "coreBeliefTableScreen", tableScreen,
                "coreBeliefsTablePrefab", Host.AsPrefab(table).AddComponent<Table>());
        }
    }
}
