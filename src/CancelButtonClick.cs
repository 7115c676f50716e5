using UnityEngine;
using UnityEngine.UI;

public class CancelButtonClick : MonoBehaviour
{
    public GameObject upeditor;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Click()
    {
        // Does nothing once the editor is finished. forceExit is set together with finish, so a
        // cancel can be told apart from a normal finish.
        if (!upeditor.GetComponent<UpEditorData>().finish)
        {
            upeditor.GetComponent<UpEditorData>().forceExit = true;
            upeditor.GetComponent<UpEditorData>().finish = true;
        }
    }
}
