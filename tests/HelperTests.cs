using System.Linq;
using UnityEngine;
using Xunit;

public class HelperTests : GameTest
{

    [Fact]
    public void ButtonScaleFollowsTheNarrowerSide()
    {
        var host = Play.MainScreen();
        var button = host.Find<BTScale>();
        button.parentsize.sizeDelta = new Vector2(960, 1080);
        button.realwidth = 200;
        button.realheight = 100;
        host.Frame();
        Assert.Equal(new Vector2(100, 50).ToString(), button.GetComponent<RectTransform>().sizeDelta.ToString());
    }

    [Fact]
    public void WarningIndicatorTracksItsLaneOnTheCanvas()
    {
        var host = Play.Mission(11);
        Play.WaitUntil(host, () => Area.launchers.rocketPoints.Any(p => p.activeSelf), 20, "warning marker");
        var indicator = Area.launchers.rocketPoints.First(p => p.activeSelf).GetComponent<Indicator>();
        indicator.canvasRectT.sizeDelta = new Vector2(1920, 1080);
        host.Frame();
        Vector3 viewport = indicator.cam.WorldToViewportPoint(indicator.transform.position);
        Assert.True(indicator.rectTransform.gameObject.activeSelf);
        float x = (viewport.x - 0.5f) * 1920;
        Assert.InRange(indicator.rectTransform.anchoredPosition.x, x - 2, x + 2);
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
        var door = Area.car.transform.Cast<Transform>().First(t => t.name == "Door");
        var body = Area.car.GetComponentInChildren<MeshSplit>();
        Vector3 doorAt = door.localPosition;
        host.Run("touch Obstacle");
        Assert.True(body.isSplit);
        Assert.NotNull(door.GetComponent<Rigidbody>());
        Assert.Equal(1, door.childCount);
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
        Assert.Equal(map.zMove, map.transform.position.z, 2);
    }
}
