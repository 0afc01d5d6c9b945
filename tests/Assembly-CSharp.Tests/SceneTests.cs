/*
 * Each test builds GameObjects, wires the inspector fields by hand, and runs frames through
 * StandInHost. It then asserts on UI state, on private fields read by reflection, or on the active
 * scene. The constructor clears StandInHost so objects from one test never run in the next. Frames
 * steps 0.02 s at a time. Some tests unsubscribe static listeners so they do not leak into later
 * tests.
 */
using System.Reflection;
using Assets.DrTraining.Scripts.UI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The panels and managers, added to GameObjects and run through the stand-in's frames.
/// </summary>
public class SceneTests
{
    public SceneTests()
    {
        StandInHost.Clear();
    }

    private static void Frames(float _seconds)
    {
        // The loop runs while the summed time is below _seconds. Because 0.02f is not exact in
        // binary, 0.5 gives about 25 frames rather than exactly 25.
        for (float l_time = 0; l_time < _seconds; l_time += 0.02f)
        {
            StandInHost.RunFrame(0.02f);
        }
    }

    private static T Add<T>(string _name) where T : Component => new GameObject(_name).AddComponent<T>();

    /// <summary>
    /// Reads a private instance field of the object's runtime type. A wrong name makes GetField
    /// return null, and the call then throws.
    /// </summary>
    private static object Private(object _target, string _field) =>
        _target.GetType().GetField(_field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_target);

