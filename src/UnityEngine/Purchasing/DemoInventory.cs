using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// A demo implementation of inventory for demonstration purposes.
    /// </summary>
    [AddComponentMenu("")]  // Hide in menu.
    public class DemoInventory : MonoBehaviour
    {
        // Add content of in-app purchase.
        public void Fulfill(string productId)
        {
            // Product ids are matched exactly and are case sensitive, so they must equal the ids
            // defined in the store catalog.
            switch (productId)
            {
            case "100.gold.coins":
                Debug.Log("You Got Money!");
                break;
            // An unknown id is only logged and nothing is granted.
            default:
                Debug.Log(string.Format("Unrecognized productId \"{0}\"", productId));
                break;
            }
        }
    }
}
