/*
 * Destroys every child under the assigned ExpCase transform; ExpCase must be set, or the loop
 * throws.
 */
using UnityEngine;
using System.Runtime.Serialization.Formatters.Binary;

public class ExpKiller : Singleton<ExpKiller> {

	public GameObject ExpCase;

	public void EXPKill(){


		foreach (Transform child in ExpCase.transform) {
			
			Destroy(child.gameObject);
			
		}
	}

}