    [Fact]
    public void ResultsPanelFormatsAndGoesBackToAllGames()
    {
        CResultsPanel l_panel = Add<CResultsPanel>("Results");
        l_panel._sceneLoader = l_panel.gameObject.AddComponent<CSceneLoader>();
        (l_panel._exerciceName, l_panel._distance, l_panel._time, l_panel._accuracy) = (Add<Text>("N"), Add<Text>("D"), Add<Text>("T"), Add<Text>("A"));
        l_panel.SetExerciceName(" Tracking ");
        l_panel.SetDistance(3.456f);
        l_panel.SetTime(12.5f);
        l_panel.SetAccuracy(80);
        // The name is trimmed, 3.456 rounds to two decimals before " mm", 12.5 gets two
        // apostrophes, and 80 gets " points".
        Assert.Equal(("Tracking", "3.46 mm", "12.5''", "80 points"), (l_panel._exerciceName.text, l_panel._distance.text, l_panel._time.text, l_panel._accuracy.text));
        // The scene changes at once, with no frame in between.
        l_panel.BackToAllGames();
        Assert.Equal("AllGamesPanel", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SteadinessSamplesEachActiveFrameAndScores()
    {
        SteadinessManager l_manager = Add<SteadinessManager>("Steadiness");
        (l_manager._objeto1, l_manager._objeto2) = (new GameObject("A").transform, new GameObject("B").transform);
        (l_manager._sMin, l_manager._sMax) = (0.5f, 4);
        l_manager.StartSteadiness();
        // B stays at the origin, so the two samples are distances 4 and 6. Their mean is 5, and
        // the variance ((4-5)² + (6-5)²) / 2 is 1.
        l_manager._objeto1.position = new Vector3(4, 0, 0);
        StandInHost.RunFrame(0.02f);
        l_manager._objeto1.position = new Vector3(6, 0, 0);
        StandInHost.RunFrame(0.02f);
        Assert.Equal(1, l_manager._steadinessEstimator, 4);
        int l_score = l_manager.EstimatorSteadinessNormalized();
        l_manager.PauseSteadiness();
        l_manager._objeto1.position = new Vector3(10, 0, 0);
        // While paused, the move to 10 and the frame add no sample, so the variance stays 1.
        StandInHost.RunFrame(0.02f);
        Assert.Equal(1, l_manager._steadinessEstimator, 4);
        l_manager.ResumeSteadiness();
        // After resuming, the distance 10 joins 4 and 6. The mean becomes about 6.67 and the
        // variance about 6.22, which is more than 1, so the score drops.
        StandInHost.RunFrame(0.02f);
        Assert.True(l_manager._steadinessEstimator > 1);
        Assert.True(l_manager.EstimatorSteadinessNormalized() < l_score && l_score < 100);
        // Resetting clears the samples: the variance is 0 and the score is 100.
        l_manager.ResetSteadiness();
        Assert.Equal(0, l_manager._steadinessEstimator);
        Assert.Equal(100, l_manager.EstimatorSteadinessNormalized());
    }

    [Fact]
    public void SkillsPanelNamesAndGrowsTheBars()
    {
        GlobalScenaryData l_global = Add<GlobalScenaryData>("Global");
        CSkillsStatisticsResume l_panel = Add<CSkillsStatisticsResume>("Skills");
        (l_panel._habilidadesPanel, l_panel._loadingPanel) = (new GameObject("Skills"), new GameObject("Loading"));
        l_panel._barras = new RectTransform[4];
        l_panel._skillsName = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // The Ids are added from 4 down to 1. The labels still come out as Skill1 to Skill4,
            // so names are placed in Id order.
            l_global._skillsData.Add(new SSkillData { Id = 4 - i, Name = "Skill" + (4 - i) });
            l_panel._barras[i] = Add<RectTransform>("Bar");
            l_panel._skillsName[i] = Add<Text>("Name");
        }
        CLocalAuthentication l_authentication = Add<CLocalAuthentication>("Authentication");
        l_authentication._overallPanel = Add<RectTransform>("Overall");
        StandInHost.RunFrame(0.02f);
        Assert.True(l_panel._loadingPanel.activeSelf && !l_panel._habilidadesPanel.activeSelf);
        // Index 0 is not used. The bars take 80, 150 capped to 100, -1 shown as 0, and 0.
        l_panel.ActualizarPanel(new List<int> { 0, 80, 150, -1, 0 });
        Assert.Equal(new[] { "Skill1", "Skill2", "Skill3", "Skill4" }, l_panel._skillsName.Select(t => t.text));
        l_panel.TurnOnPanel(l_authentication);
        Assert.True(!l_panel._loadingPanel.activeSelf && l_panel._habilidadesPanel.activeSelf);
        // After half a second the overall panel's scale has reached 1. After about 1.6 s in all,
        // the bars hold their final widths.
        Frames(0.5f);
        Assert.Equal(1, l_authentication._overallPanel.localScale.x);
        Frames(1.1f);
        Assert.Equal(new float[] { 80, 100, 0, 0 }, l_panel._barras.Select(b => b.localScale.x));
    }

    [Fact]
    public void BallAnimationEventHandsItsCodeToListeners()
    {
        CBallImageCentering l_ball = Add<CBallImageCentering>("Ball");
        l_ball._animationCode = "Centered";
        // With no listener subscribed, EndAnimation still runs without throwing.
        l_ball.EndAnimation();
        string l_received = null;
        Action<string> l_listener = _code => l_received = _code;
        CDelegates.OnAnimationEnd += l_listener;
        l_ball.EndAnimation();
        // OnAnimationEnd is static, so the listener is removed before other tests run.
        CDelegates.OnAnimationEnd -= l_listener;
        Assert.Equal("Centered", l_received);
    }

    [Fact]
    public void LoadingAdviceFollowsReachabilityAndSurvivesSceneLoads()
    {
        CLoadingAdvice l_advice = Add<CLoadingAdvice>("Advice");
        CLoadingAdvice l_kept = Add<CLoadingAdvice>("Kept");
        // With _doNotInitialize set, the first frame leaves this overlay on while it turns the
        // other one off.
        l_kept._doNotInitialize = true;
        foreach (CLoadingAdvice l_each in new[] { l_advice, l_kept })
        {
            (l_each._childAdvice, l_each._lostConectionAdvice) = (new GameObject("Child"), new GameObject("Lost"));
        }
        // Reachability is set before the first frame, so that frame already turns on the
        // lost-connection warning.
        Application.internetReachability = NetworkReachability.NotReachable;
        StandInHost.RunFrame(0.02f);
        Assert.True(!l_advice._childAdvice.activeSelf && l_kept._childAdvice.activeSelf);
        Assert.True(l_advice._lostConectionAdvice.activeSelf);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // Within 1.1 s of the network becoming reachable again, the warning is cleared.
        Frames(1.1f);
        Assert.False(l_advice._lostConectionAdvice.activeSelf);
        l_advice.On();
        Assert.True(l_advice._childAdvice.activeSelf);
        l_advice.Off();
        Assert.False(l_advice._childAdvice.activeSelf);
        // The advice component outlives the scene load.
        SceneManager.LoadScene("AllGamesPanel");
        Assert.True(l_advice != null);
    }

    [Fact]
    public void AudioManagerPlaysStopsAndMutes()
    {
        CAudioManager l_audio = Add<CAudioManager>("Audio");
        l_audio._musicList = new[] { new AudioSerial { hash = "Ambiente", clip = AudioClip.Create("Ambiente", 44100, 1, 44100, false) } };
        l_audio._sfxList = new[] { new AudioSerial { hash = "Button2", clip = AudioClip.Create("Button2", 11025, 1, 44100, false) },
            new AudioSerial { hash = "Drill", clip = AudioClip.Create("Drill", 44100, 1, 44100, false) } };
        l_audio._masterMixer = new AudioMixer();
        typeof(CAudioManager).GetField("_playSongOfAwake", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(l_audio, true);
        // Stopping before the first frame does not keep the song from starting on that frame.
        l_audio.StopMusic();
        StandInHost.RunFrame(0.02f);
        AudioSource l_music = (AudioSource)Private(l_audio, "_musicSource");
        Assert.True(l_music.isPlaying && l_music.clip.name == "Ambiente");
        l_audio.StopMusic();
        Assert.False(l_music.isPlaying);

        List<AudioSource> l_sources = (List<AudioSource>)Private(l_audio, "_SFXsources");
        l_audio.PlaySFXSimple("Button2");
        AudioSource l_click = l_sources[0];
        Assert.True(l_click.isPlaying);
        // The click is 11025 samples at 44100 Hz, a quarter second. Within 0.3 s its source is
        // destroyed and compares equal to null.
        Frames(0.3f);
        Assert.True(l_click == null);
        // An unknown hash still adds a source to _SFXsources, and that source is gone after one
        // frame.
        l_audio.PlaySFX("Unknown");
        AudioSource l_silent = l_sources.Last();
        StandInHost.RunFrame(0.02f);
        Assert.True(l_silent == null);
        l_audio.PlaySFX("Drill", true);
        l_audio.PlaySFX("Drill", true);
        l_audio.PlaySFX("Button2", true);
        // The three looping sources are Drill, Drill and Button2, in that order.
        List<AudioSource> l_loops = l_sources.TakeLast(3).ToList();
        l_audio.StopSFX("Drill");
        StandInHost.RunFrame(0.02f);
        // StopSFX removes only the first Drill source. The second Drill and the Button2 loop keep
        // playing until StopAllSFX.
        Assert.Equal(new[] { false, true, true }, l_loops.Select(s => s != null));
        l_audio.StopAllSFX();
        StandInHost.RunFrame(0.02f);
        Assert.All(l_loops, s => Assert.True(s == null));

        l_audio.MusicControl();
        l_audio.SfxControl();
        l_audio._masterMixer.GetFloat("musicVol", out float l_musicVolume);
        l_audio._masterMixer.GetFloat("fxVol", out float l_fxVolume);
        // The first press of each button gives -80 for both volumes. The second press gives -20
        // and -13.
        Assert.Equal((-80f, -80f), (l_musicVolume, l_fxVolume));
        l_audio.MusicControl();
        l_audio.SfxControl();
        l_audio._masterMixer.GetFloat("musicVol", out l_musicVolume);
        l_audio._masterMixer.GetFloat("fxVol", out l_fxVolume);
        Assert.Equal((-20f, -13f), (l_musicVolume, l_fxVolume));
    }

    [Fact]
    public void SimulatePanelFollowsTheStoredLevelOnEnable()
    {
        GameObject l_object = new GameObject("Simulate");
        // The object is inactive before the panel is added, so its enable step first runs on
        // activation. With no level stored, the locked image shows.
        l_object.SetActive(false);
        CSimulatePanel l_panel = l_object.AddComponent<CSimulatePanel>();
        (l_panel._simulateLocked, l_panel._simulateUnlocked) = (l_object.AddComponent<Image>(), l_object.AddComponent<Image>());
        l_object.SetActive(true);
        Assert.True(l_panel._simulateLocked.enabled && !l_panel._simulateUnlocked.enabled);
        PlayerPrefs.SetInt("UserLevel", 0);
        // Toggling enabled reruns the enable step. With level 0 now stored, it shows the unlocked
        // image.
        l_panel.enabled = false;
        l_panel.enabled = true;
        Assert.True(!l_panel._simulateLocked.enabled && l_panel._simulateUnlocked.enabled);
    }
}
