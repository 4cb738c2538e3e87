/*
 * Builds the game scene's object tree on Engine: a camera, the canvas with its UiController, the
 * pitcher, UFO and hit-ball managers with their numbered prefabs, the pause window, the tutorial,
 * the text manager's image fields and lastly the GameController. Prefabs and Label only push
 * references into private fields through Engine.SetField, so the names given here must match the
 * field names on the target components. GameController is added after every object it finds by
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        // The match, its results, the pause window and the tutorial. The canvas's children are made
        // by UiController's lookups; the scene adds what no script names: the prefabs, the batter's
        // side buttons and the places of the language images.
        private static void Game()
        {
            Camera();
            GameObject canvas = Engine.Root("Canvas");
            canvas.AddComponent<Canvas>();
            canvas.AddComponent<UiController>();
            canvas.transform.Find("ButtonPause").GetComponent<Button>();
            Transform batSelect = canvas.transform.Find("BatSelect");
            batSelect.Find("ButtonRight").GetComponent<Button>();
            batSelect.Find("ButtonLeft").GetComponent<Button>();

            // The count sets how many numbered fields each manager gets: pitcher1 to pitcher11,
            // ufo1 to ufo11 and ball1 to ball12.
            Prefabs<PitcherManager, PitcherController>("PitcherManager", "pitcher", 11);
            Prefabs<UfoManager, UfoController>("UfoManager", "ufo", 11);
            Prefabs<HitBallManager, HitBallController>("HitBallManager", "ball", 12);
            Engine.Root("UiGameWindow").AddComponent<UiGameWindowController>();

            Transform tutorial = Engine.Root("UiTutorial").AddComponent<UiTutorialController>().transform;
            // Each tutorial panel gets one placement flag set in its private field: the first and
            // third panels centred, the UFO hint up, the bat hint under and the ball hint left.
            Engine.SetField(tutorial.Find("Tutorial1").GetComponent<TutorialController>(), "isCenter", true);
            Engine.SetField(tutorial.Find("Tutorial2Ufo").GetComponent<TutorialController>(), "isUp", true);
            Engine.SetField(tutorial.Find("Tutorial2Bat").GetComponent<TutorialController>(), "isUnder", true);
            Engine.SetField(tutorial.Find("Tutorial2Ball").GetComponent<TutorialController>(), "isLeft", true);
            Engine.SetField(tutorial.Find("Tutorial3").GetComponent<TutorialController>(), "isCenter", true);

            // Each Label call hands GameTxtManager the child named Txt under a place, stored in
            // the field named by the key.
            GameTxtManager txt = Engine.Root("GameTxtManager").AddComponent<GameTxtManager>();
            Label(txt, "batter_rightHanded_label", batSelect.Find("ButtonRight"));
            Label(txt, "batter_leftHanded_label", batSelect.Find("ButtonLeft"));
            Label(txt, "tutorial1_txt", tutorial.Find("Tutorial1"));
            Label(txt, "tutorial2_ufo_txt", tutorial.Find("Tutorial2Ufo"));
            Label(txt, "tutorial2_bat_txt", tutorial.Find("Tutorial2Bat"));
            Label(txt, "tutorial2_ball_txt", tutorial.Find("Tutorial2Ball"));
            Label(txt, "tutorial3_txt", tutorial.Find("Tutorial3"));
            Transform mission = canvas.transform.Find("ResultMissionNormal");
            Label(txt, "Mission1_missionTxt", mission.Find("Mission1"));
            Label(txt, "Mission2_missionTxt", mission.Find("Mission2"));
            Label(txt, "Mission4_missionTxt", mission.Find("Mission4"));
            Label(txt, "MissionRevenge1_missionTxt", canvas.transform.Find("ResultMissionRevenge/MissionRevenge1"));

            // Added last, so every object that GameController's Awake finds by name is already in
            // the scene.
            Engine.Root("GameController").AddComponent<GameController>();
        }

        // A manager with its prefab fields <prefix>1..<count>, each a template carrying T.
        private static void Prefabs<TManager, T>(string name, string prefix, int count)
            where TManager : Component where T : Component
        {
            TManager manager = Engine.Root(name).AddComponent<TManager>();
            // Example: ("UfoManager", "ufo", 11) loads the assets ufo1 to ufo11, gives each a
            // UfoController and an Animator, and stores each one in the manager's field of the
            // same name.
            for (int i = 1; i <= count; i++)
            {
                // The asset name and the field name are the same string: the prefix plus the
                // number with no padding, as in ball12.
                GameObject prefab = Engine.Asset(prefix + i);
                prefab.AddComponent<T>();
                prefab.AddComponent<Animator>();
                Engine.SetField(manager, prefix + i, prefab);
            }
        }

        // A language image ("Txt" under its place) that GameTxtManager sets.
        private static void Label(GameTxtManager txt, string field, Transform place)
        {
            Engine.SetField(txt, field, place.Find("Txt").gameObject);
        }
    }
}
