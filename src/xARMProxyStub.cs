using UnityEngine;
using System.Collections.Generic;
using System;


// requires UnityEngine.UI package install
using UnityEngine.UI;

// this is a stub file so the xARM plugin can build without the plugin being installed

[ExecuteInEditMode]
public class xARMProxy : MonoBehaviour
{
}

[System.Serializable]
public struct GoalInfo
{
	string playerGoal;
}

[System.Serializable]
public struct requirement
{
    /// <summary>
    /// Plant types that count toward this requirement.
    /// </summary>
    public List<PlantType> type;
    /// <summary>
    /// How many plants of the listed types are needed in total.
    /// </summary>
    public int totalNumberRequired;
}
