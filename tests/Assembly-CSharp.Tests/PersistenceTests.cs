/*
 * These tests cover CPersistence's single instance and its choice of best scenario, the connection
 * check, the record ids and the skills parser's console log. The connection check runs against a
 * local HttpListener, and frames are pumped until its coroutine ends.
 */
using System.Collections;
using System.Net;
using UnityEngine;
using Xunit;

/// <summary>
/// CPersistence, the local records and the connection check.
/// </summary>
public class PersistenceTests
{
    public PersistenceTests()
    {
        // xUnit builds a new class instance per test, so StandInHost is cleared before every test.
        StandInHost.Clear();
    }

    [Fact]
    public void GetInstanceCreatesOneInstanceWithAnEmptyList()
    {
        CPersistence l_persistence = CPersistence.GetInstance();
        Assert.Same(l_persistence, CPersistence.GetInstance());
        l_persistence.GetAbsoluteBestScenary(GameConstants.LOCAL_REQUEST_CODE);
        // With no records, no best scenario is chosen.
        Assert.Null(l_persistence._bestScenary);
    }

    [Fact]
    public void BestScenaryIsTheFirstHighestOfTheCurrentList()
    {
        CPersistence l_persistence = CPersistence.GetInstance();
        l_persistence._scenaryList.Add(new SScenary("", 1, 90, 90, 90, 90, 90, 90));
        l_persistence.GetAbsoluteBestScenary(GameConstants.LOCAL_REQUEST_CODE);
        SScenary l_first = new SScenary("", 1, 60, 60, 60, 60, 60, 60);
        // After the list is replaced, the choice comes only from the new list. Of the two records
        // averaging 60, the first is kept, and Assert.Same checks that it is the very same object.
        l_persistence._scenaryList = new List<SScenary> { new SScenary("", 1, 50, 50, 50, 50, 50, 50), l_first, new SScenary("", 1, 60, 60, 60, 60, 60, 60) };
        l_persistence.GetAbsoluteBestScenary(GameConstants.LOCAL_REQUEST_CODE);
        Assert.Same(l_first, l_persistence._bestScenary);
    }

    [Fact]
    public void ConnectionCheckSetsTheRequesterResult()
    {
        // The port is random in 20000 to 39999 because Next's upper bound is exclusive.
        int l_port = new Random().Next(20000, 40000);
        using HttpListener l_listener = new HttpListener();
        l_listener.Prefixes.Add("http://127.0.0.1:" + l_port + "/");
        l_listener.Start();
        // The background loop blocks in GetContext. It answers 200 for /ok and 404 for every other
        // path.
        _ = Task.Run(() =>
        {
            while (l_listener.IsListening)
            {
                HttpListenerContext l_context = l_listener.GetContext();
                l_context.Response.StatusCode = l_context.Request.Url.AbsolutePath == "/ok" ? 200 : 404;
                l_context.Response.Close();
            }
        });
        // _result starts false, so a true answer can only come from the check itself.
        WWWRequester._result = false;
        Assert.True(Check("http://127.0.0.1:" + l_port + "/ok"));
        Assert.False(Check("http://127.0.0.1:" + l_port + "/missing"));
    }

    /// <summary>
    /// Runs the check as a coroutine of the persistence, frame by frame, until it ends.
    /// </summary>
    private static bool Check(string _url)
    {
        CPersistence l_persistence = CPersistence.GetInstance();
        bool l_done = false;
        IEnumerator Run()
        {
            yield return l_persistence.CheckIfConnectionAvailable(_url);
            l_done = true;
        }
        l_persistence.StartCoroutine(Run());
        // At most 1000 frames with 5 ms sleeps gives the request about five seconds. If it has not
        // finished by then, the check's Assert.True(l_done) fails.
        for (int i = 0; i < 1000 && !l_done; i++)
        {
            Thread.Sleep(5);
            StandInHost.RunFrame(0.02f);
        }
        Assert.True(l_done);
        return WWWRequester._result;
    }

    [Fact]
    public void RecordsCarryTheirIds()
    {
        // A record built with an id keeps it, and an SUser built without one gets -1.
        Assert.Equal(7, new SScenary("", 7)._id);
        Assert.Equal(-1, new SUser("")._id);
    }

    [Fact]
    public void SkillsParserLogsUnderItsOwnName()
    {
        // Console output is captured. It is restored before the assertion so that later output
        // reaches the real console again.
        StringWriter l_log = new StringWriter();
        TextWriter l_console = Console.Out;
        Console.SetOut(l_log);
        XMLRequestResponsesParser.XMLGetSkillsDataParse("{\"Status\":2}");
        Console.SetOut(l_console);
        // On a non-zero status the skills parser logs its own name followed by the status.
        Assert.Equal("XMLGetSkillsDataParse error 2", l_log.ToString().Trim());
    }
}
