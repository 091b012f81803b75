/*
 * Feeds button names to Plugin.Run as input lines, cuts the printed text into screens and compares
 * each screen with an expected array of lines. Index 0 is the start screen and index n is the
 * screen after the nth input line. Two tests attach their own Startup handlers to an App before
 * passing it in.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using NoRecordsGridView;
using Telerik.Windows.Controls;
using Xunit;

// Each test runs the app through the host program's path and reads the screens it prints.
public class JobsTest
{
    private static readonly string[] Buttons = { "[With Data]", "[Without Data]" };
    /// <summary>
    /// The two button lines, the column header and the message make a screen of four lines.
    /// </summary>
    private static readonly string[] NoRecords = Buttons.Append("Name | Class | Description").Append("No records found").ToArray();
    /// <summary>
    /// The two button lines, the header and 13 identical data rows make a screen of 16 lines.
    /// </summary>
    private static readonly string[] WithData = Buttons.Append("Name | Class | Description").Concat(Enumerable.Repeat("Name 1 | Class 1 | Desc 1", 13)).ToArray();

    private static string[][] Screens(string input, App app = null)
    {
        var output = new StringWriter();
        Plugin.Run(app ?? new App(), new StringReader(input), output);
        // Show ends each screen with a blank line, so "\n\n" separates screens and each piece
        // splits into its lines.
        return output.ToString().Split("\n\n", StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('\n')).ToArray();
    }

    // The template is applied at the first screen: no group panel, no row indicators.
    [Fact]
    public void StartShowsTheButtonsOverAnEmptyGrid() =>
        Assert.Equal(Buttons.Append("(empty grid)"), Screens("")[0]);

    [Fact]
    public void WithDataShowsTheThirteenRows() => Assert.Equal(WithData, Screens("With Data\n")[1]);

    /// <summary>
    /// Skip(1) drops the start screen, leaving one screen for each of the three clicks.
    /// </summary>
    [Fact]
    public void WithoutDataShowsTheMessageUntilDataComes() =>
        Assert.Equal(new[] { NoRecords, WithData, NoRecords }, Screens("Without Data\nWith Data\nWithout Data\n").Skip(1));

    [Fact]
    public void MessageSetBeforeTheTemplateIsAppliedShows()
    {
        var app = new App();
        // The Startup handler runs before the first screen is drawn, so the message is set before
        // the grid is first rendered.
        app.Startup += (s, e) => ((MainPage)app.RootVisual).LoadWithoutData();
        Assert.Equal(NoRecords, Screens("", app)[0]);
    }

    [Fact]
    public void UnhandledErrorGoesToThePageAndTheAppGoesOn()
    {
        var app = new App();
        // The throwing handler is added to the first button, which is "With Data", so its click
        // ends in UnhandledException.
        app.Startup += (s, e) => app.RootVisual.ChildrenOfType<Button>().First().Click += (b, a) => throw new Exception("a \"bad\" click");
        var errors = new StringWriter();
        Console.SetError(errors);
        // Screen 2 comes after "Without Data", which shows that the app keeps responding after the
        // failed click.
        Assert.Equal(NoRecords, Screens("With Data\nWithout Data\n", app)[2]);
        // The script, which Eval writes to standard error, is expected to show the message's
        // double quotes as single quotes.
        Assert.StartsWith("throw new Error(\"Unhandled Error in Silverlight Application a 'bad' click   at ", errors.ToString());
    }
}
