using UnityEngine;

public class PlayerCoinDetect : MonoBehaviour
{
    // This script goes on coin, or any collectable item.
    private void OnTriggerEnter(Collider col)
    {
        // When the coin, or other collectable item detect the player.
        if (col.gameObject.tag == "Player")
        {
            // Print that a coin was hit, increases coin collected by 1 in the game manager, and then destory the coin.
            Debug.Log("coin hit");
            // Relies on GameManagerScript.instance already existing when the first coin is
            // touched.
            GameManagerScript.instance.IncCoinsCollected();
            // Destroying itself at once stops a second trigger from counting the same coin twice.
            Destroy(gameObject);
        }
    }
}
