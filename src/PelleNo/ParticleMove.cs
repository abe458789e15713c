/*
 * Each frame the left mouse button is held, spawns a copy of targetObject at the pointer, one unit
 * in front of the main camera, and destroys it 0.2 seconds later.
 */
using UnityEngine;

namespace PelleNo {
  public class ParticleMove : MonoBehaviour {

    [SerializeField]
    private GameObject targetObject;

    // Update is called once per frame
    void Update () {
      if (Input.GetMouseButton (0)) {
        Vector3 tap = Input.mousePosition;
        tap.z = 1;
        
        GameObject targetObj = (GameObject)Instantiate (targetObject, Camera.main.ScreenToWorldPoint(tap), Quaternion.identity);
        
        Destroy (targetObj, 0.2f);
      }
    }
  }
}
