/*
 * Opens a notice popup on click, filling in the title, content and button text set on this
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupButton : MonoBehaviour
{
    //公告按钮自动生成：点击问号按钮，调用公告ui预制件、然后将标题、内容、按钮名称赋值给生成对象
    public GameObject dataLibrary;
    public GameObject noticePrefab;
    public GameObject cloneObj, cloneParent;
    public string title, updInfo, buttonText;   

    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        // A literal backslash-n typed in the inspector string becomes a real line break.
        updInfo = updInfo.Replace("\\n", "\n");
    }

    void Update()
    {
        
    }

    public void Click()
    {
        // Only one popup is open at a time; after the popup destroys itself, Unity's null
        // comparison treats cloneObj as null, so the next click makes a new one.
        if (cloneObj == null)
        {
            cloneObj = Instantiate(noticePrefab);
            cloneObj.transform.position = new Vector3(0, 0, 0);
            cloneObj.transform.SetParent(cloneParent.transform);
            cloneObj.GetComponent<NoticeSetContent>().titletext = title;
            cloneObj.GetComponent<NoticeSetContent>().contenttext = updInfo;
            cloneObj.GetComponent<NoticeSetContent>().buttontext = buttonText;
        }
    }
}
