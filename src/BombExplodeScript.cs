/*
 * When something tagged bombCollider enters, spawns and plays a copy of the particle effect, plays
 * the sound, then after 0.3 seconds deactivates the intruder's root object and fails the level.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BombExplodeScript : MonoBehaviour {
	public ParticleSystem explosionParticle;

	void OnTriggerEnter(Collider col){

		string colTag = col.tag;
		if(colTag=="bombCollider"){
			explosionParticle= Instantiate(explosionParticle, transform.position,Quaternion.identity);
			GetComponent<AudioSource>().Play();
			explosionParticle.Play();

			GameObject parentObj = col.transform.root.gameObject;
			StartCoroutine(DeactiveTruck(parentObj));
		}
    }

    private IEnumerator DeactiveTruck(GameObject parentObj)
    {
        yield return new WaitForSeconds(0.3f);
        parentObj.SetActive(false);
        Debug.Log("游戏结束---");
        GlobalVariable.levelFailed = true;
    }
}
