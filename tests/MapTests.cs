/*
 * Loads the SMALLMAPPS scene through World's helpers and checks the battle rules by reading UI
 * text, PlayerPrefs and object state. Map writes the enemy count before loading, so the scene's
 * first frame sees it. The play and player properties look the object up on each access, so they
 * follow a reload inside one test. Time moves in fixed 0.02 s frames through Run or Engine.Frame,
 * and held keys are simulated by adding them to CF2Input.held.
 */
using System.Linq;
using ControlFreak2;
using CoverShooter;
using UnityEngine;
using Xunit;

public class MapTests : World
{
    GamePlayManager play => Find<GamePlayManager>();
    CharacterHealth player => GameObject.Find("Player").GetComponent<CharacterHealth>();

    /// <summary>
    /// The count is saved before Load because Load runs the first frame. Map(3) then shows "3" in
    /// both enemiesAlive and enemiesMax.
    /// </summary>
    static void Map(int enemies)
    {
        PlayerPrefs.SetInt("numberOfEnemies", enemies);
        Load("SMALLMAPPS");
    }

    [Fact]
    public void LastEnemyWinsTheRoundOnceAndPaysEachPlayerKill()
    {
        // Starting at 100 coins makes the payout visible. Two player kills at 10 coins and 100
        // score each give 120 coins and 200 score.
        PlayerPrefs.SetInt("coins", 100);
        Map(3);
        Assert.Equal(("3", "3"), (play.enemiesAlive.text, play.enemiesMax.text));
        // One player kill plus one other death leaves 1 of 3 alive. Killed1 and playerKilled count
        // only the player's kill.
        play.addKilled();
        play.EnemiesDeath();
        Assert.Equal(("1", "1", "1"), (play.Killed1.text, play.playerKilled.text, play.enemiesAlive.text));
        // The second player kill empties the map, so the win panel opens and the input panel
        // hides.
        play.addKilled();
        Assert.True(play.WinPanel.activeSelf);
        Assert.False(play.input.activeSelf);
        Assert.Equal(("20", "200"), (play.coinstext.text, play.scoretext.text));
        Assert.Equal((120, 200), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetInt("score")));
        // Finishing after a win does not pay a second time, so coins stay at 120.
        play.GameIsFinish();
        Assert.Equal(120, PlayerPrefs.GetInt("coins"));
        // 2.1 s is 105 frames. By then the finish panel has replaced the win panel.
        Run(2.1f);
        Assert.True(play.finishPanel.activeSelf);
        Assert.False(play.WinPanel.activeSelf);
    }

    [Fact]
    public void PlayersDeathFinishesTheRoundWithTheCoinsEarned()
    {
        Map(3);
        play.addKilled();
        // isFineshed stands for the player's death. GameIsFinish then shows the finish panel with
        // the 10 coins that one kill earned.
        play.isFineshed = true;
        play.GameIsFinish();
        Assert.True(play.finishPanel.activeSelf);
        Assert.False(play.input.activeSelf || play.WinPanel.activeSelf);
        Assert.Equal("10", play.coinstext.text);
        // Kills after the round has ended neither pay nor win. Coins stay at 10 because
        // PlayerPrefs started empty.
        play.addKilled();
        play.addKilled();
        Assert.Equal((10, false), (PlayerPrefs.GetInt("coins"), play.WinPanel.activeSelf));
    }

    [Fact]
    public void EnemiesSpawnOneASecondAwayFromThePlayer()
    {
        Map(3);
        var spawn = Find<SpawnEnemies>();
        // The player is snapped to y = 0, the ground plane that NavMesh.SamplePosition returns.
        spawn.StartBattle();
        Assert.Equal(0, spawn.MyPlayer.position.y);
        // No Actor exists after 1.5 s. Three exist by 4.5 s in total.
        Run(1.5f);
        Assert.Empty(Object.FindObjectsOfType<Actor>());
        Run(3);
        var enemies = Object.FindObjectsOfType<Actor>();
        // Each enemy gets its own side, 0, 1 and 2, in the order FindObjectsOfType returns them.
        Assert.Equal(new[] { 0, 1, 2 }, enemies.Select(e => e.Side));
        foreach (var e in enemies)
        {
            var p = e.transform.position;
            Assert.Equal(spawn.enemieshight, p.y);
            // Distance is taken on the ground plane, ignoring the spawn height enemieshight. It
            // must exceed SpawnDistancemax.
            Assert.True(Vector3.Distance(new Vector3(p.x, 0, p.z), spawn.MyPlayer.position) > spawn.SpawnDistancemax);
        }
    }

    [Fact]
    public void EachSpawnedEnemyWearsOneTorsoAndOneClothOfItsOwn()
    {
        Map(2);
        Find<SpawnEnemies>().StartBattle();
        Run(3.5f);
        // Each enemy has one choosecharacter. Of its characters, exactly one is active and
        // parented directly to it, and the same holds for its cloats.
        var looks = Object.FindObjectsOfType<choosecharacter>();
        Assert.Equal(2, looks.Length);
        foreach (var look in looks)
            foreach (var parts in new[] { look.characters, look.cloats })
                Assert.Single(parts, part => part.activeSelf && part.transform.parent == look.transform);
    }

    [Fact]
    public void MapCameraFollowsThePlayerOrShowsTheBigMap()
    {
        Map(1);
        var map = Find<MapManager>();
        var camera = map.Camera.transform;
        map.Player.transform.position = new Vector3(7, 0, 9);
        // One frame puts the camera over the player at height yy.
        Engine.Frame(step);
        Assert.Equal(new Vector3(7, map.yy, 9), camera.position);
        // Holding Alpha1 for two frames shows the big map, with the camera over the origin at
        // yymax. Alpha2 returns to following the player. Mapopen and Mapclose do the same without
        // keys.
        CF2Input.held.Add(KeyCode.Alpha1);
        Engine.Frames(2, step);
        Assert.Equal(new Vector3(0, map.yymax, 0), camera.position);
        CF2Input.held.Clear();
        CF2Input.held.Add(KeyCode.Alpha2);
        Engine.Frames(2, step);
        CF2Input.held.Clear();
        Assert.Equal(new Vector3(7, map.yy, 9), camera.position);
        map.Mapopen();
        Engine.Frame(step);
        Assert.Equal(new Vector3(0, map.yymax, 0), camera.position);
        map.Mapclose();
        Engine.Frame(step);
        Assert.Equal(7, camera.position.x);
    }

    [Fact]
    public void SafeZoneWarnsShrinksToEachZoneAndEndsEmptyAfterTheLast()
    {
        Map(1);
        var zone = Find<safezone>();
        // On the first frame the zone timer reads 01:58.
        Assert.Equal("01:58", zone.text.text);
        // After 99.5 s the warning is on: the first tone marker shows, the text turns red and the
        // siren plays.
        Run(99.5f);
        Assert.True(zone.transformtone[0].gameObject.activeSelf);
        Assert.Equal(Color.red, zone.text.color);
        Assert.True(zone.audiosiren.isPlaying);
        // 21 s later the warning has ended and the timer runs again. The zone has shrunk to a
        // scale x between 200 and 205.
        Run(21);
        Assert.False(zone.transformtone[0].gameObject.activeSelf || zone.audiosiren.isPlaying);
        Assert.Equal(Color.black, zone.text.color);
        Assert.StartsWith("01:", zone.text.text);
        Assert.InRange(zone.transform.localScale.x, 200, 205);
        // After 240 more seconds the last zone is done, so the text is empty and the siren stays
        // off.
        Run(240);
        Assert.Equal("", zone.text.text);
        Assert.False(zone.audiosiren.isPlaying);
    }

    [Fact]
    public void MedkitHealsOnlyThePlayerUpToTheMaximumAndGoes()
    {
        Map(1);
        var medkit = GameObject.Find("Medkit");
        // A collider on a non-player object leaves the medkit in place. The player's collider
        // heals to 900. The destroy shows only after the next frame.
        medkit.SendMessage("OnTriggerEnter", GameObject.Find("Pickup").AddComponent<Collider>());
        Engine.Frame(step);
        Assert.NotNull(GameObject.Find("Medkit"));
        medkit.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(900, player.Health);
        Engine.Frame(step);
        Assert.Null(GameObject.Find("Medkit"));

        // Reloading gives a fresh player and medkit. From 950, the heal is capped at MaxHealth and
        // ends at 1000.
        Map(1);
        player.Health = 950;
        GameObject.Find("Medkit").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(1000, player.Health);
    }

    [Fact]
    public void KillZoneTakes2000Health()
    {
        Map(1);
        // Both values are raised to 2500 first so that a 2000 loss stays visible: 2500 goes to
        // 500.
        player.MaxHealth = player.Health = 2500;
        GameObject.Find("KillZone").SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.Equal(500, player.Health);
    }

    [Fact]
    public void PickupSpinsSpeedDegreesASecondAroundUp()
    {
        Map(1);
        var spin = Find<Spin>();
        var before = spin.transform.eulerAngles;
        // One second is 50 frames. The y angle grows by speed while x and z are unchanged.
        Run(1);
        Assert.Equal(before.y + spin.speed, spin.transform.eulerAngles.y, 0.01);
        Assert.Equal((before.x, before.z), (spin.transform.eulerAngles.x, spin.transform.eulerAngles.z));
    }
}
