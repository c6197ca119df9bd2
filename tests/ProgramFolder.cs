using System;
using System.IO;
using System.Reflection;
using BvmAutoWhiteBalanceTool;

// A fresh folder where the program reads its data files, filled from the shipped data/: XDG_CONFIG_HOME points the
// application-data folder at a temporary directory, which Dispose removes again.
public sealed class ProgramFolder : IDisposable
{
    private readonly string configHome;
    public readonly string dataFolder;

    public ProgramFolder()
    {
        configHome = Path.Combine(Path.GetTempPath(), "BvmTests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", configHome);
        // Company and product of the program's assembly, as Application.CompanyName/ProductName give them
        // when the program runs.
        Assembly program = typeof(MainFormAutoWhiteBalance).Assembly;
        dataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                  program.GetCustomAttribute<AssemblyCompanyAttribute>().Company,
                                  program.GetCustomAttribute<AssemblyProductAttribute>().Product);
        Directory.CreateDirectory(dataFolder);
        foreach (string file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data")))
        {
            File.Copy(file, Path.Combine(dataFolder, Path.GetFileName(file)));
        }
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
        Directory.Delete(configHome, true);
    }
}
