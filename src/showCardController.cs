using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Card display component whose Start and Update have empty bodies.
/// </summary>
public class showCardController : MonoBehaviour
{
    public GameObject parentObj;
    public GameObject dataLibrary;
    GameObject card1;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
