/*
 * Singleton whose Awake hides the count display. canRedeem, redeemRandom and redeemSpecific each
 * return false, and redeem has an empty body, so nothing is redeemed through this class.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppOfTheDayNurseryCount : MonoBehaviour {

    public Text count;
    public GameObject display;

    public static AppOfTheDayNurseryCount Instance;

    static int redeemed;

    void Awake()
    {
        // Each Awake overwrites the static Instance, so it points to the most recently awakened
        // copy; display must be assigned or this line throws.
        Instance = this;
        redeemed = 5;
        Instance.display.SetActive(false);
    }

    public static bool canRedeem()
    {
        return false;
    }

    public static bool redeemRandom()
    {
        return false;
    }

    public static bool redeemSpecific(PlantType plantType)
    {
        return false;
    }

    static void redeem()
    {
    }
}
