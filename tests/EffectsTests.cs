/*
 * Drives the game through the GameTest helpers and checks the VR toggles, the walking tutorial,
 * the end scene, the scene effects and the bomb counter. Each test starts a level or the menu,
 * advances simulated time with Run or Frames, and reads state from singletons and named scene
 * objects. A check placed after a Run depends on how long was run, so changing a duration can move
 * it to before or after the effect it waits for.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>VR input, the end of the mission and the scene effects.</summary>
public class EffectsTests : GameTest
{
    [Fact]
    public void VrTogglesWaitAndOneShotValuesFallBack()
    {
        Play();
        VRInput input = VRInput.instance;
        Transform player = Player.transform;
        // The second toggle comes at once and is expected to be ignored by the wait, so walking
        // stays on and one second of it brings the player to z 4, checked to one decimal.
        input.ToggleWalk();
        input.ToggleWalk();
        Run(1f);
        Assert.Equal(4f, player.position.z, 1);
        input.ToggleSprint();
        // Reading sprint consumes it: the first read gives true and the very next read false.
        Assert.True(input.sprint.Value);
        Assert.False(input.sprint.Value);
        // This comes in the same frame as ToggleSprint and is expected to be refused by the wait,
        // so showMap stays false; the later ToggleMap, more than a second on, opens the map.
        input.ToggleMap();
        Assert.False(input.showMap.Value);
        Run(0.6f);
        Assert.True(input.autoSprint.Value && InputControl.instance.sprint);
        input.ToggleWalk();
        // One frame lets the stop take hold; after that the position must not change for half a
        // second.
        Frames(1);
        Vector3 stopped = player.position;
        Run(0.5f);
        Assert.Equal(stopped, player.position);
        Run(1f);
        input.ToggleMap();
        Frames(2);
        Assert.True(IndicatorDistance.isShowingMap);
        Run(1.6f);
        input.ToggleZoom();
        Frames(1);
        Assert.True(InputControl.instance.zoomHold);
        // Zoom keeps the stereo view updated only briefly: on at once, off again 0.6 s later.
        StereoController stereo = Get<StereoController>("MainCamera");
        Assert.True(stereo.keepStereoUpdated);
        Run(0.6f);
        Assert.False(stereo.keepStereoUpdated);
    }

    [Fact]
    public void TheLookDownTutorialEndsSaved()
    {
        Start(10);
        Do("gamepad Pad");
        Do("click Canvas GUIEvents StartDemoGamePlay");
        VRInput.instance.StartWalk();
        Assert.Equal("Look Up to Stop", VRInput.instance.guideText.text);
        Frames(1);
        Assert.False(VRInput.instance.autoSprint.Value);
        VRInput.instance.StopWalk();
        Run(2.1f);
        Assert.False(Active("guideText"));
        Assert.Equal("true", PlayerPrefs.GetString("shownTutorial"));
    }

    [Fact]
    public void TheEndSceneFliesOutAndClearsTheMission()
    {
        Play();
        Do("activate GameEnd");
        Frames(1);
        Assert.Equal(1.5f, PlaySound.audioEffect.pitch);
        Assert.False(Get<AudioListener>("MainCamera").enabled);
        Assert.True(Get<AudioListener>("EndSceneCamera").enabled);
        Assert.True(Active("well_done") && InputControl.instance.lockControls);
        Assert.Equal(GameStatus.defaultStatus, Status);
        Assert.True(Active("EndHeli") && Get<AudioSource>("EndHeli").isPlaying && Get<AudioSource>("EndHeli").loop);
        Assert.True(Active("RunningSoldier") && !Active("SittingSoldier") && !Active("LevelEnd") && !Active("Radar"));
        Run(0.2f);
        Assert.Null(Obj("Enemies"));
        Assert.True(Obj("RunningSoldier").transform.position.x > 0);
        Do("click GameEnd GameEndSceneManager SoldierReached");
        Assert.NotNull(Obj("FadeIn(Clone)"));
        Run(3.1f);
        Assert.True(Active("SittingSoldier") && !Active("RunningSoldier") && Active("coming_soon"));
        Assert.True(Get<SmoothLookAt>("EndSceneCamera").enabled && Get<Animator>("EndHeli").bools["takoff"]);
        // Five more seconds end the mission: status Clear, LevelControl locked, helicopter sound
        // off, and currentLevel saved as 1, which is build index 2 minus one.
        Run(5);
        Assert.Equal(GameStatus.Clear, Status);
        Assert.True(LevelControl.instance.locked);
        Assert.False(Get<AudioSource>("EndHeli").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("currentLevel"));
    }

    [Fact]
    public void SpinShineFollowAndTheEye()
    {
        Play();
        Transform spinner = Obj("Spinner").transform;
        // The difference is folded into 0 to 360, so a wrap past 360 still reads as 90; 90 degrees
        // in half a second is 180 degrees per second.
        float yaw = spinner.eulerAngles.y;
        Run(0.5f);
        Assert.Equal(90f, (spinner.eulerAngles.y - yaw + 360) % 360, 0);
        Transform shine = Obj("Shine").transform;
        Transform[] sparkles = Enumerable.Range(0, shine.childCount).Select(shine.GetChild).ToArray();
        // Sized for three sparkles. For 300 frames exactly one may be active per frame, and at
        // least two different ones must have been active.
        bool[] seen = new bool[3];
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            Assert.Single(sparkles, s => s.gameObject.activeSelf);
            seen[System.Array.FindIndex(sparkles, s => s.gameObject.activeSelf)] = true;
        }
        Assert.True(seen.Count(s => s) >= 2);
        // The follow panel should reach the player's x but keep its own height of 1.6 although the
        // player is at y 5. It turns towards the player's yaw of 90 without having to reach it in
        // 3 s.
        Player.transform.position = new Vector3(10, 5, 10);
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Transform follow = Obj("FollowUI").transform;
        Run(3);
        Assert.Equal(10f, follow.position.x, 1);
        Assert.Equal(1.6f, follow.position.y, 2);
        Assert.InRange(follow.eulerAngles.y, 60f, 90.01f);
        Obj("LeftEye").transform.localPosition = Vector3.one;
        Frames(1);
        Assert.Equal(Vector3.zero, Obj("LeftEye").transform.localPosition);
    }

    [Fact]
    public void BombsStayWithinNoneAndTheTotal()
    {
        Play();
        // Eight adds against a total of 6 must stop at 6, and eight removes must stop at 0.
        for (int i = 0; i < 8; i++) Do("click Inventory Inventory AddBomb");
        Frames(1);
        Assert.Equal("6 / 6", Get<Text>("counter").text);
        for (int i = 0; i < 8; i++) Do("click Inventory Inventory RemoveBomb");
        Frames(1);
        Assert.Equal("0 / 6", Get<Text>("counter").text);
    }
}
