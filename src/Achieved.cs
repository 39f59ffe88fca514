/*
 * Holds a goal-achieved text string set in the editor; it has no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class Achieved : MonoBehaviour {

    public string goalAchievedText;

}
