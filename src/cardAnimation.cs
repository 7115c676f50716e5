/*
 * Sets up one card in the ten-draw result display. Start reads this card's id and star count from
 * the DataStorage object's ten_card_list entry chosen by cardSerial. It shows the matching rarity
 * frame and fills that frame's avatar and the type logo, either from Resources or from PNG files
 * under the EmployData folder. Update waits 1.5 seconds after Start and then, if the storage's
 * performance value is 0, turns on the particle effect for 4-, 5- or 6-star cards once.
 * getImageByte supplies raw file bytes for the external images, and CheckTypeExist decides whether
 * a type logo is built in.
 */
using System;
using System.Linq;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// cardAnimation is for the 10 cards obtained from the 10 draw.
/// </summary>

public class cardAnimation : MonoBehaviour
{
	/// <summary>
	/// Start reaches the children of card by position, so their order is fixed: 0 to 3 are the
	/// frames for 3 to 6 stars, 4 is the parent of the three particle effects, and 5 is the type
	/// logo.
	/// </summary>
	public GameObject card;
	public GameObject dataLibrary;
	/// <summary>
	/// cardSerial is a 1-based position in ten_card_list, so cardSerial 1 reads element 0. It must
	/// be set before Start runs, and a value of 0 would index -1 and throw.
	/// </summary>
	public int cardSerial,cardID;
	private GameObject n,r,sr,ssr;    //Show different cards depend on star.
	private GameObject avatar;    //Read the data of characters from database.
	private GameObject type,particle,rParticle,srParticle,ssrParticle;    //Type logo and particle effects.
	private float staticTime, currentTime;    //If cards are shown over 1.5s, particles are showed.
	private bool isParticleShowed;    //Avoids repetitive particle-showing.

	/// <summary>
	/// Only these exact type names load a built-in "&lt;type&gt;_logo" sprite from Resources. Any
	/// other type string is read from the CustomTypes folder instead.
	/// </summary>
	private string[] charTypeList = new string[]
	{
		"specialist", "supporter", "sniper", "medic", "guard", "vanguard", "defender", "caster"
	};

