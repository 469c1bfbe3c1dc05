// One test a job of ../shared/JOBS.md through the scene as the example builds it and the clock as it steps it,
// then the branches that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so every test starts from its own match. The assembly
/// attribute runs the tests one at a time, because they share process-wide state such as
/// PlayerPrefs and Console output.
/// </summary>
public class JobTests
{
    /// <summary>
    /// The theory at the speed test replaces this field, so scene and Referee are read through it
    /// on each use instead of being cached.
    /// </summary>
    Match match;
    Scene scene => match.scene;
    matchrefere Referee => match.Referee;

    public JobTests()
    {
        // Tests start from zero saved wins, so a test that checks the saved count or the speed
        // drawn from it begins from a known value.
        PlayerPrefs.SetInt("numberOfWins", 0);
        match = new Match(new Scene());
    }

    /// <summary>
    /// Transform.Find returns null for a missing child, so a wrong name ends in a null reference
    /// rather than a failed assertion.
    /// </summary>
    string Text(string name) => scene.overview.transform.Find(name).GetComponent<Text>().text;
    /// <summary>
    /// The counter reads over.ball, for example "0.1" after the first ball or "1.3" after the third
    /// ball of the second over, and it reads "-Break-" between overs.
    /// </summary>
    string BallsText => Scene.Get<Text>(match.Machine, "ballsText").text;

    /// <summary>
    /// Unity's bool conversion treats a null or destroyed ball as false, so stepping goes on until
    /// a tagged ball exists at z 0.5 or less. The loop never ends if no ball arrives.
    /// </summary>
    GameObject BallAtBat()
    {
        GameObject ball = null;
        while (!ball || ball.transform.position.z > 0.5f)
        {
            match.Step();
            ball = GameObject.FindGameObjectsWithTag("ball").FirstOrDefault();
        }
        return ball;
    }

    [Fact]
    public void BowlsTheDummyBallThenTheRealOneWithTheSameVelocity()
    {
        // The stumps are captured before bowling, so the assertion below can show that battingEnd
        // refers to a different object by 2.1 seconds.
        GameObject stumps = Scene.Get<GameObject>(match.Machine, "battingEnd");
        match.Wait(2.1f);
        GameObject dummy = GameObject.FindGameObjectsWithTag("dummyBall").Single();
        Vector3 velocity = dummy.GetComponent<ballScript>().velocityOfBall;
        Assert.False(dummy.GetComponent<MeshRenderer>().enabled);
        Assert.NotSame(stumps, Scene.Get<GameObject>(match.Machine, "battingEnd"));
        Assert.True(scene.bowler.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("bowling"));
        // The marker appears by 2.6 seconds. By 3.1 seconds the real ball has replaced the hidden
        // dummy and carries its velocity, including the z of its Rigidbody.
        match.Wait(0.5f);
        Assert.NotNull(GameObject.Find("marker"));
        match.Wait(0.5f);
        GameObject ball = GameObject.FindGameObjectsWithTag("ball").Single();
        Assert.Equal(velocity, ball.GetComponent<ballScript>().velocityOfBall);
        Assert.Equal(velocity.z, ball.GetComponent<Rigidbody>().velocity.z);
        // The machine stands at x -1 when bowling over the wicket and at 1 otherwise.
        Assert.Equal(match.Machine.overTheWicket ? -1 : 1, scene.machine.transform.position.x);
    }

    /// <summary>
    /// With 0 wins the speed lies in -29..-25, and each further 10 wins lowers the minimum by 10
    /// while the maximum holds at -30. Endless mode gives -59..-30.
    /// </summary>
    [Theory]
    [InlineData(0, false, -29, -25)]
    [InlineData(10, false, -39, -30)]
    [InlineData(20, false, -49, -30)]
    [InlineData(0, true, -59, -30)]
    public void EachOverBowlsAtASpeedFromTheSavedWinsOrTheEndlessRange(int wins, bool endless, float min, float max)
    {
        PlayerPrefs.SetInt("numberOfWins", wins);
        // The match is rebuilt after the wins are written, so the new match sees that count.
        match = new Match(new Scene());
        Referee.endlessMode = endless;
        match.Wait(2.1f);
        Assert.Equal("0.1", BallsText);
        Assert.InRange(GameObject.FindGameObjectsWithTag("dummyBall").Single().GetComponent<ballScript>().velocityOfBall.z, min, max);
    }

