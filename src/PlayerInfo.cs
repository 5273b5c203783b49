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
		// Shows the hit particle; nothing here hides it again.
		hitParticle.SetActive(true);
	}

	public void HideParticle()
	{
	}

}
