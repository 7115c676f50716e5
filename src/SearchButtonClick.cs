/*
 * Looks up a character by the text typed in the input field and stores the first available match
 * in the up editor. Matching is an exact comparison against either name field, going through the
 * 3-, 4-, 5- and 6-star lists in that order. A failed search opens a notice popup instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchButtonClick : MonoBehaviour
{
    //搜索操作所符合的常驻人员
    public InputField result;
    public GameObject dataLibrary, upeditor, noticePrefab, cloneParent, cloneObj;

    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");
        cloneParent = GameObject.Find("UIParent");
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Click()
    {
        // Searching is skipped once the editor already holds a result (finish is true).
        if(upeditor.GetComponent<UpEditorData>().finish == false)
            SearchFor();
    }

    private void SearchFor()
    {
        //此处增加了英语语言名的匹配
        for(int i = 1; i <= dataLibrary.GetComponent<DataStorageScript>().three_star_count; i ++)
        {
            // Exact string equality means spacing or partial text never matches, and each list is
            // read from index 1 through its count.
            if(dataLibrary.GetComponent<DataStorageScript>().three_stars[i].name == result.text || dataLibrary.GetComponent<DataStorageScript>().three_stars[i].engName == result.text)
            {
                // A matching character that is not available is skipped, and the search keeps
                // going, so a later available entry with the same name can still be chosen.
                if(dataLibrary.GetComponent<DataStorageScript>().three_stars[i].available == true)
                {
                    // Writing id, star and finish together and then returning means only the first
                    // available match is used.
                    upeditor.GetComponent<UpEditorData>().id = dataLibrary.GetComponent<DataStorageScript>().three_stars[i].id;
                    upeditor.GetComponent<UpEditorData>().star = 3;
                    upeditor.GetComponent<UpEditorData>().finish = true;
                    return;
                }
            }
        }

        for (int i = 1; i <= dataLibrary.GetComponent<DataStorageScript>().four_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].name == result.text || dataLibrary.GetComponent<DataStorageScript>().four_stars[i].engName == result.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i].available == true)
                {
                    upeditor.GetComponent<UpEditorData>().id = dataLibrary.GetComponent<DataStorageScript>().four_stars[i].id;
                    upeditor.GetComponent<UpEditorData>().star = 4;
                    upeditor.GetComponent<UpEditorData>().finish = true;
                    return;
                }
            }
        }

        for (int i = 1; i <= dataLibrary.GetComponent<DataStorageScript>().five_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].name == result.text || dataLibrary.GetComponent<DataStorageScript>().five_stars[i].engName == result.text )
            {
                if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i].available == true)
                {
                    upeditor.GetComponent<UpEditorData>().id = dataLibrary.GetComponent<DataStorageScript>().five_stars[i].id;
                    upeditor.GetComponent<UpEditorData>().star = 5;
                    upeditor.GetComponent<UpEditorData>().finish = true;
                    return;
                }
            }
        }

        for (int i = 1; i <= dataLibrary.GetComponent<DataStorageScript>().six_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].name == result.text || dataLibrary.GetComponent<DataStorageScript>().six_stars[i].engName == result.text)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i].available == true)
                {
                    upeditor.GetComponent<UpEditorData>().id = dataLibrary.GetComponent<DataStorageScript>().six_stars[i].id;
                    upeditor.GetComponent<UpEditorData>().star = 6;
                    upeditor.GetComponent<UpEditorData>().finish = true;
                    return;
                }
            }
        }

        // The failure notice is shown when no list has an available match, and no second notice is
        // created while one is still open.
        if (cloneObj == null)
        {
            cloneObj = Instantiate(noticePrefab);
            cloneObj.transform.position = new Vector3(0, 0, 0);
            cloneObj.transform.SetParent(cloneParent.transform);
            cloneObj.GetComponent<NoticeSetContent>().titletext = "查询失败";
            cloneObj.GetComponent<NoticeSetContent>().contenttext = "请检查是否正确输入干员名称";
            cloneObj.GetComponent<NoticeSetContent>().buttontext = "了解";
        }
    }
}
