/*
 * Builds a grid of candidate cards for one star grade from the shared DataStorageScript lists, and
 * records the card the player picks. Update rebuilds the grid whenever sectorstar differs from the
 * grade last built. Each builder clears cardParent's children, instantiates one card per matching
 * entry, gives it the entry's id, grade and name, and grows cardParent's height row by row. A
 * card's Click fills id, star and upname here and sets finish. The next Update then plays the End
 * animation, destroys this object after 0.8 seconds and, unless forceExit is set, writes star and
 * id into the first free up slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpEditorData : MonoBehaviour
{
    /// <summary>
    /// Grade whose grid is currently built. It starts at 0, so the first Update always differs from
    /// sectorstar and builds a grid.
    /// </summary>
    public int loaded;
    /// <summary>
    /// Grade to show: 6, 5, 4 or 3 for that grade's list, or 28 for the special grid. Any other
    /// value still clears the old cards but builds nothing. Changing it makes the next Update
    /// rebuild.
    /// </summary>
    public int sectorstar;
    /// <summary>
    /// Set true by a card's Click once a choice is made. From then on the grid stops rebuilding and
    /// the exit block in Update runs once.
    /// </summary>
    public bool finish;
    /// <summary>
    /// When true at exit time, the editor closes without writing the choice into up_slot_list.
    /// </summary>
    public bool forceExit;

    /// <summary>
    /// id, star and upname hold the chosen card's values, copied in by the card before it sets
    /// finish.
    /// </summary>
    public int id;
    public int star;
    public string upname;

    public GameObject dataLibrary;
    public Animator anim;

    public GameObject cardPrefab;
    public GameObject cardParent;

    /// <summary>
    /// Card references indexed by the entry's list position i, so entries the filter skips leave
    /// their slot untouched. Holds 100 slots.
    /// </summary>
    GameObject[] employees;
    int employeeCount;

    /// <summary>
    /// Guards the exit block so the End trigger, the timed Destroy and the slot write each happen
    /// on a single frame.
    /// </summary>
    bool exitflag;

    // Start is called before the first frame update
    void Start()
    {
        loaded = 0;
        sectorstar = 6;
        finish = false; exitflag = false; forceExit = false;
        employees = new GameObject[100];
        employeeCount = 0;
        dataLibrary = GameObject.Find("DataStorage");
    }

    // Update is called once per frame
    void Update()
    {
        // The !finish test stops any rebuild while the closing animation plays.
        if(loaded != sectorstar && !finish)
        {
            DestroyAllData();
            // Height restarts at 120 for the first row; the builders add 80 for each row they
            // complete.
            cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, 120f);

            switch (sectorstar)
            {
                case 6:
                    UpdateSixData();
                    break;
                case 5:
                    UpdateFiveData();
                    break;
                case 4:
                    UpdateFourData();
                    break;
                case 3:
                    UpdateThreeData();
                    break;
                case 28:
                    UpdateSpecialData();
                    break;
            }

            // Recording the grade here is what stops the rebuild from repeating every frame.
            loaded = sectorstar;
        }

        // Runs on the first frame finish is seen; exitflag then blocks it for the 0.8 s until the
        // object is gone.
        if(finish && !exitflag)
        {
            anim.SetTrigger("End");
            // The object is removed 0.8 seconds later, so SetUpData below still runs on this
            // frame.
            Destroy(gameObject, 0.8f);
            if(!forceExit)
            {
                SetUpData();
            }

            exitflag = true;
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so childCount stays the same while the
    /// loop runs and the index steps through every child.
    /// </summary>
    void DestroyAllData()
    {
        for(int i = 0; i < cardParent.transform.childCount; i++)
        {
            Destroy(cardParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Lays out six-star entries whose team is not "reunion". The five-, four- and three-star
    /// builders below repeat this with their own list and count.
    /// </summary>
    void UpdateSixData()
    {
        float startx, starty;
        startx = -460f;
        starty = -60f;

        // Counts every entry in the list, including those the team filter skips.
        employeeCount = dataLibrary.GetComponent<DataStorageScript>().six_star_count;

        // Entries are read from index 1 up to the count, so index 0 of each list never becomes a
        // card.
        for(int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().six_star_count; i++)
        {
            // Plain grade grids leave out "reunion" entries; those appear only in the special grid
            // built by UpdateSpecialData.
            if(dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].team != "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                // SetParent keeps the world scale by default, so the local scale is reset to 1
                // after reparenting.
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                // The card's own Start reads these values to set its colors and interactability.
                // It runs on a later frame, after these assignments.
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].name;
                // false makes the card a plain pick: its Click reports the choice back to this
                // editor instead of toggling availability.
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = false;

                // Cards sit 185 apart. Starting from -460, the sixth step reaches -460 + 6 × 185 =
                // 650, so a row holds cards at x = -460, -275, -90, 95, 280 and 465, then wraps 80
                // lower. Each of these sums is exact in float, which lets the == test match.
                startx = startx + 185f;
                if(startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    // A wrap happens right after a row's sixth card. So 6 cards give a height of
                    // 200, 7 also give 200, and 12 give 280.
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as UpdateSixData, over the five-star list.
    /// </summary>
    void UpdateFiveData()
    {
        float startx, starty;
        startx = -460f;
        starty = -60f;

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().five_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().five_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].team != "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = false;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as UpdateSixData, over the four-star list.
    /// </summary>
    void UpdateFourData()
    {
        float startx, starty;
        startx = -460f;
        starty = -60f;

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().four_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().four_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].team != "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = false;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }
    }

    /// <summary>
    /// Same layout as UpdateSixData, over the three-star list.
    /// </summary>
    void UpdateThreeData()
    {
        float startx, starty;
        startx = -460f;
        starty = -60f;

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().three_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().three_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].team != "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = false;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }
    }

    /// <summary>
    /// Builds a single grid of only the "reunion" entries from all four lists, six-star first. Each
    /// card gets setSpecialAvailable true, so its Click toggles availability instead of picking.
    /// </summary>
    void UpdateSpecialData()
    {
        // startx and starty are not reset between the four loops, so cards from every grade
        // continue in the same rows.
        float startx, starty;
        startx = -460f;
        starty = -60f;

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().six_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().six_star_count; i++)
        {
            // The filter is inverted here, keeping only "reunion" entries.
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].team == "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().six_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = true;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().five_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().five_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].team == "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().five_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = true;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().four_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().four_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].team == "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().four_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = true;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }

        employeeCount = dataLibrary.GetComponent<DataStorageScript>().three_star_count;

        for (int i = 0; i < dataLibrary.GetComponent<DataStorageScript>().three_star_count; i++)
        {
            if (dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].team == "reunion")
            {
                employees[i] = Instantiate(cardPrefab);
                employees[i].transform.SetParent(cardParent.transform);
                employees[i].GetComponent<RectTransform>().anchoredPosition3D = new Vector3(startx, starty, 0);
                employees[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                employees[i].GetComponent<UpPrefabScript>().id = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].id;
                employees[i].GetComponent<UpPrefabScript>().star = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].grade;
                employees[i].GetComponent<UpPrefabScript>().upname = dataLibrary.GetComponent<DataStorageScript>().three_stars[i + 1].name;
                employees[i].GetComponent<UpPrefabScript>().setSpecialAvailable = true;

                startx = startx + 185f;
                if (startx == 650f)
                {
                    startx = -460f;
                    starty = starty - 80f;
                    cardParent.GetComponent<RectTransform>().sizeDelta = new Vector2(1164f, cardParent.GetComponent<RectTransform>().sizeDelta.y + 80);
                }
            }
        }
    }

    /// <summary>
    /// Fills the first up_slot_list entry whose star is -1 with the chosen star and id; upname is
    /// not stored. At least one entry must have star -1 for the scan to stop inside the list.
    /// </summary>
    void SetUpData()
    {
        int i = 0;
        while (dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star != -1) i++;

        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].star = star;
        dataLibrary.GetComponent<DataStorageScript>().up_slot_list[i].id = id;
    }
}
