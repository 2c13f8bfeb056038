/*
 * Plays the game by sending text commands (clicks on named buttons, drags, key presses) to a
 * Launcher, then reads its state back through the static menu and game instances and through the
 * saved JSON. The constructor must capture console output and set the save path before it creates
 * the Launcher, because the launch itself logs and reads saved data. Pop, Scrape, FirstFinger and
 * FinishLevel build the stages of a level out of raw commands. A test that assigns a new Launcher
 * to start relaunches on the same save file, which is how persistence is checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays through the start's scene and its commands, from a fresh scene with its own
/// save file, and fails on any exception that a script logs.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// Sound, ad and game log lines all land here, so tests can count or match them, as with "sound
    /// cut_02" and "ad: interstitial level_one".
    /// </summary>
    readonly StringWriter log = new StringWriter();
    /// <summary>
    /// A new GUID gives every test its own file, so coins and finished levels never carry over from
    /// one test to another.
    /// </summary>
    readonly string save = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
    /// <summary>
    /// Not readonly: the relaunch tests replace it, and the new Launcher reads the same save file.
    /// </summary>
    Launcher start;

    public GameTests()
    {
        // This has to run before the Launcher is made, or lines logged during launch, such as the
        // level count, would be missed.
        Console.SetOut(log);
        PlayerPrefs.file = save;
        start = new Launcher();
    }

    public void Dispose()
    {
        // The file is deleted before the check, so it is removed even when the check fails.
        File.Delete(save);
        // Any occurrence of the word in the log fails the test, whatever wrote it.
        Assert.DoesNotContain("Exception", log.ToString());
    }

    /// <summary>
    /// Both properties are read again on every use, so after a relaunch they give the new
    /// instances.
    /// </summary>
    static MainMannager Menu => MainMannager.MainInstance;
    static GameManger Game => Menu.GameInstance;
    /// <summary>
    /// Parses the string stored under DataMannager.Data with LitJson, so it shows what was written
    /// to disk, unlike DataInstance.datalist, which some tests read to see the in-memory value.
    /// </summary>
    static Data Saved => JsonMapper.ToObject<Data>(PlayerPrefs.GetString(DataMannager.Data));
    static bool Shown(Component c) => c.gameObject.activeInHierarchy;
    /// <summary>
    /// The material of the i-th nail's renderer; the layer tests compare its textures by reference.
    /// </summary>
    static Material Nail(int i) => Game.handitem.Nails[i].GetComponent<MeshRenderer>().material;
    /// <summary>
    /// Rounding to three places lets positions reached through float arithmetic be compared exactly
    /// with short literals.
    /// </summary>
    static Vector3 Rounded(Vector3 v) => new Vector3(MathF.Round(v.x, 3), MathF.Round(v.y, 3), MathF.Round(v.z, 3));

    void Run(params string[] commands)
    {
        foreach (var command in commands) start.Run(command);
    }

    /// <summary>Clips every decoration off the nail; the brush then rubs the middle a little.</summary>
    void Pop() => Run("drag 1 0 25");

    /// <summary>
    /// A drag one way and then back, with different step counts; the tests use it to finish one
    /// layer.
    /// </summary>
    void Scrape() => Run("drag 20 0 3", "drag -20 0 8");

    /// <summary>
    /// Leaves the first finger done: the clipper pass, the first layer, a tool change and the
    /// second layer. The Layer test shows that NextFigerBtn is shown at this point.
    /// </summary>
    void FirstFinger() { Run("click start"); Pop(); Scrape(); Run("click ChangeToolBtn"); Scrape(); }

    /// <summary>
    /// Each round acts on what is on screen: buttons come first, then the clipper, then scraping.
    /// The cap of 40 rounds keeps a stuck level from looping forever; the caller's PsBtn check then
    /// fails instead.
    /// </summary>
    void FinishLevel()
    {
        for (int i = 0; i < 40 && !Shown(Game.PsBtn); i++)
        {
            if (Shown(Game.ChangeToolBtn)) Run("click ChangeToolBtn");
            else if (Shown(Game.NextFigerBtn)) Run("click NextFigerBtn");
            else if (Game.toolstype == ToolsType.ZJQ) Pop();
            else Scrape();
        }
    }

    /// <summary>
    /// A fresh save starts at 0 coins, level one's hand D1, sound on with its icon shown, and a log
    /// line giving six levels.
    /// </summary>
    [Fact]
    public void Launch_ShowsTheMenuWithLevelOneAndSound()
    {
        Assert.Equal("0", Menu.coinTxt.text);
        Assert.Equal("D1(Clone)", Game.handObj.name);
        Assert.Equal("LEVEL 1", Game.LevelNumTxt.text);
        Assert.Equal(1, Menu.Source.volume);
        Assert.True(Menu.setviewInstance.image1.gameObject.activeSelf);
        Assert.Contains("关卡数量:6", log.ToString());
    }

    /// <summary>
    /// Six drag steps give six cut sounds with the clipper still held; one more step gives the
    /// seventh sound and swaps in the brush. The change button appears only after a full Scrape,
    /// not after a short rub.
    /// </summary>
    [Fact]
    public void Finger_ClipperPopsEveryDecorationThenTheBrushScrapes()
    {
        Run("click start");
        Assert.Equal("ZJQ(Clone)", Game.buesh.name);
        Assert.True(Game.buesh.transform.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.False(Game.buesh.transform.GetChild(0).GetChild(3).gameObject.activeSelf);
        Run("drag 1 0 6");
        Assert.Equal(6, Regex.Matches(log.ToString(), "sound cut_02").Count);
        Assert.Equal("ZJQ(Clone)", Game.buesh.name);
        Run("drag 1 0 1");
        Assert.Equal(7, Regex.Matches(log.ToString(), "sound cut_02").Count);
        Assert.Equal("Brush(Clone)", Game.buesh.name);
        Run("drag 0 0 4");
        Assert.False(Shown(Game.ChangeToolBtn));
        Scrape();
        Assert.True(Shown(Game.ChangeToolBtn));
        Assert.False(Shown(Game.NextFigerBtn));
        Assert.False(Game.buesh.transform.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.True(Game.buesh.transform.GetChild(0).GetChild(3).gameObject.activeSelf);
    }

    /// <summary>
    /// On a tool change the finished texture moves from _MainTex to _NewTex, and a different
    /// texture becomes the main one.
    /// </summary>
    [Fact]
    public void Layer_ChangeToolBringsPaintWithTheNextLayer()
    {
        Run("click start");
        Pop();
        Scrape();
        var first = Nail(0).GetTexture("_MainTex");
        Run("click ChangeToolBtn");
        Assert.Equal("Paint(Clone)", Game.buesh.name);
        Assert.Same(first, Nail(0).GetTexture("_NewTex"));
        Assert.NotSame(first, Nail(0).GetTexture("_MainTex"));
        Assert.False(Shown(Game.ChangeToolBtn));
        Scrape();
        Assert.True(Shown(Game.NextFigerBtn));
    }

    /// <summary>
    /// The expected positions are the values after Rounded. Moving to finger index 1 also shows an
    /// interstitial ad and hides the button again.
    /// </summary>
    [Fact]
    public void NextFinger_MovesTheCameraAndBringsTheClipper()
    {
        FirstFinger();
        Run("click NextFigerBtn");
        Assert.Equal(1, Game.handitem.index);
        Assert.Equal("ZJQ(Clone)", Game.buesh.name);
        Assert.Equal(new Vector3(-0.053f, 1.032f, -9.677f), Rounded(Game.buesh.transform.position));
        var camera = GameObject.Find("MainCamera");
        Assert.Equal(new Vector3(-0.034f, 1.01f, -10f), Rounded(camera.transform.position));
        Assert.Equal(20, camera.GetComponent<Camera>().fieldOfView);
        Assert.Contains("ad: interstitial level_one", log.ToString());
        Assert.False(Shown(Game.NextFigerBtn));
    }

    /// <summary>
    /// handitem.index ends at 4 when PsBtn appears. Lock becomes 1 only for the level just played.
    /// </summary>
    [Fact]
    public void WholeLevel_LastLayerShowsPsBtnAndSavesTheLevel()
    {
        Run("click start");
        FinishLevel();
        Assert.True(Shown(Game.PsBtn));
        Assert.Equal(4, Game.handitem.index);
        Assert.Equal(1, Saved.LevelDataList[0].Lock);
        Assert.Equal(0, Saved.LevelDataList[1].Lock);
        Assert.Contains("通关！拍照！", log.ToString());
    }

    /// <summary>
    /// Collect pays the shown 50 for level one. Triple pays three times the next level's 60, so the
    /// total is 50 + 180 = 230.
    /// </summary>
    [Fact]
    public void WinScreen_CollectAddsTheCoinsAndTripleThreeTimes()
    {
        Run("click start");
        FinishLevel();
        Run("click PsBtn");
        Assert.Equal("50", Menu.psInstance.cointext.text);
        Run("click collect");
        Assert.False(Shown(Menu.psInstance));
        Assert.Equal(50, DataMannager.DataInstance.datalist.Coin);
        Assert.Equal("LEVEL 2", Game.LevelNumTxt.text);
        Assert.Equal("C1(Clone)", Game.handObj.name);
        FinishLevel();
        Run("click PsBtn", "click triple");
        Assert.Equal(50 + 3 * 60, DataMannager.DataInstance.datalist.Coin);
        Assert.Equal("LEVEL 3", Game.LevelNumTxt.text);
    }

    /// <summary>
    /// Skip pays the same 50 as collect, marks level one done in the save and loads level two with
    /// the clipper.
    /// </summary>
    [Fact]
    public void Skip_AddsTheCoinsAndBringsTheNextLevel()
    {
        Run("click start", "click skip");
        Assert.Equal(50, Saved.Coin);
        Assert.Equal(1, Saved.LevelDataList[0].Lock);
        Assert.Equal("C1(Clone)", Game.handObj.name);
        Assert.Equal("LEVEL 2", Game.LevelNumTxt.text);
        Assert.Equal("ZJQ(Clone)", Game.buesh.name);
    }

    /// <summary>
    /// Going back and starting again keeps the same hand object, finger index and tool position.
    /// While the menu is shown, the last line of Show reports no tool.
    /// </summary>
    [Fact]
    public void Back_StartAgainReturnsToTheSameNail()
    {
        FirstFinger();
        Run("click NextFigerBtn");
        var hand = Game.handObj;
        Run("click back");
        Assert.True(Shown(Menu));
        Assert.False(Shown(Game));
        Assert.EndsWith("tool: none" + Environment.NewLine, start.Show());
        Run("click start");
        Assert.Same(hand, Game.handObj);
        Assert.Equal(1, Game.handitem.index);
        Assert.Equal(new Vector3(-0.053f, 1.032f, -9.677f), Rounded(Game.buesh.transform.position));
    }

    /// <summary>
    /// After one skip, only the first item's lock icon is hidden. The special list is empty until a
    /// category is chosen, and category2 lists ids 4 and 5 with ad buttons. Clicking an item there
    /// keeps the shop open, while the same click in casual starts level one.
    /// </summary>
    [Fact]
    public void LevelPanel_ListsFiltersAndPlaysDoneLevels()
    {
        var shop = Menu.shopViewInstance;
        Run("click start", "click skip", "click back", "click levels");
        Assert.Equal(6, shop.Grid.childCount);
        Assert.Equal(new[] { false, true, true, true, true, true },
            Enumerable.Range(0, 6).Select(i => shop.Grid.GetChild(i).GetComponent<LevelItem>().lock_.gameObject.activeSelf));
        Run("click special");
        Assert.Equal(0, shop.Grid.childCount);
        Run("click category2");
        Assert.Equal(new[] { 4, 5 }, Enumerable.Range(0, 2).Select(i => shop.Grid.GetChild(i).GetComponent<LevelItem>().id));
        Assert.True(Shown(shop.AdBtns));
        Run("click Item(Clone) 1");
        Assert.True(Shown(shop));
        Run("click casual");
        Assert.False(Shown(shop.AdBtns));
        Run("click Item(Clone) 1");
        Assert.False(Shown(shop));
        Assert.True(Shown(Game));
        Assert.Equal("LEVEL 1", Game.LevelNumTxt.text);
        Assert.Equal("ZJQ(Clone)", Game.buesh.name);
        Run("click back", "click levels", "click close");
        Assert.False(Shown(shop));
        Assert.True(Shown(Menu));
    }

    /// <summary>
    /// Each coins click saves 500. An unlock with only 500 logs the shortage and changes nothing.
    /// After five more clicks the 3000 shows as "3.00k", and the unlock spends all of it to mark
    /// only index 2 done.
    /// </summary>
    [Fact]
    public void Coins_AdAddsFiveHundredAndUnlockTakesThreeThousand()
    {
        var shop = Menu.shopViewInstance;
        Run("click levels", "click special", "click category1", "click coins");
        Assert.Equal(500, Saved.Coin);
        Run("click unlock");
        Assert.Contains("钱不够", log.ToString());
        Assert.Equal(500, DataMannager.DataInstance.datalist.Coin);
        Assert.Equal(0, Saved.LevelDataList[2].Lock);
        for (int i = 0; i < 5; i++) Run("click coins");
        Assert.Equal("3.00k", shop.CoinText.text);
        Run("click unlock");
        Assert.Equal(0, Saved.Coin);
        Assert.Equal(1, Saved.LevelDataList[2].Lock);
        Assert.Equal(0, Saved.LevelDataList[3].Lock);
        Assert.False(shop.Grid.GetChild(0).GetComponent<LevelItem>().islock);
        Assert.True(Shown(shop.AdBtns));
    }

    /// <summary>
    /// Both sources mute and IsSound is saved as false, so a relaunch starts muted with the icon
    /// hidden.
    /// </summary>
    [Fact]
    public void Sound_ToggleMutesBothSourcesAndIsKept()
    {
        Run("click settings", "click sound");
        Assert.Equal(0, Menu.Source.volume);
        Assert.Equal(0, Menu.Source2.volume);
        Assert.False(Menu.setviewInstance.image1.gameObject.activeSelf);
        Assert.False(Saved.IsSound);
        start = new Launcher();
        Assert.Equal(0, Menu.Source.volume);
        Assert.False(Menu.setviewInstance.image1.gameObject.activeSelf);
    }

    /// <summary>
    /// The tool is set directly to Remover after clipping. The video replaces the hand object and
    /// gives back the clipper.
    /// </summary>
    [Fact]
    public void FailScreen_WornRemoverOpensItAndTheVideoRestartsTheLevel()
    {
        Run("click start");
        Pop();
        Game.toolstype = ToolsType.Remover;
        Run("drag 0 0 11");
        Assert.True(Shown(Menu.dieviewInstance));
        var hand = Game.handObj;
        Run("click video");
        Assert.False(Shown(Menu.dieviewInstance));
        Assert.NotSame(hand, Game.handObj);
        Assert.Equal(ToolsType.ZJQ, Game.toolstype);
    }

    /// <summary>
    /// Cancel closes the prompt without quitting; only exit sets Engine.quit.
    /// </summary>
    [Fact]
    public void Exit_EscapeOpensThePromptAndExitEndsTheGame()
    {
        Run("key Escape");
        Assert.True(Shown(Menu.exiteInstance));
        Run("click cancel");
        Assert.False(Shown(Menu.exiteInstance));
        Assert.False(Engine.quit);
        Run("key Escape", "click exit");
        Assert.True(Engine.quit);
    }

    /// <summary>
    /// Swatch 2 shows only the second of the three images. The cream tint, 253/255 ≈ 0.992 for red,
    /// stays on the next level's hand after a skip.
    /// </summary>
    [Fact]
    public void HandColour_SwatchTintsThisHandAndTheNext()
    {
        var cream = new Color(253 / 255f, 250 / 255f, 216 / 255f);
        Material Skin() => Game.handObj.transform.Find("hand").GetChild(0).GetComponent<MeshRenderer>().sharedMaterial;
        Run("click swatch 2");
        Assert.Equal(new[] { false, true, false }, Menu.iamges.Select(i => i.gameObject.activeSelf));
        Assert.Equal(cream, Skin().color);
        Run("click start", "click skip");
        Assert.Equal("C1(Clone)", Game.handObj.name);
        Assert.Equal(cream, Skin().color);
    }

    /// <summary>
    /// A new Launcher on the same file shows the 50 coins and resumes at level two.
    /// </summary>
    [Fact]
    public void Relaunch_KeepsCoinsAndLevelsDone()
    {
        Run("click start", "click skip");
        start = new Launcher();
        Assert.Equal("50", Menu.coinTxt.text);
        Assert.Equal(50, Menu.Coin);
        Assert.Equal("LEVEL 2", Game.LevelNumTxt.text);
    }

    /// <summary>
    /// Level two has a third layer: after the second scrape the change button shows again and
    /// brings Paint2. The previous main texture moves to _NewTex, and _NewTex2 and _NewTex3 hold
    /// different textures.
    /// </summary>
    [Fact]
    public void ThreeLayers_SecondChangeBringsPaint2ThenTheNextFinger()
    {
        Run("click start", "click skip");
        Pop();
        Scrape();
        Run("click ChangeToolBtn");
        Scrape();
        Assert.True(Shown(Game.ChangeToolBtn));
        var second = Nail(0).GetTexture("_MainTex");
        Run("click ChangeToolBtn");
        Assert.Equal(ToolsType.Paint2, Game.toolstype);
        Assert.Equal("Paint(Clone)", Game.buesh.name);
        Assert.Same(second, Nail(0).GetTexture("_NewTex"));
        Assert.NotSame(Nail(0).GetTexture("_NewTex2"), Nail(0).GetTexture("_NewTex3"));
        Scrape();
        Assert.True(Shown(Game.NextFigerBtn));
    }

    /// <summary>
    /// Twelve clicks give 6000, enough for two unlocks at 3000, which mark indices 2 and 3. The ad
    /// buttons hide only after the second unlock.
    /// </summary>
    [Fact]
    public void UnlockingACategory_HidesItsAdButtons()
    {
        var shop = Menu.shopViewInstance;
        Run("click levels", "click special", "click category1");
        for (int i = 0; i < 12; i++) Run("click coins");
        Run("click unlock");
        Assert.True(Shown(shop.AdBtns));
        Run("click unlock");
        Assert.False(Shown(shop.AdBtns));
        Assert.Equal(new[] { 0, 0, 1, 1, 0, 0 }, Saved.LevelDataList.Select(l => l.Lock));
    }

    /// <summary>
    /// Once every level is done, the loaded level index lies in 0..5, its hand is findable by name
    /// in the scene, and the label matches the index + 1.
    /// </summary>
    [Fact]
    public void AllLevelsDone_AnEarlierLevelComesAtRandom()
    {
        Run("click start");
        for (int i = 0; i < 6; i++) Run("click skip");
        Assert.Equal(450, Saved.Coin);
        Assert.All(Saved.LevelDataList, l => Assert.Equal(1, l.Lock));
        Assert.Same(Game.handObj, GameObject.Find(Game.handObj.name));
        Assert.InRange(Game.LevelIndex, 0, 5);
        Assert.Equal("LEVEL " + (Game.LevelIndex + 1), Game.LevelNumTxt.text);
    }
}
