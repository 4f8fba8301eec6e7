/*
 * Plays scene 1, as Program.Build makes it, through Program.Play, and checks one game rule per
 * test: flying, carrying sweets, the wasp, scoring, the sky's fade and time limit, menus,
 * power-ups, the treat and the donuts. Game rebuilds the scene before a test and sets the shared
 * player field; Carry and Touch set up a pickup or a contact. Everything lives in the engine's
 * static state, so the tests run one at a time and each one resets the axes or the quit flag that
 * it changes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job, on scene 1 as the example builds it, played through the example's input.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Set by Game for the scene that was just built.
    /// </summary>
    static GameObject player;

    // Scene 1 built and started; Return passes the intro unless the test reads it
    static void Game(string first = "Return")
    {
        // Input.axes is static, so axes set by one test would otherwise carry over into the next.
        Input.axes.Clear();
        Engine.sceneLoaded = Program.Build;
        Engine.Load(1);
        // This first frame runs each script's Start, with Return down by default.
        Program.Play(first);
        player = GameObject.FindWithTag("Player");
    }

    static GameObject Named(string name) => Engine.objects.FirstOrDefault(g => g.name == name);

    static float Speed => player.GetComponent<MOVE>().FlySpeed;

    // The sweet is put just ahead of the player, and Space picks it up
    static GameObject Carry(string tag)
    {
        var sweet = GameObject.FindWithTag(tag);
        // 1.2 units ahead counts as within reach; a sweet 2 ahead does not, as the last check of
        // the pickup test shows.
        sweet.transform.position = player.transform.position + player.transform.forward * 1.2f;
        Program.Play("Space");
        return sweet;
    }

    [Fact]
    public void IntroPausesUntilReturn()
    {
        // "x2" is read as a frame count, so Return is never pressed and two frames play with the
        // intro still up.
        Game("x2");
        var start = player.transform.position;
        Program.Play("x20");
        Assert.Equal(start, player.transform.position);
        Program.Play("Return");
        Program.Play("x5");
        Assert.False(Named("Intro text").activeSelf || Named("Intro image").activeSelf);
        Assert.True(player.transform.position.z > start.z + 1);
    }

    [Fact]
    public void BeeFliesTurnsAndClimbs()
    {
        Game();
        var start = player.transform.position;
        Program.Play("x50");
        // 50 frames of 0.02 s make 1 s, so the gain of 14 in z means a forward speed of 14 units
        // per second.
        Assert.Equal(start.z + 14, player.transform.position.z, 1);
        Program.Play("Horizontal=1 x20");
        Assert.True(player.transform.position.x > start.x + 1);
        float height = player.transform.position.y;
        Program.Play("Horizontal=0 Vertical=-1 x20");
        Assert.True(player.transform.position.y > height + 1);
    }

    [Fact]
    public void SpacePicksUpASweetAheadAndDropsIt()
    {
        Game();
        var pick = player.GetComponent<PICKUP>();
        // While it carries a sweet, the bee flies at 14 × share: 11.2, 9.8 and 8.4 for the three
        // tags.
        foreach (var (tag, share) in new[] { ("Pickup", 0.8f), ("Pickup1", 0.7f), ("Pickup2", 0.6f) })
        {
            // The stub's sounds never stop on their own, so the flags are reset before each round.
            pick.pickupSound.isPlaying = pick.dropDownSound.isPlaying = false;
            var sweet = Carry(tag);
            Program.Play("x10");
            Assert.True(pick.pickupSound.isPlaying && sweet.GetComponent<ParticleSystem>().isEmitting);
            Assert.False(sweet.GetComponent<Collider>().enabled);
            Assert.Equal(player.transform.position, sweet.transform.position);
            Assert.Equal(14 * share, Speed, 3);
            Program.Play("Space");
            Program.Play("x1");
            Assert.True(pick.dropDownSound.isPlaying && sweet.GetComponent<Collider>().enabled && pick.pickup == null);
            Assert.Equal(14, Speed);
        }
        GameObject.FindWithTag("Pickup").transform.position = player.transform.position + player.transform.forward * 2;
        Program.Play("Space");
        Assert.Null(pick.pickup);
    }

    [Fact]
    public void WaspMakesTheBeeDropItsSweet()
    {
        Game();
        Carry("Pickup1");
        // Putting the wasp on the player makes them touch in the next frame.
        GameObject.FindWithTag("Respawn").transform.position = player.transform.position;
        Program.Play("x2");
        Assert.Null(player.GetComponent<PICKUP>().pickup);
        Assert.True(player.GetComponent<DROP>().collisionSound.isPlaying);
        Assert.Equal(14, Speed);
    }

    [Fact]
    public void CookieScoresEachSweetOnceByItsTag()
    {
        Game();
        var cookie = Named("Cookie").GetComponent<COOKIE>();
        cookie.endCounter = 6;
        // The counts are running totals: Pickup2 brings the count to 3 and Pickup1 then brings it
        // to 5.
        foreach (var (tag, score) in new[] { ("Pickup2", 3), ("Pickup1", 5) })
        {
            var sweet = Carry(tag);
            player.transform.position = cookie.transform.position;
            Program.Play("Space");
            Program.Play("x10");
            Assert.Equal(score, cookie.counter);
            Assert.False(sweet.GetComponent<Collider>().enabled);
            // The label shows the count over endCounter.
            Assert.Equal("Cukrčki: " + score + "/6", GUI.text);
        }
        Carry("Pickup");
        player.transform.position = cookie.transform.position;
        Program.Play("Space");
        Program.Play("x1");
        // The last sweet completes the count, and scene 3, the won scene, loads.
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void SkyFadesInEachPlayAndTimeRunsOut()
    {
        Game();
        // A whole first play passes, so that the second Game checks the fade starting again rather
        // than carrying on.
        Program.Play("x300");
        Game();
        var sky = Named("Sky").GetComponent<DA>();
        Program.Play("x125");
        // From the start value of 1.3, the checks fit a fall of 0.4 in each 2.5 s: 0.9 after 125
        // frames and 0.5 after 250.
        Assert.Equal(0.9f, sky.material.GetFloat("_Exposure"), 1);
        Program.Play("x125");
        Assert.Equal(0.5f, sky.material.GetFloat("_Exposure"), 2);
        Named("Cookie").GetComponent<COOKIE>().endCounter = 1;
        Program.Play("x440");
        // After 1 + 690 frames, 13.82 s from the build, scene 1 is still on; ten more frames, to
        // 14.02 s, bring scene 2, the lost scene.
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Program.Play("x10");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        Engine.sceneLoaded = Program.Build;
        Engine.Load(2);
        // Each word calls the button and then plays one frame, at whose end the chosen scene
        // loads; the run starts in scene 2.
        foreach (var (button, scene) in new[] { ("NextScene", 3), ("PreviousScene", 2), ("MainMenu", 0), ("Bonus", 4), ("MainMenu", 0), ("Navodila", 4), ("Restart", 1) })
        {
            Program.Play(button);
            Assert.Equal(scene, SceneManager.GetActiveScene().buildIndex);
        }
        Engine.Load(0);
        Program.Play("QuitGame");
        Assert.True(Engine.quit);
        // Engine.quit is static and would stop the frames of later tests.
        Engine.quit = false;
    }

    [Fact]
    public void WaspChasesSlowsInItsZoneAndStaysOverTheTerrain()
    {
        Game();
        var wasp = GameObject.FindWithTag("Respawn").transform;
        float Stride()
        {
            var from = wasp.position;
            Program.Play("x1");
            // Each frame, the wasp ends up closer to the player than it started.
            Assert.True((player.transform.position - wasp.position).magnitude < (player.transform.position - from).magnitude);
            return (wasp.position - from).magnitude;
        }
        // 0.12 a frame is 6 units per second; inside the nest's box it drops to 0.02, or 1 unit
        // per second. The first stride after each move is not checked.
        Assert.Equal(0.12f, Stride(), 3);
        wasp.position = GameObject.FindWithTag("Finish").transform.position;
        Stride();
        Assert.Equal(0.02f, Stride(), 3);
        wasp.position = new Vector3(-50, 15, 50);
        Stride();
        Assert.Equal(0.12f, Stride(), 3);
        player.transform.position = new Vector3(0, 80, 300);
        Program.Play("x100");
        // The player is far outside the terrain, yet after 100 frames the wasp is still inside the
        // terrain's collider box.
        Assert.True(Named("Terrain").GetComponent<Collider>().bounds.Contains(wasp.position));
    }

    [Fact]
    public void TreatSitsOnTheTerrainAndMovesWhenTouched()
    {
        Game();
        var treat = Named("Treat").GetComponent<Object>();
        var at = treat.transform.position;
        Assert.InRange(at.x, treat.minX, treat.maxX);
        Assert.InRange(at.z, treat.minZ, treat.maxZ);
        // The treat floats at the terrain height plus heightOffset, 13 in this scene.
        Assert.Equal(Terrain.activeTerrain.SampleHeight(at) + treat.heightOffset, at.y, 3);
        player.transform.position = at;
        Program.Play("x1");
        Assert.NotEqual(at, treat.transform.position);
    }

    [Fact]
    public void ThirtyDonutsLieOverTheTerrain()
    {
        Game();
        // Instantiate names each clone after the prefab with "(Clone)" added.
        var donuts = Engine.objects.Where(g => g.name == "Donut(Clone)").Select(g => g.transform.position).ToList();
        Assert.Equal(30, donuts.Count);
        foreach (var d in donuts)
        {
            Assert.InRange(d.x, -100, 100);
            Assert.InRange(d.z, -100, 100);
            Assert.InRange(d.y - Terrain.activeTerrain.SampleHeight(d), 0, 10);
        }
    }

    [Fact]
    public void PowerUpSpeedsTheBeeForFiveSeconds()
    {
        Game();
        var power = Named("PowerUp");
        power.transform.position = player.transform.position;
        Program.Play("x1");
        // 70 is five times the usual 14; after 255 more frames (5.1 s) the speed is back and the
        // power-up has been destroyed.
        Assert.Equal(70, player.GetComponent<MOVE>().DefaultSpeed);
        Assert.False(Named("PowerUp look").GetComponent<Renderer>().enabled);
        Program.Play("x255");
        Assert.Equal(14, player.GetComponent<MOVE>().DefaultSpeed);
        Assert.DoesNotContain(power, Engine.objects);
    }

    // Far from the rest, so that only the thing touched changes the velocity
    static Rigidbody Touch(GameObject thing)
    {
        // The corner at (-80, 15, -80) lies far from every other box in the scene, and a velocity
        // of 1 makes any doubling easy to read.
        player.transform.position = thing.transform.position = new Vector3(-80, 15, -80);
        var body = player.GetComponent<Rigidbody>();
        body.velocity = new Vector3(1, 0, 0);
        Program.Play("x1");
        return body;
    }

    [Fact]
    public void EatingTheTreatDoublesTheVelocityForAWhile()
    {
        Game();
        var body = Touch(GameObject.FindWithTag("RandomObject"));
        Assert.Equal(2, body.velocity.x);
        Assert.True(player.GetComponent<BoostPlayer>().eatingSound.isPlaying);
        Program.Play("x255");
        Assert.Equal(1, body.velocity.x);
    }

    [Fact]
    public void SpeedPowerUpScalesTheVelocityForItsDuration()
    {
        Game();
        var power = Named("SpeedPowerUp");
        var body = Touch(power);
        Assert.Equal(2, body.velocity.x);
        Program.Play("x255");
        Assert.Equal(1, body.velocity.x);
        Assert.DoesNotContain(power, Engine.objects);
    }

    [Fact]
    public void TreatSpinsAboutItsAxis()
    {
        Game();
        var treat = GameObject.FindWithTag("RandomObject").transform;
        var before = treat.forward;
        Program.Play("x50");
        // 50 frames make 1 s, and a dot product of cos 5° between the old and new forward means
        // the treat turned 5° in that second.
        Assert.Equal(System.MathF.Cos(5 * System.MathF.PI / 180), Vector3.Dot(before, treat.forward), 4);
    }
}
