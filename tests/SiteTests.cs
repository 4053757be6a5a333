/*
 * Starts the site once for the test class through the Site fixture and polls it until it answers.
 * Each test then drives the site over HTTP and checks the HTML or JSON text that comes back. xUnit
 * builds a new test-class instance for each test, so each test has its own client. Grid edits in
 * one test are therefore not expected to reach another test's list, and every list starts from the
 * three seeded people.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using Xunit;

// Runs ./start and waits until the site answers; ends start's whole process tree at the end.
public class Site : IDisposable
{
    /// <summary>
    /// Resolved four directories above the test binary's folder.
    /// </summary>
    readonly Process start = Process.Start(AppContext.BaseDirectory + "../../../../start");

    public Site()
    {
        using var client = new HttpClient();
        while (true)
        {
            // Fails the fixture once start has died, rather than polling forever.
            Assert.False(start.HasExited, "./start exited");
            // A refused connection surfaces from .Result as an AggregateException, and a
            // non-success status falls through; both cases retry after a second.
            try { if (client.GetAsync(Url).Result.IsSuccessStatusCode) return; } catch (AggregateException) { }
            Thread.Sleep(1000);
        }
    }

    public const string Url = "http://127.0.0.1:8080";

    /// <summary>
    /// Kill(true) also ends every child process that start launched.
    /// </summary>
    public void Dispose() => start.Kill(true);
}

public class SiteTests : IClassFixture<Site>
{
    const string Seeded = "{\"Id\":1,\"Name\":\"Jimmy White\",\"VacationsAllowed\":7},{\"Id\":2,\"Name\":\"Stephen Hendry\",\"VacationsAllowed\":8},{\"Id\":3,\"Name\":\"John Higgins\",\"VacationsAllowed\":9}";
    /// <summary>
    /// Ann gets Id 4, one past the highest seeded Id of 3.
    /// </summary>
    const string Ann = "{\"Id\":4,\"Name\":\"Ann\",\"VacationsAllowed\":5}";

    // Its own client, so its own session.
    readonly HttpClient client = new HttpClient { BaseAddress = new Uri(Site.Url) };

    string Get(string path) => client.GetStringAsync(path).Result;

    HttpResponseMessage Post(string path, string form = "") =>
        client.PostAsync(path, new StringContent(form, Encoding.UTF8, "application/x-www-form-urlencoded")).Result;

    string PostRead(string path, string form = "") => Post(path, form).Content.ReadAsStringAsync().Result;

    [Fact]
    public void HomeLinksToFormAndGrid()
    {
        var page = Get("/");
        Assert.Contains("href=\"/TestForm\"", page);
        Assert.Contains("href=\"/TestGrid\"", page);
    }

    [Fact]
    public void FormShowsTheEmployee()
    {
        var page = Get("/TestForm");
        Assert.Contains("Ronnie O&#39;Sullivan", page);
        Assert.Contains("type=\"number\" value=\"22\"", page);
    }

    [Fact]
    public void FormValidatesTheRange()
    {
        // 22 lies above the range and is rejected, while 20 sits on the bound and passes, so the
        // upper bound is inclusive.
        Assert.Contains("The field Vacation Days (0-20) must be between 0 and 20.", PostRead("/TestForm", "Name=Ann&VacationsAllowed=22"));
        Assert.DoesNotContain("field-validation-error", PostRead("/TestForm", "Name=Ann&VacationsAllowed=20"));
    }

    [Fact]
    public void GridPageHasHeadersAndInsertForm()
    {
        var page = Get("/TestGrid");
        Assert.Contains("Vacation Days (0-20)</label></th>", page);
        Assert.Contains("action=\"/TestGrid/Insert\"", page);
    }

    [Fact]
    public void SelectListsTheSeededPeople()
    {
        Assert.Equal("{\"Data\":[" + Seeded + "]}", PostRead("/TestGrid/Select"));
    }

    [Fact]
    public void InsertAddsWithTheNextId()
    {
        // No Select first: the session's list is seeded by the insert itself.
        Assert.Equal("{\"Data\":[" + Seeded + "," + Ann + "]}", PostRead("/TestGrid/Insert", "Name=Ann&VacationsAllowed=5"));
        Assert.Contains(Ann, PostRead("/TestGrid/Select"));
    }

    [Fact]
    public void InvalidInsertFailsAndAddsNothing()
    {
        PostRead("/TestGrid/Select");
        // 25 is out of range, so the insert answers 500, and the following Select still shows only
        // the seeded rows.
        Assert.Equal(HttpStatusCode.InternalServerError, Post("/TestGrid/Insert", "Name=Ann&VacationsAllowed=25").StatusCode);
        Assert.Equal("{\"Data\":[" + Seeded + "]}", PostRead("/TestGrid/Select"));
    }
}
