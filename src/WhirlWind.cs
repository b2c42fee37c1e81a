/*
 * Any collider entering the trigger either creates the dirt splat prefab when none is live or asks
 * the live one to start a new splat.
 */
using UnityEngine;

public class WhirlWind : MonoBehaviour
{  
    public GameObject dirtSplat;

    void OnTriggerEnter (Collider _col) 
    {
        if(DirtSplat.Singleton == null)
        {
            Instantiate(dirtSplat);
        }

        else
        {
            DirtSplat.Singleton.SetupTexture();
        }
    }
}
