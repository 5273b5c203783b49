using UnityEngine;

public class PlayerInfo : MonoBehaviour
{
	public SpriteRenderer mySprite;
	public GameObject hitParticle;

	public void CheckSpirte()
	{
	}

	public void ShowParticle()
	{
		// Shows the hit particle; HideParticle hides it again.
		hitParticle.SetActive(true);
	}

	public void HideParticle()
	{
		hitParticle.SetActive(false);
	}

}
