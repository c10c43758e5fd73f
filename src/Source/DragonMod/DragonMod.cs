using System.Linq;
using Verse;
using RimWorld;
using UnityEngine;
using Verse.AI;
using Verse.AI.Group;

namespace DragonMod
{
    [StaticConstructorOnStartup]
    public static class ModInfo
    {
        //Default settings
        public static float dragonFrequency = 1f;
    }

    public class ModMain : Mod
    {
        private Settings settings;

        public ModMain(ModContentPack content) : base(content)
        {
            this.settings = GetSettings<Settings>();
            // Copies the saved factor into the static at load, before any world exists.
            ModInfo.dragonFrequency = this.settings.dragonFrequency;
        }

        // This is shown up in the the options as name of the mod
        public override string SettingsCategory() => "Dragon Mod";

        // The options tab itself
        public override void DoSettingsWindowContents(Rect inRect)
        {
            string dragonMultText;
            // The slider snaps to 0.25 steps, so only 0 gets the "none" label.
            if (this.settings.dragonFrequency < 0.25f)
            { dragonMultText = "DragonMod_Multiplier_None"; }
            else
            { dragonMultText = "DragonMod_Multiplier_Num (" + this.settings.dragonFrequency + "X )"; }
                
            // The slider uses the top eighth of the window.
            this.settings.dragonFrequency = Widgets.HorizontalSlider(
                    GenUI.TopHalf(GenUI.TopHalf(GenUI.TopHalf(inRect))),
                    this.settings.dragonFrequency, 0.0f, 20.0f, false, dragonMultText, null, null, 0.25f);
            // Saves every time the window is drawn, which also clears the world flag and triggers
            // a rescale.
            this.WriteSettings();
        }

        public override void WriteSettings()
        {
            base.WriteSettings();

            ModInfo.dragonFrequency = this.settings.dragonFrequency;
            // At the main menu Find.World is null, so only the static factor is updated.
            WorldComponent_ModSettings worldSettings = Find.World != null ? Find.World.GetComponent<WorldComponent_ModSettings>() : null;
            if (worldSettings == null) return;
            worldSettings.dragonDefsModified = false;
        }
    }

    public class Settings : ModSettings
    {
        public string dragonFrequencyBuffer;

        // This saves the changes to the config file
        public override void ExposeData()
        {
            base.ExposeData();

            Scribe_Values.Look(ref dragonFrequency, "dragonFrequency", 0.0f);
        }

        // For each setting you want to store in the config file,
        // define its default value here, then change it from the settings window
        public float dragonFrequency = 1;
    }

    public class Setting
    {

    }
}
