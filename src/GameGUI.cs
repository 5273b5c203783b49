/*
 * Refreshes the score and money labels every frame and shows the boundaries object only while
 * playing or dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGUI : MonoBehaviour
{
    public Text textScore;
    public Text textCurrency;
    public GameObject boundaries;

    void Update()
    {
        // A score of 87.5 is shown as "87.50 %".
        textScore.text = Highscores.singletonInstance.score.ToString("F2") + " %";
        textCurrency.text = Inventory.singletonInstance.money.ToString();

        if(MenuScript.currentScene == CurrentScene.inGame||MenuScript.currentScene == CurrentScene.dead)
        {
        	boundaries.SetActive(true);
        }
        else
        {
        	boundaries.SetActive(false);
        }
    }
}
