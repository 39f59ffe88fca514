using System;
using System.Collections.Generic;

/// Compares PlantType keys without boxing; serializable because the seed-count dictionary
/// saved in sc.dat carries it.
[Serializable]
public class PlantTypeComparer : IEqualityComparer<PlantType>
{
	public static readonly PlantTypeComparer instance = new PlantTypeComparer();

	public bool Equals(PlantType x, PlantType y)
	{
		return x == y;
	}

	public int GetHashCode(PlantType plantType)
	{
		return (int)plantType;
	}
}
