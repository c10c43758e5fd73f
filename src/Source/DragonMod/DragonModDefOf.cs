/*
 * Holds the dragon race and pawn kind defs as static fields. RimWorld's DefOf mechanism fills each
 * field with the loaded def whose defName matches the field name, so field names must match the
 * defNames in the XML.
 */
using RimWorld;
using Verse;

namespace DragonMod
{
    [DefOf]
    public class DragonModDefOf
    {
        /// <summary>
        /// Race ThingDefs. WorldComponent_ModSettings reads their race.wildBiomes to scale wild
        /// spawn commonality.
        /// </summary>
        public static ThingDef Green_Dragon_Race;
        public static ThingDef Black_Dragon_Race;
        public static ThingDef Brown_Dragon_Race;
        public static ThingDef Gold_Dragon_Race;
        public static ThingDef Silver_Dragon_Race;
        public static ThingDef Red_Dragon_Race;
        public static ThingDef Blue_Dragon_Race;
        public static ThingDef White_Dragon_Race;
        public static ThingDef Purple_Dragon_Race;
        public static ThingDef Cryo_Dragon_Race;
        public static ThingDef Flamingo_Dragon_Race;
        public static ThingDef Orange_Dragon_Race;
        public static ThingDef Rock_Dragon_Race;
        public static ThingDef Yellow_Dragon_Race;
        /// <summary>
        /// Royal and True dragons are left out of the lists that WorldComponent_ModSettings scales,
        /// so the frequency setting does not change them.
        /// </summary>
        public static ThingDef Royal_Dragon_Race;
        public static ThingDef True_Dragon_Race;



        /// <summary>
        /// Pawn kinds paired with the races above. Their ecoSystemWeight is divided by the
        /// frequency setting.
        /// </summary>
        public static PawnKindDef Green_Dragon_Kind;
        public static PawnKindDef Black_Dragon_Kind;
        public static PawnKindDef Brown_Dragon_Kind;
        public static PawnKindDef Gold_Dragon_Kind;
        public static PawnKindDef Silver_Dragon_Kind;
        public static PawnKindDef Red_Dragon_Kind;
        public static PawnKindDef Blue_Dragon_Kind;
        public static PawnKindDef White_Dragon_Kind;
        public static PawnKindDef Purple_Dragon_Kind;
        public static PawnKindDef Cryo_Dragon_Kind;
        public static PawnKindDef Flamingo_Dragon_Kind;
        public static PawnKindDef Orange_Dragon_Kind;
        public static PawnKindDef Rock_Dragon_Kind;
        public static PawnKindDef Yellow_Dragon_Kind;
        public static PawnKindDef Royal_Dragon_Kind;
        public static PawnKindDef True_Dragon_Kind;
    }
}
