/*
 * Clicking this collider mixes the first Cauldron that FindObjectOfType returns.
 */
using UnityEngine;

public class MixButton : MonoBehaviour
{
    private void OnMouseDown()
    {
        Cauldron cauldron = FindObjectOfType<Cauldron>();
        if (cauldron != null)
        {
            cauldron.MixItems();
        }
    }
}
