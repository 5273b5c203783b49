/*
 * Click handler for level-select buttons and for the leaderboard buttons nested inside them; the
 * isInsideButton flag picks which role an instance plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class ButtonInfo : MonoBehaviour, IPointerClickHandler {

    public int id;//this is the id of the level

    public Text text;
    public Text textPercent;

    //the leaderboard 
    public bool isInsideButton;

    public GameObject buttonLeaderboard;

    void OnEnable() {
        // Only the outer level button manages its leaderboard child.
        if (!isInsideButton) {
            



            //disable leaderboard side
            if (GameSettings.difficultyMode == DifficultyMode.lunatic) {
                buttonLeaderboard.SetActive(true);
            }
            else {
                buttonLeaderboard.SetActive(false);
            }
            buttonLeaderboard.SetActive(false);
        }
    }

	public void OnPointerClick(PointerEventData evd){
        if (!isInsideButton) {
            LevelSelectionController.singletonInstance.ButtonPressed(id);
        }

        if (isInsideButton) {
            // The inner button has no level id of its own, so it reads the id from the ButtonInfo
            // on its direct parent.
            PlayGameServiceController.singletonInstance.ShowASpecificLeaderboard(transform.parent.GetComponent<ButtonInfo>().id);
        }
    }
}
