/*
 * Each test opens a scene through Play, drives it with tap, key, click and wait commands, and
 * checks either the printed "Name: value" lines or the state of scene objects. Where behaviour
 * differs by platform, a test opens the same scene a second time with the android flag and
 * compares the two.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 23 to 28: the test scenes.</summary>
public class TestSceneTests
{
    [Fact]
    public void AminCamAddsLinesClearsAndQuitsOnEscape()
    {
        var play = new Play("amincam");
        play.Do("tap keyrecieve hello");
        // The "\\n" sequences are a backslash and n, so the printed text shows each added line
        // after an escaped newline.
        Assert.Contains("ScreenText: \\nhello\\nworld", play.Do("tap keyrecieve world"));
        // A tap with no argument still adds a line, which leaves a trailing newline.
        Assert.Contains("ScreenText: \\nhello\\nworld\\n", play.Do("tap keyrecieve"));
        var after = play.Do("wait", "tap clearText");
        // After the wait, the first printed line of clearText is expected to be an
        // ArgumentNullException, and the text is expected to be shown empty.
        Assert.StartsWith("ArgumentNullException: ", after[0]);
        Assert.Contains("ScreenText: ", after);
        play.Do("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void AndroidComShowsResultsAndCallsTheActivityOnlyOnAndroid()
    {
        var play = new Play("androidcom");
        Assert.Contains("ResultText: ASKY", play.Out);
        Assert.Contains("ResultText: hi there", play.Do("tap ResultFromAndroid hi there"));
        // Off Android, CallAndroid prints nothing.
        Assert.Empty(play.Do("tap CallAndroid"));
        var android = new Play("androidcom", android: true);
        Assert.Contains("Android: CurrentActivity.AnswerToUnity()", android.Do("tap CallAndroid"));
    }

    [Fact]
    public void JavaCallShowsWindowOffAndroidAndTheJavaAnswerOnAndroid()
    {
        Assert.Contains("Text: Window!", new Play("javacall").Do("tap BtnClick openCamera"));
        var android = new Play("javacall", android: true).Do("tap BtnClick openCamera");
        Assert.Contains("Android: currentActivity.openCamera(test)", android);
        Assert.Contains("Text: \\ncurrentActivity.openCamera(test)", android);
    }

    [Fact]
    public void SelfNumberLogsTheTotal() => Assert.Contains("Total ::: 1227365", new Play("selfnumber").Out);

    [Fact]
    public void RaycastTurnsThePlayerToTheClickedGroundPointWithinASecond()
    {
        var play = new Play("raycast");
        play.Do("click 720 640", "wait 1");
        var facing = Play.Obj("Player").transform.rotation * Vector3.forward;
        // A facing vector of (1, 0) means the player looks along +x one second after the click at
        // (720, 640).
        Play.Near(1, facing.x);
        Play.Near(0, facing.z);
    }

    [Fact]
    public void BoxRotTakesAStateWithItsRotation()
    {
        new Play("boxrot");
        var state = Play.Get<BoxRotControlScript>("BoxRot").boxState;
        // The state's integer value indexes the three expected rotations, so state 0 expects no
        // rotation, 1 expects z at 90 and 2 expects x at 90.
        var expected = new[] { new Vector3(0, 0, 0), new Vector3(0, 0, 90), new Vector3(90, 0, 0) }[(int)state];
        var angles = Play.Obj("Box").transform.localEulerAngles;
        Play.Near(expected.x, angles.x, 0.1f);
        Play.Near(expected.z, angles.z, 0.1f);
    }
}
