using UnityEngine;
using UnityEngine.UI;

public class NoticeButtonClick : MonoBehaviour
{
    //公告ui的按钮退出
    public GameObject noticeui; //公告对象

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
        noticeui.GetComponent<NoticeSetContent>().isExit = true;
    }
}
