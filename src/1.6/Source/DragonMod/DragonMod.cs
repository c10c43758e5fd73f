/*
 * Rescales how often the wild dragon species appear, using the frequency factor from the mod
 * settings. Each world tick checks a flag; while it is false, the flag is set, then each listed
 * race's wild-biome commonality is multiplied by ModInfo.dragonFrequency and each listed kind's
 * ecosystem weight is divided by it. ModMain.WriteSettings clears the flag after a settings
 * change, so the next tick applies the new factor.
 */
using Verse;
using RimWorld;
using UnityEngine;
using Verse.AI;
using Verse.AI.Group;
using System.Collections.Generic;
using Verse.Sound;
using RimWorld.Planet;

namespace DragonMod
{
    public class WorldComponent_ModSettings : WorldComponent
    {
        /// <summary>
        /// Keyed by the biome record or the kind def itself, and holds the value seen the first
        /// time that key was met. Because it is static, it outlives any one world, and later passes
        /// scale from that first value instead of compounding.
        /// </summary>
        private static Dictionary<object, float> baseValues = new Dictionary<object, float>();
        private bool _dragonDefsModified = false;
        public bool dragonDefsModified
        {
            get { return this._dragonDefsModified; }
            set { this._dragonDefsModified = value; }
        }



        public WorldComponent_ModSettings(World world) : base(world)
        {
        }

        public override void WorldComponentTick()
        {
            base.WorldComponentTick();
            this.ResolveDragonDefSettings();
        }

        public void ResolveDragonDefSettings()
        {
            // Runs once per false flag. A new component starts with the flag false, so the factor
            // is applied on the first tick after the component is built.
            if (this.dragonDefsModified == false)
            {
                Log.Message("Dragon frequency adjusted :: Current Factor: " + ModInfo.dragonFrequency, false);
                this.dragonDefsModified = true;

                List<ThingDef> dragonRaces = new List<ThingDef>() { DragonModDefOf.Green_Dragon_Race, DragonModDefOf.Black_Dragon_Race,
                    DragonModDefOf.Brown_Dragon_Race, DragonModDefOf.Gold_Dragon_Race, DragonModDefOf.Silver_Dragon_Race,
                    DragonModDefOf.Red_Dragon_Race, DragonModDefOf.Blue_Dragon_Race, DragonModDefOf.White_Dragon_Race,
                    DragonModDefOf.Purple_Dragon_Race, DragonModDefOf.Cryo_Dragon_Race, DragonModDefOf.Flamingo_Dragon_Race,
                    DragonModDefOf.Orange_Dragon_Race, DragonModDefOf.Rock_Dragon_Race, DragonModDefOf.Yellow_Dragon_Race};
                List<PawnKindDef> dragons = new List<PawnKindDef>() {DragonModDefOf.Green_Dragon_Kind, DragonModDefOf.Black_Dragon_Kind,
                    DragonModDefOf.Brown_Dragon_Kind, DragonModDefOf.Gold_Dragon_Kind, DragonModDefOf.Silver_Dragon_Kind,
                    DragonModDefOf.Red_Dragon_Kind, DragonModDefOf.Blue_Dragon_Kind, DragonModDefOf.White_Dragon_Kind,
                    DragonModDefOf.Purple_Dragon_Kind, DragonModDefOf.Cryo_Dragon_Kind, DragonModDefOf.Flamingo_Dragon_Kind,
                    DragonModDefOf.Orange_Dragon_Kind, DragonModDefOf.Rock_Dragon_Kind, DragonModDefOf.Yellow_Dragon_Kind};
                
                foreach (ThingDef race in dragonRaces)
                {
                    foreach (AnimalBiomeRecord wildBiome in race.race.wildBiomes)
                    {
                        baseValues.TryAdd(wildBiome, wildBiome.commonality);
                        // Example: a base commonality of 0.1 with factor 2 gives 0.2, and a later
                        // factor of 0.5 gives 0.05, not 0.1. Factor 0 sets it to 0.
                        wildBiome.commonality = baseValues[wildBiome] * ModInfo.dragonFrequency;
                    }
                }

                foreach (PawnKindDef dragon in dragons)
                {
                    baseValues.TryAdd(dragon, dragon.ecoSystemWeight);
                    // A factor of 0 divides by 1, which leaves the weight at its base value while
                    // the commonality above drops to 0.
                    dragon.ecoSystemWeight = baseValues[dragon] / (ModInfo.dragonFrequency == 0 ? 1 : ModInfo.dragonFrequency);
                }
            }
        }
    }
}
