/*
 * Tracks a fire's health. ApplyDamage lowers it, and once it falls to zero or below, Update
 * advances the fire bar, the menu counter and the achievement, then destroys the fire.
 */
using UnityEngine;

public class CsFireModel : MonoBehaviour {

	public CsInGameMenu GUI;
	public EnergyBar FireEnergyBar;

	public float curHealth = 100f;
	public	bool	isOnFire = true;
    public CsTypeAchievement achievement;

    // Use this for initialization
    void Start () 
	{
	}
		
	// Update is called once per frame
	void Update () 
	{
		if (curHealth <= 0)
		{
			FireExtinguished();
		}
	}

	public void ApplyDamage(int damage)
	{
		curHealth -= damage;
	}

	public	void	FireExtinguished()
	{
		FireEnergyBar.valueCurrent += 1;
		GUI.fireExtinguished += 1;
        achievement.FireExtinguished();
        Destroy(gameObject);
	}
}
