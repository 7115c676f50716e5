using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoDestroyObject : MonoBehaviour
{
    public float second;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(DestroySelf());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator DestroySelf()
    {
        // WaitForSeconds uses scaled time, so a timeScale of 0 keeps the object alive.
        yield return new WaitForSeconds(second);
        Destroy(gameObject);
    }
}
