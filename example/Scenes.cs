// The host's part of the boot, "Menu", "PreLevel" and "GamePlay" scenes: each builder makes the objects,
// children and names that the game's scripts look up, and sets their fields as the scene files would.
// Sprites and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds the scene objects by code and wires their fields. The two-step boot ends with the
    /// Boot objects and the Menu objects both built.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Registers the scenes, creates the services that live for the whole run, then loads "Menu".</summary>
        public static void Boot()
        {
            // Each name is mapped to the builder that creates that scene's objects.
            Engine.RegisterScene("Boot", BuildBoot);
            Engine.RegisterScene("Menu", BuildMenu);
            Engine.RegisterScene("PreLevel", BuildPreLevel);
            Engine.RegisterScene("GamePlay", BuildGamePlay);
            // Boot is built before Menu. BuildPreLevel later reads GameDataStorage.Instance, which
            // relies on the Boot objects already existing.
            Engine.LoadScene("Boot");
            Engine.LoadScene("Menu");
        }

        /// <summary>
        /// Creates the root objects that hold the service components: ads, purchases, sharing,
        /// sound, the notification bar, the game platform and game data.
        /// </summary>
        static void BuildBoot()
        {
            Make("AdmobAdController", null).AddComponent<AdmobAdController>();
            Purchaser purchaser = Make("Purchaser", null).AddComponent<Purchaser>();
            purchaser.iapItems = new IAPItem[4];
            // Four consumable hint packs. Each value equals its hint count, and each product ID is
            // a fixed prefix, the count, and "hints", so 50 gives an ID ending "50hints".
            int[] hints = { 20, 50, 100, 250 };
            for (int i = 0; i < hints.Length; i++)
                purchaser.iapItems[i] = new IAPItem { productID = "com.wordgalaxy." + hints[i] + "hints", productType = ProductType.Consumable, value = hints[i] };
            Make("FbLoginShare", null).AddComponent<FbLoginShare>();
            GameObject sound = Make("SoundController", null);
            // The AudioSource sits on the same object as SoundController. Commands.Show reads the
            // played clips from this AudioSource.
            sound.AddComponent<AudioSource>();
            SoundController sounds = sound.AddComponent<SoundController>();
            sounds.buttonTap = Clip("buttonTap");
            sounds.santaSound = Clip("santa");
            sounds.correctAnswer = Clip("correctAnswer");
            sounds.wrongAnswer = Clip("wrongAnswer");
            sounds.answerBlockTapSounds = new[] { Clip("tap1"), Clip("tap2"), Clip("tap3"), Clip("tap4"), Clip("tap5") };
            NotificationBar notification = Make("NotificationBar", null).AddComponent<NotificationBar>();
            // The bar starts inactive, and the message text is its child, so the message shows
            // only while the bar is active.
            notification.bar = Make("Bar", notification.transform);
            notification.bar.SetActive(false);
            notification.messageText = MakeText("Message", notification.bar.transform, "");
            Make("GamePlatformController", null).AddComponent<GamePlatformController>();
            GameDataStorage storage = Make("GameDataStorage", null).AddComponent<GameDataStorage>();
            // One level image per stage, named stage1 to stageN, with the count taken from
            // storage.stageCount.
            storage.levelImages = Sprites("stage", storage.stageCount);
        }

        static void BuildMenu()
        {
            MakeCamera();
            Make("Menu", null).AddComponent<MenuSceneController>();
            MakeText("Title", null, "WORD PUZZLE");

            DailyPuzzle daily = Make("DailyPuzzle", null).AddComponent<DailyPuzzle>();
            daily.dailyPuzzleBg = MakePopup("DailyPuzzleBg", daily.transform, null, PopupAnimationType.NONE);
            // The starting and not-available popups are nested under dailyPuzzleBg, so they can be
            // seen only while it is active. The completed popup sits directly under DailyPuzzle,
            // so it does not depend on dailyPuzzleBg.
            daily.startingBg = MakePopup("StartingPopup", daily.dailyPuzzleBg.transform, "TODAY'S PUZZLE IS READY", PopupAnimationType.PIMPOM);
            daily.notAvailableTodayBg = MakePopup("NotAvailablePopup", daily.dailyPuzzleBg.transform, "COME BACK TOMORROW", PopupAnimationType.PIMPOM);
            daily.completedBg = MakePopup("CompletedPopup", daily.transform, "DAILY PUZZLE SOLVED: +1 HINT", PopupAnimationType.PIMPOM);

            santaAnimation santa = Make("SantaAnimation", null).AddComponent<santaAnimation>();
            santa.santa = Make("Santa", santa.transform);
            santa.santa.AddComponent<Image>();
            // Three Santa frames named santa1 to santa3; the galaxy below gets four.
            santa.santaImages = Sprites("santa", 3);
            santa.snowFall = Make("SnowFall", santa.transform).AddComponent<ParticleSystem>();

            GalaxyAnim galaxy = Make("GalaxyAnim", null).AddComponent<GalaxyAnim>();
            galaxy.gal = Make("Galaxy", galaxy.transform);
            galaxy.gal.AddComponent<Image>();
            galaxy.allGalaxy = new List<Sprite>(Sprites("galaxy", 4));

            // Reporter and ReporterGUI share one object. Commands.Show prints the Reporter's shown
            // lines.
            GameObject reporter = Make("Reporter", null);
            reporter.AddComponent<Reporter>();
            reporter.AddComponent<ReporterGUI>();
        }

        static void BuildPreLevel()
        {
            MakeCamera();
            PreLevelSceneController controller = Make("StageSelection", null).AddComponent<PreLevelSceneController>();
            // 20 levels per stage, matching the 20 level buttons built below.
            controller.level_per_stage = 20;

            GameObject stagePopup = Make("StagePopup", null);
            // The stage popup starts hidden.
            stagePopup.SetActive(false);
            MakeText("Title", stagePopup.transform, "STAGES");
            GameObject list = Make("StageList", stagePopup.transform);
            controller.stageListScrollRect = list.AddComponent<ScrollRect>();
            GameObject content = Make("Content", list.transform);
            content.AddComponent<UIScrollListEffect>().scrollRect = controller.stageListScrollRect;
            // One button per stage, named Stage1 and up. Each label comes from LoadDatabase
            // through stageIdArray[s], so both must already hold at least stageCount entries.
            for (int s = 0; s < GameDataStorage.Instance.stageCount; s++)
            {
                GameObject stage = Make("Stage" + (s + 1), content.transform);
                stage.AddComponent<Button>();
                stage.AddComponent<UIScrollListItemEffect>();
                MakeText("Name", stage.transform, LoadDatabase.allQuestionsList[LoadDatabase.stageIdArray[s]].stage);
            }
            controller.stagePopup = stagePopup;
            controller.stageAnim = stagePopup.AddComponent<Anim>();
            // The stage animation moves the list inside the popup, not the popup itself.
            controller.stageAnim.objToBeAnimated = list;

            // The level screen starts hidden. It holds the stage name, a "BACK" text and a panel
            // of level buttons.
            GameObject levelScene = Make("LevelScene", null);
            levelScene.SetActive(false);
            controller.level_scene = levelScene;
            DynamicLevelSceneLoad load = levelScene.AddComponent<DynamicLevelSceneLoad>();
            load.levelText = MakeText("StageName", levelScene.transform, "");
            MakeText("Back", levelScene.transform, "BACK");
            load.levelPanel = Make("Levels", Make("Scroll", levelScene.transform).transform);
            Sprite question = Blank("question");
            for (int i = 1; i <= 20; i++)
            {
                GameObject button = Make("LevelButton" + i, load.levelPanel.transform);
                button.AddComponent<Button>();
                button.AddComponent<PressLevel>();
                MakeText("LevelText", button.transform, "");
                MakeText("Status", button.transform, "");
                GameObject grid = Make("MiniGrid", button.transform);
                grid.AddComponent<GridLayoutGroup>();
                PutWordsIntoGrid words = grid.AddComponent<PutWordsIntoGrid>();
                // eachBox is an inactive template cell: it carries BoxMatrix and a Text child 0,
                // the same shape that Commands.InCell and Commands.Letters rely on.
                words.eachBox = Make("Cell", grid.transform);
                words.eachBox.SetActive(false);
                words.eachBox.AddComponent<Image>();
                words.eachBox.AddComponent<BoxMatrix>();
                MakeText("Text", words.eachBox.transform, "");
                words.blockOrQuestion = Make("Type", button.transform);
                words.blockOrQuestion.AddComponent<Image>();
                words.blockOrQues = question;
                // The lock label is created and then hidden straight away.
                MakeText("Lock", button.transform, "LOCKED").gameObject.SetActive(false);
            }
        }

        static void BuildGamePlay()
        {
            GameObject camera = MakeCamera();
            // All three game scripts sit on the camera, so Commands.Find<PlaceAnswer> finds the
            // grid through it.
            PlaceAnswer place = camera.AddComponent<PlaceAnswer>();
            AnswerCheck check = camera.AddComponent<AnswerCheck>();
            GamePlaySceneController controller = camera.AddComponent<GamePlaySceneController>();

            GameObject ui = Make("UIPanel", null);
            controller.uiPanelParent = (RectTransform)ui.transform;
            GameObject header = Make("QuestionHeader", ui.transform);
            GameObject questions = Make("Questions", header.transform);
            for (int i = 1; i <= 4; i++)
            {
                // The header shows one clue at a time: the texts below the first are masked.
                Text text = MakeText("Question" + i, questions.transform, "");
                if (i > 1) text.color = Color.clear;
            }
            Text blockForText = MakeText("BlockForText", header.transform, "");
            // Like the lower clue texts, BlockForText starts fully transparent, so Commands.Show
            // skips it.
            blockForText.color = Color.clear;
            Text blockText = MakeText("BlockText", header.transform, "");
            // The tile container is 900 units wide and 0 high.
            GameObject tileContainer = Make("TileContainer", header.transform);
            ((RectTransform)tileContainer.transform).sizeDelta = new Vector2(900, 0);
            GameObject headerTile = Make("HeaderTile", header.transform);
            // HeaderTile is an inactive template that is later assigned to place._blocks.
            headerTile.SetActive(false);
            headerTile.AddComponent<Image>();
            GameObject levelNumber = Make("LevelNumber", ui.transform);
            Text levelNo = MakeText("LevelNo", levelNumber.transform, "");
            Text given = MakeText("GivenText", ui.transform, "");

            // A separate canvas under UIPanel holds the hint and back buttons.
            Canvas second = Make("SecondCanvas", ui.transform).AddComponent<Canvas>();
            GameObject hint = Make("HintButton", second.transform);
            hint.AddComponent<Button>();
            Text hintCount = MakeText("HintCount", hint.transform, "");
            GameObject back = Make("BackButton", second.transform);
            back.AddComponent<Button>();

            GameObject boxSet = Make("BoxSet", ui.transform);
            // The cell template is built at the root, not under BoxSet, and starts inactive. Its
            // "Box" tag makes Commands.Show skip its image, and it is 100 by 100 units.
            GameObject cell = Make("Cell", null);
            cell.SetActive(false);
            cell.tag = "Box";
            ((RectTransform)cell.transform).sizeDelta = new Vector2(100, 100);
            cell.AddComponent<Image>();
            cell.AddComponent<BoxCollider>();
            // The four sprites are blank and carry only names, so cell states can be told apart by
            // sprite name.
            BoxAnimation box = cell.AddComponent<BoxAnimation>();
            box.originalSprite = Blank("cell");
            box.SelectedSprite = Blank("selected");
            box.wrongSprite = Blank("wrong");
            box.CorrectAnswerImage = Blank("correct");
            box.SelectedFontColor = Color.white;
            box.hintButton = hint;
            // BoxMatrix marks the object as a grid cell, which Commands.InCell uses to keep the
            // cell and its letter text out of the item list.
            cell.AddComponent<BoxMatrix>();
            cell.AddComponent<ScaleUpBox>();
            cell.AddComponent<Animator>();
            // This Text is the cell's only child, child 0, which Commands.Cell reads as the
            // letter.
            MakeText("Text", cell.transform, "");

            GameObject instruction = MakePopup("InstructionPopup", ui.transform, "SWIPE ACROSS THE LETTERS TO SPELL THE ANSWER", PopupAnimationType.PIMPOM);
            GameObject freeHints = MakePopup("FreeHintsPopup", ui.transform, "FREE HINTS", PopupAnimationType.PIMPOM);
            HintPopUpController hints = freeHints.AddComponent<HintPopUpController>();
            // Child 0 is the "Panel" made by MakePopup. Its title, if any, comes first, then the
            // options and products.
            Transform panel = freeHints.transform.GetChild(0);
            hints.facebook = MakeOption("Facebook", panel, "SHARE: 3 HINTS");
            hints.twitter = MakeOption("Twitter", panel, "TWEET");
            hints.rewardedVideo = MakeOption("Video", panel, "WATCH A VIDEO: 1 HINT");
            hints.Hints20Button = MakeProduct("Hints20", panel, "20 HINTS");
            hints.Hints50Button = MakeProduct("Hints50", panel, "50 HINTS");
            hints.Hints100Button = MakeProduct("Hints100", panel, "100 HINTS");
            hints.Hints250Button = MakeProduct("Hints250", panel, "250 HINTS");

            // A result popup has child 0 "Background" and child 1 "Panel". The texts go into the
            // Panel, next to its Rocket image.
            GameObject levelComplete = MakeResultPopup("LevelCompletePopup", ui.transform);
            MakeText("PopUpText", levelComplete.transform.GetChild(1), "");
            MakeText("TextNumber", levelComplete.transform.GetChild(1), "");
            GameObject stageComplete = MakeResultPopup("StageCompletePopup", ui.transform);
            MakeText("StageText", stageComplete.transform.GetChild(1), "");
            MakeText("TextNumber", stageComplete.transform.GetChild(1), "");
            // StageImage's Image becomes place.levelImage further down.
            GameObject stageImage = Make("StageImage", stageComplete.transform.GetChild(1));
            GameObject tutorial = Make("TutorialPanel", ui.transform);
            tutorial.SetActive(false);
            GameObject hand = Make("Hand", ui.transform);
            hand.SetActive(false);
            GameObject stars = Make("StarParticles", ui.transform);
            stars.SetActive(false);

            place.boxSet = boxSet;
            place.block3X3 = cell;
            place.offset3X3 = 0.2f;
            // The first clue text is the only unmasked one, and AnswerCheck shares it as its
            // question text.
            place.question_Text = questions.transform.GetChild(0).GetComponent<Text>();
            place.level_no = levelNo;
            place.hint_no = hintCount;
            place.freeHIntsPopUp = freeHints;
            place.QuestionHeader = header;
            place.bonusLevelPopUp = levelComplete;
            place.stageCompletePopUp = stageComplete;
            place.secondCanvas = second;
            // The same BoxSet object fills both boxSet and lower_obj, and QuestionHeader fills
            // both QuestionHeader and header.
            place.lower_obj = boxSet;
            place.hand = hand;
            place.hint_butt = hint;
            place.back_butt = back;
            place.header = header;
            place.levelNumber = levelNumber;
            place.rocket = Sprites("rocket", 3);
            place.levelImage = stageImage.AddComponent<Image>();
            place.blockAns = blockText;
            place.minTimeBetweenHintUsage = 0.5f;
            place.tutorialPanel = tutorial;
            place._blocks = headerTile;
            // These fields are non-public, so they are set through SetField.
            SetField(place, "tileContainer", tileContainer.transform);
            SetField(place, "animationContainer", header.transform);
            SetField(place, "tileSize", 80f);
            SetField(place, "spaceBetweenLetters", 5f);
            SetField(place, "spaceBetweenWords", 30f);

            // AnswerCheck shares the level number text, clue text and hint popup with PlaceAnswer.
            // Its header is the "Questions" holder, not QuestionHeader.
            check.given_text = given;
            check.level_num_text = levelNo;
            check.instructionPopup = instruction;
            check.HintPopup = freeHints;
            check.question = place.question_Text;
            check.header = questions;
            check.blockAns = blockText;
            check.blockForText = blockForText;
            // Only one answered color is supplied.
            check.answeredColors = new List<Color> { new Color(0.3f, 0.7f, 1f) };
            check.starParticles = stars.AddComponent<ParticleSystem>();

            controller.instructionPopUP = instruction;
        }

        static GameObject MakeCamera()
        {
            // The "MainCamera" tag is set on a plain object that also gets a Camera.
            GameObject camera = Make("MainCamera", null);
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            return camera;
        }

        /// <summary>
        /// Every object gets a RectTransform, which is why the casts to RectTransform elsewhere
        /// succeed. A null parent leaves the object at the root, and worldPositionStays false keeps
        /// its local values.
        /// </summary>
        static GameObject Make(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go;
        }

        static Text MakeText(string name, Transform parent, string text)
        {
            // Adds a Text to a new object and sets its string.
            Text t = Make(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>An inactive popup whose child 0, "Panel", is what opens and closes.</summary>
        static GameObject MakePopup(string name, Transform parent, string title, PopupAnimationType animation)
        {
            GameObject popup = Make(name, parent);
            popup.SetActive(false);
            // PopupController.popup is the Panel child, and the title Text goes inside it.
            PopupController controller = popup.AddComponent<PopupController>();
            controller.animationType = animation;
            controller.popup = Make("Panel", popup.transform);
            if (title != null) MakeText("Title", controller.popup.transform, title);
            return popup;
        }

        /// <summary>A button whose child 0 is the marker shown once it was used today.</summary>
        static GameObject MakeOption(string name, Transform parent, string label)
        {
            GameObject option = Make(name, parent);
            option.AddComponent<Button>();
            // The tick image is child 0 and starts disabled; the label is child 1.
            Image done = Make("Done", option.transform).AddComponent<Image>();
            done.sprite = Blank("tick");
            done.enabled = false;
            MakeText("Label", option.transform, label);
            return option;
        }

        /// <summary>A button whose child 1 is the price text.</summary>
        static GameObject MakeProduct(string name, Transform parent, string label)
        {
            GameObject product = Make(name, parent);
            product.AddComponent<Button>();
            // Label is child 0 and Price is child 1, starting empty.
            MakeText("Label", product.transform, label);
            MakeText("Price", product.transform, "");
            return product;
        }

        /// <summary>An inactive popup whose child 1 holds the "Rocket" image.</summary>
        static GameObject MakeResultPopup(string name, Transform parent)
        {
            GameObject popup = Make(name, parent);
            popup.SetActive(false);
            Make("Background", popup.transform);
            // The Panel is created second, so it is child 1 and holds the Rocket image.
            Make("Rocket", Make("Panel", popup.transform).transform).AddComponent<Image>();
            return popup;
        }

        static void SetField(object target, string name, object value)
        {
            // Finds a non-public instance field on the exact runtime type. If no such field
            // exists, GetField returns null and the call throws NullReferenceException. The value
            // must also match the field's type, which is why float literals are passed.
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        /// <summary>
        /// Only the name is set, and Commands.Show prints it for visible images.
        /// </summary>
        static Sprite Blank(string name) { return new Sprite { name = name }; }

        static AudioClip Clip(string name) { return new AudioClip { name = name }; }

        static Sprite[] Sprites(string name, int count)
        {
            Sprite[] sprites = new Sprite[count];
            // Names count from 1, so Sprites("rocket", 3) gives rocket1, rocket2 and rocket3.
            for (int i = 0; i < count; i++) sprites[i] = Blank(name + (i + 1));
            return sprites;
        }
    }
}