    [Fact]
    public void AnOverEndsInABreakWithTheOverviewAndClosingItResumesBowling()
    {
        // A six and five misses make 6 runs in the first over, so the current rate is 6. The
        // target of 30 makes the required rate read 6 as well.
        Referee.targetScore = 30;
        match.Bowl("offDrive:boundary");
        for (int i = 0; i < 5; i++) match.Bowl("miss");
        while (!scene.overview.activeSelf) match.Step();
        Assert.Equal("-Break-", BallsText);
        Assert.Equal("current Run rate :6", Text("runrate"));
        Assert.Equal("required run rate:6", Text("reqRunRate"));
        Assert.Equal("wickets remaining:3", Text("wicketsRemaining"));
        Assert.Equal(new[] { 180f, 0, 0, 0, 0 }, scene.overview.GetComponentsInChildren<RectTransform>().Select(r => r.sizeDelta.y));
        // Only the first of the five graph entries, for the one over played, has a height and a
        // label.
        Assert.Equal(new[] { "6", "", "", "", "" }, scene.overview.transform.Find("graph").gameObject.GetComponentsInChildren<Text>().Select(t => t.text));
        match.Machine.CloseOverView();
        // At 1.9 seconds after closing, no ball has come yet, so the break text remains. The next
        // six balls count from 1.1 to 1.6.
        match.Wait(1.9f);
        Assert.Equal("-Break-", BallsText);
        for (int i = 1; i <= 6; i++)
        {
            match.Bowl("miss");
            Assert.Equal("1." + i, BallsText);
        }
    }

