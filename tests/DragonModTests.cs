/*
 * Drives the mod through the stub host in three ways: a fresh start (Main with only the folder), a
 * start followed by one settings drag (Main with a slider value), and settings changed with no
 * world loaded. Each check reads the bound defs, the captured console text or the saved config
 * XML. The chance of wild dragons starts at 0.02 and scales with the saved factor.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Verse;
using Xunit;

public class DragonModTests
{
    /// <summary>
    /// Four levels up from the build output, then into src, where the mod's 1.6/Assemblies and Defs
    /// folders are read.
    /// </summary>
    private static readonly string Folder = AppContext.BaseDirectory + "../../../../src";
    private readonly StringWriter output = new StringWriter();

    public DragonModTests()
    {
        // A new temporary config folder per test, so a factor saved by one test is never read at
        // the next test's start. Console output is captured for the text checks.
        LoadedModManager.ConfigFolder = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(this.output);
    }

    private static T Def<T>(string defName) where T : Def => (T)LoadedModManager.defs.Find(d => d.defName == defName);
    private static float Commonality() => Def<ThingDef>("Green_Dragon_Race").race.wildBiomes[0].commonality;
    /// <summary>
    /// The stub names the file after the Mod subclass. The root's Value joins all saved text, so
    /// one saved value reads as just that number.
    /// </summary>
    private static string Saved() => XElement.Load(Path.Combine(LoadedModManager.ConfigFolder, "ModMain.xml")).Value;

    [Fact]
    public void FirstStartBindsDefsAndAppliesFactorOne()
    {
        LoadedModManager.Main(new[] { Folder });
        Assert.DoesNotContain("Failed to find", this.output.ToString());
        Assert.Equal(0.02f, Commonality());
    }

    [Fact]
    public void SliderInGameIsRoundedSavedAppliedOnceAndReadOnNextStart()
    {
        // A drag to 3.1 is saved as 3, so the mod's slider rounds to whole steps here: 0.02 × 3 =
        // 0.06, and the kind weight becomes 1/3.
        LoadedModManager.Main(new[] { Folder, "3.1" });
        Assert.Equal("3", Saved());
        Assert.Equal(0.06f, Commonality(), 5);
        Assert.Equal(1f / 3, Def<PawnKindDef>("Green_Dragon_Kind").ecoSystemWeight, 5);
        // A second start reads 3 from disk and must still give 0.06, not 0.18, so the factor is
        // applied to the base value only once.
        LoadedModManager.Main(new[] { Folder });
        Assert.Equal(0.06f, Commonality(), 5);
    }

    [Fact]
    public void SliderBelowQuarterShowsNoneAndTakesDragonsOutOfTheWild()
    {
        // A factor of 0.1 is below a quarter and shows the None label.
        LoadedModManager.Main(new[] { Folder, "0.1" });
        Assert.Contains("DragonMod_Multiplier_None", this.output.ToString());
        LoadedModManager.Main(new[] { Folder });
        Assert.Equal(0f, Commonality());
        Assert.Equal(1f, Def<PawnKindDef>("Green_Dragon_Kind").ecoSystemWeight);
        // Setting the factor back to 1 and ticking the world once restores the base 0.02.
        LoadedModManager.OpenSettings(1);
        Find.World.WorldTick();
        Assert.Equal(0.02f, Commonality());
    }

    [Fact]
    public void SettingsAtMainMenuAreSaved()
    {
        LoadedModManager.LoadMod(Folder);
        // No world, as at the main menu. Saving must still work, and the factor takes effect once
        // a world exists and ticks.
        Find.World = null;
        LoadedModManager.OpenSettings(2);
        Assert.Equal("2", Saved());
        Find.World = new RimWorld.Planet.World();
        Find.World.WorldTick();
        Assert.Equal(0.04f, Commonality());
    }
}
