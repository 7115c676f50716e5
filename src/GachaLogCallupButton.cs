using UnityEngine;

public class GachaLogCallupButton : MonoBehaviour
{
    public GameObject gachaPrefab;

    public GameObject cloneObj;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Keeps a single log open. A destroyed object compares equal to null in Unity, so a new log
    /// can be opened after the old one closes.
    /// </summary>
    public void Click()
    {
        if(cloneObj == null)
        {
            cloneObj = Instantiate(gachaPrefab);
            cloneObj.transform.position = new Vector3(0, 0, 0);
        }
    }
}
