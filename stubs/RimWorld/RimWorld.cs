// Stand-in for RimWorld and Unity: the types the mod calls and a host that runs a mod folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;
using RimWorld.Planet;
using UnityEngine;

namespace UnityEngine { public struct Rect { public float height; } }
namespace Verse.AI.Group { public class Lord { } }
namespace Verse.Sound { public class Sustainer { } }
namespace RimWorld { public class DefOf : Attribute { } }

namespace RimWorld.Planet
{
    public class World
    {
        private List<WorldComponent> components;
        public World() => this.components = Verse.LoadedModManager.Types<WorldComponent>().Select(t => (WorldComponent)Activator.CreateInstance(t, this)).ToList();
        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();
        public void WorldTick() => this.components.ForEach(component => component.WorldComponentTick());
    }

    public abstract class WorldComponent
    {
        public WorldComponent(World world) { }
        public virtual void WorldComponentTick() { }
    }
}

namespace Verse
{
    public class StaticConstructorOnStartup : Attribute { }
    public class Def { public string defName; }
    public class ThingDef : Def { public RaceProperties race; }
    public class RaceProperties { public List<AnimalBiomeRecord> wildBiomes; }
    public class AnimalBiomeRecord { public float commonality; }
    public class PawnKindDef : Def { public float ecoSystemWeight; }
    public class ModContentPack { }

    public class ModSettings
    {
        public virtual void ExposeData() { }
    }

    public abstract class Mod
    {
        private string settingsFile;
        private ModSettings settings;
        public Mod(ModContentPack content) => this.settingsFile = Path.Combine(LoadedModManager.ConfigFolder, this.GetType().Name + ".xml");
        public T GetSettings<T>() where T : ModSettings, new()
        {
            // Unlike RimWorld, which returns the settings object it already holds, this stub
            // builds a new T and reads the file again on each call.
            this.settings = new T();
            if (File.Exists(this.settingsFile)) this.Expose(XElement.Load(this.settingsFile), false);
            return (T)this.settings;
        }
        public virtual string SettingsCategory() => "";
        public virtual void DoSettingsWindowContents(Rect inRect) { }
        public virtual void WriteSettings()
        {
            Directory.CreateDirectory(LoadedModManager.ConfigFolder);
            this.Expose(new XElement("ModSettings"), true).Save(this.settingsFile);
        }
        private XElement Expose(XElement node, bool saving)
        {
            Scribe_Values.node = node;
            Scribe_Values.saving = saving;
            this.settings.ExposeData();
            return node;
        }
    }

    public static class Scribe_Values
    {
        internal static XElement node;
        internal static bool saving;
        public static void Look(ref float value, string label, float defaultValue)
        {
            if (!saving) value = (float?)node.Element(label) ?? defaultValue;
            else if (value != defaultValue) node.Add(new XElement(label, value));
        }
    }

    public static class Widgets
    {
        public static float? dragTo;
        /// <summary>
        /// Draws nothing, unlike Unity's slider. It prints the range and label and returns the
        /// value unchanged, or else dragTo clamped to min..max and rounded to a multiple of roundTo
        /// (3.1 with roundTo 1 gives 3).
        /// </summary>
        public static float HorizontalSlider(Rect rect, float value, float min, float max, bool middleAlignment, string label, string leftAlignedLabel, string rightAlignedLabel, float roundTo)
        {
            Console.WriteLine("Slider " + min + " to " + max + ": " + label);
            return dragTo == null ? value : MathF.Round(Math.Clamp(dragTo.Value, min, max) / roundTo) * roundTo;
        }
    }

    public static class GenUI
    {
        public static Rect TopHalf(Rect rect) => new Rect { height = rect.height / 2 };
    }

    public static class Find { public static World World; }

    /// <summary>
    /// Writes to the console rather than the game log, and ignores the second argument.
    /// </summary>
    public static class Log { public static void Message(string text, bool ignoreStopLoggingLimit) => Console.WriteLine(text); }

    public static class LoadedModManager
    {
        public static string ConfigFolder = "Config";
        public static List<Def> defs;
        private static List<Assembly> assemblies;
        private static List<Mod> mods;
        public static void Main(string[] args)
        {
            LoadMod(args[0]);
            Find.World = new World();
            Find.World.WorldTick();
            if (args.Length > 1)
            {
                OpenSettings(System.Xml.XmlConvert.ToSingle(args[1]));
                Find.World.WorldTick();
            }
            foreach (Def def in defs) Console.WriteLine(def.defName + " " + string.Join(" ", def is ThingDef thing ? thing.race.wildBiomes.Select(b => b.commonality) : [((PawnKindDef)def).ecoSystemWeight]));
        }
        public static void LoadMod(string folder)
        {
            assemblies = Directory.GetFiles(Path.Combine(folder, "1.6", "Assemblies"), "*.dll").Select(Assembly.LoadFrom).ToList();
            mods = Types<Mod>().Select(t => (Mod)Activator.CreateInstance(t, new ModContentPack())).ToList();
            // Any root element that is not a ThingDef becomes a PawnKindDef with ecoSystemWeight
            // fixed at 1, whatever the XML holds, unlike RimWorld, which reads the field from the
            // XML.
            defs = Directory.GetFiles(Path.Combine(folder, "Defs"), "*.xml").SelectMany(file => XDocument.Load(file).Root.Elements()).Select(x => x.Name == "ThingDef"
                ? new ThingDef { defName = (string)x.Element("defName"), race = new RaceProperties { wildBiomes = x.Descendants("wildBiomes").Elements().Select(b => new AnimalBiomeRecord { commonality = (float)b }).ToList() } }
                : (Def)new PawnKindDef { defName = (string)x.Element("defName"), ecoSystemWeight = 1 }).ToList();
            foreach (FieldInfo field in Types<object>().Where(t => t.IsDefined(typeof(DefOf))).SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)))
            {
                Def def = defs.FirstOrDefault(d => d.defName == field.Name);
                if (def == null) Console.WriteLine("Failed to find " + field.DeclaringType.Name + "." + field.Name);
                field.SetValue(null, def);
            }
        }
        public static void OpenSettings(float dragTo)
        {
            Widgets.dragTo = dragTo;
            foreach (Mod mod in mods)
            {
                Console.WriteLine(mod.SettingsCategory());
                for (int frame = 0; frame < 2; frame++) mod.DoSettingsWindowContents(new Rect());
                mod.WriteSettings();
            }
        }
        internal static IEnumerable<Type> Types<T>() => assemblies.SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(T)) && !t.IsAbstract);
    }
}
