/*
 * Checks the start scene's flow from launch to the home map and back, using Find, Sounds and the
 * simulated Player clock from TestWorld. The MainUI intro plays first with the start music. Its
 * start button scrolls the House view to the bottom over about six seconds, after which MainUI is
 * destroyed and Home shows with the gameplay music. On the map, each hall item's sprite reads tidy
 * or mess from its PlayerPrefs key and is re-read when a room's Back returns to Home. Refresh
 * resets only the keys of the floor scrolled into view.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The start's scene: the intro, the home map, refreshing a floor, the intro button.</summary>
public class HomeTests : TestWorld
{
    private static GameObject Home { get { return Find("Canvas/Home"); } }

    [Fact]
    public void LaunchPlaysTheIntroThenShowsTheMap()
    {
        Launch();
        Assert.True(Find("Canvas/MainUI(Clone)").activeSelf);
        Assert.False(Home.activeSelf);
        Player.Wait(5f);
        Assert.Contains("start/aizhengli", Sounds());
        Assert.True(Sounds().FindAll(s => s == "btnJump").Count >= 2);
        Assert.Equal("startBgMusic", MusicManager.instance.audio.clip.name.Replace("snd/", ""));

        Player.Click(Find("Canvas/MainUI(Clone)/StartButton"));
        Assert.Contains("common/buttonSound", Sounds());
        Assert.Contains("start/startMouseSmile", Sounds());
        // Once the start button is pressed no further jump sounds fire, which is checked later by
        // comparing against this count.
        int jumps = Sounds().FindAll(s => s == "btnJump").Count;
        var house = Find("Canvas/MainUI(Clone)/House").GetComponent<ScrollRect>();
        Player.Wait(3.3f);
        // At 3.3 seconds after the click the House view sits near half way. By 5.9 seconds it has
        // reached the bottom (0) and the run sound has played four times.
        Assert.InRange(house.verticalNormalizedPosition, 0.4f, 0.6f);
        Player.Wait(2.6f);
        Assert.Equal(0f, house.verticalNormalizedPosition);
        Assert.Equal(4, Sounds().FindAll(s => s == "start/startMouseRun").Count);
        Assert.Equal(jumps, Sounds().FindAll(s => s == "btnJump").Count);
        Assert.True(Find("Canvas/MainUI(Clone)").activeSelf);
        Player.Wait(2f);
        // Find throws ArgumentException once the object no longer exists, so this checks that
        // MainUI was destroyed two seconds after the scroll ended.
        Assert.Throws<System.ArgumentException>(() => Find("Canvas/MainUI(Clone)"));
        Assert.True(Home.activeSelf);
        Assert.Equal("snd/gamePlayBgMusic", MusicManager.instance.audio.clip.name);
        Assert.True(MusicManager.instance.audio.isPlaying);
    }

    [Fact]
    public void MapShowsRoomFlagsAndOpensAndClosesRooms()
    {
        PlayerPrefs.SetInt("dv", 1);
        LaunchToMap();
        Assert.Equal("dv_tidy", Find("Canvas/Home/House/Content/Hall/dv").GetComponent<Image>().sprite.name);
        Player.Click(Find("Canvas/Home/House/Content/Hall/window"));
        Assert.True(Find("Canvas/Window(Clone)").activeSelf);
        Assert.False(Home.activeSelf);
        // This is set while the Window room is open, so the sofa sprite can only turn tidy if
        // returning through Back re-reads the keys.
        PlayerPrefs.SetInt("sofa", 1);
        ShowWord.instance.ShowTips();

        Player.Click(Find("Canvas/Window(Clone)/Back"));
        Assert.True(Home.activeSelf);
        Assert.False(ShowWord.instance.word.activeSelf);
        Assert.Throws<System.ArgumentException>(() => Find("Canvas/Window(Clone)"));
        Assert.Equal("sofa_tidy", Find("Canvas/Home/House/Content/Hall/sofa").GetComponent<Image>().sprite.name);
        // The window key was never set, so it reads 0 and shows mess.
        Assert.Equal("window_mess", Find("Canvas/Home/House/Content/Hall/window").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void RefreshMakesTheFloorInViewMessyAndShakesItsRooms()
    {
        LaunchToMap();
        foreach (string key in Scene.RoomKeys) PlayerPrefs.SetInt(key, 1);
        Player.Click(Find("Canvas/Home/House/Content/Hall/sofa"));
        Player.Click(Find("Canvas/Sofa(Clone)/Back"));
        int runs = Sounds().FindAll(s => s == "start/startMouseRun").Count;
        // Dragging the House view 21.6 units up brings the school room floor into view. The checks
        // below show that only its keys (bookrack, bookphoto) drop to 0, while keys outside it,
        // such as desk and bedgraderobe, stay at 1.
        Player.Drag(Find("Canvas/Home/House"), new Vector2(0, 0), new Vector2(0, 21.6f));
        Player.Click(Find("Canvas/Home/Refresh"));

        Assert.Equal(0, PlayerPrefs.GetInt("bookrack"));
        Assert.Equal(0, PlayerPrefs.GetInt("bookphoto"));
        Assert.Equal(1, PlayerPrefs.GetInt("desk"));
        Assert.Equal(1, PlayerPrefs.GetInt("bedgraderobe"));
        Assert.Equal(runs + 1, Sounds().FindAll(s => s == "start/startMouseRun").Count);
        var smoke = Find("Canvas/Home/House/Content/SchoolRoom/smokeParent/smoke(Clone)");
        Assert.True(smoke.GetComponent<Animator>().bools["smokeShow"]);
        var mouse = Find("Canvas/Home/House/Content/SchoolRoom/mouseParent/mouse(Clone)");
        Assert.True(mouse.GetComponent<Animator>().bools["mouseRun"]);

        var rack = Find("Canvas/Home/House/Content/SchoolRoom/bookrack");
        Assert.Equal("bookrack_tidy", rack.GetComponent<Image>().sprite.name);
        // The sprite stays tidy until 1.2 seconds after the click and then flips to mess. By that
        // time the spawned smoke and mouse clones have been removed from their parents.
        Player.Wait(1.2f);
        Assert.Equal("bookrack_mess", rack.GetComponent<Image>().sprite.name);
        Assert.Equal(0, Find("Canvas/Home/House/Content/SchoolRoom/smokeParent").transform.childCount);
        Assert.Equal(0, Find("Canvas/Home/House/Content/SchoolRoom/mouseParent").transform.childCount);
        Player.Wait(3.3f);
        // The rack is mid-shake 4.5 seconds after the click and back at scale one 0.8 seconds
        // later. The booktable is scaled away from one 2.5 seconds after that.
        Assert.NotEqual(Vector3.one, rack.transform.localScale);
        Player.Wait(0.8f);
        Assert.Equal(Vector3.one, rack.transform.localScale);
        var table = Find("Canvas/Home/House/Content/SchoolRoom/booktable");
        Player.Wait(2.5f);
        Assert.NotEqual(Vector3.one, table.transform.localScale);
    }

    [Fact]
    public void IntroButtonOpensTheIntroAgain()
    {
        LaunchToMap();
        Player.Click(Find("Canvas/Home/Intro"));
        Assert.True(Find("Canvas/MainUI(Clone)").activeSelf);
        Assert.False(Home.activeSelf);
    }
}
