using UnityEngine;
using UnityEngine.SceneManagement;

public class openingSceneLoader : MonoBehaviour
{
    // Parent Obj and Peripheral Systems
    public Animator commonAnim;
    private bool loadStarted;

    // Update is called once per frame
    void Update()
    {
        // The opening ends when its animation has raised OpenFloat to 1; then the reveal follows.
        if (commonAnim.GetFloat("OpenFloat") >= 1f && loadStarted == false)
        {
            SceneManager.LoadScene("ResultBillboard_Mobile");
            loadStarted = true;
        }
    }
}
