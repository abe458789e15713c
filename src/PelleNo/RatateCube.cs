/*
 * Spins this object about its Y axis at 15 degrees per second.
 */
using UnityEngine;

namespace PelleNo {
  public class RatateCube : MonoBehaviour {

    void Update () {
      transform.Rotate (0, 15 * Time.deltaTime, 0);
    }
  }
}
