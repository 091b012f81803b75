using System;
using System.IO;
using System.Linq;
using NoRecordsGridView;
using Xunit;

// Each test runs the app through the host program's path and reads the screens it prints.
public class JobsTest
{
    private static readonly string[] Buttons = { "[With Data]", "[Without Data]" };

    private static string[][] Screens(string input, App app = null)
    {
        var output = new StringWriter();
        Plugin.Run(app ?? new App(), new StringReader(input), output);
        return output.ToString().Split("\n\n", StringSplitOptions.RemoveEmptyEntries).Select(s => s.Split('\n')).ToArray();
    }

    [Fact]
    public void StartShowsTheButtonsOverAnEmptyGrid() =>
        Assert.Equal(Buttons.Append("(group panel)").Append("| (empty grid)"), Screens("")[0]);

    [Fact]
    public void WithDataShowsTheThirteenRows() =>
        Assert.Equal(Buttons.Append("(group panel)").Append("| Name | Class | Description").Concat(Enumerable.Repeat("| Name 1 | Class 1 | Desc 1", 13)), Screens("With Data\n")[1]);
}
