using UnityEngine;
using UnityEngine.UI;
using System;

public class DataStorageScript : MonoBehaviour
{
	public int getRandomNumber;
    public int getStars;
    public int getID;
    public int getMode;
    public int tenCardHighestStar;

    public int loadTenRandomNumber;
    public int loadTenStars;
    public int loadTenID;
    public int loadTenIndex;

    public int hasGetNum;

    public employee_data[] six_stars;
    public int six_star_count;
    public employee_data[] five_stars;
    public int five_star_count;
    public employee_data[] four_stars;
    public int four_star_count;
    public employee_data[] three_stars;
    public int three_star_count;

    public ten_card[] ten_card_list;

    public up_slot[] up_slot_list;

    public Text testMethod;

    public int randomMode = 1;

    public bool mimicSR;
    public bool isBGM = true;
    public bool isBGMStart;
    public bool isArknightsStart;
    public bool firstTimeUp;

    public int performance;

    public int forcemode;

    public int fivestarinten;
    public int fivestarinten_count;

    public int isNewYear2020;
    public GameObject NewYear2020Notice;
    public GameObject NewYear2020NoticeDecline;

    private string FilePath;

    //DataSet
    private System.Data.DataSet result;
    private TextAsset CsvFile;

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);

        //for 10-card feature
        ten_card_list = new ten_card[10];
        firstTimeUp = false;

        performance = 0;
        if (!PlayerPrefs.HasKey("gacha_total"))
            PlayerPrefs.SetInt("gacha_total", 0);

        //Read six-star data
        CsvFile = Resources.Load("EmployData/6_star_data", typeof(TextAsset)) as TextAsset;
        ReadCsvFile_SixStars();

        //Read five-star data
        CsvFile = Resources.Load("EmployData/5_star_data", typeof(TextAsset)) as TextAsset;
        ReadCsvFile_FiveStars();

        //Read four-star data
        CsvFile = Resources.Load("EmployData/4_star_data", typeof(TextAsset)) as TextAsset;
        ReadCsvFile_FourStars();

        //Read three-star data
        CsvFile = Resources.Load("EmployData/3_star_data", typeof(TextAsset)) as TextAsset;
        ReadCsvFile_ThreeStars();

        ResetUp();
    }

    void Update()
    {
        if(firstTimeUp == false && CheckIfUp() == true)
        {
            randomMode = 2;
            firstTimeUp = true;
        }

        // 加载2020年跨年活动道具
        bool getShawarma = false;
        bool getSaria= false;
        bool getSilabus= false;
        bool getAnyone= false;

        for (int i = 1; i <= 5; i++)
        {
            if (up_slot_list[i - 1].star == 6 && getShawarma == false && up_slot_list[i - 1].id == 20)
            {
                getShawarma = true;
                continue;
            }
            else if (up_slot_list[i - 1].star == 6 && getSaria == false && up_slot_list[i - 1].id == 21)
            {
                getSaria = true;
                continue;
            }
            else if (up_slot_list[i - 1].star == 5 && getSilabus == false && up_slot_list[i - 1].id == 44)
            {
                getSilabus = true;
                continue;
            }
            else if (up_slot_list[i - 1].star != -1 && up_slot_list[i - 1].id != -1)
            {
                getAnyone = true;
                continue;
            }
        }

        if (getShawarma== true && getSaria == true && getSilabus == true && getAnyone != true)
        {
            if (isNewYear2020 == 0)
            {
                isNewYear2020 = 1;
                Instantiate(NewYear2020Notice);
            }
        }
        else if (isNewYear2020 == 1)
        {
            isNewYear2020 = 0;
            Instantiate(NewYear2020NoticeDecline);
        }
    }

    void ReadCsvFile_SixStars() //六星
    {
        string[] lines = CsvFile.text.Split('\r');
        string[][] entries = new string[lines.Length][]; //2-D array holding all entry data
        for (int i = 0; i < lines.Length; i++) //iterate through the 1-D row array
        {
            entries[i] = lines[i].Split(','); //Split entry at the commas
        }
        int num_columns = entries[0].Length; //How many columns in the table
        int num_rows = entries.Length - 1; //How many rows (the -1 is there because of the \n I think at the end of row)

        six_stars = new employee_data[25];
        six_star_count = num_rows - 1;

        for (int i = 1; i < num_rows; i++)
        {
            for (int j = 0; j < num_columns; j++) //iterate down the 2D array table
            {
                string value = entries[i][j]; //gets the string value from the table at the position we want
                Debug.Log(value);
                switch (j) //based of where we are in the row, record the value
                {
                    case 0:
                        six_stars[i].id = int.Parse(value);
                        break;
                    case 1:
                        six_stars[i].name = value;
                        break;
                    case 2:
                        six_stars[i].engName = value;
                        break;
                    case 3:
                        six_stars[i].grade = int.Parse(value);
                        break;
                    case 4:
                        six_stars[i].type = value;
                        break;
                    case 5:
                        six_stars[i].available = bool.Parse(value);
                        if (six_stars[i].available == true)
                            six_stars[i].isSelected = true;
                        else
                            six_stars[i].isSelected = false;
                        break;
                    case 6:
                        six_stars[i].sprite = value;
                        break;
                    case 7:
                        six_stars[i].team = value;
                        break;
                    case 8:
                        six_stars[i].regText = value;
                        break;
                    case 9:
                        six_stars[i].isExternal = false;
                        break;
                }
            }
            if(PlayerPrefs.HasKey(six_stars[i].sprite) == false)
                PlayerPrefs.SetInt(six_stars[i].sprite, 0);
        }
    }

    void ReadCsvFile_FiveStars() //五星
    {
        string[] lines = CsvFile.text.Split('\r');
        string[][] entries = new string[lines.Length][]; //2-D array holding all entry data
        for (int i = 0; i < lines.Length; i++) //iterate through the 1-D row array
        {
            entries[i] = lines[i].Split(','); //Split entry at the commas
        }
        int num_columns = entries[0].Length; //How many columns in the table
        int num_rows = entries.Length - 1; //How many rows (the -1 is there because of the \n I think at the end of row)

        five_stars = new employee_data[60];
        five_star_count = num_rows - 1;

        for (int i = 1; i < num_rows; i++)
        {
            for (int j = 0; j < num_columns; j++) //iterate down the 2D array table
            {
                string value = entries[i][j]; //gets the string value from the table at the position we want
                Debug.Log(value);
                switch (j) //based of where we are in the row, record the value
                {
                    case 0:
                        five_stars[i].id = int.Parse(value);
                        break;
                    case 1:
                        five_stars[i].name = value;
                        break;
                    case 2:
                        five_stars[i].engName = value;
                        break;
                    case 3:
                        five_stars[i].grade = int.Parse(value);
                        break;
                    case 4:
                        five_stars[i].type = value;
                        break;
                    case 5:
                        five_stars[i].available = bool.Parse(value);
                        if (five_stars[i].available == true)
                            five_stars[i].isSelected = true;
                        else
                            five_stars[i].isSelected = false;
                        break;
                    case 6:
                        five_stars[i].sprite = value;
                        break;
                    case 7:
                        five_stars[i].team = value;
                        break;
                    case 8:
                        five_stars[i].regText = value;
                        break;
                    case 9:
                        five_stars[i].isExternal = false;
                        break;
                }
            }
            if (PlayerPrefs.HasKey(five_stars[i].sprite) == false)
                PlayerPrefs.SetInt(five_stars[i].sprite, 0);
        }
    }

    void ReadCsvFile_FourStars() //四星
    {
        string[] lines = CsvFile.text.Split('\r');
        string[][] entries = new string[lines.Length][]; //2-D array holding all entry data
        for (int i = 0; i < lines.Length; i++) //iterate through the 1-D row array
        {
            entries[i] = lines[i].Split(','); //Split entry at the commas
        }
        int num_columns = entries[0].Length; //How many columns in the table
        int num_rows = entries.Length - 1; //How many rows (the -1 is there because of the \n I think at the end of row)

        four_stars = new employee_data[40];
        four_star_count = num_rows - 1;

        for (int i = 1; i < num_rows; i++)
        {
            for (int j = 0; j < num_columns; j++) //iterate down the 2D array table
            {
                string value = entries[i][j]; //gets the string value from the table at the position we want
                Debug.Log(value);
                switch (j) //based of where we are in the row, record the value
                {
                    case 0:
                        four_stars[i].id = int.Parse(value);
                        break;
                    case 1:
                        four_stars[i].name = value;
                        break;
                    case 2:
                        four_stars[i].engName = value;
                        break;
                    case 3:
                        four_stars[i].grade = int.Parse(value);
                        break;
                    case 4:
                        four_stars[i].type = value;
                        break;
                    case 5:
                        four_stars[i].available = bool.Parse(value);
                        if (four_stars[i].available == true)
                            four_stars[i].isSelected = true;
                        else
                            four_stars[i].isSelected = false;
                        break;
                    case 6:
                        four_stars[i].sprite = value;
                        break;
                    case 7:
                        four_stars[i].team = value;
                        break;
                    case 8:
                        four_stars[i].regText = value;
                        break;
                    case 9:
                        four_stars[i].isExternal = false;
                        break;
                }
            }
            if (PlayerPrefs.HasKey(four_stars[i].sprite) == false)
                PlayerPrefs.SetInt(four_stars[i].sprite, 0);
        }
    }

    void ReadCsvFile_ThreeStars() //三星
    {
        string[] lines = CsvFile.text.Split('\r');
        string[][] entries = new string[lines.Length][]; //2-D array holding all entry data
        for (int i = 0; i < lines.Length; i++) //iterate through the 1-D row array
        {
            entries[i] = lines[i].Split(','); //Split entry at the commas
        }
        int num_columns = entries[0].Length; //How many columns in the table
        int num_rows = entries.Length - 1; //How many rows (the -1 is there because of the \n I think at the end of row)

        three_stars = new employee_data[40];
        three_star_count = num_rows - 1;

        for (int i = 1; i < num_rows; i++)
        {
            for (int j = 0; j < num_columns; j++) //iterate down the 2D array table
            {
                string value = entries[i][j]; //gets the string value from the table at the position we want
                Debug.Log(value);
                switch (j) //based of where we are in the row, record the value
                {
                    case 0:
                        three_stars[i].id = int.Parse(value);
                        break;
                    case 1:
                        three_stars[i].name = value;
                        break;
                    case 2:
                        three_stars[i].engName = value;
                        break;
                    case 3:
                        three_stars[i].grade = int.Parse(value);
                        break;
                    case 4:
                        three_stars[i].type = value;
                        break;
                    case 5:
                        three_stars[i].available = bool.Parse(value);
                        if (three_stars[i].available == true)
                            three_stars[i].isSelected = true;
                        else
                            three_stars[i].isSelected = false;
                        break;
                    case 6:
                        three_stars[i].sprite = value;
                        break;
                    case 7:
                        three_stars[i].team = value;
                        break;
                    case 8:
                        three_stars[i].regText = value;
                        break;
                    case 9:
                        three_stars[i].isExternal = false;
                        break;
                }
            }
            if (PlayerPrefs.HasKey(three_stars[i].sprite) == false)
                PlayerPrefs.SetInt(three_stars[i].sprite, 0);
        }
    }

    //UP定义方法
    private void ResetUp()
    {
        up_slot_list = new up_slot[5];
        for(int i = 0; i < 5; i++)
        {
            up_slot_list[i].id = -1;
            up_slot_list[i].star = -1;
        }
    }

    private bool CheckIfUp()
    {
        for (int i = 0; i < 5; i++)
        {
            if (up_slot_list[i].star != -1) //检查UP发生器上是否存在真实UP
                return true;
        }
        return false;
    }

    [System.Serializable]
    public struct employee_data
    {
        public int id;
        public string name; //干员名字
        public string engName; //干员英文名字
        public int grade; //干员入手条件
        public string type; //干员种类
        public bool available; //是否可用（功能未开发）
        public string team; //干员所属团队（功能未开发）
        public string sprite; //图片名（包含大图小图）
        public string regText; //干员语音（功能未开发）
        public bool isExternal; //是否属于非官方角色
        public bool isSelected; //是否被玩家启用
    }

    [System.Serializable]
    public struct ten_card
    {
        public int id;
        public int star;

        public int ranN;
    }

    [System.Serializable]
    public struct up_slot
    {
        public int id;
        public int star;
    }
}
