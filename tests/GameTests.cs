/*
 * Tests play the game through Player in two ways. PlayerTests start example.dll as its own dotnet
 * process for each Play call, in a fresh temporary folder with its own PlayerPrefs.txt, then split
 * the printed output into one screen per command. InProcessTests build the scenes once in this
 * process, keep the kernel scene loaded, and before each test unload every other scene, then read
 * components directly. Both classes rely on static state (Player's scene roots, the kernel,
 * PlayerPrefs), so the assembly attribute keeps tests from running in parallel. Object numbers
 * read from one run's screen are reused in a second run that starts with the same commands, which
 * expects each run to number its objects the same way.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MatchThree;
using UnityEngine;
using UnityEngine.UI;
using uFrame.Kernel;
using uFrame.MVVM;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The jobs, played as a user plays them: the example runs as a process and prints its screens.</summary>
public class PlayerTests
{
    // Ten stars on five of Meadow1's twelve levels: Canyon1 (ten stars needed) opens, Meadow2 doesn't.
    const string Prefs = "Stars_Meadow1_0=3\nStars_Meadow1_1=2\nStars_Meadow1_2=1\nStars_Meadow1_3=3\nStars_Meadow1_4=1";

    /// <summary>The screens printed after each command (commands split by ';').</summary>
    public static string[] Play(string commands, string scene = "IntroScene", string prefs = "")
    {
        // The temporary folder becomes the process's working directory, so the PlayerPrefs.txt
        // written here is the only record the game reads. With the default empty prefs the file
        // has no lines and every GetInt returns its default.
        var folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(folder, "PlayerPrefs.txt"), prefs);
        var start = new ProcessStartInfo("dotnet") { WorkingDirectory = folder, RedirectStandardInput = true, RedirectStandardOutput = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "example.dll"));
        start.ArgumentList.Add(scene);
        using var process = Process.Start(start);
        // Each ';' becomes a line break. Closing standard input makes Run's ReadLine return null
        // after the last command, so the process exits instead of waiting for more input.
        process.StandardInput.Write(commands.Replace(';', '\n'));
        process.StandardInput.Close();
        // The output is read to the end before WaitForExit, so a full output pipe cannot leave the
        // child blocked while this side waits.
        var output = process.StandardOutput.ReadToEnd();
        process.WaitForExit();
        // Run echoes each accepted command as "> line" followed by its screen. Splitting on "> "
        // and dropping the text before the first echo leaves one entry per accepted command. A
        // rejected command prints a "? " line, which joins the previous entry and adds no entry of
        // its own.
        return output.Split("> ").Skip(1).ToArray();
    }

    public static string Id(string screen, string name)
    {
        // name is a regex fragment, so callers escape parentheses and may chain several lines. The
        // capture is the number of the first line in the match, and no match gives an empty
        // number.
        return Regex.Match(screen, @"\[(\d+)\] " + name).Groups[1].Value;
    }

    [Fact]
    public void StartLoadsTheKernelSceneFirst()
    {
        // A wait of 0.1 s runs five frames of 0.02 s.
        var screen = Play("wait 0.1")[0];
        // The kernel object is present because the intro scene's Start found no kernel loaded and
        // loaded the default kernel scene first.
        Assert.Contains("] uFrameKernel", screen);
        Assert.Contains("ProgressBarFill alpha=1.00 fill=0.00", screen);
    }

    [Fact]
    public void IntroFadesInWaitsForTheMainMenuAndFadesOut()
    {
        // The waits run 15, 30, 20 and 50 frames, so the screens show game times of 0.3, 0.9, 1.3
        // and 2.3 seconds.
        var screens = Play("wait 0.3;wait 0.6;wait 0.4;wait 1");
        // An alpha between 0.10 and 0.99 means the fade is under way rather than finished.
        Assert.Matches("Loading alpha=0.[1-9]", screens[0]);
        Assert.DoesNotContain("MainMenuScene", screens[0]);
        Assert.Contains("Loading alpha=1.00", screens[1]);
        Assert.Contains("] MainMenuScene", screens[1]);
        Assert.Matches("Loading alpha=0.[1-9]", screens[2]);
        Assert.DoesNotContain("IntroScene", screens[3]);
        Assert.Contains("LevelSelectRoot", screens[3]);
    }

    [Fact]
    public void GroupPagerShowsTheGroupNamesAndTheStarTotal()
    {
        // The first run only learns the snap's number. The second run repeats wait 3, so the same
        // objects carry the same numbers before the drags.
        var first = Play("wait 3", prefs: Prefs)[0];
        var snap = Id(first, "CategoryGroupSnap");
        // A negative delta moves to the next group and a positive one moves back. Two drags left
        // from Meadow both show Canyon, so the pager stops at the last of its groups.
        var screens = Play($"wait 3;drag {snap} -40;drag {snap} -40;drag {snap} 40", prefs: Prefs);
        Assert.Contains("Category_GroupName \"Meadow\"", screens[0]);
        // Ten is the sum 3+2+1+3+1 of the five levels in Prefs.
        Assert.Contains("Category_GroupnStars \"10\"", screens[0]);
        Assert.Contains("Level_CategoryName \"Meadow1\"", screens[0]);
        Assert.Contains("Category_GroupName \"Canyon\"", screens[1]);
        Assert.Contains("Category_GroupName \"Canyon\"", screens[2]);
        Assert.Contains("Category_GroupName \"Meadow\"", screens[3]);
    }

    static string Tile(string screen, string name)
    {
        // Splitting at each CategoryView line gives one piece per tile, holding that tile's child
        // lines. The name is matched with its quotes so it must be a whole text value. No matching
        // tile throws InvalidOperationException from First.
        return Regex.Split(screen, @"\] CategoryView").First(tile => tile.Contains($"\"{name}\""));
    }

    [Fact]
    public void CategoryTilesShowTheirGroupsProgressAndLocks()
    {
        var screen = Play("wait 3", prefs: Prefs)[0];
        var groups = Regex.Split(screen, @"\] CategoryGroupView").Skip(1).ToArray();
        // The first group holds two category tiles and the second holds one.
        Assert.Equal(new[] { 2, 1 }, groups.Select(g => Regex.Matches(g, "CategoryView").Count));
        Assert.Contains("TxtCategoryDesciption \"First steps\"", Tile(screen, "Sprout"));
        // 10 of 36 stars is twelve levels at three stars each, and 10/36 = 0.277… prints as fill
        // 0.28.
        Assert.Contains("TxtProgress \"10/36\"", Tile(screen, "Sprout"));
        Assert.Contains("ImgProgressFill alpha=1.00 fill=0.28", Tile(screen, "Sprout"));
        Assert.Contains("] Unlock", Tile(screen, "Sprout"));
        // Blossom shows a Lock whose first child is PreviousLock, so it is held back by the
        // category before it, not by stars.
        Assert.Matches("Lock\\s*\\[\\d+\\] PreviousLock", Tile(screen, "Blossom"));
        Assert.Contains("] Unlock", Tile(screen, "Dust"));
    }

    [Fact]
    public void UnlockRulesFollowTheStarTotalAndThePreviousCategory()
    {
        // One star on each of Meadow1's twelve levels opens Blossom, even though the total is only
        // twelve stars.
        var allLevels = string.Join("\n", Enumerable.Range(0, 12).Select(i => $"Stars_Meadow1_{i}=1"));
        Assert.Contains("] Unlock", Tile(Play("wait 3", prefs: allLevels)[0], "Blossom"));
        // Three stars in each of three categories total nine, one short of the ten Dust needs, so
        // Dust shows its star lock with the needed count.
        var nine = Play("wait 3", prefs: "Stars_Meadow1_0=3\nStars_Meadow2_0=3\nStars_Canyon1_0=3")[0];
        Assert.Contains("Category_GroupnStars \"9\"", nine);
        Assert.Matches("StarLock\\s*\\[\\d+\\] TxtStarUnlockNeeded \"10\"", Tile(nine, "Dust"));
    }

    [Fact]
    public void ClickingACategoryOpensItsLevelsOnlyWhenUnlocked()
    {
        var first = Play("wait 3", prefs: Prefs)[0];
        // Each pattern ends at a tile's name line, but the captured number is that of the
        // CategoryView clone line before it, so the click goes to the tile's own object. Clicking
        // the locked Blossom leaves Meadow1 in place, while clicking Dust switches to Canyon1.
        var screens = Play($"wait 3;click {Id(first, "CategoryView\\(Clone\\)\\s*\\[\\d+\\] TxtCategoryName \"Blossom\"")};click {Id(first, "CategoryView\\(Clone\\)\\s*\\[\\d+\\] TxtCategoryName \"Dust\"")}", prefs: Prefs);
        Assert.Contains("Level_CategoryName \"Meadow1\"", screens[1]);
        Assert.Contains("Level_CategoryName \"Canyon1\"", screens[2]);
        Assert.Single(Regex.Matches(screens[2], "PageView"));
        // Canyon1's six levels fit on a single page.
        Assert.Equal(6, Regex.Matches(screens[2], "LevelSlotView").Count);
    }

    [Fact]
    public void LevelPagesHoldTenSlotsWithNumbersStarsAndLocks()
    {
        var screen = Play("wait 3", prefs: Prefs)[0];
        var pages = Regex.Split(screen, @"\] PageView").Skip(1).ToArray();
        // Meadow1's twelve levels fill one page of ten slots and a second page of two.
        Assert.Equal(new[] { 10, 2 }, pages.Select(p => Regex.Matches(p, "LevelSlotView").Count));
        // Numbers are one-based with two digits, so Stars_Meadow1_1=2 shows on "02" as Star1 and
        // Star2, and _4=1 shows on "05" as Star1. "06", the level after the last one played, is
        // open with no stars, and "07" is locked.
        Assert.Matches("TxtLevel \"02\"\\s*\\[\\d+\\] Star1[^\\n]*\\s*\\[\\d+\\] Star2[^\\n]*\\s*\\[\\d+\\] BtnHit", pages[0]);
        Assert.Matches("TxtLevel \"05\"\\s*\\[\\d+\\] Star1[^\\n]*\\s*\\[\\d+\\] BtnHit", pages[0]);
        Assert.Matches("TxtLevel \"06\"\\s*\\[\\d+\\] BtnHit", pages[0]);
        Assert.Matches("IsLocked\\s*\\[\\d+\\] TxtLevelLocked \"07\"\\s*\\[\\d+\\] LevelSlotView", pages[0]);
        Assert.Contains("TxtLevelLocked \"12\"", pages[1]);
    }

    [Fact]
    public void ServiceTestSceneStartsTheKernelAndCyclesItsSubScreens()
    {
        // The first run finds the button's number, and the second run starts the same way so that
        // number still names it.
        var first = Play("wait 0.1", "ServiceTestScene")[0];
        var next = Id(first, "NextSubScreen");
        var screens = Play($"wait 0.1;click {next};click {next}", "ServiceTestScene");
        Assert.Contains("] uFrameKernel", screens[0]);
        // Each click moves the container to the next sub screen: Notifications, then Storage, then
        // Analytics.
        Assert.Matches("SubScreensContainer\\s*\\[\\d+\\] Notifications\\s*\\[\\d+\\] SystemName \"Notifications\"", screens[0]);
        Assert.Matches("SubScreensContainer\\s*\\[\\d+\\] Storage\\s*\\[\\d+\\] SystemName \"Storage\"", screens[1]);
        Assert.Matches("SubScreensContainer\\s*\\[\\d+\\] Analytics\\s*\\[\\d+\\] SystemName \"Analytics\"", screens[2]);
    }

    [Fact]
    public void EscapeHidesAndShowsTheLog()
    {
        // Each key command holds Escape down for one frame, and the two presses hide the log and
        // then show it again. Matching "] Log\n" counts only a line whose name is exactly Log.
        var screens = Play("wait 0.1;key Escape;key Escape", "ServiceTestScene");
        Assert.DoesNotContain("] Log\n", screens[1]);
        Assert.Contains("] Log\n", screens[2]);
    }

    [Fact]
    public void GoToMainSceneLoadsTheIntroIntoTheMainMenu()
    {
        var first = Play("wait 0.1", "ServiceTestScene")[0];
        // One frame after the click, the intro flow has replaced the service test scene, and three
        // seconds later the main menu is showing.
        var screens = Play($"wait 0.1;click {Id(first, "GoToMainScene")};wait 3", "ServiceTestScene");
        Assert.Contains("] IntroSceneFlow", screens[1]);
        Assert.DoesNotContain("ServiceTestScene", screens[1]);
        Assert.Contains("Category_GroupName \"Meadow\"", screens[2]);
    }
}

/// <summary>What the screen can't show, in this process's one game: the kernel stays loaded between tests.</summary>
public class InProcessTests
{
    static string Load(string scene)
    {
        // Scenes stays empty until Program.Build fills it, so this check builds the game and loads
        // the kernel only on the first call in the process.
        if (!Player.Scenes.ContainsKey("IntroScene"))
        {
            Program.Build();
            Player.LoadScene("DefaultProjectKernelScene");
            // Five levels at two stars each give ten stars, and they stay in memory for every
            // later test in this process.
            for (var level = 0; level < 5; level++) PlayerPrefs.SetInt("Stars_Meadow1_" + level, 2);
            // SlotScene is a test-only scene: one LevelSlotView clone with its inspector fields
            // set and no view model handed to it.
            Player.Scenes["SlotScene"] = () =>
            {
                var slot = GameObject.Instantiate((GameObject)Player.Assets["LevelSlotView"], new GameObject("SlotScene").transform).GetComponent<LevelSlotView>();
                slot._Active = slot._IsUnlocked = true;
                slot._LevelId = 4;
                slot._nStar = 2;
            };
        }
        // Every scene except the kernel scene is unloaded, so the kernel stays loaded and a
        // scene's Start does not load it again.
        foreach (var name in Player.Scenes.Keys.Where(n => n != "DefaultProjectKernelScene").ToList()) Player.UnloadScene(name);
        Player.LoadScene(scene);
        // 0.2 s is ten frames, enough for Start coroutines waiting on the kernel to bind their
        // views.
        Player.Wait(0.2f);
        return Player.Screen();
    }

    static T Find<T>(string screen, string name)
    {
        // Player.Find searches only active objects and throws InvalidOperationException when none
        // has that number.
        return Player.Find(int.Parse(PlayerTests.Id(screen, name))).GetComponent<T>();
    }

    [Fact]
    public void ScreenDebugLogMessagesGoOnTopOfTheLogAndIntoTheOverlay()
    {
        Assert.Contains("ScreenDebugLog \"\"", Load("ServiceTestScene"));
        uFrameKernel.EventAggregator.Publish(new ScreenDebugLog { Message = "first" });
        uFrameKernel.EventAggregator.Publish(new ScreenDebugLog { Message = "second" });
        // The log puts the newest message first, each followed by a space and a line break, while
        // the overlay lists messages in the order they came.
        Assert.Contains("ScreenDebugLog \"second \\nfirst \\n\"", Player.Screen());
        Assert.Contains("OnScreenDebugLog \"first\\nsecond\\n\"", Player.Screen());
    }

    [Fact]
    public void SlotHitButtonSendsLevelSelectWithTheSlot()
    {
        var screen = Load("MainMenuScene");
        ViewModel sender = null;
        // The using disposes the subscription when the test ends, so later commands stop writing
        // to this local.
        using var subscription = uFrameKernel.EventAggregator.OnEvent<LevelSelectCommand>().Subscribe(command => sender = command.Sender);
        // The first BtnHit on the screen belongs to the first LevelSlotView, and the assertion
        // compares its view model with the command's Sender.
        Find<Button>(screen, "BtnHit").onClick.Invoke();
        Assert.Same(Find<LevelSlotView>(screen, "LevelSlotView").LevelSlot, sender);
    }

    [Fact]
    public void LevelPagerGoesBackToItsFirstPageWhenTheCategoryChanges()
    {
        var screen = Load("MainMenuScene");
        var root = Find<LevelSelectRootView>(screen, "LevelSelectRoot");
        root.LevelPageSnap.Init();
        // A drag of -30 moves the pager from its first page to page 1.
        root.LevelPageSnap.OnEndDrag(new UnityEngine.EventSystems.PointerEventData { delta = new Vector2(-30, 0) });
        Assert.Equal(1, root.LevelPageSnap.currentPage);
        Find<Button>(screen, "CategoryView\\(Clone\\)\\s*\\[\\d+\\] TxtCategoryName \"Dust\"").onClick.Invoke();
        Assert.Equal(0, root.LevelPageSnap.currentPage);
        Assert.Equal("Canyon1", root.Level_CategoryName.text);
        // Reloading destroys the old scene, but root still refers to its view. After the command
        // the text still reads "gone", so the destroyed view's subscriptions ended with it.
        Load("MainMenuScene");
        root.Category_GroupName.text = "gone";
        uFrameKernel.EventAggregator.Publish(new RequestMainMenuScreenCommand { ScreenType = typeof(CategorySelectScreenViewModel) });
        Assert.Equal("gone", root.Category_GroupName.text);
    }

    [Fact]
    public void ViewWithNoViewModelSeedsOneFromItsInspectorFields()
    {
        // The slot's _LevelId of 4 prints as "05" and its _nStar of 2 as two stars, taken from the
        // inspector fields.
        Assert.Matches("TxtLevel \"05\"\\s*\\[\\d+\\] Star1[^\\n]*\\s*\\[\\d+\\] Star2[^\\n]*\\s*\\[\\d+\\] BtnHit", Load("SlotScene"));
    }

    [Fact]
    public void APageOutsideTheGroupsBlanksTheGroupName()
    {
        // The view is built by hand with no scene and no frame, so neither Start nor binding runs
        // and the test calls the handler itself.
        var root = new GameObject("LevelSelectRoot").AddComponent<LevelSelectRootView>();
        root.LevelManagerService = root.gameObject.AddComponent<LevelManagerService>();
        root.LevelManagerService.CategoryGroups.Add(new LevelManagerService.CategoryGroup { Name = "Meadow" });
        root.Category_GroupName = root.gameObject.AddComponent<Text>();
        root.OnCategoryGroupChange(0);
        Assert.Equal("Meadow", root.Category_GroupName.text);
        // With a single group, page 1 lies past the last group and leaves the name empty.
        root.OnCategoryGroupChange(1);
        Assert.Equal("", root.Category_GroupName.text);
    }
}
