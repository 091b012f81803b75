// The start: a short stand-in for the Silverlight browser plug-in. It creates the application, raises
// Startup and prints the visible screen, then clicks the button named by each line of standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;

public static class Plugin
{
    public static void Main() => Run(new NoRecordsGridView.App(), Console.In, Console.Out);

    public static void Run(Application app, TextReader input, TextWriter output)
    {
        Handle(app, app.Start);
        Show(app, output);
        for (var line = input.ReadLine(); line != null; line = input.ReadLine())
        {
            var button = app.RootVisual.ChildrenOfType<Button>().FirstOrDefault(b => Equals(b.Content, line));
            if (button == null)
                output.WriteLine($"No button is called \"{line}\".");
            else
            {
                Handle(app, button.OnClick);
                Show(app, output);
            }
        }
        Handle(app, app.End);
    }

    // Runs the job, then what it queued on the dispatcher. An exception goes to the application's
    // UnhandledException; one that stays unhandled stops the program.
    private static void Handle(Application app, Action job)
    {
        try { job(); }
        catch (Exception e) when (app.Handled(e)) { }
        if (Deployment.Current.Dispatcher.Queue.TryDequeue(out var next))
            Handle(app, next);
    }

    private static void Show(Application app, TextWriter output)
    {
        var screen = new List<string>();
        app.RootVisual.Render(screen);
        screen.ForEach(output.WriteLine);
        output.WriteLine();
    }
}
