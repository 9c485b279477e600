/*
 * Spawns a flash or spark prefab at this position and destroys the copy after 0.5 seconds. A null
 * prefab is skipped. Sparks keep the prefab's own rotation.
 */
using UnityEngine;
using VelvaLia.Util.Impl;

public class IAM3_LightningParticles : MonoBehaviour 
{
    public GameObject FlashEffect;
    public GameObject Sparks;
	
	public void playLightningFlash()
	{
		if(FlashEffect != null)
		{
			GameObject flash = Instantiate(FlashEffect, transform.position, transform.rotation) as GameObject;
			TALDEVANGameObject.Exterminate(flash, 0.5f);
		}		
	}
					
   public void playSparks()
	{
		if(Sparks != null)
		{
			GameObject sparks = Instantiate (Sparks, transform.position, Sparks.transform.rotation) as GameObject;
			TALDEVANGameObject.Exterminate(sparks, 0.5f);
		}		
	}

}
