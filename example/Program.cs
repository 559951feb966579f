// The host's part, in place of the Unity engine: builds the project's scenes and prefab and descriptor
// assets as the engine would load them from the scene and asset files (those are not written: the objects
// here are what they would hold, and art is blank), then runs the player on the scene named.
using System;
using System.Linq;
using System.Reflection;
using MatchThree;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Kernel;

public static class Program
{
    /// <summary>
    /// Build must run first, because it fills Player.Assets and Player.Scenes, which the player
    /// looks up while it runs.
    /// </summary>
    public static void Main(string[] args)
    {
        Build();
        Player.Run(args, Console.In, Console.Out);
    }

    /// <summary>
    /// Without a parent, the object is left as the constructor made it. With a parent, SetParent
    /// moves it under that parent.
    /// </summary>
    static GameObject Make(string name, Transform parent = null)
    {
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent);
        return gameObject;
    }

    /// <summary>
    /// Makes a new child object carrying one component of type T and returns that component, so the
    /// caller can store it straight into a view's field.
    /// </summary>
    static T Add<T>(string name, Transform parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    /// <summary>Sets a serialized field, whatever its access, as the inspector does.</summary>
    static void Set(object target, string field, object value)
    {
        // GetField searches the runtime type, so protected fields declared in a base such as
        // LevelSelectRootViewBase are found, but a private field declared in a base class is not.
        // An unknown name makes GetField give null, and the SetValue call then throws.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>
    /// Each of the levels becomes a blank ScriptableObject named after the category; for example,
    /// Category("Meadow1", ..., 12, ...) gives Meadow1_Level0 to Meadow1_Level11. stars matters
    /// only under CategoryUnlockCondition.Stars. The category's asset name, not its title, is what
    /// LevelManagerService keys a player's stars by.
    /// </summary>
    static CategoryBase Category(string name, string title, string description, int levels, CategoryUnlockCondition condition, int stars = 0)
    {
        return new CategoryBase
        {
            name = name, CategoryName = title, CategoryDescription = description, UnlockCondition = condition, nStarCondition = stars,
            Levels = Enumerable.Range(0, levels).Select(i => new ScriptableObject { name = name + "_Level" + i }).ToList(),
        };
    }

    /// <summary>
    /// Gives the pager an empty Content child, which the scene builder later makes the parent of
    /// the views that become its pages.
    /// </summary>
    static Snap2DScrollRect Snap(string name, Transform parent)
    {
        var snap = Add<Snap2DScrollRect>(name, parent);
        snap.content = Make("Content", snap.transform).transform;
        return snap;
    }

    /// <summary>Registers the four scenes and the Resources prefabs with the player.</summary>
    public static void Build()
    {
        // The category card prefab is stored in Player.Assets under its name. Its Lock overlay
        // holds the two lock reasons, previous category and stars, and the star reason carries a
        // text for the stars still needed.
        var category = Add<CategoryView>("CategoryView", null);
        category.gameObject.AddComponent<Button>();
        category.TxtCategoryName = Add<Text>("TxtCategoryName", category.transform);
        category.TxtCategoryDesciption = Add<Text>("TxtCategoryDesciption", category.transform);
        category.TxtProgress = Add<Text>("TxtProgress", category.transform);
        category.ImgProgressFill = Add<Image>("ImgProgressFill", category.transform);
        category.Lock = Make("Lock", category.transform);
        category.Unlock = Make("Unlock", category.transform);
        category.PreviousLock = Make("PreviousLock", category.Lock.transform);
        category.StarLock = Make("StarLock", category.Lock.transform);
        category.TxtStarUnlockNeeded = Add<Text>("TxtStarUnlockNeeded", category.StarLock.transform);
        Player.Assets["CategoryView"] = category.gameObject;

        // In the level slot prefab, the locked branch holds only a label, and the unlocked branch
        // holds the level number and three star images. BtnHit hangs from the slot itself, so
        // turning either branch off does not hide it.
        var slot = Add<LevelSlotView>("LevelSlotView", null);
        slot.IsLocked = Make("IsLocked", slot.transform);
        slot.TxtLevelLocked = Add<Text>("TxtLevelLocked", slot.IsLocked.transform);
        slot.IsUnlocked = Make("IsUnlocked", slot.transform);
        slot.TxtLevel = Add<Text>("TxtLevel", slot.IsUnlocked.transform);
        slot.Star1 = Add<Image>("Star1", slot.IsUnlocked.transform);
        slot.Star2 = Add<Image>("Star2", slot.IsUnlocked.transform);
        slot.Star3 = Add<Image>("Star3", slot.IsUnlocked.transform);
        slot.BtnHit = Add<Button>("BtnHit", slot.transform);
        Player.Assets["LevelSlotView"] = slot.gameObject;

        // These two prefabs are not put in Player.Assets; they reach the level select view only
        // through the references set on it in the main menu scene.
        var groupPrefab = Make("CategoryGroupView");
        groupPrefab.AddComponent<CategoryGroupView>();
        var pagePrefab = Make("PageView");
        pagePrefab.AddComponent<PageView>();

        // Setup numbers categories across groups in this order: Meadow1 is 0, Meadow2 is 1 and
        // Canyon1 is 2. Meadow1, being first, is always unlocked. Meadow2 opens once every one of
        // Meadow1's 12 levels has a star. Canyon1 opens once the total of stars reaches 10.
        Player.Scenes["DefaultProjectKernelScene"] = () =>
        {
            var kernel = Make("uFrameKernel");
            kernel.AddComponent<uFrameKernel>();
            kernel.AddComponent<IntroSceneLoader>();
            kernel.AddComponent<MainMenuSceneLoader>();
            kernel.AddComponent<ServiceTestSceneLoader>();
            var levels = kernel.AddComponent<LevelManagerService>();
            // With LevelsPerPage at 10, Meadow1's 12 levels lay out as two pages, 10 slots and
            // then 2.
            levels.CategoryGroups.Add(new LevelManagerService.CategoryGroup
            {
                Name = "Meadow",
                Categories =
                {
                    Category("Meadow1", "Sprout", "First steps", 12, CategoryUnlockCondition.PreviousCategory),
                    Category("Meadow2", "Blossom", "Clear Sprout to open", 4, CategoryUnlockCondition.PreviousCategory),
                },
            });
            levels.CategoryGroups.Add(new LevelManagerService.CategoryGroup
            {
                Name = "Canyon",
                Categories = { Category("Canyon1", "Dust", "Opens with stars", 6, CategoryUnlockCondition.Stars, 10) },
            });
        };

        // The loading image, the bar fill and the percent text all sit under UiGroup, the
        // CanvasGroup handed to the flow.
        Player.Scenes["IntroScene"] = () =>
        {
            Make("IntroScene").AddComponent<IntroScene>();
            var flow = Make("IntroSceneFlow").AddComponent<IntroSceneFlow>();
            flow.UiGroup = Add<CanvasGroup>("UiGroup", flow.transform);
            flow.Loading = Add<Image>("Loading", flow.UiGroup.transform);
            flow.ProgressBarFill = Add<Image>("ProgressBarFill", flow.UiGroup.transform);
            flow.ProgressPercentText = Add<Text>("ProgressPercentText", flow.UiGroup.transform);
        };

        Player.Scenes["MainMenuScene"] = () =>
        {
            Make("MainMenuScene").AddComponent<MainMenuScene>();
            var root = Add<LevelSelectRootView>("LevelSelectRoot", null);
            root.Category_GroupName = Add<Text>("Category_GroupName", root.transform);
            root.Category_GroupnStars = Add<Text>("Category_GroupnStars", root.transform);
            root.Level_CategoryName = Add<Text>("Level_CategoryName", root.transform);
            root.CategoryGroupSnap = Snap("CategoryGroupSnap", root.transform);
            root.LevelPageSnap = Snap("LevelPageSnap", root.transform);
            // The parent fields are protected, so they are set by reflection. Pointing them at the
            // snaps' contents puts each created page or group view under the content whose
            // children Snap2DScrollRect.Init takes as pages.
            Set(root, "_CategoryGroupsParent", root.CategoryGroupSnap.content);
            Set(root, "_PagesParent", root.LevelPageSnap.content);
            root.CategoryGroupPrefab = groupPrefab;
            root.PagePrefab = pagePrefab;
        };

        Player.Scenes["ServiceTestScene"] = () =>
        {
            var scene = Add<ServiceTestScene>("ServiceTestScene", null);
            scene.SubScreensContainer = Make("SubScreensContainer", scene.transform).transform;
            // Of the three sub-screens, only Notifications starts active.
            foreach (var name in new[] { "Analytics", "Notifications", "Storage" })
            {
                Make(name, scene.SubScreensContainer).SetActive(name == "Notifications");
            }
            scene.SystemName = Add<Text>("SystemName", scene.transform);
            scene.Log = Make("Log", scene.transform);
            scene.ScreenDebugLog = Add<Text>("ScreenDebugLog", scene.Log.transform);
            scene.GoToMainScene = Add<Button>("GoToMainScene", scene.transform);
            // NextSubScreen is not kept in a field of the scene; this button reaches it only
            // through the listener added here.
            Add<Button>("NextSubScreen", scene.transform).onClick.AddListener(scene.NextSubScreen);
            // OnScreenDebugLog.AddLog appends to the Text on Instance's own object, so the overlay
            // must carry a Text. It is a root of its own, outside the ServiceTestScene object.
            Add<Text>("OnScreenDebugLog", null).gameObject.AddComponent<OnScreenDebugLog>();
        };
    }
}
