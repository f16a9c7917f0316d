/*
 * Checks the three-piece collectible. One piece appears 15 s into a run, with a direction marker
 * shown until the plane takes it. One piece per run, in order, fills the badge and opens the award
 * panel after the third. Saved keys for the pieces held and the sign-in day decide where a launch
 * resumes, and a later day starts over from nothing.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CollectibleTests : GameTest
{
    static Transform Collectible => Host.Find("GetEscapeManager").transform;

    /// <summary>15 s into the run a piece appears 300 units to a side; the plane flies through it.</summary>
    static void TakeThePiece(int piece)
    {
        // As in LooksTests, a creatTime of 1000 stops the missile spawner, so the plane is still
        // flying when the piece appears.
        TipsManager.Instance.MissilManager.creatTime = 1000;
        Wait(14.5f);
        Assert.False(Shown("Canvas/GetEscapeItemDir"));
        Wait(0.6f);
        Assert.True(Shown("Canvas/GetEscapeItemDir"));
        Assert.Equal(300, Mathf.Abs(Collectible.position.x - Plane.transform.position.x), 0);
        // Single fails unless exactly one Item_ object is active and, inside it, only the child
        // numbered piece.
        Transform item = Enumerable.Range(1, 3).Select(i => Collectible.Find("Item_" + i)).Single(t => t.gameObject.activeSelf);
        Assert.Equal(piece, Enumerable.Range(0, 3).Single(i => item.GetChild(i).gameObject.activeSelf));
        // Moving the piece onto the plane is enough: one frame later it is taken and its marker
        // hidden.
        Collectible.position = Plane.transform.position;
        Host.Step();
        Assert.False(Shown("Canvas/GetEscapeItemDir"));
        Assert.False(item.gameObject.activeSelf);
        Wait(1);
    }

    [Fact]
    public void OnePieceARunInOrderFillsTheBadgeThenTheAwardPanelPays1000()
    {
        StartRun();
        for (int piece = 0; piece < 3; piece++)
        {
            if (piece > 0)
            {
                Tap("Canvas/Defeated/Play");
                Wait(1);
            }
            TakeThePiece(piece);
            // The fill grows by a third per piece: 0.333, 0.667, then 1, checked to three
            // decimals.
            Assert.Equal((piece + 1) / 3f, ImageAt("Canvas/GetEscapeItem/Progress").fillAmount, 3);
            Assert.Equal(piece + 1 + "/3", TextAt("Canvas/Defeated/collect/Text"));
            EndRun();
            Assert.Equal(piece == 2, Shown("Canvas/TaksPopup"));
        }
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentCreatCount"));
        int gold = GameManager.Gold;
        Tap("Canvas/TaksPopup/Image/Award_1");
        Assert.Equal(gold + 1000, GameManager.Gold);
        Wait(3.1f);
        Assert.False(Shown("Canvas/TaksPopup"));

        // Complete for today: no piece in the next run.
        Tap("Canvas/Defeated/Play");
        Wait(16);
        Assert.False(Shown("Canvas/GetEscapeItemDir"));
    }

    [Theory]
    [InlineData("Canvas/TaksPopup/Quit", 1000)]
    [InlineData("Canvas/TaksPopup/Image/Award_2", 2000)]
    public void TheLastPieceOpensTheAwardPanel(string button, int award)
    {
        // Two pieces are held and the sign-in is today, so the badge shows UI/GetEscapeUI2 and the
        // next piece, index 2, is the last.
        StartRun(Prefs(("CurrentCreatCount", 2), ("CurrentCreatID", 2), ("signInTime", Date(0))));
        Assert.Equal("UI/GetEscapeUI2", ImageAt("Canvas/GetEscapeItem").sprite.name);
        TakeThePiece(2);
        EndRun();
        int gold = GameManager.Gold;
        Tap(button);
        Host.Step();
        Assert.Equal(gold + award, GameManager.Gold);
    }

    [Fact]
    public void ALaterDayStartsANewItemFromNothing()
    {
        // A sign-in date of yesterday drops the two held pieces: the counter shows 0/3 and the
        // next run offers piece 0.
        Launch(Prefs(("CurrentCreatCount", 2), ("CurrentCreatID", 2), ("signInTime", Date(-1))));
        Assert.Equal("0/3", TextAt("Canvas/Defeated/collect/Text"));
        Assert.Equal(0, ImageAt("Canvas/GetEscapeItem/Progress").fillAmount);
        Tap("Canvas/Loding/Play");
        Wait(0.5f);
        TakeThePiece(0);
    }
}
