/*
 * Runs the same four-pillar light and sound build-up as srareLightController, but for six-star
 * results and with a second ray animator fired at the top step. Start settles isFit once from the
 * shared DataStorage state. If it applies, Start plays the pad at 0.05; in every case it hides the
 * first four children of parentObj. Update lights pillars at "OpenFloat" 0.1, 0.2, 0.35 and 0.45
 * and steps the volume in quarters of 0.95. After the fourth pillar it fades the pad out.
 */
using UnityEngine;

public class ssrareLightController : MonoBehaviour
{
    // Flags
    private bool pillar1Lit;
    private bool pillar2Lit;
    private bool pillar3Lit;
    private bool pillar4Lit;
    private bool isFit = false;

    // Parent Obj and Peripheral Systems
    public GameObject parentObj;
    public GameObject dataLibrary;
    public Animator commonAnim;
    public Animator rayEffect;
    public Animator rayEffect2;

    // Audio sources
    public AudioSource zip1;
    public AudioSource zip2;
    public AudioSource zip3;
    public AudioSource zip4;
    public AudioSource normalpad;

    // Animated Objects
    private GameObject lightPillar1;
    private GameObject lightPillar2;
    private GameObject lightPillar3;
    private GameObject lightPillar4;


    // Use this for initialization
    void Start()
    {
        dataLibrary = GameObject.Find("DataStorage");

        // isFit starts true for a single six-star pull or a ten pull whose highest card is six
        // stars.
        if ((dataLibrary.GetComponent<DataStorageScript>().getMode == 1 && dataLibrary.GetComponent<DataStorageScript>().getStars == 6) || (dataLibrary.GetComponent<DataStorageScript>().getMode == 2 && dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar == 6))
        {
            isFit = true;
        }
        // Deal with mimic
        if (dataLibrary.GetComponent<DataStorageScript>().mimicSR == true)
        {
            isFit = false;
        }
        // Deal with six star selection
        if ((dataLibrary.GetComponent<DataStorageScript>().getMode == 1 && dataLibrary.GetComponent<DataStorageScript>().getStars == 6))
        {
            // For a single pull, a six_stars entry at getID with the "frostnova" sprite keeps the
            // effect off.
            if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().getID].sprite == "frostnova")
            {
                isFit = false;
            }
            else if (dataLibrary.GetComponent<DataStorageScript>().mimicSR != true)
            {
                isFit = true;
            }
        }
        else if (dataLibrary.GetComponent<DataStorageScript>().getMode == 2 && dataLibrary.GetComponent<DataStorageScript>().tenCardHighestStar == 6)
        {
            // In a ten pull, the first six-star card with the "frostnova" sprite ends the scan
            // with isFit false. Six-star cards before it set isFit true only when mimicSR is off.
            for (int i = 0; i < 10; i++)
            {
                if (dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].star == 6)
                {
                    if (dataLibrary.GetComponent<DataStorageScript>().six_stars[dataLibrary.GetComponent<DataStorageScript>().ten_card_list[i].id].sprite == "frostnova")
                    {
                        isFit = false;
                        break;
                    }
                    else if (dataLibrary.GetComponent<DataStorageScript>().mimicSR != true)
                    {
                        isFit = true;
                    }
                }
            }
        }

        normalpad.volume = 0.05F;

        if (isFit == true)
        {
            normalpad.Play();
        }

        // Get all the obj
        lightPillar1 = parentObj.transform.GetChild(0).gameObject;
        lightPillar2 = parentObj.transform.GetChild(1).gameObject;
        lightPillar3 = parentObj.transform.GetChild(2).gameObject;
        lightPillar4 = parentObj.transform.GetChild(3).gameObject;

        // Close all obj
        lightPillar1.SetActive(false);
        lightPillar2.SetActive(false);
        lightPillar3.SetActive(false);
        lightPillar4.SetActive(false);

        pillar1Lit = false;
        pillar2Lit = false;
        pillar3Lit = false;
        pillar4Lit = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Each block acts on the edge tracked by its pillar flag. The sound and volume rise happen
        // once, when the threshold is crossed upward. The pillar is hidden and the volume stepped
        // down once, when the value drops back. For example, at OpenFloat 0.3, pillars 1 and 2 are
        // lit and the volume is 0.05 + 0.2375 * 2 = 0.525.
        if (commonAnim.GetFloat("OpenFloat") >= 0.1f && isFit == true)
        {
            lightPillar1.SetActive(true);
            if (pillar1Lit == false)
            {
                zip1.Play();
                normalpad.volume = 0.05F + 0.95F / 4.0F;
                pillar1Lit = true;
            }
        }
        else
        {
            if (pillar1Lit == true)
            {
                lightPillar1.SetActive(false);
                normalpad.volume = 0.05F;
                pillar1Lit = false;
            }
        }
        if (commonAnim.GetFloat("OpenFloat") >= 0.2f && isFit == true)
        {
            lightPillar2.SetActive(true);
            if (pillar2Lit == false)
            {
                zip2.Play();
                normalpad.volume = 0.05F + 0.95F / 4.0F * 2;
                pillar2Lit = true;
            }
        }
        else
        {
            if (pillar2Lit == true)
            {
                lightPillar2.SetActive(false);
                normalpad.volume = 0.05F + 0.95F / 4.0F;
                pillar2Lit = false;
            }
        }
        if (commonAnim.GetFloat("OpenFloat") >= 0.35f && isFit == true)
        {
            lightPillar3.SetActive(true);
            if (pillar3Lit == false)
            {
                zip3.Play();
                normalpad.volume = 0.05F + 0.95F / 4.0F * 3;
                pillar3Lit = true;
            }
        }
        else
        {
            if (pillar3Lit == true)
            {
                lightPillar3.SetActive(false);
                normalpad.volume = 0.05F + 0.95F / 4.0F * 2;
                pillar3Lit = false;
            }
        }
        // Reaching 0.45 fires "startHuan" on both ray animators once and sets the volume to its
        // top step, 0.05 + 0.95 = 1.0.
        if (commonAnim.GetFloat("OpenFloat") >= 0.45f && isFit == true)
        {
            lightPillar4.SetActive(true);
            if (pillar4Lit == false)
            {
                zip4.Play();
                rayEffect.SetTrigger("startHuan");
                rayEffect2.SetTrigger("startHuan");
                normalpad.volume = 0.05F + 0.95F / 4.0F * 4;
                pillar4Lit = true;
            }
        }
        else
        {
            if (pillar4Lit == true)
            {
                lightPillar4.SetActive(false);
                normalpad.volume = 0.05F + 0.95F / 4.0F * 3;
                pillar4Lit = false;
            }
        }

        // While the fourth pillar stays lit, the pad loses 0.01 per frame, falling from 1.0 to
        // zero in about 100 frames, and is then held at zero.
        if (pillar4Lit == true)
        {
            if (normalpad.volume > 0.0F)
            {
                normalpad.volume -= 0.01F;
            }
            else
            {
                normalpad.volume = 0.0F;
            }
        }
    }
}
