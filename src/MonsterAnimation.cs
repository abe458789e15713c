/*
 * Fires the Animator trigger on this object whenever MonsterTap is called.
 */
using UnityEngine;

public class MonsterAnimation : MonoBehaviour {

	private Animator animator;

	public void Awake () {
		// Cached once here, so MonsterTap needs an Animator on this object.
		animator = GetComponent<Animator>();	
	}

	public void MonsterTap () {
		animator.SetTrigger("vibelation");
	}

}