    [Fact]
    public void AnEndlessBreakShowsTheScoreAndWicketsWithoutTheGraph()
    {
        Referee.endlessMode = true;
        for (int i = 0; i < 6; i++) match.Bowl("miss");
        while (!scene.overview.activeSelf) match.Step();
        // In endless mode the runrate field shows the score, and reqRunRate holds a single space.
        Assert.Equal("score:0", Text("runrate"));
        Assert.Equal(" ", Text("reqRunRate"));
        Assert.Equal("wickets remaining:3", Text("wicketsRemaining"));
        Assert.False(scene.overview.transform.Find("graph").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(6, 1)]
    [InlineData(7, 0)]
    public void TheLastOverEndsTheMatchAndAReachedTargetIsASavedWin(int target, int wins)
    {
        // With one over, only the sixth ball makes Bowl return false. A target of 6 is reached by
        // the six and saves one win; a target of 7 saves none.
        match.Machine.setNumberOfOvers(1);
        Referee.targetScore = target;
        Assert.True(match.Bowl("offDrive:boundary"));
        for (int i = 0; i < 5; i++) match.Bowl("miss");
        Assert.False(match.Bowl("miss"));
        Assert.StartsWith("score:6", scene.gameOver.GetComponentInChildren<Text>().text);
        Assert.Equal(wins, PlayerPrefs.GetInt("numberOfWins"));
    }

    [Fact]
    public void AnAttackingStrokeLaunchesTheBallAlongTheBatOnceAndTheCameraFollowsIt()
    {
        GameObject ball = BallAtBat();
        Rigidbody body = ball.GetComponent<Rigidbody>();
        AudioSource source = scene.sound.GetComponent<AudioSource>();
        // Playing offDrive before the contact makes the stroke attacking. The ball leaves at 150
        // along the bat's negative right axis, and after one step the camera has turned.
        scene.batsman.GetComponent<Animator>().Play("offDrive");
        EngineHost.Collide(ball, scene.bat);
        Assert.Equal(scene.bat.transform.right * -150f, body.velocity);
        Assert.Equal(0.5f, ball.GetComponent<TrailRenderer>().time);
        match.Step();
        Assert.NotEqual(Quaternion.identity, scene.camera.transform.rotation);
        // On the second contact the velocity is zeroed and the clip cleared. Velocity staying zero
        // shows the launch happens only once, while the bat sound still plays.
        body.velocity = default;
        source.clip = null;
        EngineHost.Collide(ball, scene.bat);
        Assert.Equal(default, body.velocity);
        Assert.Equal("ballHitOnBat", source.clip.name);
        EngineHost.Collide(ball, GameObject.Find("base"));
        Assert.False(ball.activeSelf);
    }

    /// <summary>
    /// The rows cover a defence, an off drive 0.8 seconds into its animation, and an off drive
    /// after the batsman is out. Each leaves the velocity unchanged but still plays the bat sound.
    /// </summary>
    [Theory]
    [InlineData("defense", 0, false)]
    [InlineData("offDrive", 0.8f, false)]
    [InlineData("offDrive", 0, true)]
    public void ADefenceALateStrokeOrAnOutBatsmanDoesNotLaunchTheBall(string stroke, float late, bool isOut)
    {
        GameObject ball = BallAtBat();
        scene.batsman.GetComponent<Animator>().Play(stroke);
        match.Wait(late);
        if (isOut) Referee.PlayerIsOut();
        Vector3 velocity = ball.GetComponent<Rigidbody>().velocity;
        EngineHost.Collide(ball, scene.bat);
        Assert.Equal(velocity, ball.GetComponent<Rigidbody>().velocity);
        Assert.Equal("ballHitOnBat", scene.sound.GetComponent<AudioSource>().clip.name);
    }

    [Fact]
    public void BoundariesScoreSixOrFourCheerAndClapUntilTheNextBall()
    {
        // A six scores 6, cheers, sets each audience group's win to 1 and shows skyHit. A leg
        // drive that bounces and a straight drive to fourLIne add 4 each, so 6 + 4 + 4 = 14.
        match.Bowl("offDrive:boundary");
        Assert.Equal(6, Referee.score);
        Assert.Equal("peopleCheer", scene.sound.GetComponent<AudioSource>().clip.name);
        Assert.All(scene.audienceGroups, g => Assert.Equal(1, g.GetComponent<Animator>().GetInteger("win")));
        Assert.NotNull(GameObject.Find("skyHit"));
        match.Bowl("legDrive:ground,boundary");
        match.Bowl("straightDriveHigh:fourLIne");
        Assert.Equal(14, Referee.score);
        Assert.Equal("score:14 wickets:3", GameObject.Find("score").GetComponent<Text>().text);
        // The next ball resets each audience group's win to 0.
        match.Bowl("miss");
        Assert.All(scene.audienceGroups, g => Assert.Equal(0, g.GetComponent<Animator>().GetInteger("win")));
    }

    /// <summary>
    /// Moving the camera sets the ball's distance from it. Three equal balls must total
    /// 3×min..3×max; for example, z -60 with a grounded drive gives 2 or 3 runs each, so 6..9 in
    /// all.
    /// </summary>
    [Theory]
    [InlineData("onDrive:ground", 0, -6, 1, 2, true)]
    [InlineData("onDrive:ground", 0, -60, 2, 3, true)]
    [InlineData("onDrive:ground", -30, 0, 0, 1, true)]
    [InlineData("onDrive", 0, -6, 2, 3, false)]
    [InlineData("defense:stumps", 0, -60, 0, 0, true)]
    public void ABallInPlayEarnsRunsInTheBandOfItsDistanceFromTheCamera(string shot, float x, float z, int min, int max, bool deadCall)
    {
        // Console output is captured so the test can look for the dead-ball call.
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        scene.camera.transform.position = new Vector3(x, 2, z);
        for (int i = 0; i < 3; i++) match.Bowl(shot);
        Assert.InRange(Referee.score, 3 * min, 3 * max);
        Assert.Equal(deadCall, output.ToString().Contains("call out : ball dead"));
    }

    [Fact]
    public void AWicketPushesTheBailsUpAndTheLastOneEndsAnEndlessMatch()
    {
        // With three wickets in endless mode, the first hit on the stumps leaves 2 and sends the
        // bails upward. The second still returns true, and the third ends the match.
        Referee.endlessMode = true;
        match.Bowl("miss:stumps");
        Assert.All(Scene.Get<GameObject>(match.Machine, "battingEnd").GetComponentsInChildren<Rigidbody>(), b => Assert.True(b.velocity.y > 0));
        Assert.False(Referee.getPlayerStatus());
        Assert.Equal("hitBallOnStump", scene.sound.GetComponent<AudioSource>().clip.name);
        Assert.Equal(2, Referee.remainingWickets());
        Assert.True(match.Bowl("miss:stumps"));
        Assert.False(match.Bowl("miss:stumps"));
        Assert.True(match.Over);
    }

    [Fact]
    public void ClickingTheTutorialButtonClosesThePanel()
    {
        match.Step();
        // Invoking onClick runs the button's listeners directly, with no pointer event.
        scene.tutorial.GetComponent<Button>().onClick.Invoke();
        Assert.False(scene.tutorial.activeSelf);
    }

    [Fact]
    public void TheAdPanelClosesWhenItsVideoHasPlayed()
    {
        // The ad panel is open at 2.9 seconds and closed by 3.1 seconds.
        match.Wait(2.9f);
        Assert.True(scene.adPanel.activeSelf);
        match.Wait(0.2f);
        Assert.False(scene.adPanel.activeSelf);
    }

    [Fact]
    public void DraggingMovesTheObjectToTheMousePointOnTheZeroPlane()
    {
        Input.mousePosition = new Vector3(500, 400, 0);
        // The expected position is the pointer's world point with z forced to 0.
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        scene.draggable.GetComponent<dragAsULike>().OnBeginDrag();
        Assert.Equal(new Vector3(point.x, point.y, 0), scene.draggable.transform.position);
    }

    [Fact]
    public void ACloudTurnsToFaceTheCameraEveryFrame()
    {
        // A probe at the cloud's position that looks at the camera gives the expected rotation.
        // Camera x values of 0 and 30 check that the cloud turns again after the camera moves.
        GameObject probe = new GameObject();
        for (int i = 0; i < 2; i++)
        {
            scene.camera.transform.position = new Vector3(i * 30, 2, -6);
            match.Step();
            probe.transform.position = scene.cloud.transform.position;
            probe.transform.LookAt(scene.camera.transform);
            Assert.Equal(probe.transform.rotation, scene.cloud.transform.rotation);
        }
    }
}
