/*
 * Fades a warning image in while at least one of the first five entries in up_slot_list has a star
 * other than -1 and randomMode is not 2. In every other case the image fades out, at 10 per second
 * in both directions.
 */
using UnityEngine;
using UnityEngine.UI;

public class NotUpWarning : MonoBehaviour
{
    //常驻和up按钮切换后的警告
    public GameObject dataLibrary;
    public Image image;
    private float alpha;

    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        alpha = 0f;
        image.color = new Color(255,255,255,alpha);
    }

    void Update()
    {
        image.color = new Color(255, 255, 255, alpha);
        if (CheckIfExist())
        {
            // A filled slot alone is not enough; the warning also stays hidden while randomMode is
            // 2.
            if (dataLibrary.GetComponent<DataStorageScript>().randomMode != 2)
            {
                if(alpha < 1)
                {
                    alpha += 10 * Time.deltaTime;
                }
                else
                {
                    alpha = 1;
                }
            }
            else
            {
                if(alpha > 0)
                {
                    alpha -= 10 * Time.deltaTime;
                }
                else
                {
                    alpha = 0;
                }
            }
        }
        else
        {
            if(alpha > 0)
            {
                alpha -= 10 * Time.deltaTime;
            }
            else
            {
                alpha = 0;
            }
        }
    }

    private bool CheckIfExist()
    {
        //检查up栏位是否不为空
        for(int i = 0; i < 5; i++)
        {
            // A star value of -1 marks an empty slot, so the first filled one among indices 0 to 4
            // ends the search.
            if (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star != -1)
            {
                return true;
            }
        }
        return false;
    }
}
