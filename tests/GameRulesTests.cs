using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameRulesTests
{
    private WhiteBall _ball;
    private GameObject _cue;

    /// <summary>The cue rests at (-3, 0, -4), 5 from the ball, so the shot runs along (0.6, 0, 0.8).</summary>
    private void StartTable()
    {
        Engine.Start(("Table", () =>
        {
            _cue = new GameObject("Cue");
            _cue.tag = "Cue";
            _cue.AddComponent<MeshRenderer>();
            _cue.transform.position = new Vector3(-3f, 0f, -4f);
            _ball = new GameObject("WhiteBall").AddComponent<WhiteBall>();
            _ball.gameObject.AddComponent<Rigidbody>();
        }));
        Engine.Frame();
    }

    private static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void ShotStrikesTheBallWithItsStrengthAlongTheLineFromTheCue()
    {
        StartTable();
        _ball.cuestr = 450;
        _ball.Force();
        _ball.FixedUpdateShoot();
        Vector3 velocity = _ball.GetComponent<Rigidbody>().velocity;
        // The stand-in's physics turns a force of 450 into a speed of 450 × 0.02 = 9.
        Assert.Equal(9f * 0.6f, velocity.x, 3);
        Assert.Equal(0f, velocity.y, 3);
        Assert.Equal(9f * 0.8f, velocity.z, 3);
    }

    [Fact]
    public void CueSwingsAlongTheLineAndComesBackBehindTheBallOnceItRests()
    {
        StartTable();
        _ball.Force();
        _ball.cueTransfromX = -0.15f;
        Engine.Frame();
        Assert.Equal(-3.09f, _cue.transform.position.x, 3);
        Assert.Equal(-4.12f, _cue.transform.position.z, 3);
        _ball.cueTransfromX = 0f;
        _ball.cuestr = 300;
        _cue.GetComponent<MeshRenderer>().enabled = false;
        _ball.FixedUpdateShoot();
        Engine.Run(1f);
        Assert.False(_cue.GetComponent<MeshRenderer>().enabled);
        Engine.Run(10f);
        Assert.True(_ball.GetComponent<Rigidbody>().IsSleeping());
        Assert.True(_cue.GetComponent<MeshRenderer>().enabled);
        Vector3 ball = _ball.transform.position;
        Assert.True(ball.z > 1f);
        Assert.Equal(ball.x - 3f, _cue.transform.position.x, 3);
        Assert.Equal(ball.z - 4f, _cue.transform.position.z, 3);
    }

    [Fact]
    public void ClickIsSilentWhileSoundIsOff()
    {
        Engine.Start(("Menu", () => new GameObject("SoundManager").AddComponent<AudioSource>().gameObject.AddComponent<SoundManager>()));
        SoundManager soundManager = UnityEngine.Object.FindObjectOfType<SoundManager>();
        PlayerPrefs.SetInt("Sound", 0);
        Assert.Equal("", Output(soundManager.Btn_Click));
        PlayerPrefs.SetInt("Sound", 1);
        Assert.Contains("Sound: SoundManager plays", Output(soundManager.Btn_Click));
    }
}
