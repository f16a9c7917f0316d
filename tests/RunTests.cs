/*
 * Plays real runs through the GameTest host and checks the rules of a run: the start delay, speed
 * and steering, and how missiles spawn, home, expire and collide. It also covers gold and shield
 * pickups, fever mode, the hit and revive flow, and pausing. Tests usually call StartRun, freeze
 * the spawner with StopSpawning and place missiles or pickups by hand. They then advance frames
 * with Wait or Host.Step and assert on positions, scores, popups and panel visibility. Timings are
 * checked as narrow windows around the game's timers, so a changed duration fails a range.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class RunTests : GameTest
{
    static MissilManager Missiles => TipsManager.Instance.MissilManager;

    /// <summary>
    /// Filters missileList to the missiles active in the hierarchy.
    /// </summary>
    static GameObject[] LiveMissiles => GameManager.Instance.missileList.Where(m => m.activeInHierarchy).ToArray();

    /// <summary>The spawner stops, so a test sees only the missiles it arranges.</summary>
    static void StopSpawning() => Missiles.creatTime = 1000;

    [Fact]
    public void RunFromTheMenuStartsAfterTheBounceAndSpawnsMissilesOnATimer()
    {
        Launch(ReturningPlayer);
        Tap("Canvas/Loding/Play");
        // After the Play tap the state is still None at 0.2 s and Game by 0.5 s, which is the
        // bounce before the run.
        Wait(0.2f);
        Assert.Equal(PlayState.None, GameManager.PlayState);
        Wait(0.3f);
        Assert.Equal(PlayState.Game, GameManager.PlayState);
        Assert.Equal("0", TextAt("Canvas/Score"));
        Assert.False(Shown("Canvas/Loding"));

        float z = Plane.transform.position.z;
        Wait(1);
        // Over one second the plane moves about 35 units along z.
        Assert.InRange(Plane.transform.position.z - z, 34, 36);
        // The first missile, 001(Clone), appears between 1 and 2 s into the run, and by 4 s two
        // have been created.
        Assert.Empty(LiveMissiles);
        Wait(1);
        Assert.Equal("001(Clone)", Assert.Single(LiveMissiles).name);
        Wait(2);
        Assert.Equal(2, GameManager.Instance.missileList.Count);

        // A second kind comes 10 s into the run, a third at 20 s.
        StopSpawning();
        // Existing missiles are sent 3000 units back so no collision or scoring disturbs the timer
        // checks.
        foreach (GameObject missile in LiveMissiles) missile.transform.position -= new Vector3(0, 0, 3000);
        // Counting from the Game state, 1 + 1 + 2 = 4 s have passed, so 5.8 s more is 9.8 s with
        // one type. Another 0.2 s reaches 10 s and two types; the same split is checked at 20 s.
        Wait(5.8f);
        Assert.Equal(1, Missiles.currentCreatTypeCount);
        Wait(0.2f);
        Assert.Equal(2, Missiles.currentCreatTypeCount);
        Wait(9.8f);
        Assert.Equal(2, Missiles.currentCreatTypeCount);
        Wait(0.2f);
        Assert.Equal(3, Missiles.currentCreatTypeCount);

        // With a fourth kind allowed, draws still come from the three pools.
        Missiles.maxCreatTypeCount = 4;
        Wait(10);
        Assert.Equal(4, Missiles.currentCreatTypeCount);
        // No assertion follows: these twenty draws only have to finish without throwing.
        for (int i = 0; i < 20; i++) GameManager.Instance.AddMissile(Plane.transform.position - new Vector3(0, 0, 3000));
    }

    [Fact]
    public void NoMoreThanTwentyMissilesAtOnce()
    {
        StartRun();
        Vector3 far = Plane.transform.position - new Vector3(0, 0, 2000);
        // Twenty missiles sit 2000 units behind, 50 apart; 4.5 s of normal spawning would add
        // more, yet the list stays at 20.
        for (int i = 0; i < 20; i++) GameManager.Instance.AddMissile(far + new Vector3(50 * i, 0, 0));
        Wait(4.5f);
        Assert.Equal(20, GameManager.Instance.missileList.Count);
    }

    [Fact]
    public void DraggingTurnsThePlaneAndReleaseLevelsTheModel()
    {
        StartRun();
        StopSpawning();
        Wait(2);
        Transform model = Plane.transform.Find("Model");
        // Drag holds the pointer: 100 to the right banks the model between 1 and 60 degrees at
        // once, and 1.5 s later the plane heads mostly along +x.
        Drag(100, 0);
        Assert.InRange(model.localEulerAngles.z, 1, 60);
        Wait(1.5f);
        Assert.True(Plane.transform.forward.x > 0.7f, "turned right");
        // Flying straight again, far from the world's origin: the bank eases off.
        Assert.InRange(model.localEulerAngles.z, 0, 5);
        // Dragging 200 back reverses the turn toward -x. After Release the bank returns to level
        // within 2.1 s, and the check allows for the angle wrapping to just under 360.
        Drag(-200, 0);
        Wait(2);
        Assert.True(Plane.transform.forward.x < -0.7f, "turned left");
        Release();
        Wait(2.1f);
        float bank = model.localEulerAngles.z;
        Assert.True(bank < 1 || bank > 359, "levelled");
    }

    /// <summary>
    /// Finds active root objects by exact name, which is how spawned pickups such as Gold(Clone)
    /// and God(Clone) are located.
    /// </summary>
    static GameObject[] Spawned(string name) => Host.Roots.Where(o => o.name == name && o.activeInHierarchy).ToArray();

    /// <summary>
    /// Moves the newest listed missile onto the requested point so the caller decides where it is.
    /// </summary>
    static GameObject NewMissileAt(Vector3 position)
    {
        GameManager.Instance.AddMissile(position);
        GameObject missile = GameManager.Instance.missileList.Last();
        missile.transform.position = position;
        return missile;
    }

    /// <summary>
    /// Texts of the score popups currently under s_pos_panel.
    /// </summary>
    static string[] Popups => Host.Find("Canvas/s_pos_panel").GetComponentsInChildren<UnityEngine.UI.Text>().Select(t => t.text).ToArray();

    [Fact]
    public void MissilesHomeInFlashInTheirLastSecondsAndScoreWhenTheyExpireOrCollide()
    {
        StartRun();
        WaitUntil(() => LiveMissiles.Length == 1, 3);
        StopSpawning();
        GameObject missile = LiveMissiles[0];
        float distance = Vector3.Distance(missile.transform.position, Plane.transform.position);
        Wait(0.5f);
        Assert.True(Vector3.Distance(missile.transform.position, Plane.transform.position) < distance, "closing in");

        // Kept 60 units behind the plane, it lives out its 15 s, flashing from 10 s on.
        MeshRenderer model = missile.transform.Find("Model").GetComponent<MeshRenderer>();
        int score = GameManager.PlayScore;
        float firstFlash = -1;
        // Steps frame by frame until the missile's SphereCollider is disabled, which marks its
        // expiry. t counts from the 0.5 s already waited, and firstFlash keeps the first time
        // _Power reads 1.
        for (float t = 0.5f; missile.GetComponent<SphereCollider>().enabled; t += 1f / Host.FramesPerSecond)
        {
            missile.transform.position = Plane.transform.position - Plane.transform.forward * 60;
            Host.Step();
            if (firstFlash < 0 && model.material.GetFloat("_Power") == 1) firstFlash = t;
        }
        // Flashing starts between 10 and 11 s, and expiry scores 2 with a +2 popup.
        Assert.InRange(firstFlash, 10, 11);
        Assert.Equal(score + 2, GameManager.PlayScore);
        Assert.Contains("+2", Popups);

        // Two that collide both score, drop gold 10 units away and show one popup.
        Wait(1.1f);
        Vector3 side = Plane.transform.position + new Vector3(100, 0, 0);
        GameObject[] pair = { NewMissileAt(side), NewMissileAt(side) };
        Wait(0.1f);
        // 2 from the expiry plus 2 + 2 from the pair gives score + 6, shown as a single +4.
        Assert.Equal(score + 6, GameManager.PlayScore);
        Assert.Equal(new[] { "+4" }, Popups);
        // Each collided missile drops one piece. Range(-15, 30) below tries offsets -15 to 14, and
        // a piece passes if one offset puts it 10 units, within 0.01, from either missile.
        GameObject[] gold = Spawned("Gold(Clone)");
        Assert.Equal(2, gold.Length);
        // 10 units at a random angle from a missile, plus the pool's whole-unit X jitter.
        Assert.All(gold, g => Assert.Contains(Enumerable.Range(-15, 30), j => pair.Any(m =>
            Mathf.Abs(Vector3.Distance(g.transform.position - new Vector3(j, 0, 0), m.transform.position) - 10) < 0.01f)));

        // One that collides in its last 1.5 s scores for the collision only.
        GameObject old = NewMissileAt(side);
        MeshRenderer oldModel = old.transform.Find("Model").GetComponent<MeshRenderer>();
        void KeepAway()
        {
            old.transform.position = Plane.transform.position - Plane.transform.forward * 60;
            Host.Step();
        }
        // Kept away until its first flash, 4.4 s before it expires, and 3.5 s more.
        while (oldModel.material.GetFloat("_Power") == 0) KeepAway();
        for (int frame = 0; frame < 210; frame++) KeepAway();
        NewMissileAt(old.transform.position);
        Wait(0.1f);
        // The score is read once the collision has counted, so a later expiry score would show as
        // a rise during the next 1.5 s.
        score = GameManager.PlayScore;
        Wait(1.5f);
        Assert.Equal(score, GameManager.PlayScore);
    }

    [Fact]
    public void GoldTouchedAddsOneSavedGoldAndCountsForAGoldMissionAndVanishesAfter15Seconds()
    {
        // Index 2 is the gold mission (Collect 3 gold coins in total), so the pickup also shows in
        // currentGoldCount.
        StartRun(Prefs(("TaskID0", 2)));
        StopSpawning();
        TipsManager.Instance.PropControl.CreatGold(Plane.transform.position + new Vector3(0, 0, 500));
        TipsManager.Instance.PropControl.CreatGold(Plane.transform.position + new Vector3(0, 0, 500));
        GameObject[] gold = Spawned("Gold(Clone)");
        // One piece lies 20 units ahead in the plane's path and the other 200 to the side, out of
        // reach. The far one is still active at 14.8 s and gone by 15.1 s.
        gold[0].transform.position = Plane.transform.position + Plane.transform.forward * 20;
        gold[1].transform.position = Plane.transform.position + new Vector3(200, 0, 0);
        Wait(1);
        Assert.Equal(1, GameManager.Gold);
        Assert.Equal(1, PlayerPrefs.GetInt("Gold0"));
        Assert.Equal("1", TextAt("Canvas/GoldCount"));
        Assert.Equal(1, TaskManager.Instance.currentGoldCount);
        Assert.False(gold[0].activeSelf);
        Wait(13.8f);
        Assert.True(gold[1].activeSelf);
        Wait(0.3f);
        Assert.False(gold[1].activeSelf);
    }

    [Fact]
    public void ShieldsAppearEvery15SecondsBesideThePlaneWithAnArrowAndAbsorbOneHit()
    {
        StartRun();
        StopSpawning();
        // The first shield comes at 15 s of the run: none at 14.6 s, one by 15.1 s, placed 44 to
        // 55 units to one side of the plane.
        Wait(14.6f);
        Assert.Empty(Spawned("God(Clone)"));
        Wait(0.5f);
        GameObject shield = Assert.Single(Spawned("God(Clone)"));
        Assert.InRange(Mathf.Abs(shield.transform.position.x - Plane.transform.position.x), 44, 55);
        // One frame later its arrow is active on the Canvas with a local x of 505 in either
        // direction.
        Host.Step();
        GameObject arrow = Host.Find("Canvas/GodDir(Clone)");
        Assert.True(arrow.activeSelf);
        Assert.Equal(505, Mathf.Abs(arrow.transform.localPosition.x), 0);

        // Touching the shield sets isGod and hides both shield and arrow; the next hit clears
        // isGod and the run goes on.
        shield.transform.position = Plane.transform.position;
        Host.Step();
        Assert.True(Plane.isGod);
        Assert.False(shield.activeSelf);
        Assert.False(arrow.activeSelf);
        HitPlane();
        Assert.False(Plane.isGod);
        Assert.Equal(PlayState.Game, GameManager.PlayState);

        // At about 90 s into the run, four God(Clone) objects are active together.
        Wait(75);
        Assert.Equal(4, Spawned("God(Clone)").Length);
    }

    [Fact]
    public void AMissileKeptCloseChargesFeverWhichMultipliesPointsAndEndsWithAShieldAndAWave()
    {
        StartRun();
        WaitUntil(() => LiveMissiles.Length == 1, 3);
        GameObject held = LiveMissiles[0];
        AudioSource sounds = TipsManager.Instance.AudioManager.MusicPlayer;
        // Holding a missile 5 units behind the plane charges fever. It must start within 120
        // frames, and by frame 10 the superBG image is already enabled.
        for (int frame = 0; !Plane.isCurrentSuper; frame++)
        {
            Assert.True(frame < 120, "fever within 2 s");
            held.transform.position = Plane.transform.position - Plane.transform.forward * 5;
            Host.Step();
            if (frame == 10) Assert.True(ImageAt("Canvas/superBG").enabled);
        }
        Assert.Contains(sounds.oneShots, clip => clip.name == "Audio/Super");
        Assert.True(Shown("Canvas/superBG/SuperStateBG"));

        // Faster spawning: every 0.6 s, on a ring 50 units out.
        int count = GameManager.Instance.missileList.Count;
        // At the faster 0.6 s interval, 1.25 s yields at least two new missiles.
        Wait(1.25f);
        Assert.True(GameManager.Instance.missileList.Count >= count + 2);
        StopSpawning();

        // The nth missile destroyed scores n times its points.
        for (int n = 1; n <= 2; n++)
        {
            GameObject missile = NewMissileAt(Plane.transform.position + new Vector3(30, 0, 0));
            // Type 3 is worth 4 and the others 2, and each kill multiplies its points by the new
            // combo. A type-1 missile as first kill adds 2 × 1 = 2, and as second kill 2 × 2 = 4.
            int points = missile.GetComponent<Missile>().ID == 3 ? 4 : 2;
            int before = GameManager.PlayScore, combo = Plane.currentCount;
            missile.transform.position = Plane.transform.position;
            Host.Step();
            Assert.Equal(combo + 1, Plane.currentCount);
            Assert.Equal("X " + Plane.currentCount, TextAt("Canvas/superBG/SuperCount"));
            Assert.Equal(before + points * Plane.currentCount, GameManager.PlayScore);
        }

        // Fever ends within 6 s and leaves the plane shielded; just over a second later the
        // closing wave holds both types 002 and 003.
        WaitUntil(() => !Plane.isCurrentSuper, 6);
        Assert.True(Plane.isGod);
        Wait(1.1f);
        Assert.Contains(GameManager.Instance.missileList, m => m.name == "002(Clone)");
        Assert.Contains(GameManager.Instance.missileList, m => m.name == "003(Clone)");
    }

    [Fact]
    public void AHitTakesTheScreenshotAndOffersAReviveWhoseCountdownEndsTheRun()
    {
        StartRun();
        StopSpawning();
        Vector3 side = Plane.transform.position + new Vector3(100, 0, 0);
        // The pair collides for 4 points before the hit, the Grade checked at the end.
        NewMissileAt(side);
        NewMissileAt(side);
        Wait(0.1f);
        HitPlane();
        Assert.True(UnityEngine.SceneManagement.Host.Find("Canvas/Resurgence").activeSelf);
        Assert.Equal(PlayState.GameWait, GameManager.PlayState);
        // The saved screenshot is checked by its first four bytes, and the Defeated and Share
        // panels must show the very same texture object.
        byte[] shot = System.IO.File.ReadAllBytes(System.IO.Path.Combine(Data, "lastss.jpg"));
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, shot.Take(4));
        Texture shown = Host.Find("Canvas/Defeated/SceneShot/Show").GetComponent<UnityEngine.UI.RawImage>().texture;
        Assert.NotNull(shown);
        Assert.Same(shown, Host.Find("Canvas/Share/Show").GetComponent<UnityEngine.UI.RawImage>().texture);

        // The revive panel is still up 3.5 s after the hit and closes within a second. Defeated
        // then shows the 4-point run as a new best with the crown, and the first mission, Play 1
        // game, reads 1/1.
        Wait(3.5f);
        Assert.True(Shown("Canvas/Resurgence"));
        WaitUntil(() => !Shown("Canvas/Resurgence"), 1);
        WaitUntil(() => Shown("Canvas/Defeated"), 10);
        Assert.Equal(PlayState.Over, GameManager.PlayState);
        Assert.Equal("4", TextAt("Canvas/Defeated/Grade"));
        Assert.Equal("4", TextAt("Canvas/Defeated/Best/Score"));
        Assert.True(Shown("Canvas/Defeated/Best/Crown"));
        Assert.Equal(4, PlayerPrefs.GetInt("PlayScore0"));
        Assert.Equal("1/1", TextAt("Canvas/Task/Task_End/BG_1/Text"));
        Assert.True(Shown("Canvas/Defeated/Mission"));
    }

    [Fact]
    public void ReviveWatchesTheVideoAndContinuesTheRunOncePerRun()
    {
        StartRun();
        StopSpawning();
        HitPlane();
        // BG_4 revives: the run goes back to Game with the model shown, but time stays frozen
        // until PlayBtn is tapped.
        Tap("Canvas/Resurgence/BG_4");
        Assert.False(Shown("Canvas/Resurgence"));
        Host.Step();
        Assert.Equal(PlayState.Game, GameManager.PlayState);
        Assert.True(Plane.transform.Find("Model").gameObject.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Tap("Canvas/PlayBtn");
        Assert.Equal(1, Time.timeScale);
        float z = Plane.transform.position.z;
        Wait(1);
        Assert.True(Plane.transform.position.z > z + 30);

        // A second hit in the same run offers no revive and leads straight to Defeated.
        HitPlane();
        Assert.False(Shown("Canvas/Resurgence"));
        WaitUntil(() => Shown("Canvas/Defeated"), 10);
    }

    [Fact]
    public void PauseFreezesAndShowsTheMissionPanelAndLosingOrRegainingFocusPausesToo()
    {
        StartRun();
        Tap("Canvas/PauseBtn");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Canvas/PlayBtn"));
        Assert.True(Shown("Canvas/Task/Task_End2"));
        float z = Plane.transform.position.z;
        Wait(1);
        Assert.Equal(z, Plane.transform.position.z);
        Tap("Canvas/PlayBtn");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Canvas/Task/Task_End2"));

        // Losing focus pauses. A PlayBtn tap while unfocused does not hold, because regaining
        // focus leaves the game paused with PlayBtn shown.
        Host.LoseFocus();
        Assert.Equal(0, Time.timeScale);
        Tap("Canvas/PlayBtn");
        Host.RegainFocus();
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Canvas/PlayBtn"));
    }
}
