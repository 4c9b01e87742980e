/*
 * Pickup that raises the saved ImmunePowerUp count by one when the Player touches it, then removes
 * itself.
 */
using UnityEngine;

public class ImmunePowerUp : MonoBehaviour
{

   
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag=="Player")
        {
            PlayerPrefs.SetInt("ImmunePowerUp", PlayerPrefs.GetInt("ImmunePowerUp") + 1);
            Destroy(gameObject);

        }
    }
}
