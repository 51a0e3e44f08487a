/*
 * Plays a typewriter intro and then loads the tutorial scene. FillText reveals eleven fixed lines
 * into child TextMeshes named text1 to text11. Because each Fill is awaited with yield return
 * StartCoroutine, a line starts only once the previous one is complete.
 */
using UnityEngine;
using System.Collections;

public class IntroSceneScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        StartCoroutine(FillText());

    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator FillText()
    {
        // Each child is looked up by name when its turn comes; a missing child or TextMesh throws
        // here and halts the sequence before the scene change.
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text1").GetComponent<TextMesh>(), "Earth has been saved by mighty"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text2").GetComponent<TextMesh>(), "resistance of alien entities. Thanks"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text3").GetComponent<TextMesh>(), "to you for your valiant efforts."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text4").GetComponent<TextMesh>(), "Our research team analyzed the"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text5").GetComponent<TextMesh>(), "alien rubbles and found an infrared"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text6").GetComponent<TextMesh>(), "trajectory leading to Alien Planet Ilium."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text7").GetComponent<TextMesh>(), "You must venture into space and "));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text8").GetComponent<TextMesh>(), "find and eradicate their life form."));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text9").GetComponent<TextMesh>(), "Your new upgrades should protect you"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text10").GetComponent<TextMesh>(), "well. Good luck Soldier! We need to"));
        yield return StartCoroutine(Fill(gameObject.transform.FindChild("text11").GetComponent<TextMesh>(), "finish this once and for all!"));

        // Runs only after all eleven lines have finished revealing.
        moveToLevel();
        string temp = "Earth has been saved by mightyresistance of alien entities. Thanks toyou for your valiant efforts. Our researchteam analyzed the alien rubbles and found aninfrared trajectory leading to Alien Planet Ilium.You must venture into space and find eradicate theirlife form. Your new upgrades should protect you well.Good luck Soldier! We need to finish this once and for all!";

    }

    /// <summary>
    /// The loop runs to i equal to Text.Length, so the first step shows an empty string and the
    /// last shows the full line. A 30-character line takes 31 steps of 0.05 seconds, about 1.55
    /// seconds.
    /// </summary>
    IEnumerator Fill(TextMesh textField, string Text)
    {
        for (int i = 0; i <= Text.Length; i++)
        {
            textField.text = Text.Substring(0, i);
            yield return new WaitForSeconds(0.05f);
        }
    }

    public void moveToLevel()
    {
        // Loads by name, so a scene called exactly "TutorialScene" must be in the build settings.
        Application.LoadLevel("TutorialScene");
    }


}
