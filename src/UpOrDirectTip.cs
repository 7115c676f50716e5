using UnityEngine;
using UnityEngine.UI;

public class UpOrDirectTip : MonoBehaviour
{
    public GameObject dataLibrary;
    public Text text;

    // Start is called before the first frame update
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        if(dataLibrary.GetComponent<DataStorageScript>().randomMode == 1)
        {
            text.text = "点击添加 UP 干员";
        }
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 2)
        {
            text.text = "点击添加 UP 干员";
        }
        if (dataLibrary.GetComponent<DataStorageScript>().randomMode == 3)
        {
            text.text = "点击编辑定向干员";
        }
    }
}