    // Start is called before the first frame update
    void Start()
    {
		// The 1.5 second particle delay in Update is counted from this stamp. For example, if
		// Start runs at 10.0, the particles appear at the first frame where Time.time is 11.5 or
		// more.
		staticTime = Time.time;
		dataLibrary = GameObject.Find("DataStorage");
		n = card.transform.GetChild(0).gameObject;
		r = card.transform.GetChild(1).gameObject;
		sr = card.transform.GetChild(2).gameObject;
		ssr = card.transform.GetChild(3).gameObject;
		particle = card.transform.GetChild(4).gameObject;
		rParticle = particle.transform.GetChild(0).gameObject;
		srParticle = particle.transform.GetChild(1).gameObject;
		ssrParticle = particle.transform.GetChild(2).gameObject;
		type = card.transform.GetChild(5).gameObject;

		// Everything is hidden first so that only the frame chosen in the switch below is visible,
		// and the particles stay off until Update turns them on.
		n.SetActive(false);
		r.SetActive(false);
		sr.SetActive(false);
		ssr.SetActive(false);
		rParticle.SetActive(false);
		srParticle.SetActive(false);
		ssrParticle.SetActive(false);

		// cardID is used as an index into the list for the card's star count. For example, star 5
		// with id 2 reads five_stars[2], so the id must be a valid index in that list.
		cardID = dataLibrary.GetComponent<DataStorageScript>().ten_card_list[cardSerial - 1].id;
		int cardRarity = dataLibrary.GetComponent<DataStorageScript>().ten_card_list[cardSerial - 1].star;
        // A star value outside 3 to 6 matches no case, so all frames stay hidden and the avatar
        // and type logo keep whatever sprites they already had.
        switch (cardRarity)
		{
			case 3:
				n.SetActive(true);
				avatar = n.transform.GetChild(0).gameObject;    //Read sprite from database.
				if(dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].isExternal)
                {
					// LoadImage replaces the size given here with the PNG's real dimensions. That
					// is why the sprite rectangle is built from AvatarTex.width and height after
					// loading, so it covers the whole image with a centred pivot.
					Texture2D AvatarTex = new Texture2D(160, 360);
					AvatarTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomCardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].sprite + ".png"));
					avatar.GetComponent<SpriteRenderer>().sprite = Sprite.Create(AvatarTex, new Rect(0.0f, 0.0f, AvatarTex.width, AvatarTex.height), new Vector2(0.5f, 0.5f));
				}
                else
                {
					// Resources.Load takes a path relative to a Resources folder, without a file
					// extension, and returns null if nothing is found.
					avatar.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].sprite);    
				}

				//Read types of chars from database.
				if (CheckTypeExist(dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].type))
                {
					type.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].type + "_logo");
				}
                else
                {
					// The custom logo file name is the type plus "_logo.png". For example, type
					// "lancer" reads CustomTypes/lancer_logo.png.
					Texture2D TypeTex = new Texture2D(68, 68);
					TypeTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTypes/" + dataLibrary.GetComponent<DataStorageScript>().three_stars[cardID].type + "_logo.png"));
					type.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TypeTex, new Rect(0.0f, 0.0f, TypeTex.width, TypeTex.height), new Vector2(0.5f, 0.5f));
				}
				break;
			// The 4-, 5- and 6-star cases repeat the 3-star steps using their own frame and their
			// own star list.
			case 4:
				r.SetActive(true);
				avatar = r.transform.GetChild(0).gameObject;

				if (dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].isExternal)
				{
					Texture2D AvatarTex = new Texture2D(160, 360);
					AvatarTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomCardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].sprite + ".png"));
					avatar.GetComponent<SpriteRenderer>().sprite = Sprite.Create(AvatarTex, new Rect(0.0f, 0.0f, AvatarTex.width, AvatarTex.height), new Vector2(0.5f, 0.5f));
				}
				else
				{
					avatar.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].sprite);
				}

				if (CheckTypeExist(dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].type))
				{
					type.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].type + "_logo");
				}
				else
				{
					Texture2D TypeTex = new Texture2D(68, 68);
					TypeTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTypes/" + dataLibrary.GetComponent<DataStorageScript>().four_stars[cardID].type + "_logo.png"));
					type.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TypeTex, new Rect(0.0f, 0.0f, TypeTex.width, TypeTex.height), new Vector2(0.5f, 0.5f));
				}
				break;
			case 5:
				sr.SetActive(true);
				avatar = sr.transform.GetChild(0).gameObject;    //Read sprite from database.

				if (dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].isExternal)
				{
					Texture2D AvatarTex = new Texture2D(160, 360);
					AvatarTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomCardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].sprite + ".png"));
					avatar.GetComponent<SpriteRenderer>().sprite = Sprite.Create(AvatarTex, new Rect(0.0f, 0.0f, AvatarTex.width, AvatarTex.height), new Vector2(0.5f, 0.5f));
				}
				else
				{
					avatar.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].sprite);
				}

				if (CheckTypeExist(dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].type))
				{
					type.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].type + "_logo");
				}
				else
				{
					Texture2D TypeTex = new Texture2D(68, 68);
					TypeTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTypes/" + dataLibrary.GetComponent<DataStorageScript>().five_stars[cardID].type + "_logo.png"));
					type.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TypeTex, new Rect(0.0f, 0.0f, TypeTex.width, TypeTex.height), new Vector2(0.5f, 0.5f));
				}
				break;
			case 6:
				ssr.SetActive(true);
				avatar = ssr.transform.GetChild(0).gameObject;   

				if (dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].isExternal)
				{
					Texture2D AvatarTex = new Texture2D(160, 360);
					AvatarTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomCardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].sprite + ".png"));
					avatar.GetComponent<SpriteRenderer>().sprite = Sprite.Create(AvatarTex, new Rect(0.0f, 0.0f, AvatarTex.width, AvatarTex.height), new Vector2(0.5f, 0.5f));
				}
				else
				{
					avatar.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("CardAvatars/" + dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].sprite);
				}

				if (CheckTypeExist(dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].type))
				{
					type.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].type + "_logo");
				}
				else
				{
					Texture2D TypeTex = new Texture2D(68, 68);
					TypeTex.LoadImage(getImageByte(Application.dataPath + "/EmployData/CustomTypes/" + dataLibrary.GetComponent<DataStorageScript>().six_stars[cardID].type + "_logo.png"));
					type.GetComponent<SpriteRenderer>().sprite = Sprite.Create(TypeTex, new Rect(0.0f, 0.0f, TypeTex.width, TypeTex.height), new Vector2(0.5f, 0.5f));
				}
				break;
		}
	}

    // Update is called once per frame
    void Update()
    {
		currentTime = Time.time;
		// Once the particles are shown, isParticleShowed stops this block from running again. If
		// performance is not 0, the flag is never set, so the check simply repeats every frame and
		// no particles are shown.
		if(currentTime - staticTime >= 1.5f && isParticleShowed == false && dataLibrary.GetComponent<DataStorageScript>().performance == 0)
        {
			// A 3-star card matches no case here, so it gets no particles, but the flag is still
			// set below.
			switch(dataLibrary.GetComponent<DataStorageScript>().ten_card_list[cardSerial - 1].star)
            {
				case 4:
					rParticle.SetActive(true);
					break;
				case 5:
					srParticle.SetActive(true);
					break;
				case 6:
					ssrParticle.SetActive(true);
					break;
            }
			isParticleShowed = true;
			Debug.Log("ParticleShow");
        }
    }

	/// <summary>
	/// Reads the whole file into one array sized to the file length. FileMode.Open throws if the
	/// file is missing, which ends Start before the remaining sprite steps run.
	/// </summary>
	static byte[] getImageByte(string imagePath)
	{
		FileStream files = new FileStream(imagePath, FileMode.Open);   
		byte[] imgByte = new byte[files.Length];     
		files.Read(imgByte, 0, imgByte.Length);   
		files.Close();    
		return imgByte;  
	}

	/// <summary>
	/// Compares the name against each entry in charTypeList using exact, case-sensitive string
	/// equality. It returns false for any name not in the list, which sends Start down the
	/// custom-file path.
	/// </summary>
	bool CheckTypeExist(string ctype)
    {
		for(int i = 0; i < charTypeList.Length; i++)
        {
			if(ctype == charTypeList[i])
            {
				return true;
            }
        }
		return false;
    }
}
