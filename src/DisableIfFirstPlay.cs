/*
 * At Awake, hides every target when a DataPasser exists and its lastFreeSeedling still holds
 * DateTime.MinValue.
 */
using UnityEngine;
using System;

public class DisableIfFirstPlay : MonoBehaviour
{
    public GameObject[] targets;

    void Awake() {
        DataPasser dp = FindObjectOfType<DataPasser>();
        if (dp != null && dp.lastFreeSeedling == DateTime.MinValue)
            for (int x=0; x<targets.Length; x++)
                targets[x].SetActive(false);
    }
	
}
