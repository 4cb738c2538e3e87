using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static partial class Scenes
    {
        // The map, the armory, the header and footer and the windows: the roots with the
        // inspector-filled fields. What the scripts look up by name is made on first lookup.
        private static void Map()
        {
            Camera();

            GameObject bg = Engine.Root("Bg");
            bg.AddComponent<SpriteRenderer>();
            bg.AddComponent<MapBgController>();
            GameObject mapView = Engine.Root("MapFixedView");
            for (int i = 1; i <= 3; i++)
            {
                // The clouds drift in three speed bands.
                Engine.SetField(mapView.transform.Find("Cloud" + i).GetComponent<MapCloudController>(), "type", i);
            }
            GameObject weaponView = Engine.Root("WeaponFixedView");

            GameObject canvas = Engine.Root("Canvas");
            canvas.AddComponent<Canvas>();
            Transform ui = canvas.transform;
            GameObject uiMap = ui.Find("UiMap").gameObject;
            // A stage's selection light is off until the stage is selected, as the stage's prefab holds it.
            Transform stages = uiMap.transform.Find("MapScroll").Find("Content");
            for (int i = 1; i <= 11; i++)
            {
                stages.Find(i <= 10 ? "stage" + i : "stageChallenge").Find("selectedLight").gameObject.SetActive(false);
            }
            GameObject uiHud = ui.Find("UiHud").gameObject;
            uiHud.transform.Find("runAnimation").Find("ufo").GetComponent<RunAnimationUfoController>();
            GameObject uiWeapon = ui.Find("UiWeapon").gameObject;
            GameObject uiWindow = ui.Find("UiWindow").gameObject;
            // The backdrop lies under every window.
            uiWindow.transform.Find("BlackAlpha");

            GameObject txt = Engine.Root("HomeTxtManager");
            txt.AddComponent<HomeTxtManager>();
            Engine.SetField(uiWindow.transform.Find("WindowSetting").GetComponent<WindowSettingController>(), "HomeTxtManagerObj", txt);

            // The mission rows are made from a prefab.
            GameObject unit = Engine.Asset("MissionScrollUnit");
            unit.AddComponent<Image>();
            unit.AddComponent<MissionScrollUnitController>();
            MissionScrollController missions = uiWindow.transform.Find("WindowMission").Find("MissionScroll").GetComponent<MissionScrollController>();
            Engine.SetField(missions, "MissionScrollUnit", unit);

            // The shop panel (shown by the shop), holding the three bought-item entries.
            GameObject shop = ui.Find("Shop").gameObject;
            shop.AddComponent<newUI>();
            shop.SetActive(false);

            HomeController home = Engine.Root("HomeController").AddComponent<HomeController>();
            Engine.SetField(home, "Bg", bg);
            Engine.SetField(home, "UiMap", uiMap);
            Engine.SetField(home, "UiHud", uiHud);
            Engine.SetField(home, "UiWeapon", uiWeapon);
            Engine.SetField(home, "UiWindow", uiWindow);
            Engine.SetField(home, "MapFixedView", mapView);
            Engine.SetField(home, "WeaponFixedView", weaponView);
            home.obj = new[]
            {
                shop.transform.Find("noad").gameObject,
                shop.transform.Find("legendbat").gameObject,
                shop.transform.Find("thunderbat").gameObject,
            };

            Engine.Root("StaminaManager").AddComponent<StaminaManager>();
        }
    }
}
