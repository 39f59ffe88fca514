/*
 * Reads every PlantType value on first access and caches it. Later calls return that same array,
 * so a caller that changes it changes what every other caller sees.
 */
using UnityEngine;
using System;

public class EnumPlantValues {

    static PlantType[] allPlantTypes_private;

    public static PlantType[] allPlantTypes {
        get {
            if (allPlantTypes_private == null)
                allPlantTypes_private = (PlantType[])Enum.GetValues(typeof(PlantType));
            return allPlantTypes_private;
        }
    }

}
