using System.Linq;
using EncryptSystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Plays the steps game (the example's home scene) as a player would.</summary>
static class Home
{
    public static HomeManger Mgr => Play.Get<HomeManger>("HomeManager");
    public static StepScript Next => Mgr.stepList[0].GetComponent<StepScript>();
    public static int Score => int.Parse(Play.Get<Text>("ScoreText").text);
    public static string Saved(string key) => EncryptC.GetString(key, EncryptC.SecKey());
    public static bool Fever => Play.Field<bool>(Mgr, "isFever");

    /// <summary>Starts a run with the tutorial switched off.</summary>
    public static Play Run(string data = null)
    {
        var play = new Play("home", data: data);
        play.Do("tap TutOnOff", "tap PlayGame", "wait 0.6");
        return play;
    }

    /// <summary>Jumps onto the next step with its colour, or with the other colour; waits out a colour change first.</summary>
    public static void Jump(Play play, bool right = true)
    {
        while (!right && Next.sClr == stepClr.grey) Jump(play);
        while (Next.isColorChange && !Next.isGrey && Next.ringScaleVal + Next.colorChageSpeed * 0.45f >= 1) play.Do("wait 0.1");
        bool red = Next.sClr == stepClr.red;
        play.Do(red == right ? "tap ClickLeftCon" : "tap ClickRightCon", "wait 0.4");
    }

    public static void Mix(Play play) => play.Do("tap ClickLeftCon", "wait 0.03", "tap ClickRightCon", "wait 0.4");

    /// <summary>Taps the colours the tutorial asks for: red, blue, both, twice, then the hinted colour three times.</summary>
    public static void Tutorial(Play play)
    {
        play.Do("tap PlayGame", "wait 0.6");
        for (int round = 0; round < 2; round++)
        {
            play.Do("tap ClickLeftCon", "wait 0.4", "tap ClickRightCon", "wait 0.4");
            Mix(play);
        }
        for (int i = 0; i < 3; i++)
            play.Do(Mgr.redTextScale.enabled ? "tap ClickLeftCon" : "tap ClickRightCon", "wait 0.4");
        play.Do("wait 3");
    }

    /// <summary>Dies on a wrong colour and declines the continue, reaching the game end.</summary>
    public static void End(Play play)
    {
        Jump(play, right: false);
        play.Do("wait 1", "tap InGameEnd");
    }
}
