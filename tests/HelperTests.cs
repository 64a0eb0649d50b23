/*
 * Small helper behaviours are checked here: button sizing, the lane warning marker on the canvas,
 * laser texture scrolling, effects that expire, and truck parts breaking and resetting. The map
 * section that moves ahead is checked too. Each test drives a mission or the main screen through
 * the host and asserts on transforms, materials and object states.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{

    [Fact]
    public void ButtonScaleFollowsTheNarrowerSideOfTheScreen()
    {
        // A 960 by 1080 screen makes the width the narrower side. The size is put back to 1920 in
        // finally because Screen is static and shared by every later test.
        Screen.width = 960;
        try
        {
            var host = Play.MainScreen();
            var button = host.Find<BTScale>();
            Assert.Equal(new Vector2(150, 60).ToString(), button.GetComponent<RectTransform>().sizeDelta.ToString());
        }
        finally { Screen.width = 1920; }
    }

    [Fact]
    public void WarningIndicatorTracksItsLaneOnTheCanvas()
    {
        var host = Play.Mission(11);
        Play.WaitUntil(host, () => Area.launchers.rocketPoints.Any(p => p.activeSelf), 20, "warning marker");
        var indicator = Area.launchers.rocketPoints.First(p => p.activeSelf).GetComponent<Indicator>();
        host.Frame();
        Vector3 viewport = indicator.cam.WorldToViewportPoint(indicator.transform.position);
        Assert.True(indicator.rectTransform.gameObject.activeSelf);
        // Viewport coordinates run from 0 to 1 with the centre at 0.5, so they map to canvas
        // offsets from the centre of a 1920 by 1080 canvas. For example, a viewport x of 0.6 gives
        // (0.6 - 0.5) * 1920 = 192. The y below -10 means the marker sits in the lower half of the
        // screen.
        float x = (viewport.x - 0.5f) * 1920, y = (viewport.y - 0.5f) * 1080;
        Assert.InRange(indicator.rectTransform.anchoredPosition.x, x - 2, x + 2);
        Assert.InRange(indicator.rectTransform.anchoredPosition.y, y - 2, y + 2);
        Assert.True(y < -10);
        Play.WaitUntil(host, () => !indicator.gameObject.activeSelf, 20, "rocket fired");
        Assert.False(indicator.rectTransform.gameObject.activeSelf);
    }

    [Fact]
    public void LaserBeamsScrollTheirOwnTexture()
    {
        var host = Play.Mission(10);
        Play.WaitUntil(host, () => host.FindObject("BigLaser") != null, 45, "big laser");
        var beam = host.FindObject("BigLaser").GetComponent<MeshRenderer>();
        host.Run("wait 0.5");
        // A negative y offset on _MainTex means the beam's texture has scrolled during the half
        // second, and an x scale above 1 means the beam has widened.
        Assert.True(beam.sharedMaterial.textureOffsets["_MainTex"].y < 0);
        Assert.True(beam.transform.localScale.x > 1);
    }

    [Fact]
    public void EffectsGoAwayAfterTheirTime()
    {
        var host = Play.Mission(3);
        Play.Collect(host, "FuelTank");
        Assert.True(Area.car.emojiPosition.childCount > 0);
        host.Wait(1);
        Assert.Equal(0, Area.car.emojiPosition.childCount);
    }

    [Fact]
    public void TruckPartsBreakInACrashAndComeBackOnRespawn()
    {
        var host = Play.Mission(1);
        // The door is looked up by name among the truck's direct children only.
        var door = Area.car.transform.Cast<Transform>().First(t => t.name == "Door");
        var body = Area.car.GetComponentInChildren<MeshSplit>();
        Vector3 doorAt = door.localPosition;
        host.Run("touch Obstacle");
        Assert.True(body.isSplit);
        Assert.NotNull(door.GetComponent<Rigidbody>());
        Assert.Equal(1, door.childCount);
        // After the crash, 2.1 seconds pass before the survive panel can be pressed. The next
        // frame must then undo the split and the door's physics and child, and put the door back
        // where it started.
        host.Wait(2.1f);
        host.Run("press SurvivePanel.Survive_Coin");
        host.Frame();
        Assert.False(body.isSplit);
        Assert.Null(door.GetComponent<Rigidbody>());
        Assert.Equal(0, door.childCount);
        Assert.Equal(doorAt.ToString(), door.localPosition.ToString());
    }

    [Fact]
    public void MapSectionsMoveAheadOfTheTruck()
    {
        var host = Play.Mission(1);
        var map = host.Find<MapPooling>();
        Assert.Equal(0, map.transform.position.z);
        Play.WaitUntil(host, () => Area.car.transform.position.z > map.zDist + 20, 60, "truck past the section");
        host.Wait(1.1f);
        // The section's z must equal zMove to two decimal places once the truck has gone 20 past
        // zDist and a further 1.1 seconds have run.
        Assert.Equal(map.zMove, map.transform.position.z, 2);
    }
}
