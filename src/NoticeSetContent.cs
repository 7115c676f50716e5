/*
 * Shows a notice popup whose texts are set before Start runs, and plays its exit animation once
 * when isExit is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeSetContent : MonoBehaviour
{
    //标题文字、公告内容文字、按钮文字
    public Text title;
    public Text content;
    public Text button;

    //以下几个主要是为了退出动画而设置
    public string titletext,contenttext,buttontext;
    public bool isExit, exitflag;
    public Animator anim;

    void Start()
    {
        // The strings are copied only here, so the creator must set them right after
        // instantiating, before this object's first frame.
        title.text = titletext;
        content.text = contenttext;
        button.text = buttontext;
        isExit = false;
        exitflag = false;
    }

    void Update()
    {
        if (isExit && !exitflag)
        {
            anim.SetTrigger("Exit");
            // The object is destroyed 0.8 s after the Exit trigger, and exitflag stops the trigger
            // and the destroy from being repeated.
            Object.Destroy(gameObject, 0.8f);
            exitflag = true;
        }
    }
}
