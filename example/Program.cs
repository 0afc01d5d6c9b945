// The start: does the engine's part for one scene through the engine stand-in (builds the scene
// as the editor would, runs its frames) and hands the player's input to the game's scripts.
// Usage: dotnet run --project example [url for the connection check]
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using Assets.DrTraining.Scripts.UI;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// One step is 1/60 s, about 0.0167. Every RunFrame call below is given this step, so the 120-frame
// loops are the two seconds the exercise heading speaks of.
const float FRAME = 1 / 60f;
// The results scene is loaded first, so the first report prints SteadinessResults as the active
// scene. The last report then shows the scene that BackToAllGames switches to.
SceneManager.LoadScene("SteadinessResults");

// ---------- The scene, as the inspector holds it ----------
CLoadingAdvice l_advice = new GameObject("LoadingAdvice").AddComponent<CLoadingAdvice>();
// Both children are wired before any frame runs. The loading advice test checks that the first
// frame switches them: the overlay goes off unless _doNotInitialize is set, and the
// lost-connection warning goes on when the network is unreachable.
l_advice._childAdvice = new GameObject("ChildAdvice");
l_advice._lostConectionAdvice = new GameObject("LostConectionAdvice");

CAudioManager l_audio = new GameObject("AudioManager").AddComponent<CAudioManager>();
// AudioClip.Create takes the sample count, channels and frequency. So "Ambiente" is 44100 * 60
// samples at 44100 Hz, which is 60 s of stereo. "Button2" is 11025 samples at 44100 Hz, which is a
// quarter-second mono click.
l_audio._musicList = new[] { new AudioSerial { hash = "Ambiente", clip = AudioClip.Create("Ambiente", 44100 * 60, 2, 44100, false) } };
l_audio._sfxList = new[] { new AudioSerial { hash = "Button2", clip = AudioClip.Create("Button2", 11025, 1, 44100, false) } };
// The mixer must exist because MusicControl and SfxControl are later checked by reading "musicVol"
// and "fxVol" back from _masterMixer.
l_audio._masterMixer = new AudioMixer();
l_audio._musicMixer = new AudioMixerGroup();
l_audio._fxMixer = new AudioMixerGroup();
// _playSongOfAwake is private, so it is set by reflection. With it true, the first frame starts
// the "Ambiente" music that the first report reads from _musicSource.
typeof(CAudioManager).GetField("_playSongOfAwake", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(l_audio, true);

SteadinessManager l_steadiness = new GameObject("SteadinessManager").AddComponent<SteadinessManager>();
// Only the instrument is moved. It starts at x = 3 and drifts during the exercise, and the manager
// samples its distance to the target each active frame.
l_steadiness._objeto1 = new GameObject("Instrument").transform;
l_steadiness._objeto2 = new GameObject("Target").transform;
l_steadiness._objeto1.position = new Vector3(3, 0, 0);
l_steadiness._sMin = 0;
l_steadiness._sMax = 0.1f;

GlobalScenaryData l_global = new GameObject("GlobalScenaryData").AddComponent<GlobalScenaryData>();
// Seven skills get Ids 1 to 7, with one bar and one name label each, so the three arrays must stay
// the same length.
string[] l_skillNames = { "Tracking", "Vertical drive", "Stability", "Agility", "Periscoping", "Telescoping", "Farsight" };
CSkillsStatisticsResume l_skills = new GameObject("SkillsStatisticsResume").AddComponent<CSkillsStatisticsResume>();
l_skills._habilidadesPanel = new GameObject("HabilidadesPanel");
l_skills._loadingPanel = new GameObject("LoadingPanel");
l_skills._barras = new RectTransform[l_skillNames.Length];
l_skills._skillsName = new Text[l_skillNames.Length];
for (int i = 0; i < l_skillNames.Length; i++)
{
    // Id = i + 1 matches the server's SkillScore Ids. The best-skill parser puts each score at the
    // index equal to its Id.
    l_global._skillsData.Add(new SSkillData { Id = i + 1, Name = l_skillNames[i] });
    l_skills._barras[i] = new GameObject("Bar" + i).AddComponent<RectTransform>();
    l_skills._skillsName[i] = NewText("SkillName" + i);
}
CLocalAuthentication l_authentication = new GameObject("LocalAuthentication").AddComponent<CLocalAuthentication>();
// TurnOnPanel scales this panel. The skills test expects its x scale to reach 1 within half a
// second.
l_authentication._overallPanel = new GameObject("OverallPanel").AddComponent<RectTransform>();

CResultsPanel l_results = new GameObject("ResultsPanel").AddComponent<CResultsPanel>();
// The scene loader sits on the results panel's own object, and BackToAllGames loads the next scene
// through it.
l_results._sceneLoader = l_results.gameObject.AddComponent<CSceneLoader>();
l_results._exerciceName = NewText("ExerciceName");
l_results._distance = NewText("Distance");
l_results._time = NewText("Time");
l_results._accuracy = NewText("Accuracy");

CBallImageCentering l_ball = new GameObject("BallImage").AddComponent<CBallImageCentering>();
l_ball._animationCode = "BallCentered";

GameObject l_simulateObject = new GameObject("SimulatePanel");
// The object is inactive before the panel is added. Its enable step, which reads the stored
// "UserLevel", therefore first runs when the player's input section activates it.
l_simulateObject.SetActive(false);
CSimulatePanel l_simulate = l_simulateObject.AddComponent<CSimulatePanel>();
l_simulate._simulateLocked = l_simulateObject.AddComponent<Image>();
l_simulate._simulateUnlocked = l_simulateObject.AddComponent<Image>();

// ---------- The first frame: every Start runs ----------
StandInHost.RunFrame(FRAME);
Console.WriteLine("== Scene started: " + SceneManager.GetActiveScene().name);
Console.WriteLine("Loading overlay on: " + l_advice._childAdvice.activeSelf + "; lost connection warning on: " + l_advice._lostConectionAdvice.activeSelf);
// _musicSource is private too, so reflection reads it to report the clip and whether it plays.
AudioSource l_musicSource = (AudioSource)typeof(CAudioManager).GetField("_musicSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(l_audio);
Console.WriteLine("Music playing: " + l_musicSource.clip.name + ", " + l_musicSource.isPlaying);
Console.WriteLine("Skills loading panel on: " + l_skills._loadingPanel.activeSelf + "; skills panel on: " + l_skills._habilidadesPanel.activeSelf);

// ---------- The steadiness exercise: the instrument drifts 0.01 a frame for two seconds ----------
float l_startTime = Time.time;
// From here each RunFrame adds one distance sample to the variance until PauseSteadiness is
// called.
l_steadiness.StartSteadiness();
for (int i = 0; i < 120; i++)
{
    // The instrument moves before each frame, so the samples grow steadily: 120 × 0.01 gives 1.2
    // units of drift, from x = 3 to about 4.2.
    l_steadiness._objeto1.position += new Vector3(0.01f, 0, 0);
    StandInHost.RunFrame(FRAME);
}
// Pausing first keeps later frames from changing the variance that the results are built from.
l_steadiness.PauseSteadiness();
// The name's spaces are trimmed. Going by the results test, 3.456 shows as "3.46 mm", 12.5 as
// "12.5''" and 80 as "80 points".
l_results.SetExerciceName(" Steadiness ");
l_results.SetDistance(l_steadiness._dist);
l_results.SetTime(Time.time - l_startTime);
// The score is an int. The steadiness test gives 100 at zero variance and less as the variance
// grows.
l_results.SetAccuracy(l_steadiness.EstimatorSteadinessNormalized());
// "0.####" prints at most four decimals.
Console.WriteLine("== Results panel (variance " + l_steadiness._steadinessEstimator.ToString("0.####") + ")");
Console.WriteLine(l_results._exerciceName.text + " | " + l_results._distance.text + " | " + l_results._time.text + " | " + l_results._accuracy.text);

// ---------- The server's best skill results, shown on the skills panel ----------
string l_answer = "<BestSkillsResults>"
    + "<SkillScore><Id>1</Id><Score>80</Score></SkillScore><SkillScore><Id>2</Id><Score>45</Score></SkillScore>"
    + "<SkillScore><Id>3</Id><Score>120</Score></SkillScore><SkillScore><Id>4</Id><Score>0</Score></SkillScore>"
    + "<SkillScore><Id>5</Id><Score>60</Score></SkillScore><SkillScore><Id>6</Id><Score>95</Score></SkillScore>"
    + "</BestSkillsResults>";
// Ids 1 to 6 fill indexes 1 to 6. Index 0 stays 0, and the absent Id 7 gives -1. The list is
// therefore 0, 80, 45, 120, 0, 60, 95, -1.
List<int> l_values = XMLRequestResponsesParser.XMLGetBestSkillResultsParse(l_answer);
Console.WriteLine("== Best skill results: " + string.Join(", ", l_values));
// Going by the skills test, label i gets the name with the i-th smallest Id. Bar i takes the value
// at index i + 1, capped at 100, and -1 gives 0. Here the widths are 80, 45, 100, 0, 60, 95 and 0.
l_skills.ActualizarPanel(l_values);
l_skills.TurnOnPanel(l_authentication);
for (int i = 0; i < 120; i++)
{
    StandInHost.RunFrame(FRAME);
}
Console.WriteLine("Skills loading panel on: " + l_skills._loadingPanel.activeSelf + "; skills panel on: " + l_skills._habilidadesPanel.activeSelf + "; overall panel scale: " + l_authentication._overallPanel.localScale.x);
for (int i = 0; i < l_skills._barras.Length; i++)
{
    Console.WriteLine("  " + l_skills._skillsName[i].text + ": bar width " + l_skills._barras[i].localScale.x);
}

// ---------- The local scenarios and the connection check ----------
CPersistence l_persistence = CPersistence.GetInstance();
// The average counts only scores of 100 or less. This record skips 255 and averages 80, 90, 70, 60
// and 50 to 70. The second record counts all six of its scores and averages highest.
l_persistence._scenaryList.Add(new SScenary("", 1, 80, 90, 255, 70, 60, 50));
l_persistence._scenaryList.Add(new SScenary("", 1, 90, 95, 85, 80, 75, 70));
l_persistence._scenaryList.Add(new SScenary("", 1, 40, 50, 60, 70, 80, 90));
// With the local code, GetAbsoluteBestScenary stores the first record with the highest average in
// _bestScenary. On an empty list it leaves null there.
l_persistence.GetAbsoluteBestScenary(GameConstants.LOCAL_REQUEST_CODE);
Console.WriteLine("== Best local scenario average: " + l_persistence._bestScenary._overallPromedy);
// The check runs only when a URL is given on the command line.
if (args.Length > 0)
{
    bool l_checked = false;
    // The wrapper yields to the check's coroutine and sets the flag only after the check has
    // ended.
    IEnumerator CheckConnection()
    {
        yield return l_persistence.CheckIfConnectionAvailable(args[0]);
        l_checked = true;
    }
    l_persistence.StartCoroutine(CheckConnection());
    // Coroutines advance only inside RunFrame, and the request needs real time. The loop therefore
    // sleeps 10 ms between frames until the flag is set.
    while (!l_checked)
    {
        Thread.Sleep(10);
        StandInHost.RunFrame(FRAME);
    }
    // WWWRequester._result holds the outcome. The persistence test gets true for an HTTP 200
    // answer and false for a 404.
    Console.WriteLine("Connection to " + args[0] + " available: " + WWWRequester._result);
}
Console.WriteLine("Connected (reachability): " + l_advice._isConnected + "; lost connection warning on: " + l_advice._lostConectionAdvice.activeSelf);

// ---------- The player's input ----------
l_audio.MusicControl();
l_audio.SfxControl();
l_audio._masterMixer.GetFloat("musicVol", out float l_musicVolume);
l_audio._masterMixer.GetFloat("fxVol", out float l_fxVolume);
Console.WriteLine("== Music and effects buttons: musicVol " + l_musicVolume + ", fxVol " + l_fxVolume);
l_audio.MusicControl();
l_audio.SfxControl();
l_audio._masterMixer.GetFloat("musicVol", out l_musicVolume);
l_audio._masterMixer.GetFloat("fxVol", out l_fxVolume);
Console.WriteLine("Pressed again: musicVol " + l_musicVolume + ", fxVol " + l_fxVolume);

// The listener is added before EndAnimation, so it receives this ball's code, "BallCentered".
CDelegates.OnAnimationEnd += _code => Console.WriteLine("Animation end listener got: " + _code);
l_ball.EndAnimation();

// With no "UserLevel" stored, enabling shows the locked image and hides the unlocked one.
l_simulateObject.SetActive(true);
Console.WriteLine("Simulate panel, no level stored: locked " + l_simulate._simulateLocked.enabled + ", unlocked " + l_simulate._simulateUnlocked.enabled);
// Storing level 0 alone changes nothing on screen. Deactivating and reactivating reruns the enable
// step, which now shows the unlocked image.
PlayerPrefs.SetInt("UserLevel", 0);
l_simulateObject.SetActive(false);
l_simulateObject.SetActive(true);
Console.WriteLine("Simulate panel, level 0 stored: locked " + l_simulate._simulateLocked.enabled + ", unlocked " + l_simulate._simulateUnlocked.enabled);

// BackToAllGames makes "AllGamesPanel" the active scene. The null comparisons then report which
// components outlived the load, and the loading advice test expects the advice to survive.
l_results.BackToAllGames();
StandInHost.RunFrame(FRAME);
Console.WriteLine("== Back to all games: active scene " + SceneManager.GetActiveScene().name + "; results panel kept: " + (l_results != null) + "; loading advice kept: " + (l_advice != null));

// Each label gets its own GameObject, named after it.
static Text NewText(string _name)
{
    return new GameObject(_name).AddComponent<Text>();
}//NewText()
