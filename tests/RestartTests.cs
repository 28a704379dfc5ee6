using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

public class RestartTests
{
    [Fact]
    public void RestartQuitsAndStartsANewInstanceOfTheProgram()
    {
        var inicio = new ProcessStartInfo(Path.Combine(AppContext.BaseDirectory, "Example"), "restart") { RedirectStandardOutput = true };
        using Process ejemplo = Process.Start(inicio);
        // The new instance writes to the same output, which ends when both have ended.
        string salida = ejemplo.StandardOutput.ReadToEnd();

        Assert.Single(Regex.Matches(salida, "== Restart"));
        Assert.Equal(2, Regex.Matches(salida, "== Scene Game again").Count);
    }
}
