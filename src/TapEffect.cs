/*
 * Spawns Prefab under this object wherever the primary button or touch goes down, then destroys
 * each copy 0.6 seconds later.
 */
using UnityEngine;
using System.Collections;

public class TapEffect : MonoBehaviour
{
    public GameObject Prefab;

    private Vector3 clickPosition;

    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            this.clickPosition = Input.mousePosition;
            GameObject effect = (GameObject)Instantiate(this.Prefab, Camera.main.ScreenToWorldPoint(this.clickPosition), this.Prefab.transform.rotation);
            // With worldPositionStays false, the spawned position is reinterpreted as local to
            // this transform.
            effect.transform.SetParent(this.transform, false);
            StartCoroutine (DestroyObj (effect));
        }
    }
    IEnumerator DestroyObj(GameObject target)
    {
        yield return new WaitForSeconds(0.6f);
        Destroy(target);
    }
}
