/*
 * Finds which shader each renderer loads and which entry points it asks for, then compiles every
 * one with glslangValidator as HLSL into SPIR-V, collecting the compiler's output for each failure
 * so that one assertion reports them all. Source files are found by walking up from the test
 * binaries to the repository, and shader text comes from Gpu.Source, the same call the renderers
 * make. A fixed list of shader names and a fixed count of entry points make the test fail if the
 * scan finds fewer than it should.
 */
using System.Diagnostics;
using System.Text.RegularExpressions;

namespace MeldaFen.Tests;

/// Every shader entry point a renderer asks for compiles, from the text the app ships.
/// glslangValidator (glslang-tools) reads HLSL on Linux; .ci/run installs it.
public sealed class ShaderTests
{
    [Fact]
    public void EveryEntryPointTheRenderersAskForCompiles()
    {
        var src = Path.Combine(Repo(), "src");
        var asked = new List<(string Shader, string Entry, string Stage)>();
        foreach (var file in Directory.EnumerateFiles(src, "*Renderer.cs", SearchOption.AllDirectories))
        {
            var code = File.ReadAllText(file);
            // Only the first Gpu.Source in a file counts, so every entry point found in that file
            // is charged to that one shader; a file with no Gpu.Source is skipped whatever it
            // contains.
            if (Regex.Match(code, @"Gpu\.Source\(""(\w+\.hlsl)""\)") is not { Success: true } shader) continue;
            // Group 1 is Vertex or Pixel and becomes glslang's stage name, vert or frag; group 2
            // is the entry point's name in the HLSL.
            foreach (Match entry in Regex.Matches(code, @"\.(Vertex|Pixel)Shader\(\w+, ""(\w+)""\)"))
                asked.Add((shader.Groups[1].Value, entry.Groups[2].Value, entry.Groups[1].Value == "Vertex" ? "vert" : "frag"));
        }
        // If a renderer's call changed shape so the patterns stopped matching it, its shader would
        // drop out of this list and the test would fail here instead of passing on fewer shaders.
        Assert.Equal(["Firefly.hlsl", "Rain.hlsl", "Sakura.hlsl", "Snow.hlsl", "Starfall.hlsl"],
            asked.Select(a => a.Shader).Distinct().Order());

        var failed = asked.Select(a => (a.Entry, Output: Compile(Gpu.Source(a.Shader), a.Entry, a.Stage)))
            .Where(a => a.Output is not null).Select(a => $"{a.Entry}: {a.Output}").ToList();
        Assert.True(failed.Count == 0, string.Join("\n", failed));
        // The total over all five shaders; checked last so that compile errors are reported first.
        Assert.Equal(21, asked.Count);
    }

    /// Null when it compiled, else what the compiler said.
    static string? Compile(string source, string entry, string stage)
    {
        var spirv = Path.GetTempFileName();
        try
        {
            // -D reads the input as HLSL, -V writes SPIR-V to the temporary file, and -e names the
            // entry point; the source arrives on standard input, so no shader file is written.
            using var run = Process.Start(new ProcessStartInfo("glslangValidator",
                ["--stdin", "-S", stage, "-D", "-V", "-e", entry, "-o", spirv])
            { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true })!;
            run.StandardInput.Write(source);
            run.StandardInput.Close();
            var said = run.StandardOutput.ReadToEnd() + run.StandardError.ReadToEnd();
            run.WaitForExit();
            // A missing entry point is only a warning to glslang.
            return run.ExitCode == 0 && !said.Contains("Entry point not found") ? null : said;
        }
        finally { File.Delete(spirv); }
    }

    /// <summary>
    /// Walks up from the test's output folder until one holds src/Shaders, so the test finds the
    /// sources wherever the build puts its binaries.
    /// </summary>
    static string Repo()
    {
        var at = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(at.FullName, "src", "Shaders"))) at = at.Parent!;
        return at.FullName;
    }
}
